/*
 * Keeps player accounts on disk, one folder per Steam ID under Globals.IOPath\Accounts, holding
 * character.txt (one "key value" line per stat) and weapon1.txt to weapon3.txt for the player's
 * three CPPNs. CreateAccountSteam makes the folder first, because SavePlayerToDatabase and
 * LoadPlayerFromDataBase both stop early when AccountExists finds no folder. Load parses the text
 * back into a Player using the same keys that Save writes, so the two must change together.
 * Update, called repeatedly, adds up elapsed time and now and then runs GeneratePlayerStats, which
 * loads every account and writes a one-line summary per player to playerStats.txt.
 */
using System;
using System.IO;

// This class handles loading and saving player data. 
public static class DataBaseManager
{   
    /// <summary>
    /// Evaluates to 900000. Update compares the summed TimeMgr.timeElapsed against it, so the
    /// interval is fifteen minutes only if timeElapsed is measured in milliseconds.
    /// </summary>
    private static float fifteenMinsInMS = 60000 * 15;
    /// <summary>
    /// Running total since the last stats run. It is set back to 0 rather than reduced by the
    /// interval, so any overshoot past the threshold is dropped.
    /// </summary>
    private static float statsTimer = 0;
    /// <summary>
    /// Built once by the static initializer, so a later change to Globals.IOPath does not move it.
    /// Being public and writable, other code can point it elsewhere before GeneratePlayerStats
    /// runs.
    /// </summary>
    public static string playerStatsDirectory = Globals.IOPath + "\\Stats";

    /// <summary>
    /// Shared by every call to CreateAccountSteam, each of which replaces it with a new Player.
    /// </summary>
    private static Player tempPlayer;

    // Start it up
    public static void Initialize()
    {       
    }


    /// <summary>
    /// Checks strictly greater than the threshold. For example, with steps of 16 the total first
    /// goes past 900000 on call 56251 (900016), stats are generated, and counting starts again from
    /// 0.
    /// </summary>
    public static void Update()
    {
        statsTimer += TimeMgr.timeElapsed;
        if (statsTimer > fifteenMinsInMS)
        {
            GeneratePlayerStats();
            statsTimer = 0;
        }
    }

    /// <summary>
    /// An account counts as existing when its folder is present; the files inside are not checked.
    /// The ID is lowercased, which changes nothing for the numeric IDs built with ulong.ToString by
    /// the other methods.
    /// </summary>
    public static bool AccountExists(string steamID)
    {
        string fullpath = Globals.IOPath + "\\" + "Accounts" + "\\" + steamID.ToLower();
        if (Directory.Exists(fullpath))
            return true;
        else
            return false;
    }


    public static bool CreateAccountSteam(string playerName, ulong steamID, string ip)
    {
        // Only name, steamID and lastIP are set on this Player. Every other field keeps whatever
        // the Player(-1) constructor gives it, and those values become the first character.txt.
        tempPlayer = new Player(-1);
        tempPlayer.name = playerName;
        tempPlayer.steamID = steamID;
        tempPlayer.lastIP = ip;

        // The check reuses the same folder path that the create branch builds, so a second call
        // for the same ID takes the early return.
        bool alreadyExists = AccountExists(steamID.ToString());

        // Check to see if an account already exists
        if (alreadyExists)
        {
            // An existing account is left alone and this still returns true. The name and IP
            // passed in are not written over the stored ones.
            Globals.refToMain.WriteToConnectionLog(playerName + "." + steamID.ToString() + " account exists.");
            return true;
        }
        else
        {
            // Create account
            try
            {
                string fullpath = Globals.IOPath + "\\" + "Accounts" + "\\" + steamID.ToString();
                // The folder must exist before the save call, because SavePlayerToDatabase returns
                // false without writing when AccountExists finds no folder.
                Directory.CreateDirectory(fullpath);

                // Its boolean result is not used. Only an exception that reaches the catch makes
                // this method return false.
                SavePlayerToDatabase(tempPlayer);

                Globals.refToMain.WriteToConnectionLog("Account created for: " + playerName + "." + steamID.ToString());
                return true;
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Exception creating account for : " + playerName + "." + steamID.ToString());
                return false;
            }
        }
    }

