/*
 * A horizontal gauge with step buttons. The background bitmap, a partly filled indicator bitmap
 * and the left and right buttons are placed from the aligned slider position. SetIndicator sets
 * the fill fraction, Update polls both buttons, and Draw renders the background, the fill and then
 * the buttons.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Slider : UiElement
{
    private BitMap bitMapback;
    private BitMap bitMapIndicator;
    private Button buttonLeft;
    private Button buttonRight;
    private Rectangle indicator;

    public Slider(float posX, float posY,   string backTextureName, string indicatorTextureName, 
        string buttonLeftTextureName, string toolTipButtonLeft, ClickEvent eventLeftClick, 
        string buttonRightTextureName, string toolTipButtonRight, ClickEvent eventRightClick,
        UiAlignment alignment, float percent)
    {        
        position.X = posX;
        position.Y = posY;

        this.InitTexture(backTextureName);
        // Align runs before the buttons are placed because their X offsets below are computed from
        // position and width.
        this.Align();

        bitMapback = new BitMap(posX, posY, 1.0f, backTextureName, alignment);
        bitMapIndicator = new BitMap(posX, posY, 1.0f, indicatorTextureName, alignment);
        buttonLeft = new Button(posX, posY, 1.0f, buttonLeftTextureName, toolTipButtonLeft, eventLeftClick, SoundManager.UIError, alignment, false);
                
        // Each button sits 8 scaled pixels outside the background: the left one ends that gap
        // before the slider's left edge, and the right one starts that gap after its right edge.
        buttonLeft.position.X = position.X - (buttonLeft.width + 8.0f * UIManager.uiScale);

        buttonRight = new Button(posX, posY, 1.0f, buttonRightTextureName, toolTipButtonRight, eventRightClick, SoundManager.UIError, alignment, false);
        buttonRight.position.X = position.X + width + 8.0f * UIManager.uiScale;

        this.InitIndicator(percent);
    }

    private void InitIndicator(float percent)
    {
        // Centres the indicator horizontally in the background: a width of 200 with an indicator
        // of 160 shifts it 20 pixels right.
        bitMapIndicator.position.X += (int)(((width - bitMapIndicator.width) * 0.5f));
        indicator = new Rectangle((int)bitMapIndicator.position.X, (int)bitMapIndicator.position.Y, (int)bitMapIndicator.width, (int)bitMapIndicator.height);
        this.SetIndicator(percent);
    }

    public void SetIndicator(float percent)
    {
        // The fraction is clamped to 0–1 and only the width changes: 0.4 of a 160-pixel indicator
        // draws 64 pixels, and 1.5 draws all 160.
        percent = MathHelper.Clamp(percent, 0, 1);
        indicator.Width = (int)(bitMapIndicator.width * percent);
    }

    public void Update()
    {
        buttonLeft.Update();
        buttonRight.Update();
    }

    public void Draw()
    {
        bitMapback.Draw();
        bitMapIndicator.Draw(indicator);
        buttonLeft.Draw();
        buttonRight.Draw();
    }
}
