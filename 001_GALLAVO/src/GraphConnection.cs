/// <summary>
/// Represents a node's connection to another graph node. Includes weight.
/// </summary>
public class GraphConnection
{
    public string name;

    /// <summary>
    /// Until assigned, both ends default to node 0 with zero weight.
    /// </summary>
    public int from;
    public int to;
    public float weight;

    /// <summary>
    /// Constructor
    /// </summary>
    public GraphConnection()
    {
        this.name = "connection";
        this.from = 0;
        this.to = 0;
        this.weight = 0.0f;
    }
}
