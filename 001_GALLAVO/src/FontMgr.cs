using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Holds the four sprite fonts, named by point size. Initialize must run before any screen or
/// string box is built, because they keep a reference to the font they are given.
/// </summary>
public static class FontMgr
{
    public static SpriteFont font10;
    public static SpriteFont font11;
    public static SpriteFont font12;
    public static SpriteFont font14;

    public static void Initialize()
    {
        font10 = LoadFont("font10");
        font11 = LoadFont("font11");
        font12 = LoadFont("font12");
        font14 = LoadFont("font14");
    }

    /// <summary>
    /// Loads "Fonts\\name" from the content folder. On failure the error is logged and the font
    /// stays null.
    /// </summary>
    private static SpriteFont LoadFont(string name)
    {
        try
        {
            return Globals.contentManager.Load<SpriteFont>("Fonts\\" + name);
        }
        catch { Log.WriteToDebugLog("Failed to load font: " + name); }
        return null;
    }
}
