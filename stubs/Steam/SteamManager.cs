// Stand-in for the game's Steam wrapper: the Steam client library it calls can't be had here.
// It acts as a running Steam client with its user signed in. The user comes from a setting,
// remote storage is a local folder, achievements are kept in a file in that folder, and the
// overlay is reported as enabled: its web page opens in the desktop's web browser. There is no
// licence or purchase check.
//
// Settings (environment variables):
//   STEAM_USER_NAME  the signed-in user's name (default "Player")
//   STEAM_USER_ID    the user's 64-bit ID (default 1)
//   STEAM_CLOUD_DIR  the remote storage folder (default "SteamCloud" beside the program)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

public static class SteamManager
{
    public static bool isInitialized;
    public static bool statsInit;
    public static bool weapon1Loaded;
    public static bool weapon2Loaded;
    public static bool weapon3Loaded;
    public static bool bankWeapon1Loaded;
    public static bool bankWeapon2Loaded;
    public static bool bankWeapon3Loaded;
    public static ulong steamID;
    public static string steamName;

    private static string userName = "Player";
    private static ulong userID = 1;
    private static IntPtr userNamePtr = IntPtr.Zero;
    private static string storageFolder;
    private static readonly string statsFileName = "UserStats.txt";

    /// <summary>
    /// Names of the achievements set so far, one a line in the stats file.
    /// </summary>
    private static List<string> achievements = new List<string>();

    /// <summary>
    /// Saves run on a worker thread, so file access is one at a time.
    /// </summary>
    private static object fileLock = new object();

    public static bool SteamInitialize()
    {
        string name = Environment.GetEnvironmentVariable("STEAM_USER_NAME");
        if (!String.IsNullOrEmpty(name))
        {
            userName = name;
        }

        ulong id;
        if (UInt64.TryParse(Environment.GetEnvironmentVariable("STEAM_USER_ID"), out id))
        {
            userID = id;
        }

        storageFolder = Environment.GetEnvironmentVariable("STEAM_CLOUD_DIR");
        if (String.IsNullOrEmpty(storageFolder))
        {
            storageFolder = Path.Combine(Globals.IOPath, "SteamCloud");
        }
        return true;
    }

    /// <summary>
    /// Nothing to release: every change is written when it is made.
    /// </summary>
    public static void SteamShutdown()
    {
    }

    public static void SetOverlayPosition(int position)
    {
    }

    public static ulong GetSteamID()
    {
        return userID;
    }

    /// <summary>
    /// The name as an ANSI string in unmanaged memory, read with Marshal.PtrToStringAnsi. It is
    /// allocated once and kept for the run.
    /// </summary>
    public static IntPtr GetSteamName()
    {
        if (userNamePtr == IntPtr.Zero)
        {
            userNamePtr = Marshal.StringToHGlobalAnsi(userName);
        }
        return userNamePtr;
    }

    public static bool RequestCurrentStats()
    {
        return true;
    }

    public static bool IsOverlayEnabled()
    {
        return true;
    }

    /// <summary>
    /// Hands the page to the desktop's web browser (xdg-open on Linux); a failure throws to the
    /// caller.
    /// </summary>
    public static void ActivateOverlayWebPage(string url)
    {
        Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
    }

    /// <summary>
    /// Marks every achievement in the stats file complete in AchievementMgr's list. No file means
    /// none are set yet.
    /// </summary>
    public static bool LoadAllAchievements()
    {
        if (!FileExists(statsFileName))
        {
            return true;
        }

        achievements = new List<string>(GetFileOnRemoteStorage(statsFileName).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
        foreach (string name in achievements)
        {
            AchievementObjective objective;
            if (Enum.TryParse(name, out objective))
            {
                AchievementMgr.achievementList.SetComplete((int)objective);
            }
        }
        return true;
    }

    public static bool SetAchievement(string name)
    {
        if (!achievements.Contains(name))
        {
            achievements.Add(name);
        }
        return SaveAllGALLAVOPlayerStats();
    }

    public static bool SaveAllGALLAVOPlayerStats()
    {
        return SaveFileOnRemoteStorage(statsFileName, String.Join("\n", achievements.ToArray()));
    }

    public static bool FileExists(string fileName)
    {
        lock (fileLock)
        {
            return File.Exists(Path.Combine(storageFolder, fileName));
        }
    }

    public static string GetFileOnRemoteStorage(string fileName)
    {
        lock (fileLock)
        {
            return File.ReadAllText(Path.Combine(storageFolder, fileName));
        }
    }

    public static bool SaveFileOnRemoteStorage(string fileName, string data)
    {
        lock (fileLock)
        {
            try
            {
                Directory.CreateDirectory(storageFolder);
                File.WriteAllText(Path.Combine(storageFolder, fileName), data);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
