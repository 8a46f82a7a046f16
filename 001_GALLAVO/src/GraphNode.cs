using Microsoft.Xna.Framework;

/// <summary>
/// One point of a Graph: its place in the graph's own space, the colour it is drawn in, and the
/// two lines of text drawn under it. The description starts empty.
/// </summary>
public class GraphNode
{
    public Vector3 position;
    public Color color;
    public string name;
    public string description;

    public GraphNode(Vector3 position, Color color, string name)
    {
        this.position = position;
        this.color = color;
        this.name = name;
        this.description = "";
    }
}
