/*
 * Drives the title sequence and the main-menu screens of the shared running game through their own
 * entry points, then checks the game state, the saved files and what reaches the desktop. Keys are
 * held by adding them to MonoGame's private key list around two InputManager.UpdateKeyboard calls.
 * Clicks are written straight in as a pressed-then-released pair of mouse states before a screen's
 * Update runs. Private fields and methods are reached by name through the Get and Call helpers.
 * Most tests put back the saves, bindings, settings or flags they change and end at the main menu,
 * so the other tests in the "Game" collection start from a known place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// The start and the main menu's jobs, on the shared running game: keys go in where MonoGame
/// reads them, clicks as the mouse state the buttons read, then the screen's own Update.
/// </summary>
[Collection("Game")]
public class MainMenuTests
{
    /// <summary>
    /// Every test in the "Game" collection shares this fixture, so state left behind here carries
    /// into the other classes' tests.
    /// </summary>
    readonly GameFixture game;

    public MainMenuTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>
    /// Finds the field whatever its visibility and reads it from `from`, which is null for a static
    /// field. GetField returns null for a missing name, so a renamed field fails here with a
    /// NullReferenceException rather than with an assertion.
    /// </summary>
    static object Get(Type type, string name, object from = null)
    {
        return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).GetValue(from);
    }

    /// <summary>
    /// Invokes a parameterless method by name on `on`, or as a static method when `on` is null. The
    /// null argument array only suits methods that take no parameters.
    /// </summary>
    static void Call(Type type, string name, object on = null)
    {
        type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).Invoke(on, null);
    }

    /// <summary>A key pressed for one UpdateKeyboard and released for the next.</summary>
    static void Press(Keys key)
    {
        // The key goes into MonoGame's private held-key list, so the UpdateKeyboard that follows
        // reads it as down.
        List<Keys> keys = (List<Keys>)Get(typeof(Keyboard), "_keys");
        keys.Add(key);
        InputManager.UpdateKeyboard();
        keys.Remove(key);
        // Updating again after removing the key leaves nothing held, so the key does not stay down
        // into later frames or tests.
        InputManager.UpdateKeyboard();
    }

    /// <summary>A left click released at layout (x, y) scaled to the screen, then update.</summary>
    static void Click(float x, float y, Action update)
    {
        // Layout units times uiScale give screen pixels, and the +2 lands just inside the
        // control's top-left corner. For example, with uiScale 0.75, layout (16, 18) becomes (14,
        // 15).
        int px = (int)(x * UIManager.uiScale) + 2;
        int py = (int)(y * UIManager.uiScale) + 2;
        // An old state that is pressed and a current state that is released make a click that
        // completes on this update.
        InputManager.oldMouseState = new MouseState(px, py, 0, ButtonState.Pressed, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        InputManager.mouseState = new MouseState(px, py, 0, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
        update();
    }

    static string Status()
    {
        // statusMsg is the main menu's private status line, where the screen reports the result of
        // an action.
        return ((StringBox)Get(typeof(MainMenuScreen), "statusMsg")).text;
    }

    static float FirstLineY(Type screen, string list)
    {
        // The named field on the screen holds a ScrollingTextList, whose private scrollingTextList
        // holds the lines. The first line's Y shows whether the text has moved, and an empty list
        // throws here.
        object texts = Get(typeof(ScrollingTextList), "scrollingTextList", Get(screen, list));
        return ((List<ScrollingText>)texts)[0].position.Y;
    }

    [Fact]
    public void StartGoesFromTheLogosToTheMainMenuOnAKey()
    {
        game.Do(() =>
        {
            // Each Space press is checked at once: the first moves from the first logo to the
            // second, and the second moves on to the main menu.
            StateManager.BeginStateAtMineVexLogo();
            Press(Keys.Space);
            Assert.Equal(State.atValdaviaLogo, StateManager.gameState);
            Press(Keys.Space);
            Assert.Equal(State.atMainMenu, StateManager.gameState);
        });
        // Two whole frames confirm that the main menu holds and is not left by a later update.
        game.Frames(2);
        Assert.Equal(State.atMainMenu, StateManager.gameState);
    }

    [Fact]
    public void IntroScrollsPausesAndLeavesOnEscapeAndCreditsOnBack()
    {
        game.Do(StateManager.BeginStateIntroduction);
        game.Frames(3);
        // Three frames let the intro start before the first line's Y is taken. Three more frames
        // must move the line up, to a smaller Y.
        float y = FirstLineY(typeof(IntroductionScreen), "introTextList");
        game.Frames(3);
        Assert.True(FirstLineY(typeof(IntroductionScreen), "introTextList") < y);

        // While the intro is paused, the line's Y must stay exactly the same across three frames.
        IntroductionScreen.PressPauseButton();
        y = FirstLineY(typeof(IntroductionScreen), "introTextList");
        game.Frames(3);
        Assert.Equal(y, FirstLineY(typeof(IntroductionScreen), "introTextList"));
        game.Do(() => Press(Keys.Escape));
        Assert.Equal(State.atMainMenu, StateManager.gameState);

        game.Do(StateManager.BeginStateCredits);
        game.Frames(3);
        // On the credits screen, a click at layout (16, 18) is the back control, and it returns to
        // the main menu.
        game.Do(() => Click(16, 18, CreditsScreen.Update));
        Assert.Equal(State.atMainMenu, StateManager.gameState);
    }

    [Fact]
    public void OptionsAreWrittenToSettingsAndReadBack()
    {
        // PressApplyButton writes this Settings.txt under IOPath, and LoadGameSettings reads it.
        string settings = Path.Combine(Globals.IOPath, "Save", "Settings.txt");
        game.Do(() =>
        {
            StateManager.BeginStateOptions();
            // A fullscreen size must be a display mode, so the resolution is tried windowed.
            bool fullscreen = Globals.graphicsDevMgr.IsFullScreen;
            if (fullscreen) OptionsScreen.ToggleFullScreen();
            Assert.False(Globals.graphicsDevMgr.IsFullScreen);
            // The volume is taken before the up button is pressed, so the test can check that it
            // rose.
            float volume = SoundManager.soundEffectVolume;
            Call(typeof(OptionsScreen), "PressSoundEffectsUpButton");
            OptionsScreen.ToggleBloomEffect();
            ((StringBox)Get(typeof(OptionsScreen), "stringBoxScreenWidth")).SetText("800");
            ((StringBox)Get(typeof(OptionsScreen), "stringBoxScreenHeight")).SetText("600");
            // Below the minimum, so raised to 1024x720; it recreates the bloom component.
            OptionsScreen.PressApplyButton();
            // The height comes back as 720 rather than the requested 600, which shows the raise to
            // the minimum size took effect.
            Assert.Equal(720, Globals.graphicsDevMgr.PreferredBackBufferHeight);
            string[] lines = File.ReadAllLines(settings);
            // The first four lines hold width, height, fullscreen and bloom, in that order. Bloom
            // reads False after the single toggle above.
            Assert.Equal(new[] { "screenWidth 1024", "screenHeight 720", "fullscreen False", "bloomEffect False" }, lines[0..4]);
            Assert.True(SoundManager.soundEffectVolume > volume);

            // Read back as at the next start.
            float saved = SoundManager.soundEffectVolume;
            // Bloom and volume are moved away from their saved values, so reading the file back
            // has to change both. LoadGameSettings is private and is called on the fixture's game
            // instance.
            Globals.bloomEffect.Visible = true;
            SoundManager.SetSoundEffectVolume(0);
            Call(typeof(GalacticArmsRace.GalacticArmsRace), "LoadGameSettings", game.game);
            Assert.False(Globals.bloomEffect.Visible);
            Assert.Equal(saved, SoundManager.soundEffectVolume);

            // Toggles bloom back, applies a height of 768 and restores the fullscreen mode, so the
            // following tests run with the display as it was.
            OptionsScreen.ToggleBloomEffect();
            ((StringBox)Get(typeof(OptionsScreen), "stringBoxScreenHeight")).SetText("768");
            OptionsScreen.PressApplyButton();
            if (fullscreen) OptionsScreen.ToggleFullScreen();
            Assert.Equal(fullscreen, Globals.graphicsDevMgr.IsFullScreen);
            Press(Keys.Escape);
            Assert.Equal(State.atMainMenu, StateManager.gameState);
        });
    }

    [Fact]
    public void KeyBindingRefusesEscapeAndIsWrittenToKeysAndReadBack()
    {
        game.Do(() =>
        {
            // Entry 0 of the private inputMapList is the strafe-left map, and it is expected to be
            // bound to A before this test.
            InputMapSet set = InputManager.inputMapSet;
            InputMap strafeLeft = ((List<InputMap>)Get(typeof(InputMapSet), "inputMapList", set))[0];
            // Escape is tried first and must leave the binding at "A"; J is tried second and must
            // take. Each try begins an edit, then runs one mapping update with the key down and
            // another with it up.
            foreach (Keys key in new[] { Keys.Escape, Keys.J })
            {
                strafeLeft.BeginEdit();
                InputManager.keyboardState = new KeyboardState(key);
                set.UpdateInputMapping();
                InputManager.keyboardState = new KeyboardState();
                set.UpdateInputMapping();
                Assert.Equal(key == Keys.J ? "J" : "A", set.GetKeyName(InputAction.STRAFE_LEFT));
            }
            // Binding J also wrote Keys.txt, which starts with the strafe-left entry.
            Assert.StartsWith("StrafeLeft J\n", SteamManager.GetFileOnRemoteStorage("Keys.txt"));
            set.InitFromFile();
            Assert.Equal("J", set.GetKeyName(InputAction.STRAFE_LEFT));

            // InitFromFile rebuilt the maps, so the strafe-left map is fetched again before it is
            // bound back to A and saved.
            strafeLeft = ((List<InputMap>)Get(typeof(InputMapSet), "inputMapList", set))[0];
            strafeLeft.SetKey(Keys.A);
            set.SaveToFile();
        });
    }

    [Fact]
    public void DataShowsTheLevelsAndResetsSpThroughSteamStorage()
    {
        game.Do(() =>
        {
            // Both saves are written straight to remote storage, so the data screen has known
            // levels, 7 and 4, to show.
            SteamManager.SaveFileOnRemoteStorage("SPSave.txt", "level 7\n");
            SteamManager.SaveFileOnRemoteStorage("MPSave.txt", "level 4\n");
            // The character in play has its own values, which the reset must not write.
            Globals.player.highScore = 4321;
            Globals.player.shieldCapacitor.Install(9);
            StateManager.BeginStateAtDataMenu();
            Assert.Equal("7", ((StringBox)Get(typeof(DataMgmtScreen), "sBoxSpLevel")).text);
            Assert.Equal("4", ((StringBox)Get(typeof(DataMgmtScreen), "sBoxMpLevel")).text);

            // The click at layout (1124, 390) must reset only the SP save: level 1,
            // shieldCapacitor 5 and highScore 0 are written, the live player's values are not, and
            // MPSave.txt stays exactly as written.
            Click(1124, 390, DataMgmtScreen.Update);
            Assert.Equal("1", ((StringBox)Get(typeof(DataMgmtScreen), "sBoxSpLevel")).text);
            Assert.Contains("\nlevel 1\n", SteamManager.GetFileOnRemoteStorage("SPSave.txt"));
            Assert.Contains("\nshieldCapacitor 5\n", SteamManager.GetFileOnRemoteStorage("SPSave.txt"));
            Assert.Contains("\nhighScore 0\n", SteamManager.GetFileOnRemoteStorage("SPSave.txt"));
            Assert.Equal("level 4\n", SteamManager.GetFileOnRemoteStorage("MPSave.txt"));
            // Puts the live player's values back and returns to the main menu.
            Globals.player.highScore = 0;
            Globals.player.shieldCapacitor.Install(5);
            StateManager.BeginStateAtMainMenu();
        });
    }

    [Fact]
    public void WebButtonsOpenTheirPagesInTheDesktopsBrowser()
    {
        // The desktop's opener is a script that writes the page it is given.
        string dir = Directory.CreateTempSubdirectory().FullName;
        string opened = Path.Combine(dir, "opened.txt");
        // The script appends its first argument as one line of opened.txt. The file gets read and
        // execute rights for the user, so the shell can run it.
        File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
        File.SetUnixFileMode(Path.Combine(dir, "xdg-open"), UnixFileMode.UserRead | UnixFileMode.UserExecute);
        string path = Environment.GetEnvironmentVariable("PATH");
        // Putting dir in front of PATH makes this script the xdg-open that is found first.
        Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
        try
        {
            game.Do(() =>
            {
                StateManager.BeginStateAtMainMenu();
                // bottom is the screen height in layout units less 51, a row near the lower edge.
                // The four buttons lie 240 layout units apart along it.
                float bottom = Globals.graphicsDevMgr.PreferredBackBufferHeight / UIManager.uiScale - 51;
                int count = 0;
                foreach (float x in new float[] { 450, 690, 930, 1170 })
                {
                    MainMenuScreen.SetStatusMsg("");
                    Click(x, bottom, MainMenuScreen.Update);
                    // An empty status after the click means the button reported no error.
                    Assert.Equal("", Status());
                    count++;
                    // The opener runs outside the game, so the loop waits up to 100 × 50 ms (five
                    // seconds) for the file to reach `count` lines. Waiting before the next click
                    // keeps the lines in click order.
                    for (int i = 0; i < 100 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < count); i++)
                    {
                        Thread.Sleep(50);
                    }
                }
            });
            // The four pages must appear in the order their buttons were clicked.
            Assert.Equal(new[] { "http://social-group.example/groups/game/", "http://steamcommunity.com/app/249610/discussions/",
                "http://game-site.example/p/dedicated-server.html", "http://game-site.example/" }, File.ReadAllLines(opened));
        }
        finally
        {
            // PATH is restored even when an assertion fails, so later processes find the desktop's
            // own opener.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [Fact]
    public void SpAndMpMenusLoadTheirSavesAndLeaveOnBackAndEscape()
    {
        game.Do(() =>
        {
            // Each of the SP and MP buttons loads its save and reports that in the main menu's
            // status line. SP is left by the back control at (16, 18), MP by Escape.
            MainMenuScreen.PressSpButton();
            Assert.Equal(State.atSPMenu, StateManager.gameState);
            Assert.Equal("SP character data loaded from Steam Cloud.", Status());
            Click(16, 18, SpMenuScreen.Update);
            Assert.Equal(State.atMainMenu, StateManager.gameState);

            MainMenuScreen.PressMpButton();
            Assert.Equal(State.atMPMenu, StateManager.gameState);
            Assert.Equal("MP character data loaded from Steam Cloud.", Status());
            Press(Keys.Escape);
            Assert.Equal(State.atMainMenu, StateManager.gameState);

            // From level 10 on, a loaded character keeps the damage it was saved with.
            string save = SteamManager.FileExists("SPSave.txt") ? SteamManager.GetFileOnRemoteStorage("SPSave.txt") : "level 1\n";
            // A level-12 save with set shield, armor and hull values, to check that a loaded
            // character keeps them.
            SteamManager.SaveFileOnRemoteStorage("SPSave.txt", "level 12\ncurrentShield 3\ncurrentArmor 4\ncurrentHull 5\n");
            MainMenuScreen.PressSpButton();
            Assert.Equal(new[] { 3, 4, 5 }, new[] { Globals.player.ship.currentShield, Globals.player.ship.currentArmor, Globals.player.ship.currentHull });
            SteamManager.SaveFileOnRemoteStorage("SPSave.txt", save);
            // Pressing SP again after the earlier save is restored reloads the player from it, so
            // the damage values do not carry on.
            MainMenuScreen.PressSpButton();
            StateManager.BeginStateAtMainMenu();
        });
    }

    /// <summary>
    /// libX11 calls, used only by the crash-screen test to list the top-level windows and close
    /// one, so that test needs an X display.
    /// </summary>
    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
    [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
    [DllImport("libX11.so.6")] static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr mask, long[] xevent);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>
    /// The top-level windows on the display.
    /// </summary>
    static List<IntPtr> Windows()
    {
        // Each helper opens its own display connection and closes it again. IntPtr.Zero selects
        // the display named by the DISPLAY variable.
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        IntPtr root, parent, children;
        int count;
        // XQueryTree fills `children` with an array of `count` window IDs, which are read one
        // pointer-size slot at a time.
        XQueryTree(display, XDefaultRootWindow(display), out root, out parent, out children, out count);
        List<IntPtr> windows = new List<IntPtr>();
        for (int i = 0; i < count; i++)
        {
            windows.Add(Marshal.ReadIntPtr(children, i * IntPtr.Size));
        }
        XCloseDisplay(display);
        return windows;
    }

    /// <summary>
    /// Closes a top-level window as its close box would (WM_DELETE_WINDOW).
    /// </summary>
    static void CloseWindow(IntPtr window)
    {
        IntPtr display = XOpenDisplay(IntPtr.Zero);
        // XClientMessageEvent: type, serial, send_event, display, window, message_type, format,
        // data.l[5], in 8-byte slots; an XEvent is 24 of them.
        long[] xevent = new long[24];
        // The slots follow the layout above: the type, then the display, the window, the
        // WM_PROTOCOLS message type, format 32 (long data), and WM_DELETE_WINDOW in data.l[0].
        // Serial and send_event stay zero.
        xevent[0] = 33;
        xevent[3] = (long)display;
        xevent[4] = (long)window;
        xevent[5] = (long)XInternAtom(display, "WM_PROTOCOLS", false);
        xevent[6] = 32;
        xevent[7] = (long)XInternAtom(display, "WM_DELETE_WINDOW", false);
        // The event is sent straight to the window, without propagation and with an empty event
        // mask.
        XSendEvent(display, window, false, IntPtr.Zero, xevent);
        XCloseDisplay(display);
    }

    /// <summary>
    /// The crash screen (a message box of the window library) stays open on a thread of its own
    /// once the game has gone on, so the test closes it. The crash ends the game, so the test then
    /// takes the crashed flag back for the tests that share it.
    /// </summary>
    [Fact]
    public void AnExceptionInAStateUpdateWritesTheCrashLogAndShowsTheCrashScreen()
    {
        string crashLog = Path.Combine(Globals.IOPath, "Save", "CrashLog.txt");
        // The old log is deleted first, so the assertion reads only this crash's log.
        File.Delete(crashLog);
        Player player = Globals.player;
        game.Do(StateManager.BeginStateAtMainMenu);
        // The window list is taken before the crash, so the crash screen is found as the one new
        // window.
        List<IntPtr> windows = Windows();
        // A null player makes the main menu's update throw during the next frame. It is put back
        // in finally, even if Frames throws.
        Globals.player = null;
        try
        {
            game.Frames(1);
        }
        finally
        {
            Globals.player = player;
        }
        Assert.Contains("System.NullReferenceException", File.ReadAllText(crashLog));
        Assert.True((bool)Get(typeof(GalacticArmsRace.GalacticArmsRace), "crashed"));
        List<IntPtr> crashScreen = Windows().FindAll(w => !windows.Contains(w));
        Assert.Single(crashScreen);
        CloseWindow(crashScreen[0]);
        // Half a second lets the window close before the list is read again.
        Thread.Sleep(500);
        Assert.DoesNotContain(crashScreen[0], Windows());

        // Clearing the private crashed flag lets the game run frames again. Two frames that stay
        // at the main menu confirm this.
        typeof(GalacticArmsRace.GalacticArmsRace).GetField("crashed", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        game.Frames(2);
        Assert.Equal(State.atMainMenu, StateManager.gameState);
    }
}
