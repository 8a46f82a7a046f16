/*
 * Shows a one-line text tooltip beside the mouse once the pointer has rested on a UI element long
 * enough. SetToolTipObject records the hovered element, and Update adds elapsed time while that
 * element still has tooltip text and reports the mouse over it. Once the timer passes the delay,
 * Update raises the display flag; otherwise it resets the timer and forgets the element, so it
 * must be set again. Draw uses that flag and element to place a black bubble and orange text, and
 * needs Initialize to have loaded the bubble texture first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class ToolTip
{
    static UiElement toolTipObject;
    /// <summary>
    /// Hover time needed before showing, in the same units as Globals.timeElapsed.
    /// </summary>
    static float delay = 600;
    static float timer = 0;
    static bool display = false;

    static Texture2D texture;
    static Rectangle rectangle = new Rectangle();
    static Vector2 toolTipSize;
    static Vector2 toolTipPosition = new Vector2();

    public static void Initialize()
    {
        if (texture == null) { texture = TextureMgr.GetTextureByName("chat-bubble"); }
    }

    public static void SetToolTipObject(UiElement newToolTipObject)
    {
        toolTipObject = newToolTipObject;
    }

    public static void Update()
    {
        if (toolTipObject != null && toolTipObject.toolTip != null && toolTipObject.mouseIsOver)
        {
            timer += Globals.timeElapsed;
            if (timer > delay)
            {
                display = true;
            }
        }
        else
        {
            timer = 0;
            display = false;
            // Dropping the element means a later hover only shows a tooltip after SetToolTipObject
            // is called again.
            toolTipObject = null;
        }
    }

    public static void Draw()
    {
        if (display)
        {
            if (toolTipObject != null && toolTipObject.toolTip != null && toolTipObject.toolTip.Length > 0)
            {
                toolTipSize = FontMgr.font12.MeasureString(toolTipObject.toolTip);
                // The text sits 24 above the cursor, while the 28-high box starts 28 above it, so
                // the box's bottom edge lines up with the cursor.
                toolTipPosition.Y = (int)(InputManager.mouseState.Y - 24);
                rectangle.Y = (InputManager.mouseState.Y - 28);
                rectangle.Width = (int)(toolTipSize.X + 16);
                rectangle.Height = 28;
                // Flips the bubble to the cursor's left when the text would run past the back
                // buffer's right edge; e.g. mouse X 1000, text width 300, width 1280: 1300 is not
                // less than 1280, so text X = 676, box width 316, box X = 668.
                if (InputManager.mouseState.X + toolTipSize.X < Globals.graphicsDevMgr.PreferredBackBufferWidth)
                {
                    toolTipPosition.X = (int)(InputManager.mouseState.X + 24);
                    rectangle.X = (InputManager.mouseState.X + 16);
                }
                else
                {
                    toolTipPosition.X = (int)(InputManager.mouseState.X - 24 - toolTipSize.X);
                    rectangle.X = (InputManager.mouseState.X - 16 - rectangle.Width);
                }
                // Draw opens and closes its own batch, so it must be called outside any other
                // Begin/End pair on this SpriteBatch.
                Globals.spriteBatch.Begin();
                Globals.spriteBatch.Draw(texture, rectangle, Color.Black);
                Globals.spriteBatch.DrawString(FontMgr.font12, toolTipObject.toolTip, toolTipPosition, Color.DarkOrange);
                Globals.spriteBatch.End();
            }
        }
    }
}
