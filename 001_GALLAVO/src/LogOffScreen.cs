using Microsoft.Xna.Framework;

public static class LogOffScreen
{
    /*
     * Log off screen with server info and leaderboard.
     * 
     **/
    private static UiContainer uiContainer;
    private static UiContainer uiContainerMp;
    private static StringBox stringBoxServer;
    private static StringBox stringBoxMotd;
    public static LeaderBoard leaderBoard;

    public static void Initialize()
    {
        // The leaderboard is only updated and drawn in multiplayer; see Update and Draw.
        leaderBoard = new LeaderBoard(480, 150);
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(0, 0, 1.0f,
                    "decor-slanted_left", UiAlignment.LEFT_TOP));
        uiContainer.AddBitMap(new BitMap(16, 0, 1.0f,
                    "decor-button_container", UiAlignment.LEFT_TOP));
        uiContainer.AddButton(new Button(16, 18, 1.0f,
                    "button-logoff", "Begin log off to main menu.",
                    new ClickEvent(PressLogoffButton), new ClickEvent(SoundManager.UIError),
                    UiAlignment.LEFT_TOP, false));
        // Checked once at Initialize, so the right-hand decor follows the screen shape at that
        // moment.
        if (RenderManager.IsWideScreen())
        {
            uiContainer.AddBitMap(new BitMap(90, 0, 1.0f,
                    "decor-slanted_right", UiAlignment.RIGHT_TOP)); 
        }

        // Drawn only in multiplayer.
        uiContainerMp = new UiContainer();
        uiContainerMp.AddBitMap(new BitMap(455, 50, 1.0f,
                    "decor-logoff-center", UiAlignment.LEFT_TOP));
        uiContainerMp.AddButton(new Button(460, 968, 1.0f,
                    "button-leaderboard-previous", null,
                    new ClickEvent(PressPreviousButton), new ClickEvent(SoundManager.UIError),
                    UiAlignment.LEFT_TOP, false));
        uiContainerMp.AddButton(new Button(1116, 968, 1.0f,
                    "button-leaderboard-next", null,
                    new ClickEvent(PressNextButton), new ClickEvent(SoundManager.UIError),
                    UiAlignment.LEFT_TOP, false));
        
        // Placeholder until SetServerName. maxChars 34 cuts longer names and messages, and a
        // maxWidth of 0 turns off wrapping.
        stringBoxServer = new StringBox(800, 65, "GALLAVO Server : 203.0.113.111",
            UIManager.dialogueTextColor, FontMgr.font10, UiAlignment.LEFT_TOP, false,
            false, 34, 0);
        stringBoxMotd = new StringBox(800, 90, "Welcome to the server.",
            UIManager.dialogueTextColor, FontMgr.font10, UiAlignment.LEFT_TOP, false,
            false, 34, 0);
    }

    private static void PressLogoffButton()
    {
        LogOffTimer.Begin();
        // Closes the screen while the log-off timer runs.
        HUD.hudMenu = HUDMenu.NONE;
    }

    private static void PressNextButton()
    {
        leaderBoard.NextPage();
    }

    private static void PressPreviousButton()
    {
        leaderBoard.PreviousPage();
    }

    public static void SetServerName(string name)
    {
        stringBoxServer.SetText(name);
    }

    public static void SetServerMotd(string motd)
    {
        stringBoxMotd.SetText(motd);
    }

    public static void Update()
    {
        uiContainer.Update();
        if (StateManager.gameState == State.inSpaceMP)
        {
            uiContainerMp.Update();
            leaderBoard.Update();
        }
    }

    public static void Draw()
    {
        uiContainer.Draw();
        if (StateManager.gameState == State.inSpaceMP)
        {
            uiContainerMp.Draw();
            leaderBoard.Draw();
            // StringBox.Draw only calls DrawString, so the string boxes need their own Begin and
            // End here.
            Globals.spriteBatch.Begin();
            stringBoxServer.Draw();
            stringBoxMotd.Draw();
            Globals.spriteBatch.End();        
        }       
    }
}
