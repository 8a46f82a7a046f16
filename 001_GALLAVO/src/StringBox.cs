using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Edited through InputManager, which holds at most one typing box at a time.
/// </summary>
public class StringBox : UiElement
{
    /*
     * Text editable entry box for name registration and chat messages.
     * 
     * */
    public string text;
    /// <summary>
    /// Snapshot taken in BeginEdit and restored by CancelEdit.
    /// </summary>
    private string oldText;     // For reverting changes
    private Color color;
    private SpriteFont font;
    private Vector2 drawPosition;
    private float maxWidth;
    private bool intOnly;
    private int maxChars;       
    private float cursorTimer;
    /// <summary>
    /// The cursor toggles each time cursorTimer passes this value, counted in the units of
    /// Globals.timeElapsed.
    /// </summary>
    private float cursorBlinkTime = 250.0f;
    private string cursor = "";
    

    public StringBox(float posX, 
                        float posY, 
                        string text, 
                        Color color, 
                        SpriteFont font,
                        UiAlignment alignment = UiAlignment.LEFT_TOP,
                        bool centered = false,
                        bool intOnly = false,
                        int maxChars = 0,
                        float maxWidth = 0f)
    {
        this.position.X = posX;
        this.position.Y = posY;
        this.text = text;
        this.color = color;
        this.font = font;
        this.alignment = alignment;
        this.centered = centered;
        this.intOnly = intOnly;
        this.maxChars = maxChars;
        // Scaled here so wrapping matches the scaled layout. A value of 0 turns off wrapping in
        // SetWidth.
        this.maxWidth = maxWidth * UIManager.uiScale;
        // Must come before SetText, because CalculatePosition reads the aligned position.
        this.Align();
        this.SetText(text);
        this.SetWidth();
    }

    private void Trim()
    {
        // A maxChars of zero or less means Trim never cuts.
        if (maxChars > 0 && text.Length > maxChars)
        {
            text = text.Substring(0, maxChars);
        }
    }

    public void SetText(string newText)
    {
        if (newText != null)
        {
            text = newText;
            Trim();
            CalculatePosition();
        }
    }

    /// <summary>
    /// Rebuilds text word by word on whitespace. Every word gets a leading space or line break, so
    /// the result always starts with one.
    /// </summary>
    public void SetWidth()
    {
        if (text == null || maxWidth == 0)
        {
            return;
        }
        string[] strArray = text.Split();
        text = "";
        Vector2 tempString = Vector2.Zero;
        Vector2 tempWord = Vector2.Zero;
        foreach (string str in strArray)
        {
            int lineStart = text.LastIndexOf(System.Environment.NewLine);
            tempString = font.MeasureString(lineStart < 0 ? text : text.Substring(lineStart + System.Environment.NewLine.Length));
            tempWord = font.MeasureString(str);
            // Only the current (last) line is measured. A single word wider than
            // maxWidth still lands on its own line.
            if ((tempString.X + tempWord.X) < this.maxWidth)
            {
                text = text + " " + str;
            }
            else
            {
                text = text + System.Environment.NewLine + str;
            }
        }
    }

    public void SetTextColor(Color color)
    {
        this.color = color;
    }

    /* Add typed chars to end of string */
    private void AppendText(string newText)
    {
        if (newText != null)
        {
            // The length check runs before the integer check, so an over-long chunk is rejected
            // whole.
            if (text.Length + newText.Length > maxChars)
            {
                SoundManager.UIError();
                return;
            }
            if (intOnly)
            {
                string newTextInt = text + newText;
                int result;
                // Only the newly typed chunk is parsed, not the combined text.
                bool parsed = Int32.TryParse(newText, out result);

                if (parsed)
                {
                    text = newTextInt;
                    Trim();
                    SoundManager.TypeCharacter();
                    return;
                }
                else
                {
                    SoundManager.UIError();
                    MainMenuScreen.SetStatusMsg("You must enter an integer!");
                    return;
                }
            }

            text = text + newText;
            Trim();
            SoundManager.TypeCharacter();
        }
    }

    private void Delete()
    {
        if (text != null)
        {
            if (text.Length > 0)
            {
                text = text.Substring(0, text.Length - 1);
                Trim();
            }
        }
    }

    private void CalculatePosition()
    {
        // Truncated to whole pixels. Width and height come from the text alone; the cursor is not
        // measured.
        drawPosition.X = (int)(this.position.X);
        drawPosition.Y = (int)(this.position.Y);
        this.width = font.MeasureString(this.text).X;
        this.height = font.MeasureString(this.text).Y;
        if (centered)
        {
            // When centered, position.X is the horizontal middle of the text.
            drawPosition.X = (int)(this.position.X - this.width * 0.5f);
        }
    }

    public void BeginEdit()
    {
        this.cursorTimer = 0;
        this.cursor = "";
        // Takes over typing from whichever box held it before.
        InputManager.typingStringBox = this;
        InputManager.keyboardBuffer.Enable();
        this.oldText = this.text;
    }

    public void CancelEdit()
    {
        this.cursorTimer = 0;
        this.cursor = "";
        InputManager.typingStringBox = null;
        InputManager.keyboardBuffer.Disable();
        this.text = this.oldText;
    }

    public void EndEdit()
    {
        this.cursorTimer = 0;
        this.cursor = "";
        InputManager.typingStringBox = null;
        InputManager.keyboardBuffer.Disable();
        SoundManager.ButtonOnClick();
    }

    /* Updates the keyboard input if the box is being edited */
    public void Update()
    {
        // Only update if this string box is being typed into
        if (InputManager.typingStringBox == this)  
        {
            UpdateCursor();
            UpdateKeyboardInput();
        }
    }

    private void UpdateCursor()
    {
        cursorTimer += Globals.timeElapsed;
        if (cursorTimer > cursorBlinkTime)
        {
            if (cursor.Length == 1)
            {
                cursor = "";
            }
            else
            {
                cursor = "_";
            }
            cursorTimer = 0;
        }
    }

    private void UpdateKeyboardInput()
    {
        // Read before the key checks, so text typed in the same frame as backspace, enter or
        // escape is dropped.
        string newText = InputManager.keyboardBuffer.GetTextNoSpaces();

        if (InputManager.keyboardBuffer.BackSpaceKey)
        {
            Delete();
            return;
        }
        if (InputManager.keyboardBuffer.EnterKey)
        {
            EndEdit();
            return;
        }
        if (InputManager.keyboardBuffer.EscapeKey)
        {
            CancelEdit();
            return;
        }
        if(newText != "")
        {
            AppendText(newText);
        }
    }

    /* Draws the string to the screen */
    public void Draw()
    {
        // Recalculated every frame because the text can change while editing.
        CalculatePosition();
        Globals.spriteBatch.DrawString(font,
                                        text + cursor,
                                        drawPosition,
                                        color);
    }

    /* Draw override that accepts external string for integer formatting */
    public void Draw(string str)
    {
        // Placement is measured from this.text, not from str, so a centered override string is
        // centered by the stored text's width.
        CalculatePosition();
        Globals.spriteBatch.DrawString(font,
                                        str,
                                        drawPosition,
                                        color);
    }

}
