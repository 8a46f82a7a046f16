/*
 * Shows the achievements screen by pairing a container holding one decorative bitmap with the list
 * kept by AchievementMgr. Initialize creates the container, so it must run before Update or Draw,
 * each of which handles the container first and then the list.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

public static class AchievementsScreen
{
    private static UiContainer uiContainer;
    public static void Initialize()
    {
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(455, 50, 1.0f, "decor-achievements-center", UiAlignment.LEFT_TOP));
    }
    public static void Update()
    {
        uiContainer.Update();
        AchievementMgr.achievementList.Update();
    }
    public static void Draw()
    {
        uiContainer.Draw();
        AchievementMgr.achievementList.Draw();
    }
}
