/*
 * Builds and runs the single-player menu. Initialize creates two UI containers and fills them with
 * a decorative bitmap, two start buttons, level and score text boxes and a back button. Each
 * button is wired to a StateManager transition, with a second handler that plays
 * SoundManager.UIError. Update ticks both containers and then refreshes the two text boxes from
 * the player's stats, so Initialize must run before Update or Draw touches the static fields. Draw
 * paints the main menu's background and status line first, then the middle container and then the
 * bottom one.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


public static class SpMenuScreen
{
    private static UiContainer uiContainerMid;
    private static UiContainer uiContainerBottom;

    private static StringBox stringBoxLevel;
    private static StringBox stringBoxScore;

    /*--------------------------------------------------------------------------------*/
    public static void Initialize()
    {
        // The containers must exist before any element is added to them below.
        InitContainers();

        uiContainerMid.AddBitMap( new BitMap( 455, 200, 1, "decor-sp-center", UiAlignment.LEFT_TOP ) );

        uiContainerMid.AddButton( new Button( 1124, 390, 1,
            "button-sp-start", null,
            new ClickEvent( PressStartCampaignModeButton ), new ClickEvent( SoundManager.UIError ),
            UiAlignment.LEFT_TOP ) );

        uiContainerMid.AddButton( new Button( 1124, 674, 1,
            "button-sp-start", null,
            new ClickEvent( PressStartDefenseModeButton ), new ClickEvent( SoundManager.UIError ),
            UiAlignment.LEFT_TOP ) );

        // The returned box is kept so Update can rewrite its text; the "level" string is shown
        // only until the first Update.
        stringBoxLevel = uiContainerMid.AddStringBox( new StringBox( 630, 394, "level", UIManager.dialogueTextColor,
            FontMgr.font14, UiAlignment.LEFT_TOP, false, false, 10, 0f ) );

        stringBoxScore = uiContainerMid.AddStringBox( new StringBox( 630, 678, "score", UIManager.dialogueTextColor,
            FontMgr.font14, UiAlignment.LEFT_TOP, false, false, 10, 0f ) );

        uiContainerBottom.AddButton( new Button( 16, 18, 1,
            "button-back", null,
            new ClickEvent( StateManager.BeginStateAtMainMenu ), new ClickEvent( SoundManager.UIError ),
            UiAlignment.LEFT_TOP ) );
    }


    private static void InitContainers()
    {
        uiContainerMid = new UiContainer();
        uiContainerBottom = new UiContainer();
    }


    private static void PressStartCampaignModeButton()
    {
        StateManager.BeginStateInSpaceSP();
    }


    private static void PressStartDefenseModeButton()
    {
        StateManager.BeginStateInSpaceDefense();
    }


    public static void Update()
    {
        uiContainerMid.Update();
        uiContainerBottom.Update();

        // The text is rewritten every frame, so a changed level or high score appears without
        // rebuilding the menu.
        stringBoxLevel.SetText( Globals.player.level.ToString() );
        stringBoxScore.SetText( Globals.player.highScore.ToString() );
    }


    public static void Draw()
    {
        // The shared background is drawn first so both containers render on top of it.
        MainMenuScreen.DrawBackground();
        MainMenuScreen.DrawStatusAndVersion();

        uiContainerMid.Draw();
        uiContainerBottom.Draw();
    }


}
