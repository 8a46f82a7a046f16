using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Nodes joined by lines, drawn in 3D through the static camera: the star map and the weapon
/// network views. Connections name their nodes by index, which is the order of AddNode calls.
/// Both Draw methods turn the whole graph about its own Y axis by rotation and then move it to
/// offset. Lines are drawn first, then a glow sprite for each node, then the text.
/// </summary>
public class Graph
{
    public List<GraphNode> nodes;
    List<GraphConnection> connections;
    /// <summary>
    /// The colour of each connection, by the same index as connections.
    /// </summary>
    List<Color> connectionColors;

    private static readonly Color connectionColor = Color.Gray;
    private static readonly Color highlightColor = Color.White;
    private static readonly float nodeScale = 1.0f;
    private static readonly float highlightScale = 2.0f;
    /// <summary>
    /// Text starts this many pixels below a node's centre.
    /// </summary>
    private static readonly float textOffset = 8;

    // Static Members
    private static BasicEffect basicEffect;
    private static Texture2D texture;
    private static Vector2 origin;

    public Graph()
    {
        nodes = new List<GraphNode>();
        connections = new List<GraphConnection>();
        connectionColors = new List<Color>();
    }

    public void AddNode(Vector3 position, Color color, string name)
    {
        nodes.Add(new GraphNode(position, color, name));
    }

    public void AddConnection(int from, int to, float weight)
    {
        AddConnectionColored(from, to, weight, "connection", connectionColor);
    }

    public void AddConnectionColored(int from, int to, float weight, string name, Color color)
    {
        GraphConnection connection = new GraphConnection();
        connection.name = name;
        connection.from = from;
        connection.to = to;
        connection.weight = weight;
        connections.Add(connection);
        connectionColors.Add(color);
    }

    public void Clear()
    {
        nodes.Clear();
        connections.Clear();
        connectionColors.Clear();
    }

    /// <summary>
    /// Draws each node with its name. The node at index highlight is drawn larger and in white; -1
    /// highlights none.
    /// </summary>
    public void Draw(Vector3 offset, float rotation, int highlight)
    {
        Matrix world = Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(offset);

        DrawConnections(world);

        Vector2[] screenPositions = ProjectNodes(world);

        Globals.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
        for (int i = 0; i < nodes.Count; i++)
        {
            if (i == highlight)
                DrawNodeSprite(screenPositions[i], highlightColor, highlightScale);
            else
                DrawNodeSprite(screenPositions[i], nodes[i].color, nodeScale);
        }
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin();
        for (int i = 0; i < nodes.Count; i++)
        {
            DrawText(nodes[i].name, screenPositions[i], nodes[i].color);
        }
        Globals.spriteBatch.End();
    }

    /// <summary>
    /// Draws each node with its name and, on the line under it, its description. The node at
    /// index currentZoneId also gets a white marker at markerScale.
    /// </summary>
    public void DrawWithDescription(Vector3 offset, float rotation, int currentZoneId, float markerScale)
    {
        Matrix world = Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(offset);

        DrawConnections(world);

        Vector2[] screenPositions = ProjectNodes(world);

        Globals.spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
        for (int i = 0; i < nodes.Count; i++)
        {
            DrawNodeSprite(screenPositions[i], nodes[i].color, nodeScale);
            if (i == currentZoneId)
                DrawNodeSprite(screenPositions[i], highlightColor, markerScale);
        }
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin();
        for (int i = 0; i < nodes.Count; i++)
        {
            string text = nodes[i].name;
            if (nodes[i].description != "")
                text += "\n" + nodes[i].description;
            DrawText(text, screenPositions[i], nodes[i].color);
        }
        Globals.spriteBatch.End();
    }

    private void DrawConnections(Matrix world)
    {
        if (connections.Count == 0)
            return;

        VertexPositionColor[] vertices = new VertexPositionColor[connections.Count * 2];
        for (int i = 0; i < connections.Count; i++)
        {
            vertices[i * 2] = new VertexPositionColor(nodes[connections[i].from].position, connectionColors[i]);
            vertices[i * 2 + 1] = new VertexPositionColor(nodes[connections[i].to].position, connectionColors[i]);
        }

        GraphicsDevice device = Globals.graphicsDevMgr.GraphicsDevice;
        // Made on first draw, so graphs (every weapon network has one) can be built and filled
        // without a graphics device.
        if (Graph.basicEffect == null)
        {
            Graph.basicEffect = new BasicEffect(device);
            Graph.basicEffect.VertexColorEnabled = true;
            Graph.basicEffect.TextureEnabled = false;
        }
        device.BlendState = BlendState.Opaque;
        device.DepthStencilState = DepthStencilState.None;

        Graph.basicEffect.World = world;
        Graph.basicEffect.View = Globals.staticCamera.viewMatrix;
        Graph.basicEffect.Projection = Globals.staticCamera.projectionMatrix;

        foreach (EffectPass pass in Graph.basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, vertices, 0, connections.Count);
    }

    private Vector2[] ProjectNodes(Matrix world)
    {
        Viewport viewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Vector2[] screenPositions = new Vector2[nodes.Count];
        for (int i = 0; i < nodes.Count; i++)
        {
            Vector3 p = viewport.Project(nodes[i].position, Globals.staticCamera.projectionMatrix, Globals.staticCamera.viewMatrix, world);
            screenPositions[i].X = p.X;
            screenPositions[i].Y = p.Y;
        }
        return screenPositions;
    }

    private static void DrawNodeSprite(Vector2 screenPosition, Color color, float scale)
    {
        // The texture is looked up on first use, so graphs can be built before textures load.
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-02");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }
        Globals.spriteBatch.Draw(texture, screenPosition, null, color, 0, origin, scale, SpriteEffects.None, 0);
    }

    /// <summary>
    /// Centres the text horizontally under the node, on whole pixels.
    /// </summary>
    private static void DrawText(string text, Vector2 screenPosition, Color color)
    {
        Vector2 size = FontMgr.font10.MeasureString(text);
        Vector2 textPos;
        textPos.X = (int)(screenPosition.X - size.X * 0.5f);
        textPos.Y = (int)(screenPosition.Y + textOffset);
        Globals.spriteBatch.DrawString(FontMgr.font10, text, textPos, color);
    }
}
