using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Base for on-screen widgets. Position starts as an unscaled offset from an anchor, and Align
/// replaces it with screen pixels.
/// </summary>
public class UiElement
{
    public float width;
    public float height;
    public Vector2 position;
    public Texture2D texture;
    public Vector2 origin;
    public bool mouseIsOver;
    public bool mouseWasOverLastFrame;
    public bool isLeftClicked;
    public bool isRightClicked;
    public float scale = 1.0f;
    public string toolTip;
    public bool centered;
    public UiAlignment alignment;

    /* Called when created */
    public void InitTexture(string textureName)
    {
        // Width and height are scaled by uiScale, but origin stays in texture pixels because
        // SpriteBatch applies the origin before scaling.
        texture = TextureMgr.GetTextureByName(textureName);
        width = texture.Width * UIManager.uiScale;
        height = texture.Height * UIManager.uiScale;
        if (this.centered)
        {
            origin.X = (int)(texture.Width * 0.5f);
            origin.Y = (int)(texture.Height * 0.5f);
        }
        else
        {
            origin.X = 0;
            origin.Y = 0;
        }
    }

    /// <summary>
    /// Takes screen pixels as given: no uiScale and no anchor, only truncation to whole pixels.
    /// </summary>
    public void SetPositionAbsolute(float px, float py)
    {
        position.X = (int)px;
        position.Y = (int)py;
    }

    /// <summary>
    /// Takes unscaled offsets. Align rewrites position in place, so calling Align again on the
    /// result scales it a second time.
    /// </summary>
    public void SetPositionScaled(float px, float py)
    {
        position.X = px;
        position.Y = py;        
        Align();
    }

    /* Handles the 9-point UI alignment system */
    public void Align()
    {
        switch (alignment)
        {
            case UiAlignment.LEFT_TOP:
                AlignLeftTop();
                break;
            case UiAlignment.LEFT_MID:
                AlignLeftMid();
                break;
            case UiAlignment.LEFT_BOTTOM:
                AlignLeftBottom();
                break;
            case UiAlignment.RIGHT_TOP:
                AlignRightTop();
                break;
            case UiAlignment.RIGHT_MID:
                AlignRightMid();
                break;
            case UiAlignment.RIGHT_BOTTOM:
                AlignRightBottom();
                break;
            case UiAlignment.CENTER_TOP:
                AlignCenterTop();
                break;
            case UiAlignment.CENTER_MID:
                AlignCenterMid();
                break;
            case UiAlignment.CENTER_BOTTOM:
                AlignCenterBottom();
                break;
            default:
                break;
        }
    }

    private void AlignLeftTop()
    {
        position.X = (int)(position.X * UIManager.uiScale);
        position.Y = (int)(position.Y * UIManager.uiScale);
    }

    private void AlignLeftMid()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(ax);
        // Example: uiScale 1.5, y offset 20, back buffer height 1080 gives 540 + 30 = 570.
        position.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight * 0.5f + ay);
    }

    private void AlignLeftBottom()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(ax);
        // Bottom anchors measure the offset upward from the bottom edge. Example: height 1080, y
        // 100, scale 1 gives 980.
        position.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - ay);
    }

    private void AlignRightTop()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        // Right anchors measure the offset leftward from the right edge.
        position.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth - ax);
        position.Y = (int)(ay);
    }

    private void AlignRightMid()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth - ax);
        position.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight/2  + ay);
    }

    private void AlignRightBottom()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth - ax);
        position.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - ay);
    }

    private void AlignCenterTop()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth/2 + ax);
        position.Y = (int)(ay);
    }

    private void AlignCenterMid()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth / 2 + ax);
        position.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight / 2 + ay);
    }

    private void AlignCenterBottom()
    {
        float ax = position.X * UIManager.uiScale;
        float ay = position.Y * UIManager.uiScale;
        position.X = (int)(Globals.graphicsDevMgr.PreferredBackBufferWidth/2 + ax);
        position.Y = (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - ay);

    }
}
