using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Lidgren.Network;

//Data management screen. For purging single player or multiplayer characters.
public static class DataMgmtScreen
{
    /// <summary>
    /// Static screen; all state lives for the lifetime of the process.
    /// </summary>
    private static UiContainer uiContainer;

    //strings representing the sp and mp character levels
    private static StringBox sBoxSpLevel, sBoxMpLevel;

    //sp and mp character objects
    private static Player sp, mp;

    //flags to indicate that the characters were ok when loaded and the display is functional (this is primarily for steam cloud hosted users).
    private static bool spDataOk, mpDataOk;

    //Runs once on initialization
    public static void Initialize()
    {
        uiContainer = new UiContainer();

        uiContainer.AddButton(new Button(16, 18, 1, "button-back", null,
        new ClickEvent(StateManager.BeginStateAtMainMenu),
        new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));

        uiContainer.AddBitMap(new BitMap(455, 200, 1, "decor-data-center", UiAlignment.LEFT_TOP));
        //add button for SP data reset
        uiContainer.AddButton(new Button(1124, 390, 1, "button-reset-data", "Warning: resets SP character to level 1!",
        new ClickEvent(DataMgmtScreen.PressResetButtonSp),
        new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));
        //add button for MP data reset
        uiContainer.AddButton(new Button(1124, 674, 1, "button-reset-data", "Warning: resets MP character to level 1!",
        new ClickEvent(DataMgmtScreen.PressResetButtonMp),
        new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP));
   
        //---------------------level sBoxes
        sBoxSpLevel = uiContainer.AddStringBox(new StringBox(680, 394, "200", UIManager.dialogueTextColor,
        FontMgr.font14,
        UiAlignment.LEFT_TOP, false, false, 10));
        sBoxMpLevel = uiContainer.AddStringBox(new StringBox(680, 678, "200", UIManager.dialogueTextColor,
        FontMgr.font14,
        UiAlignment.LEFT_TOP, false, false, 10));
    }
    
    //Retreive the character level from their respective data files, if a file fails to load, show error message.
    public static void UpdateCharacterLevels()
    {
        // Each character is loaded only once. Later calls reuse the cached player and its result
        // flag.
        if (sp == null)
        {
            sp = new Player();
            spDataOk = sp.LoadSPDataFromSteamCloud();
            if (spDataOk)
            {
                sBoxSpLevel.SetText(sp.level.ToString());
            }
            else
            {
                sBoxSpLevel.SetText("Error loading data!");
            }
        }
        if (mp == null)
        {
            mp = new Player();
            mpDataOk = mp.LoadMPDataFromSteamCloud();
            if (mpDataOk)
            {
                sBoxMpLevel.SetText(mp.level.ToString());
            }
            else
            {
                sBoxMpLevel.SetText("Error loading data!");
            }
        }
        // The status line is rewritten on every call from the cached flags.
        if (spDataOk && mpDataOk)
        {
            MainMenuScreen.SetStatusMsg("Characters retrieved from Steam Cloud.");
        }
        else
        {
            MainMenuScreen.SetStatusMsg("Error loading characters from Steam Cloud!");
        }
    }
    
    //reset sp and mp character data to the default
    private static void PressResetButtonSp()
    {
        // When the flag is false, sp may still be null, so the reset runs only after a successful
        // load.
        if(spDataOk)
        {
            sp.ResetSteamSPCharData();
            // The shown level is refreshed from the player after the reset.
            sBoxSpLevel.SetText(sp.level.ToString());
        }
        else
        {
            SoundManager.UIError();
            MainMenuScreen.SetStatusMsg("Failed to load SP data. Make sure you are logged in to Steam!");
        }
    }
    private static void PressResetButtonMp()
    {
        // Same rule as the SP reset: without a successful load, mp may be null.
        if(mpDataOk)
        {
            mp.ResetSteamMPCharData();
            sBoxMpLevel.SetText(mp.level.ToString());
        }
        else
        {
            SoundManager.UIError();
            MainMenuScreen.SetStatusMsg("Failed to load MP data. Make sure you are logged in to Steam!");
        }
    }

    //Refreshes this screen - runs constantly
    public static void Update()
    {
        uiContainer.Update();
    }

    //renders graphics to the back buffer - runs constantly
    public static void Draw()
    {
        // The background is drawn first so the status text and UI render on top.
        MainMenuScreen.DrawBackground();
		
		MainMenuScreen.DrawStatusAndVersion();
        uiContainer.Draw();
    }
}
