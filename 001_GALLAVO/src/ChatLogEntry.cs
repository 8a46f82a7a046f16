using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Pairs a chat line with a 2D position; it has no behaviour of its own.
/// </summary>
public class ChatLogEntry
{
    public Vector2 position;
    public string text;

    public ChatLogEntry(Vector2 position, string text)
    {
        this.position = position;
        this.text = text;
    }
}
