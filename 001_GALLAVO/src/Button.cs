using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Parent class for all UI buttons
/// </summary>
public class Button : UiElement
{
    /// <summary>
    /// A null left handler also suppresses the hover dimming in Draw().
    /// </summary>
    protected ClickEvent onLeftClickEvent;                          // custom event that occurs when button is left clicked
    protected ClickEvent onRightClickEvent;                         // custom event that occurs when button is right clicked

        /// <summary>
        /// Constructor
        /// </summary>
        public Button()
        {
                 
        }

        /// <summary>
        /// Constructor
        /// </summary>
    public Button(float posX, float posY, float scale, string textureName, string toolTip, ClickEvent onLeftClickEvent, 
                        ClickEvent onRightClickEvent, UiAlignment alignment, bool centered = false)
    {
        this.position.X = posX;
        this.position.Y = posY;
        this.scale = scale;
        this.toolTip = toolTip;
        this.onLeftClickEvent = onLeftClickEvent;
        this.onRightClickEvent = onRightClickEvent;
        this.alignment = alignment;
        this.centered = centered;

        InitTexture(textureName);
        Align();
    }

        /// <summary>
        /// For each frame update this button
        /// </summary>
    public void Update()
    {
        // Copy before refreshing so the transition into hover can be detected.
        mouseWasOverLastFrame = mouseIsOver;    // do this first so we can capture state changes
        mouseIsOver = MouseIsOver();
        // The click tests read mouseIsOver, so they must run after it is updated.
        isLeftClicked = IsLeftClicked();
        isRightClicked = IsRightClicked();

        // Play a sound first time the mouse is over the button
        if (!mouseWasOverLastFrame && mouseIsOver)
        {
            SoundManager.ButtonOnMouseOver();
        }

        // Invoke a custom delegate function (event) associated with the button's current click state
        if (isLeftClicked && onLeftClickEvent != null)
        {
            // Left click takes priority; in one frame only one handler fires. The sound plays only
            // when a handler exists.
            SoundManager.ButtonOnClick();
            onLeftClickEvent();
        }
        else if (isRightClicked && onRightClickEvent != null)
        {
            SoundManager.ButtonOnClick();
            onRightClickEvent();
        }
    }

        /// <summary>
        /// Test to see if the mouse is over this button
        /// </summary>
    private bool MouseIsOver()
    {
        // Save the locations of the mouse
        float mouseX = InputManager.mouseState.X;
        float mouseY = InputManager.mouseState.Y;

        // Setup player target button collision test
        float maxXValue = position.X;                               // left side boundry
        // maxXValue holds the left edge and minXValue the right; the heights follow the same
        // pattern. The comparisons are strict, so points exactly on an edge do not count.
        float minXValue = position.X + width * scale;               // right side boundry

        float maxHeight = position.Y;                               // top boundry
        float minHeight = position.Y + height * scale;              // bottom boundry

        // If the button is centered place it amongst the collision test results
        if (centered)
        {
            // Position is the centre here. Width 64, scale 1 and X 100 give a range from 68 to
            // 132.
            maxXValue = position.X - width * 0.5f * scale;          // left side boundry
            minXValue = position.X + width * 0.5f * scale;          // right side boundry

            maxHeight = position.Y - height *0.5f * scale;          // top boundry
            minHeight = position.Y + height *0.5f * scale;          // bottom boundry
        }

        // Check to see if the mouse position fits within the boundries
        if (mouseX > maxXValue && mouseX < minXValue && mouseY > maxHeight && mouseY < minHeight)
        {
            // These side effects run on every frame the mouse is over, which keeps the tooltip
            // alive. Update should therefore call this once per frame.
            UIManager.mouseIsOverUiElement = true;              // turn off context based click detection
            ToolTip.SetToolTipObject(this);                     // pass each frame to avoid fadeout
            return true;
        }

        return false;
    }

        /// <summary>
        /// Returns true if the mouse was in button bounds last frame and it left clicked
        /// </summary>
    private bool IsLeftClicked()
    {
        // A click is a release this frame after a press last frame, with the cursor inside at
        // release.
        if (mouseIsOver && InputManager.oldMouseState.LeftButton == ButtonState.Pressed && InputManager.mouseState.LeftButton == ButtonState.Released)
            return true;

        return false;
    }

        /// <summary>
        /// Returns true if the mouse was in button bounds last frame and it right clicked
        /// </summary>
    private bool IsRightClicked()
    {
        if (mouseIsOver && InputManager.oldMouseState.RightButton == ButtonState.Pressed && InputManager.mouseState.RightButton == ButtonState.Released)
            return true;

        return false;
    }

        /// <summary>
        /// Draws the button sprite
        /// If the mouse is over the button draws additional instance of sprite with a color offset
        /// </summary>
    public void Draw()
    {
        // if the mouse is over the button draw it with a brightness offset
        if (mouseIsOver)
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, 0f, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
            // The dim overlay is drawn only for buttons that have a left handler.
            if (onLeftClickEvent != null) Globals.spriteBatch.Draw(texture, position, null, Color.DimGray, 0f, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
        }
        // default draw
        else
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, 0f, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
        }
    }

        /// <summary>
        /// Draw a custom rotation in radians
        /// If the mouse is over the button draws additional instance of sprite with a color offset
        /// </summary>
        /// <param name="degrees">Rotation in radians</param>
    public void Draw(float degrees)
    {
           
        if (mouseIsOver)
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, degrees, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
            // This overload dims on hover regardless of handlers.
            Globals.spriteBatch.Draw(texture, position, null, Color.DimGray, degrees, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
        }
        // default draw
        else
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, degrees, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
        }
    }

        /// <summary>
        /// Draws a custom position & scale
        /// </summary>
    public void Draw(Vector2 customPosition, float scale)
    {
        // Ignores hover. The scale parameter hides the field.
        Globals.spriteBatch.Draw(texture, customPosition, null, Color.White, 0f, origin, UIManager.uiScale * scale, SpriteEffects.None, 0f);
    }
}