    /// <summary>
    /// Fills p from character.txt and then from the three weapon files. It returns true only when
    /// the account folder exists and all four loads succeed. A missing folder resets p to defaults
    /// and returns before any weapon load.
    /// </summary>
    public static bool LoadPlayerFromDataBase(Player p, string steamID)
    {
        if(!AccountExists(steamID))
        {
            Globals.refToMain.WriteToConnectionLog(" *Attempted to load non-existant account: " + steamID);
            p.LoadDefaultStats();
            return false;
        }

        // Same folder layout that SavePlayerToDatabase writes to.
        string characterFilePath = Globals.IOPath + "\\" + "Accounts" + "\\" + steamID + "\\character.txt";

        bool successfulCharacterFileLoad = false;

        try
        {
            StreamReader sr = new StreamReader(characterFilePath);

            string line;

            string[] lineIn;

            string prefix, suffix;
            prefix = "";
            suffix = "";

            // Iterate over each word in the file.
            while ((line = sr.ReadLine()) != null)
            {
                // Split() with no arguments splits on any whitespace and keeps empty entries. For
                // example, "name Big  Ship" gives ["name","Big","","Ship"], and the rejoin below
                // rebuilds "Big  Ship". A saved empty name, "name ", gives ["name",""] and reads
                // back as "".
                lineIn = line.Split();

                // Lines with fewer than two pieces, such as a bare key or a blank line, are
                // skipped without changing p.
                if (lineIn.Length >= 2)
                {
                    // prefix and suffix are reassigned for every line that passes the length
                    // check, so a value from one line never carries over to the next.
                    prefix = lineIn[0];
                    if (lineIn.Length == 2)
                    {
                        suffix = lineIn[1];
                    }
                    else
                    {
                        // concat lines together for display name with/out spaces.
                        suffix = "";
                        // Joins pieces 1..n-1 with single spaces, so any whitespace inside a value
                        // other than spaces comes back as spaces.
                        for (int i = 1; i < lineIn.Length; i++)
                        {
                            suffix += lineIn[i];
                            // not last
                            if (i < lineIn.Length - 1)
                            {
                                suffix += " ";
                            }
                        }
                    }

                    // Set playerStat accordingly to file in.
                    switch (prefix)
                    {
                        // Each key matches a label written by SavePlayerToDatabase. A key with no
                        // case is ignored, and when a key appears twice the later line wins.
                        case "name":
                            p.name = suffix;
                            break;
                        case "steamID":
                            // Overwrites the steamID passed in with the value stored in the file.
                            p.steamID = UInt64.Parse(suffix);
                            break;
                        case "lastIP":
                            p.lastIP = suffix;
                            break;
                        case "level":
                            // Int32.Parse throws on text that is not a whole number in range. The
                            // throw jumps to the catch, which replaces every field already read
                            // with defaults.
                            p.level = Int32.Parse(suffix);
                            break;
                        case "credits":
                            p.credits = Int32.Parse(suffix);
                            break; ;
                        case "neuralium":
                            p.neuralium = Int32.Parse(suffix);
                            break; ;
                        case "alienKills":
                            p.alienKills = Int32.Parse(suffix);
                            break;
                        case "pirateKills":
                            p.pirateKills = Int32.Parse(suffix);
                            break;
                        case "geonoidKills":
                            p.geonoidKills = Int32.Parse(suffix);
                            break;
                        case "superEliteKills":
                            p.superEliteKills = Int32.Parse(suffix);
                            break;
                        case "blobKills":
                            p.blobKills = Int32.Parse(suffix);
                            break;
                        case "playerKills":
                            p.playerKills = Int32.Parse(suffix);
                            break;
                        case "deaths":
                            p.deaths = Int32.Parse(suffix);
                            break;
                        case "totalWeaponsPickedUp":
                            p.totalWeaponsPickedUp = uint.Parse(suffix);
                            break;
                        case "totalWeaponsFound":
                            p.totalWeaponsFound = uint.Parse(suffix);
                            break;
                        case "totalShotsFired":
                            p.totalShotsFired = uint.Parse(suffix);
                            break;
                        case "totalStarterGunKills":
                            p.totalStarterGunKills = uint.Parse(suffix);
                            break;
                        case "shieldMods":
                            p.shieldMods = Int32.Parse(suffix);
                            break;
                        case "shieldRechargeMods":
                            p.shieldRechargeMods = Int32.Parse(suffix);
                            break;
                        case "armorMods":
                            p.armorMods = Int32.Parse(suffix);
                            break;
                        case "armorRepairMods":
                            p.armorRepairMods = Int32.Parse(suffix);
                            break;
                        case "hullMods":
                            p.hullMods = Int32.Parse(suffix);
                            break;
                        case "hullRepairMods":
                            p.hullRepairMods = Int32.Parse(suffix);
                            break;
                        case "gunDamageMods":
                            p.gunDamageMods = Int32.Parse(suffix);
                            break;
                        case "gunCooldownMods":
                            p.gunCooldownMods = Int32.Parse(suffix);
                            break;
                        // The file key is criticalDamageMods but the field is gunCriticalMods. The
                        // save side writes the same key, so both sides must be renamed together.
                        case "criticalDamageMods":
                            p.gunCriticalMods = Int32.Parse(suffix);
                            break;
                        case "teleportRangeMods":
                            p.teleportRangeMods = Int32.Parse(suffix);
                            break;
                        case "teleportCooldownMods":
                            p.teleportCooldownMods = Int32.Parse(suffix);
                            break;
                        case "shieldCapacitorLevel":
                            p.shieldCapacitorLevel = Int32.Parse(suffix);
                            break;
                        case "shieldRechargerLevel":
                            p.shieldRechargerLevel = Int32.Parse(suffix);
                            break;
                        case "armorPlatingLevel":
                            p.armorPlatingLevel = Int32.Parse(suffix);
                            break;
                        case "armorRepairLevel":
                            p.armorRepairLevel = Int32.Parse(suffix);
                            break;
                        case "hullPlatingLevel":
                            p.hullPlatingLevel = Int32.Parse(suffix);
                            break;
                        case "hullRepairLevel":
                            p.hullRepairLevel = Int32.Parse(suffix);
                            break;
                        case "weaponReactorLevel":
                            p.weaponReactorLevel = Int32.Parse(suffix);
                            break;
                        default:
                            break;
                    }
                }
            }

            // Reached only when every line parsed without throwing.
            sr.Close();
            successfulCharacterFileLoad = true;
        }
        catch (Exception e)
        {
            // Defaults replace any values already parsed, so a partly read file never leaves a mix
            // of stored and default stats.
            p.LoadDefaultStats();
            Globals.refToMain.WriteToConnectionLog(" *Exception while loading account: " + steamID + Environment.NewLine + e.ToString());
            successfulCharacterFileLoad = false;
        }
        // load CPPNs
        string cppnMainWeaponFile = Globals.IOPath + "\\" + "Accounts" + "\\" + steamID + "\\weapon1.txt";
        string cppnMidWeaponFile = Globals.IOPath + "\\" + "Accounts" + "\\" + steamID + "\\weapon2.txt";
        string cppnBackWeaponFile = Globals.IOPath + "\\" + "Accounts" + "\\" + steamID + "\\weapon3.txt";

        // The weapon files are loaded even when character.txt failed. Index 0, 1 and 2 map to
        // weapon1, weapon2 and weapon3, and each load uses the bias node and value from
        // cgNEATManager.
        bool mainWeaponSuccess = p.cppnArray[0].LoadFromFile(cppnMainWeaponFile, cgNEATManager.biasNode, cgNEATManager.biasValue);
        bool midWeaponSuccess = p.cppnArray[1].LoadFromFile(cppnMidWeaponFile, cgNEATManager.biasNode, cgNEATManager.biasValue);
        bool backWeaponSuccess = p.cppnArray[2].LoadFromFile(cppnBackWeaponFile, cgNEATManager.biasNode, cgNEATManager.biasValue);

        // The nested checks mean that all four loads must have succeeded to return true.
        if(successfulCharacterFileLoad)
        {
            if (mainWeaponSuccess)
            {
                if (midWeaponSuccess)
                {
                    if (backWeaponSuccess)
                        return true;
                }
            }
        }
        // failed
        return false;
    }

