/*
 * Builds a small HUD strip with decor bitmaps and a back button, then passes each frame's Update
 * and Draw calls to its container. Initialize must run first because it creates that container.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class HudBackScreen
{
    static UiContainer uiContainer;

    public static void Initialize()
    {
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap (0, 0, 1.0f, "decor-slanted_left", UiAlignment.LEFT_TOP));
        uiContainer.AddBitMap(new BitMap(16, 0, 1.0f, "decor-button_container", UiAlignment.LEFT_TOP));
        uiContainer.AddButton(new Button(16, 18, 1.0f, "button-back", "", new ClickEvent(PressBackButton), new ClickEvent(SoundManager.UIError), 
                                         UiAlignment.LEFT_TOP, false));

        // The right-hand decor piece is only added when RenderManager reports a wide screen.
        if(RenderManager.IsWideScreen())
        {
            uiContainer.AddBitMap(new BitMap(90, 0, 1.0f, "decor-slanted_right", UiAlignment.RIGHT_TOP));            
        }
    }

    static void PressBackButton()
    {
        HUD.hudMenu = HUDMenu.NONE;
        SoundManager.UIMenuHide();
    }

    public static void Update()
    {
        uiContainer.Update();
    }

    public static void Draw()
    {
        uiContainer.Draw();
    }

}
