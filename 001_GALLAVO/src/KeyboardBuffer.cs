using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Collects typed characters from the game window while enabled. Each GetText or GetTextNoSpaces
/// call takes what was typed since the previous call, and sets the three key flags to whether
/// Backspace, Enter or Escape were pressed in that time. The flags keep those values until the
/// next call, so callers read the text first and then the flags.
/// </summary>
public class KeyboardBuffer
{
    public bool BackSpaceKey;
    public bool EnterKey;
    public bool EscapeKey;

    private bool enabled;
    private string text = "";
    private bool backSpacePressed;
    private bool enterPressed;
    private bool escapePressed;

    /// <summary>
    /// The handle names the window the keys come from. Typed text arrives through the game
    /// window's TextInput event.
    /// </summary>
    public KeyboardBuffer(IntPtr windowHandle)
    {
        Globals.refToGalacticArmsRaceMain.Window.TextInput += OnTextInput;
    }

    /// <summary>
    /// Starts collecting from empty, so keys pressed before typing began are not read.
    /// </summary>
    public void Enable()
    {
        Clear();
        enabled = true;
    }

    public void Disable()
    {
        enabled = false;
        Clear();
    }

    public string GetText()
    {
        string result = text;
        BackSpaceKey = backSpacePressed;
        EnterKey = enterPressed;
        EscapeKey = escapePressed;
        Clear();
        return result;
    }

    public string GetTextNoSpaces()
    {
        return GetText().Replace(" ", "");
    }

    private void Clear()
    {
        text = "";
        backSpacePressed = false;
        enterPressed = false;
        escapePressed = false;
    }

    /// <summary>
    /// Backspace, Enter and Escape arrive as control characters and only set their flags. Other
    /// control characters, such as Tab, are dropped.
    /// </summary>
    private void OnTextInput(object sender, TextInputEventArgs e)
    {
        if (!enabled)
        {
            return;
        }

        if (e.Key == Keys.Back || e.Character == '\b')
        {
            backSpacePressed = true;
        }
        else if (e.Key == Keys.Enter || e.Character == '\r' || e.Character == '\n')
        {
            enterPressed = true;
        }
        else if (e.Key == Keys.Escape || e.Character == (char)27)
        {
            escapePressed = true;
        }
        else if (!char.IsControl(e.Character))
        {
            text += e.Character;
        }
    }
}
