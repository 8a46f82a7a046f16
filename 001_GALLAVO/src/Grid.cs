/*
 * Builds a square wireframe grid of dark green lines on the XZ plane and draws it at a world
 * position. Each constructor fills two line-list vertex buffers centred on the origin. One holds
 * lines running along X at evenly spaced Z values, and the other holds lines running along Z at
 * evenly spaced X values. Draw moves the grid to position through the world matrix of a
 * BasicEffect that every Grid shares, so Spawn only has to set position and active. The graphics
 * device manager in Globals must exist before either constructor runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Grid
{
    // Public Members
    public Vector3 position;
    public float size;
    public int width;
    public bool active;

    // Private Members
    private VertexBuffer vBuffer1;
    private VertexBuffer vBuffer2;

    // Static Members
    private static BasicEffect basicEffect;

    public Grid()
    {
        this.position = new Vector3(0, 0, 0);
        this.size = 10000;
        this.width = 10;
        this.active = false;

        int verts = (this.width + 1) * 2;
        VertexPositionColor[] newVertexBuffer1 = new VertexPositionColor[verts];
        VertexPositionColor[] newVertexBuffer2 = new VertexPositionColor[verts];

        float cellSize = this.size / this.width;

        Vector3 start = new Vector3(-this.size / 2, 0, -this.size / 2);
        Vector3 end = new Vector3(this.size / 2, 0, -this.size / 2);

        // Vertices are written in pairs, start then end, so each LineList primitive is one
        // full-length line. After each pair, both ends step one cell along Z.
        for (int i = 0; i < verts; i += 2)
        {
            newVertexBuffer1[i].Position = start;
            newVertexBuffer1[i].Color = Color.DarkGreen;

            newVertexBuffer1[i + 1].Position = end;
            newVertexBuffer1[i + 1].Color = Color.DarkGreen;

            start.Z = start.Z + cellSize;
            end.Z = end.Z + cellSize;
        }

        // The second set runs from +Z to -Z and steps along X, which gives the perpendicular
        // lines.
        start = new Vector3(-this.size / 2, 0, this.size / 2);
        end = new Vector3(-this.size / 2, 0, -this.size / 2);

        for (int i = 0; i < verts; i += 2)
        {
            newVertexBuffer2[i].Position = start;
            newVertexBuffer2[i].Color = Color.DarkGreen;

            newVertexBuffer2[i + 1].Position = end;
            newVertexBuffer2[i + 1].Color = Color.DarkGreen;

            start.X = start.X + cellSize;
            end.X = end.X + cellSize;
        }
        
        this.vBuffer1 = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionColor), newVertexBuffer1.Length, BufferUsage.None);
        this.vBuffer2 = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionColor), newVertexBuffer2.Length, BufferUsage.None);

        this.vBuffer1.SetData<VertexPositionColor>(newVertexBuffer1);
        this.vBuffer2.SetData<VertexPositionColor>(newVertexBuffer2);

        // The effect is static and only the first Grid built creates it; later grids reuse it,
        // which is why Draw sets World, View and Projection on every call.
        if (Grid.basicEffect == null)
        {
            Grid.basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            Grid.basicEffect.VertexColorEnabled = true;
            Grid.basicEffect.TextureEnabled = false;
        }
    }

    public Grid(Vector3 position, float size, float cellSize)
    {
        this.position = position;
        this.size = size;
        this.width = (int)(size / cellSize);
        this.active = false;

        int verts = (width + 1) * 2;
        VertexPositionColor[] newVertexBuffer1 = new VertexPositionColor[verts];
        VertexPositionColor[] newVertexBuffer2 = new VertexPositionColor[verts];
        newVertexBuffer1 = new VertexPositionColor[verts];
        newVertexBuffer2 = new VertexPositionColor[verts];

        float cellWidth = size / width;

        // Vertices are built around the origin; Draw applies position through the world matrix.
        Vector3 start = new Vector3(-size / 2, 0, -size / 2);
        Vector3 end = new Vector3(size / 2, 0, -size / 2);

        for (int i = 0; i < verts; i += 2)
        {
            newVertexBuffer1[i].Position = start;
            newVertexBuffer1[i].Color = Color.DarkGreen;

            newVertexBuffer1[i + 1].Position = end;
            newVertexBuffer1[i + 1].Color = Color.DarkGreen;

            start.Z = start.Z + cellWidth;
            end.Z = end.Z + cellWidth;
        }

        start = new Vector3(-size / 2, 0, size / 2);
        end = new Vector3(-size / 2, 0, -size / 2);

        for (int i = 0; i < verts; i += 2)
        {
            newVertexBuffer2[i].Position = start;
            newVertexBuffer2[i].Color = Color.DarkGreen;

            newVertexBuffer2[i + 1].Position = end;
            newVertexBuffer2[i + 1].Color = Color.DarkGreen;

            start.X = start.X + cellWidth;
            end.X = end.X + cellWidth;
        }

        this.vBuffer1 = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionColor), newVertexBuffer1.Length, BufferUsage.None);
        this.vBuffer2 = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionColor), newVertexBuffer2.Length, BufferUsage.None);

        this.vBuffer1.SetData<VertexPositionColor>(newVertexBuffer1);
        this.vBuffer2.SetData<VertexPositionColor>(newVertexBuffer2);

        if (Grid.basicEffect == null)
        {
            Grid.basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            Grid.basicEffect.VertexColorEnabled = true;
            Grid.basicEffect.TextureEnabled = false;
        }
    }

    /// <summary>
    /// Moves the already built grid and marks it active; the vertex buffers are not rebuilt.
    /// </summary>
    public void Spawn(Vector3 position)
    {
        this.position = position;
        this.active = true;
    }

    /// <summary>
    /// Draws both line sets using the shared effect, a translation from position and the chase
    /// camera's matrices. The primitive count width + 1 matches the number of vertex pairs in each
    /// buffer. Draw does not look at active, so the caller decides which grids to draw.
    /// </summary>
    public void Draw()
    {
        Grid.basicEffect.World = Matrix.CreateTranslation(this.position);
        Grid.basicEffect.View = Globals.chaseCamera.viewMatrix;
        Grid.basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

        foreach (EffectPass pass in Grid.basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(this.vBuffer1);
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList, 0, width + 1);

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(this.vBuffer2);
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.LineList, 0, width + 1);
    }
}
