/// <summary>
/// The options screen opened from the HUD in space. It shows OptionsScreen's controls without
/// the main menu's back button; HUD gives it HudBackScreen's instead. The screen resolution
/// controls refuse changes outside the main menu options state.
/// </summary>
public static class InGameOptionsScreen
{
    /// <summary>
    /// The controls are OptionsScreen's and are built by OptionsScreen.Initialize, which
    /// UIManager runs first; there is nothing of this screen's own to build.
    /// </summary>
    public static void Initialize()
    {
    }

    public static void Update()
    {
        OptionsScreen.UpdateOptionsOnly();
    }

    public static void Draw()
    {
        OptionsScreen.DrawOptionsOnly();
    }
}