    /// <summary>
    /// Rewrites character.txt in full, one "key value" line per stat in the order the loader's
    /// switch expects, then saves the three weapon CPPNs. It returns true only if all four writes
    /// succeed. An account whose folder is missing is refused before anything is written.
    /// </summary>
    public static bool SavePlayerToDatabase(Player p)
    {
        // never created an account
        if(!AccountExists(p.steamID.ToString()))
        {
            Globals.refToMain.WriteToConnectionLog(" *Attempted to save non-existing account file: " + p.name);
            return false;
        }

        bool successfulCharacterFileSave = false;
        
        string characterFilePath = Globals.IOPath + "\\" + "Accounts" + "\\" + p.steamID.ToString() + "\\character.txt";
        

        try
        {
            // Opening the path this way creates the file or truncates an existing one, so every
            // save replaces the whole file.
            StreamWriter sw = new StreamWriter(characterFilePath);

            // The name is written as-is, spaces included. The loader rejoins everything after the
            // first space to restore it.
            sw.WriteLine("name " + p.name);
            sw.WriteLine("steamID " + p.steamID.ToString());
            sw.WriteLine("lastIP " + p.lastIP);
            sw.WriteLine("level " + p.level.ToString());
            sw.WriteLine("credits " + p.credits.ToString());
            sw.WriteLine("neuralium " + p.neuralium.ToString());
            sw.WriteLine("alienKills " + p.alienKills.ToString());
            sw.WriteLine("pirateKills " + p.pirateKills.ToString());
            sw.WriteLine("geonoidKills " + p.geonoidKills.ToString());
            sw.WriteLine("superEliteKills " + p.superEliteKills.ToString());
            sw.WriteLine("blobKills " + p.blobKills.ToString());
            sw.WriteLine("playerKills " + p.playerKills.ToString());
            sw.WriteLine("deaths " + p.deaths.ToString());
            sw.WriteLine("totalWeaponsPickedUp " + p.totalWeaponsPickedUp.ToString());
            sw.WriteLine("totalWeaponsFound " + p.totalWeaponsFound.ToString());
            sw.WriteLine("totalShotsFired " + p.totalShotsFired.ToString());
            sw.WriteLine("totalStarterGunKills " + p.totalStarterGunKills.ToString());
            sw.WriteLine("shieldMods " + p.shieldMods.ToString());
            sw.WriteLine("shieldRechargeMods " + p.shieldRechargeMods.ToString());
            sw.WriteLine("armorMods " + p.armorMods.ToString());
            sw.WriteLine("armorRepairMods " + p.armorRepairMods.ToString());
            sw.WriteLine("hullMods " + p.hullMods.ToString());
            sw.WriteLine("hullRepairMods " + p.hullRepairMods.ToString());
            sw.WriteLine("gunDamageMods " + p.gunDamageMods.ToString());
            sw.WriteLine("gunCooldownMods " + p.gunCooldownMods.ToString());
            // Key and field names differ here, matching the criticalDamageMods case in the loader.
            sw.WriteLine("criticalDamageMods " + p.gunCriticalMods.ToString());
            sw.WriteLine("teleportRangeMods " + p.teleportRangeMods.ToString());
            sw.WriteLine("teleportCooldownMods " + p.teleportCooldownMods.ToString());
            sw.WriteLine("shieldCapacitorLevel " + p.shieldCapacitorLevel.ToString());
            sw.WriteLine("shieldRechargerLevel " + p.shieldRechargerLevel.ToString());
            sw.WriteLine("armorPlatingLevel " + p.armorPlatingLevel.ToString());
            sw.WriteLine("armorRepairLevel " + p.armorRepairLevel.ToString());
            sw.WriteLine("hullPlatingLevel " + p.hullPlatingLevel.ToString());
            sw.WriteLine("hullRepairLevel " + p.hullRepairLevel.ToString());
            sw.WriteLine("weaponReactorLevel " + p.weaponReactorLevel.ToString());

            sw.Flush();
            sw.Close();
            successfulCharacterFileSave = true;
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception saving player stats to file: " + p.name);
            successfulCharacterFileSave = false;
        }
        //save CPPNs
        string cppnMainWeaponFile = Globals.IOPath + "\\" + "Accounts" + "\\" + p.steamID.ToString() + "\\weapon1.txt";
        string cppnMidWeaponFile = Globals.IOPath + "\\" + "Accounts" + "\\" + p.steamID.ToString() + "\\weapon2.txt";
        string cppnBackWeaponFile = Globals.IOPath + "\\" + "Accounts" + "\\" + p.steamID.ToString() + "\\weapon3.txt";

        // The weapon saves run even if writing character.txt threw. Slot i goes to
        // weapon(i+1).txt, the same mapping the loader uses.
        bool mainWeaponSuccess = p.cppnArray[0].SaveToFile(cppnMainWeaponFile);
        bool midWeaponSuccess = p.cppnArray[1].SaveToFile(cppnMidWeaponFile);
        bool backWeaponSuccess = p.cppnArray[2].SaveToFile(cppnBackWeaponFile);

        // Logged after every attempt, whether or not the individual saves succeeded.
        Globals.refToMain.WriteToEventLog("Saved player " + p.name +" to database.");

        if (successfulCharacterFileSave)
        {
            if (mainWeaponSuccess)
            {
                if (midWeaponSuccess)
                {
                    if (backWeaponSuccess)
                        return true;
                }
            }
        }
        return false;            
    }

