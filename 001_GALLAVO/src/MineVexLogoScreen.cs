using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// The first logo shown after loading. It fades in, holds and fades out over displayTime, then
/// moves on to the Valdavia logo; InputManager moves on sooner on a key press or the pad's A button.
/// Show must run before Update or Draw.
/// </summary>
public static class MineVexLogoScreen
{
    static Texture2D texture;
    static float timer;
    /// <summary>
    /// In the milliseconds of Globals.timeElapsed; the first and last fadeTime of it are fades.
    /// </summary>
    internal static readonly float displayTime = 6000;
    static readonly float fadeTime = 1000;

    public static void Show()
    {
        texture = TextureMgr.GetTextureByName("evo-games-logo");
        timer = 0;
        SoundManager.PlayMineVexLogoMusic();
    }

    public static void Update()
    {
        timer += Globals.timeElapsed;
        if (timer > displayTime)
        {
            StateManager.BeginStateAtValdaviaLogo();
        }
    }

    public static void Draw()
    {
        DrawLogo(texture, timer);
    }

    /// <summary>
    /// The fade and the centred logo, shared with ValdaviaLogoScreen.
    /// </summary>
    internal static void DrawLogo(Texture2D texture, float timer)
    {
        float alpha = 1;
        if (timer < fadeTime)
        {
            alpha = timer / fadeTime;
        }
        else if (timer > displayTime - fadeTime)
        {
            alpha = (displayTime - timer) / fadeTime;
        }
        alpha = MathHelper.Clamp(alpha, 0, 1);

        // Centred on the back buffer at the UI scale, over the black clear.
        Vector2 origin = new Vector2(texture.Width * 0.5f, texture.Height * 0.5f);
        Vector2 position = new Vector2((int)(Globals.graphicsDevMgr.PreferredBackBufferWidth * 0.5f), (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight * 0.5f));

        Globals.spriteBatch.Begin();
        Globals.spriteBatch.Draw(texture, position, null, Color.White * alpha, 0, origin, UIManager.uiScale, SpriteEffects.None, 0);
        Globals.spriteBatch.End();
    }
}
