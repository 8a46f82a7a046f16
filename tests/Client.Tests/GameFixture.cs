using System;
using System.Collections.Concurrent;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Xunit;

/// <summary>
/// One running game for every test of the "Game" collection (MonoGame allows one Game a process).
/// It is created as Program.cs creates it and advanced a frame at a time with RunOneFrame, on a
/// thread of its own: the window and its OpenGL context belong to the thread that made them, and
/// xunit may run tests on other threads. It needs a display (the test command runs under
/// xvfb-run). Settings and the crash log start fresh, and the Steam stand-in's storage is an empty
/// folder of this run.
/// </summary>
public class GameFixture : IDisposable
{
    public GalacticArmsRace.GalacticArmsRace game;

    private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    private readonly Thread thread;

    /// <summary>
    /// OpenAL reads the process environment, which Environment.SetEnvironmentVariable does not
    /// change on Linux.
    /// </summary>
    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    public GameFixture()
    {
        // With no sound card OpenAL needs its null driver.
        if (Environment.GetEnvironmentVariable("ALSOFT_DRIVERS") == null)
        {
            setenv("ALSOFT_DRIVERS", "null", 0);
        }
        string cloud = Path.Combine(Path.GetTempPath(), "gallavo-tests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("STEAM_CLOUD_DIR", cloud);
        if (Directory.Exists(cloud)) Directory.Delete(cloud, true);
        File.Delete(Path.Combine(Globals.IOPath, "Save", "Settings.txt"));
        File.Delete(Path.Combine(Globals.IOPath, "Save", "CrashLog.txt"));

        thread = new Thread(() =>
        {
            foreach (Action action in work.GetConsumingEnumerable())
            {
                action();
            }
        });
        thread.IsBackground = true;
        thread.Start();

        // The first frame initializes the game and runs the whole load; it ends on the first logo.
        Do(() =>
        {
            game = new GalacticArmsRace.GalacticArmsRace();
            game.RunOneFrame();
        });
    }

    /// <summary>
    /// Runs the action on the game's thread and waits for it; an exception is thrown here.
    /// </summary>
    public void Do(Action action)
    {
        Exception error = null;
        using (ManualResetEventSlim done = new ManualResetEventSlim())
        {
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            done.Wait();
        }
        if (error != null)
        {
            throw new Exception("on the game thread", error);
        }
    }

    /// <summary>
    /// Runs count whole frames (Update and Draw).
    /// </summary>
    public void Frames(int count)
    {
        Do(() =>
        {
            for (int i = 0; i < count; i++)
            {
                game.RunOneFrame();
            }
        });
    }

    public void Dispose()
    {
        work.CompleteAdding();
        thread.Join(5000);
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
