using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Button that has an on off state and displays a different texture with each state
/// </summary>
public class ToggleButton : Button
{
    // Object references
    Texture2D trueTexture;

    // Properties
    public bool boolValue;

    /// <summary>
    /// Special constructor to accomodate a false and true textures. Designed for toggle button.
    /// </summary>
    public ToggleButton(float posX, float posY, string falseTextureName, string trueTextureName, bool boolValue, string toolTip, 
                        ClickEvent onLeftClickEvent, ClickEvent onRightClickEvent, UiAlignment alignment)
    {
        // Scale and centered are not set here. Draw below scales by UIManager.uiScale alone.
        this.position.X = posX;
        this.position.Y = posY;
        this.boolValue = boolValue;
        this.toolTip = toolTip;
        this.onLeftClickEvent = onLeftClickEvent;
        this.onRightClickEvent = onRightClickEvent;
        this.alignment = alignment;

        // Both textures are drawn with the origin taken from the false texture, so they should
        // match in size.
        InitTexture(falseTextureName);
        InitTrueTexture(trueTextureName);
        Align();
    }

    /// <summary>
    /// Sets the toggle state
    /// </summary>
    public void SetBoolValue(bool boolValue)
    {
        // Clicking never flips this value. A click handler must call this method for the texture
        // to change.
        this.boolValue = boolValue;
    }

    /// <summary>
    /// For constructor with 2 textures for the toggle state
    /// </summary>
    /// <param name="textureName">Filename of texture to use for this sprite</param>
    public void InitTrueTexture(string textureName)
    {
        trueTexture = TextureMgr.GetTextureByName(textureName);
    }

    /// <summary>
    /// Draws the button sprite
    /// If the mouse is over the button draws additional instance of sprite with a color offset
    /// </summary>
    public void Draw()
    {
        // On and mouse is not over
        if (boolValue && !mouseIsOver)
        {
            // Exactly one of the four blocks runs. This Draw hides Button.Draw instead of
            // overriding it, so a call through a Button reference runs the base version.
            Globals.spriteBatch.Draw(trueTexture, position, null, Color.White, 0f, origin, UIManager.uiScale, SpriteEffects.None, 0f);
        }

        // On and mouse is over
        if (boolValue && mouseIsOver)
        {
            Globals.spriteBatch.Draw(trueTexture, position, null, Color.White, 0f, origin, UIManager.uiScale, SpriteEffects.None, 0f);
            // Hover dimming applies whether or not a handler is set, unlike Button.Draw().
            Globals.spriteBatch.Draw(trueTexture, position, null, Color.DimGray, 0f, origin, UIManager.uiScale, SpriteEffects.None, 0f);
        }

        // Off and mouse is not over
        if (!boolValue && !mouseIsOver)
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, 0f, origin, UIManager.uiScale, SpriteEffects.None, 0f);
        }

        // Off and mouse is over
        if (!boolValue && mouseIsOver)
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, 0f, origin, UIManager.uiScale, SpriteEffects.None, 0f);
            Globals.spriteBatch.Draw(texture, position, null, Color.DimGray, 0f, origin, UIManager.uiScale, SpriteEffects.None, 0f);
        }
    }
}
