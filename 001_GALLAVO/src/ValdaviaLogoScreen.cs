using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// The second logo shown after loading. It fades in, holds and fades out over displayTime, then
/// moves on to the main menu; InputManager moves on sooner on a key press or the pad's A button.
/// Show must run before Update or Draw.
/// </summary>
public static class ValdaviaLogoScreen
{
    static Texture2D texture;
    static float timer;

    public static void Show()
    {
        texture = TextureMgr.GetTextureByName("valdavia-logo");
        timer = 0;
        SoundManager.PlayValdaviaLogoMusic();
    }

    public static void Update()
    {
        timer += Globals.timeElapsed;
        if (timer > MineVexLogoScreen.displayTime)
        {
            StateManager.BeginStateAtMainMenu();
        }
    }

    public static void Draw()
    {
        MineVexLogoScreen.DrawLogo(texture, timer);
    }
}
