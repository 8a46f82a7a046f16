/*
 * A ten-block status bar with a hover tooltip. Update records hover state, clamps and stores the
 * value and maximum, and rebuilds the tooltip text. Draw renders one block for each full tenth of
 * the maximum. The constructor scales width, height and margin by UIManager.uiScale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class StatusBar : UiElement
{
    private static readonly float baseMargin = 4.0f;
    private Texture2D blockTexture;
    private Rectangle indicator;

    private string name;
    private int value;
    private int maxValue = 1;
    private float margin = 4.0f;

    public StatusBar(string name, float px, float py, float width, float height, string blockTexture, UiAlignment alignment)
    {
        this.name = name;
        this.position.X = px;
        this.position.Y = py;
        this.width = width * UIManager.uiScale;
        this.height = height * UIManager.uiScale;
        this.margin = baseMargin * UIManager.uiScale;
        this.blockTexture = TextureMgr.GetTextureByName(blockTexture);
        this.alignment = alignment;
        this.Align();
        this.indicator = new Rectangle((int)this.position.X, (int)this.position.Y, (int)this.width, (int)this.height);
    }

    public void Update(int value, int maxValue)
    {
        mouseWasOverLastFrame = mouseIsOver;
        mouseIsOver = MouseIsOver();

        // The maximum is kept at 1 or more and the value between 0 and the given max; the tooltip
        // is rebuilt on every update.
        this.maxValue = Globals.ClampInt(maxValue, 1, int.MaxValue);
        this.value = Globals.ClampInt(value, 0, maxValue);

        float percent = (float)value / (float)maxValue;
        indicator.Width = (int)(this.width * percent);

        this.toolTip = name + ": " + value + " / " + maxValue;
    }

    private bool MouseIsOver()
    {
        float mX = InputManager.mouseState.X;
        float mY = InputManager.mouseState.Y;

        float left = position.X;
        float right = position.X + width;
        float top = position.Y;
        float bottom = position.Y + height;

        // Strict comparisons exclude the border pixels; a hit also flags the UI as hovered and
        // registers this bar as the tooltip source.
        if (mX > left && mX < right && mY > top && mY < bottom)
        {
            UIManager.mouseIsOverUiElement = true;
            ToolTip.SetToolTipObject(this);
            return true;
        }

        return false;
    }

    public void Draw()
    {
        // Nothing is drawn for an empty bar or for a value above the maximum.
        if (value <= 0 || maxValue < value)
        {
            return;
        }
        
        int margin = 4;        
        // With a width of 200, slots are 20 pixels apart and blocks are 16 wide, each starting 2
        // pixels into its slot. The block count is value × 10 / max in integer maths, widened to
        // long so value × 10 cannot overflow: 37 of 100 fills 3 blocks, and all ten fill only when
        // value equals max.
        int slotSpacing = (int)(this.width * 0.1f);
        int blockWidth = (int)(this.width * 0.1f) - margin;
        

        //Values are displayed as a series of ten blocks. Each block represents a tenth of the max value.
        int slotsToFill = (int)((long)value * 10 / maxValue);
        indicator.Width = blockWidth;

        for (int i = 0; i < slotsToFill; i++)
        {                        
            indicator.X = (int)(position.X + (i * slotSpacing) + (margin / 2));                
            Globals.spriteBatch.Draw(blockTexture, indicator, Color.White);
        }
    }
}
