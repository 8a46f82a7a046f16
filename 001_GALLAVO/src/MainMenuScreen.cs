/*
 * Builds and runs the static main menu. Initialize must run once before Update or Draw. It creates
 * four UI containers and fills them with decor bitmaps, a left column of state buttons, a bottom
 * row of link buttons, and the version and status text. Buttons call either StateManager
 * transitions or the Press handlers here. The single-player, multiplayer and data handlers, and
 * OpenURL, first check that Steam initialized; if not, they play an error sound and post a message
 * on the status line. OpenURL then also requires the overlay and shows the page in it. BitMap is a
 * UI element that loads a named texture, aligns itself and draws with the global UI scale.
 */
using System;
using System.Globalization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using System.Runtime.InteropServices;


public static class MainMenuScreen
{
    static UiContainer uiContainerBackground;
    static UiContainer uiContainerButtonsLeft;
    static UiContainer uiContainerButtonsBottom;
    static UiContainer uiContainerTitleVersion;

    static StringBox statusMsg;

    /// <summary>
    /// InitContainers must come first because every Add call needs the containers. InitStatus comes
    /// last because it writes into statusMsg, which is only set while the string boxes are added.
    /// </summary>
    public static void Initialize()
    {
        InitContainers();

        uiContainerBackground.AddBitMap(new BitMap(0, 0, 1.0f, "decor-slanted_left", UiAlignment.LEFT_TOP));
        uiContainerBackground.AddBitMap(new BitMap(16, 0, 1.0f, "decor-button_container", UiAlignment.LEFT_TOP));
        // The right-hand decor is added only on wide screens.
        if (RenderManager.IsWideScreen())
        {
            uiContainerBackground.AddBitMap(new BitMap(90, 0, 1.0f, "decor-slanted_right", UiAlignment.RIGHT_TOP));
        }

        uiContainerButtonsLeft.AddBitMap(new BitMap(450, 20, 1.0f, "label-game-title", UiAlignment.LEFT_TOP));

        uiContainerButtonsLeft.AddButton(new Button(16, 18, 1.0f, "button-intro", null, StateManager.BeginStateIntroduction, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainerButtonsLeft.AddButton(new Button(16, 138, 1.0f, "button-sp", null, PressSpButton, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainerButtonsLeft.AddButton(new Button(16, 268, 1.0f, "button-mp", null, PressMpButton, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainerButtonsLeft.AddButton(new Button(16, 398, 1.0f, "button-options", null, StateManager.BeginStateOptions, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainerButtonsLeft.AddButton(new Button(16, 528, 1.0f, "button-credits", null, StateManager.BeginStateCredits, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainerButtonsLeft.AddButton(new Button(16, 658, 1.0f, "button-data", null, PressDataButton, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        // Quit calls the main game's ExitGame directly, with no Steam check.
        uiContainerButtonsLeft.AddButton(new Button(16, 788, 1.0f, "button-quit", null, Globals.refToGalacticArmsRaceMain.ExitGame, SoundManager.UIError, UiAlignment.LEFT_TOP, false));

        uiContainerButtonsBottom.AddButton(new Button(450, 51, 1.0f, "button-fb", "View GALLAVO FaceBook group in Steam overlay.", PressFaceBookButton, SoundManager.UIError, UiAlignment.LEFT_BOTTOM, false));
        uiContainerButtonsBottom.AddButton(new Button(690, 51, 1.0f, "button-forum", "View GALLAVO forum in Steam overlay.", PressForumButton, SoundManager.UIError, UiAlignment.LEFT_BOTTOM, false));
        uiContainerButtonsBottom.AddButton(new Button(930, 51, 1.0f, "button-server", "Download dedicated server and run your own galaxy.", PressYourServerButton, SoundManager.UIError, UiAlignment.LEFT_BOTTOM, false));
        uiContainerButtonsBottom.AddButton(new Button(1170, 51, 1.0f, "button-site", "View GALLAVO website in Steam overlay.", PressWebPageButton, SoundManager.UIError, UiAlignment.LEFT_BOTTOM, false));

        // Formatting with the invariant culture keeps the version's decimal separator the same on
        // every locale.
        uiContainerTitleVersion.AddStringBox(new StringBox(160, 80, Globals.version.ToString(CultureInfo.InvariantCulture), UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.RIGHT_BOTTOM, false, false, 16));
        // Keeps the box returned by AddStringBox so SetStatusMsg can change its text later. The
        // "Status" text is a placeholder that InitStatus replaces straight away.
        statusMsg = uiContainerTitleVersion.AddStringBox(new StringBox(50, 20, "Status", Color.DarkOrange, FontMgr.font12, UiAlignment.CENTER_TOP, true, false, 128));
        
        InitStatus();
    }

    private static void InitContainers()
    {
        uiContainerBackground = new UiContainer();
        uiContainerButtonsLeft = new UiContainer();
        uiContainerButtonsBottom = new UiContainer();
        uiContainerTitleVersion = new UiContainer();
    }

    private static void InitStatus()
    {
        // Reads the Steam state once, at build time. The message stays until another SetStatusMsg
        // call replaces it.
        if (SteamManager.isInitialized)
        {
            SetStatusMsg("Connected to Steam cloud.");
            return;
        }
        SetStatusMsg("Unable to connect to Steam Cloud!");
    }

    /// <summary>
    /// Requires Initialize to have run; before that statusMsg is null.
    /// </summary>
    public static void SetStatusMsg(string msg)
    {
        statusMsg.SetText(msg);
    }

    /// <summary>
    /// Every container is updated each frame, in the same order they are drawn.
    /// </summary>
    public static void Update()
    {
        uiContainerBackground.Update();
        uiContainerButtonsLeft.Update();
        uiContainerButtonsBottom.Update();
        uiContainerTitleVersion.Update();
    }

    public static void PressSpButton()
    {
        // The single-player, multiplayer and data handlers share this guard, so the menu states
        // behind them are reached only once Steam has initialized.
        if (!SteamManager.isInitialized)
        {
            SoundManager.UIError();
            SetStatusMsg("Please connect to Steam and restart the game.");
            return;
        }
        StateManager.BeginStateAtSpMenu();
    }

    public static void PressMpButton()
    {
        if (!SteamManager.isInitialized)
        {
            SoundManager.UIError();
            SetStatusMsg("Please connect to Steam and restart the game.");
            return;
        }
        StateManager.BeginStateAtMpMenu();
    }

    public static void PressDataButton()
    {
        if (!SteamManager.isInitialized)
        {
            SoundManager.UIError();
            SetStatusMsg("Please connect to Steam and restart the game.");
            return;
        }
        StateManager.BeginStateAtDataMenu();
    }

    public static void PressWebPageButton()
    {
        // Every link button goes through OpenURL, which applies the Steam and overlay checks.
        OpenURL("http://game-site.example/");
    }

    public static void PressForumButton()
    {
        OpenURL("http://steamcommunity.com/app/249610/discussions/");
    }

    public static void PressFaceBookButton()
    {
        OpenURL("http://social-group.example/groups/game/");
    }

    public static void PressYourServerButton()
    {
        OpenURL("http://game-site.example/p/dedicated-server.html");
    }

    public static void OpenURL(string url)
    {
        // The checks run in order, each with its own message: Steam must be initialized first,
        // then the overlay must be enabled.
        if (!SteamManager.isInitialized)
        {
            SoundManager.UIError();
            SetStatusMsg("Please connect to Steam and restart the game");
            return;
        }
        if(!SteamManager.IsOverlayEnabled())
        {
            SoundManager.UIError();
            SetStatusMsg("Please exit and launch the game through the Steam Library");
            return;
        }
        // Any exception from the overlay call is caught and shown on the status line, so it does
        // not escape the button handler.
        try
        {
            IntPtr ptr = Marshal.StringToHGlobalAuto(url);
            SteamManager.ActivateOverlayWebPage(url);
            Marshal.FreeHGlobal(ptr);
        }
        catch
        {
            SetStatusMsg("Steam Overlay Error");
        }
    }

    /// <summary>
    /// Draws all four containers. DrawStatusAndVersion and DrawBackground draw only their single
    /// container, for callers that need just that part.
    /// </summary>
    public static void Draw()
    {
        uiContainerBackground.Draw();
        uiContainerButtonsLeft.Draw();
        uiContainerButtonsBottom.Draw();
        uiContainerTitleVersion.Draw();
    }

    public static void DrawStatusAndVersion()
    {
        uiContainerTitleVersion.Draw();
    }

    public static void DrawBackground()
    {
        uiContainerBackground.Draw();
    }
}

/// <summary>
/// A UI element that shows one texture. Its position, scale, alignment and origin come from
/// UiElement.
/// </summary>
public class BitMap : UiElement
{
    public BitMap()
    {
    }

    /// <summary>
    /// Align runs last, after position, scale, alignment and texture have all been set, so it works
    /// from the complete element.
    /// </summary>
    public BitMap(float posX, float posY, float scale, string textureName, UiAlignment alignment)
    {
        this.position.X = posX;
        this.position.Y = posY;
        this.scale = scale;
        this.alignment = alignment;

        InitTexture(textureName);

        Align();
    }

    //---------------------------------------------------------------------//

    public void Draw()
    {
        // The element's scale is multiplied by UIManager.uiScale. For example, a uiScale of 0.75
        // with a scale of 1.0 draws at 0.75.
        Globals.spriteBatch.Draw(texture, position, null, Color.White, 0, origin, UIManager.uiScale * scale, SpriteEffects.None, 0);
    }

    //---------------------------------------------------------------------//

    public void Draw(Vector2 pos)
    {
        // Same as Draw(), but at the given position; the stored position is ignored.
        Globals.spriteBatch.Draw(texture, pos, null, Color.White, 0, origin, UIManager.uiScale * scale, SpriteEffects.None, 0);
    }

    //---------------------------------------------------------------------//

    public void Draw(Rectangle rect)
    {
        // Stretches the texture to fill the rectangle, ignoring origin, scale and uiScale.
        Globals.spriteBatch.Draw(texture, rect, Color.White);
    }
}