    /// <summary>
    /// Archives the CPPN whose id equals lastPVPKillWeaponID to PVPArchive\cppn&lt;id&gt;.txt; for
    /// example, id 42 gives cppn42.txt. An id of 0 skips everything, only the first matching slot
    /// is used, and an existing archive file is never overwritten.
    /// </summary>
    public static void SavePVPWeaponToDatabase(Player p)
    {
        int cppnID = p.lastPVPKillWeaponID;
        if(cppnID != 0)
        {
            for(int i = 0; i < p.cppnArray.Length; i++)
            {
                if(p.cppnArray[i].id == cppnID)
                {
                    string cppnFile = Globals.IOPath + "\\" + "PVPArchive" + "\\" + "cppn" + cppnID.ToString() + ".txt";
                    // break leaves the loop, and since nothing follows it, the method ends the
                    // same way the return below does.
                    if(File.Exists(cppnFile))
                        break;
                    p.cppnArray[i].SaveToFile(cppnFile);
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds playerStats.txt from scratch. It loads each account folder into a fresh Player and
    /// writes one space-separated line of label: value pairs per account that loads fully, then
    /// broadcasts a notice. Update calls it on its timer, and it can also be called directly.
    /// </summary>
    public static void GeneratePlayerStats()
    {
        Globals.refToMain.ClearPlayerLog();
        Globals.refToMain.WriteToPlayersLog("Player stats generation started ...");

        string allAccountsDirectory = Globals.IOPath + "\\" + "Accounts" + "\\";

        // The returned paths start with allAccountsDirectory as given, including its trailing
        // backslash, which is what the Replace below relies on.
        string[] accountsDirectories = Directory.GetDirectories(allAccountsDirectory);
        
        string statsPath = playerStatsDirectory + "\\playerStats.txt";
        // Opened outside the per-account try, and it overwrites any previous stats file.
        StreamWriter sw = new StreamWriter(statsPath);
        Globals.refToMain.WriteToPlayersLog("Stats file path: " + statsPath);
        // go through each directory
        foreach (string dir in accountsDirectories)
        {
            // do each thing
            Player tempPStat = new Player();

            // Removing the shared prefix leaves the folder name. For example,
            // IOPath\Accounts\12345 becomes "12345", which is then used as the account key.
            string steamID = dir.Replace(allAccountsDirectory, "");

            try
            {
                // An account that fails any of its four loads is skipped and gets no line in the
                // output.
                bool accountLoadSucceed = LoadPlayerFromDataBase(tempPStat, steamID);

                if (!accountLoadSucceed)
                    continue;

                // write stats to file
                string workingName = tempPStat.name.Replace(" ", "_");
                // The name is turned into a single token with no brackets or slashes. For example,
                // "[AB] Cat/Dog" becomes "[AB]_Cat/Dog", then "(AB)_Cat/Dog", then "(AB)_Cat_Dog".
                workingName = workingName.Replace("[", "(");
                workingName = workingName.Replace("]", ")");
                workingName = workingName.Replace("\\", "_");
                workingName = workingName.Replace("/", "_");

                // The labels here are display names, such as shield: for shieldMods. They are not
                // the keys of character.txt, so this file cannot be read back with the loader.
                sw.Write(workingName);
                sw.Write(" level: " + tempPStat.level.ToString());
                sw.Write(" playerKills: " + tempPStat.playerKills.ToString());
                sw.Write(" alienKills: " + tempPStat.alienKills.ToString());
                sw.Write(" pirateKills: " + tempPStat.pirateKills.ToString());
                sw.Write(" geonoidKills: " + tempPStat.geonoidKills.ToString());
                sw.Write(" blobKills: " + tempPStat.blobKills.ToString());
                sw.Write(" superEliteKills: " + tempPStat.superEliteKills.ToString());
                sw.Write(" credits: " + tempPStat.credits.ToString());
                sw.Write(" neuralium: " + tempPStat.neuralium.ToString());
                sw.Write(" deaths: " + tempPStat.deaths.ToString());
                sw.Write(" weaponsFound: " + tempPStat.totalWeaponsFound.ToString());
                sw.Write(" weaponsPickedUp: " + tempPStat.totalWeaponsPickedUp.ToString());
                sw.Write(" shotsFired: " + tempPStat.totalShotsFired.ToString());
                sw.Write(" starterGunKills: " + tempPStat.totalStarterGunKills.ToString());
                sw.Write(" shield: " + tempPStat.shieldMods.ToString());
                sw.Write(" shieldRecharge: " + tempPStat.shieldRechargeMods.ToString());
                sw.Write(" armor: " + tempPStat.armorMods.ToString());
                sw.Write(" armorRepair: " + tempPStat.armorRepairMods.ToString());
                sw.Write(" hull: " + tempPStat.hullMods.ToString());
                sw.Write(" hullRepair: " + tempPStat.hullRepairMods.ToString());
                sw.Write(" gunDamage: " + tempPStat.gunDamageMods.ToString());
                sw.Write(" gunCooldown: " + tempPStat.gunCooldownMods.ToString());
                sw.Write(" gunCritical: " + tempPStat.gunCriticalMods.ToString());
                sw.Write(" teleportRange: " + tempPStat.teleportRangeMods.ToString());
                sw.Write(" teleportCooldown: " + tempPStat.teleportCooldownMods.ToString());
                sw.Write(" shieldCapacitorLvl: " + tempPStat.shieldCapacitorLevel.ToString());
                sw.Write(" shieldRechargerLvl: " + tempPStat.shieldRechargerLevel.ToString());
                sw.Write(" armorPlatingLvl: " + tempPStat.armorPlatingLevel.ToString());
                sw.Write(" armorRepairSystemLvl: " + tempPStat.armorRepairLevel.ToString());
                sw.Write(" hullPlatingLvl: " + tempPStat.hullPlatingLevel.ToString());
                sw.Write(" hullRepairSystemLvl: " + tempPStat.hullRepairLevel.ToString());
                sw.Write(" weaponReactorLvl: " + tempPStat.weaponReactorLevel.ToString());
                sw.Write(Environment.NewLine);
            }
            catch
            {
                // An exception for one account is logged, and the loop moves on to the next.
                Globals.refToMain.WriteToPlayersLog(" *Exception processing account file.");
            }
        }
                
        sw.Flush();
        sw.Close();

        // The count is the number of folders found, including any that were skipped.
        Globals.refToMain.WriteToPlayersLog("Player stats generation complete." + Environment.NewLine + "Total Accounts processed: " + accountsDirectories.Length.ToString());

        GALLAVOServer.BroadCast("Public stats updated.");
    }
}
