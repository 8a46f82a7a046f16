/*
 * Runs the options screen: sound and music sliders, bloom and full-screen toggles, editable screen
 * width and height with an Apply button, and key mapping from InputManager. Each control's handler
 * changes the setting, updates its widget to the new value and saves the settings at once.
 * Resolution and full-screen changes are refused unless the game state is atOptions, and both
 * recompute UI positions after the graphics mode changes. The OptionsOnly variants update and draw
 * everything except the back button.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class OptionsScreen
{
    /// <summary>
    /// Holds every settings control; the OptionsOnly methods use only this container.
    /// </summary>
    static UiContainer uiContainerOptions;
    /// <summary>
    /// Kept separate so the back button can be left out when the OptionsOnly methods are used.
    /// </summary>
    static UiContainer uiContainerLeft;

    static Slider sliderSoundVolume;
    static Slider sliderMusicVolume;    

    static ToggleButton toggleButtonBloom;
    static ToggleButton toggleButtonFullScreen;
    static StringBox stringBoxScreenWidth;
    static StringBox stringBoxScreenHeight;

    public static void Initialize()
    {   
        // Creates uiContainerOptions, which every Add call on it below depends on; uiContainerLeft
        // is created right after.
        InitContainers();

        uiContainerLeft = new UiContainer();
        uiContainerLeft.AddButton(new Button(16, 18, 1.0f, "button-back", null, new ClickEvent(StateManager.BeginStateAtMainMenu),
                                             new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));

        uiContainerOptions.AddBitMap(new BitMap(455, 50, 1.0f, "decor-om-center", UiAlignment.LEFT_TOP));

        // The slider indicators start from the current SoundManager volumes, so they match any
        // settings loaded before Initialize.
        sliderSoundVolume = uiContainerOptions.AddSlider(new Slider(605, 112, "button-slider-back", "button-slider-indicator", 
                                                   "button-arrow-left", null, new ClickEvent(PressSoundEffectsDownButton),
                                                   "button-arrow-right", null, new ClickEvent(PressSoundEffectsUpButton), 
                                                   UiAlignment.LEFT_TOP, SoundManager.soundEffectVolume));
        sliderMusicVolume = uiContainerOptions.AddSlider(new Slider(605, 170, "button-slider-back", "button-slider-indicator", 
                                           "button-arrow-left", null, new ClickEvent(PressMusicDownButton), "button-arrow-right", 
                                           null, new ClickEvent(PressMusicUpButton), UiAlignment.LEFT_TOP, SoundManager.musicVolume));


        // The boxes start with the preferred back-buffer size, and PressApplyButton parses
        // whatever text they hold when Apply is pressed.
        stringBoxScreenWidth = uiContainerOptions.AddStringBox(new StringBox(620, 535, Globals.graphicsDevMgr.PreferredBackBufferWidth.ToString(), 
                                              UIManager.dialogueTextColor, FontMgr.font14, UiAlignment.LEFT_TOP, false, true, 4, 0));
        stringBoxScreenHeight = uiContainerOptions.AddStringBox(new StringBox(620, 585, Globals.graphicsDevMgr.PreferredBackBufferHeight.ToString(),
                                               UIManager.dialogueTextColor, FontMgr.font14, UiAlignment.LEFT_TOP, false, true, 4, 0));
        uiContainerOptions.AddButton(new Button(730, 530, 1.0f, "button-edit", null, new ClickEvent(BeginEditWidth), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
        uiContainerOptions.AddButton(new Button(730, 580, 1.0f, "button-edit", null, new ClickEvent(BeginEditHeight), new ClickEvent(SoundManager.UIError),
                                     UiAlignment.LEFT_TOP, false));
        uiContainerOptions.AddButton(new Button(630, 700, 1.0f, "button-apply", null, new ClickEvent(PressApplyButton), new ClickEvent(SoundManager.UIError),
                                        UiAlignment.LEFT_TOP, false));

        // The toggle states start from the live bloom visibility and full-screen flag.
        toggleButtonBloom = uiContainerOptions.AddToggleButton(new ToggleButton(730, 305, "button-toggle-off", "button-toggle-on",
                                              Globals.bloomEffect.Visible, null, new ClickEvent(ToggleBloomEffect), new ClickEvent(SoundManager.UIError),
                                              UiAlignment.LEFT_TOP));
        toggleButtonFullScreen = uiContainerOptions.AddToggleButton(new ToggleButton(730, 355, "button-toggle-off", "button-toggle-on",
                                                    Globals.graphicsDevMgr.IsFullScreen, null, new ClickEvent(ToggleFullScreen), new ClickEvent(SoundManager.UIError),
                                                    UiAlignment.LEFT_TOP));
    }


    static void InitContainers()
    {
        uiContainerOptions = new UiContainer();        
    }   
    
    static void PressMusicUpButton()
    {
        SoundManager.IncreaseMusicVolume();    
        // Reading the volume back after the change keeps the indicator in step with whatever value
        // SoundManager ended up with.
        sliderMusicVolume.SetIndicator(SoundManager.musicVolume);
        // Settings are saved on every click, so each step of the slider is stored immediately.
        Globals.refToGalacticArmsRaceMain.SaveGameSettings();
    }

    static void PressMusicDownButton()
    {
        SoundManager.DecreaseMusicVolume();    
        sliderMusicVolume.SetIndicator(SoundManager.musicVolume); 
        Globals.refToGalacticArmsRaceMain.SaveGameSettings();
    }

    static void PressSoundEffectsUpButton()
    {
        SoundManager.IncreaseSoundEffectVolume();  
        sliderSoundVolume.SetIndicator(SoundManager.soundEffectVolume);    
        Globals.refToGalacticArmsRaceMain.SaveGameSettings();
    }

    static void PressSoundEffectsDownButton()
    {
        SoundManager.DecreaseSoundEffectVolume();    
        sliderSoundVolume.SetIndicator(SoundManager.soundEffectVolume);  
        Globals.refToGalacticArmsRaceMain.SaveGameSettings();
    }

    public static void BeginEditWidth()
    {
        stringBoxScreenWidth.BeginEdit();
    }

    public static void BeginEditHeight()
    {
        stringBoxScreenHeight.BeginEdit();
    }

    public static void Update()
    {
        uiContainerOptions.Update();
        uiContainerLeft.Update();

        InputManager.inputMapSet.UpdateEditButtons();
        InputManager.inputMapSet.UpdateInputMapping();
    }

    /// <summary>
    /// Same as Update, but without the back-button container.
    /// </summary>
    public static void UpdateOptionsOnly()
    {
        uiContainerOptions.Update();
        InputManager.inputMapSet.UpdateEditButtons();
        InputManager.inputMapSet.UpdateInputMapping();
    }

    public static void Draw()
    {
        MainMenuScreen.DrawBackground();
        MainMenuScreen.DrawStatusAndVersion();
        uiContainerLeft.Draw();
        uiContainerOptions.Draw();
        // The key-mapping display is drawn last, over both containers.
        InputManager.inputMapSet.Draw();
    }

    public static void DrawOptionsOnly()
    {
        uiContainerOptions.Draw();
        InputManager.inputMapSet.Draw();
    }

    public static void PressApplyButton()
    {
        // Typing is ended before the boxes' text is read.
        InputManager.EndTyping();
        int width;
        int height;
        bool isValidWidth = Int32.TryParse(stringBoxScreenWidth.text, out width);
        bool isValidHeight = Int32.TryParse(stringBoxScreenHeight.text, out height);

        // Only allow resolution change from main menu!
        if (StateManager.gameState != State.atOptions)
        {
            // The parse above runs anyway, but nothing is applied here; any game state other than
            // atOptions gets only this message and an error sound.
            MessageQueue.AddPrioritySmallMessage("Please exit to main menu to change screen rez.");
            SoundManager.UIError();
            return;
        }

        if (isValidWidth && isValidHeight)
        {
            // Values are raised to at least 1024 by 720 with no upper limit; for example, 800 x
            // 600 becomes 1024 x 720 and 1920 x 500 becomes 1920 x 720.
            if (width < 1024) width = 1024;
            if (height < 720) height = 720;
            
            // The full-screen state is kept, UI positions are recalculated only after the new mode
            // exists, and then the settings are saved.
            Globals.refToGalacticArmsRaceMain.InitGraphicsMode(width, height, Globals.graphicsDevMgr.IsFullScreen);
            UIManager.CalculateUIPositions();
            Globals.refToGalacticArmsRaceMain.SaveGameSettings();
        }
        else
        {
            // Reached when either box holds text that Int32.TryParse rejects, such as letters or a
            // number beyond the int range.
            MainMenuScreen.SetStatusMsg("Enter a valid resolution!");
            SoundManager.UIError();
        }
    }

    public static void ToggleFullScreen()
    {
        // Only allow resolution change from main menu!
        if (StateManager.gameState != State.atOptions)
        {
            MessageQueue.AddPrioritySmallMessage("Please exit to main menu to change screen rez.");
            SoundManager.UIError();
            return;
        }

        // The same preferred width and height are passed back with the flag inverted, so only the
        // full-screen state changes.
        if (Globals.graphicsDevMgr.IsFullScreen)
        {
            Globals.refToGalacticArmsRaceMain.InitGraphicsMode(Globals.graphicsDevMgr.PreferredBackBufferWidth, Globals.graphicsDevMgr.PreferredBackBufferHeight, false);
        }
        else
        {
            Globals.refToGalacticArmsRaceMain.InitGraphicsMode(Globals.graphicsDevMgr.PreferredBackBufferWidth, Globals.graphicsDevMgr.PreferredBackBufferHeight, true);
        }

        // The button takes its value from IsFullScreen after the switch, so it shows the mode
        // actually in effect.
        toggleButtonFullScreen.SetBoolValue(Globals.graphicsDevMgr.IsFullScreen);
        UIManager.CalculateUIPositions();
        Globals.refToGalacticArmsRaceMain.SaveGameSettings();
    }

    public static void ToggleBloomEffect()
    {
        // Both branches set the button, then the effect flag, then save, so the widget, the effect
        // and the stored setting stay matched.
        if (Globals.bloomEffect.Visible)
        {
            toggleButtonBloom.SetBoolValue(false);
            Globals.bloomEffect.Visible = false;
            Globals.refToGalacticArmsRaceMain.SaveGameSettings();
        }
        else
        {
            toggleButtonBloom.SetBoolValue(true);
            Globals.bloomEffect.Visible = true;
            Globals.refToGalacticArmsRaceMain.SaveGameSettings();
        }
    }
}
