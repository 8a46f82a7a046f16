using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A targeting mark drawn in the world: four corner brackets around a point, lying flat in the XZ
/// plane and turning slowly. Sizes are in world units, the half-width of the square the brackets
/// mark out. It is drawn through the chase camera, like the rest of the world.
/// </summary>
public class Reticle
{
    private Color color;
    private float rotation;

    private static readonly float rotationRate = 0.001f;   //radians per ms
    /// <summary>
    /// A target's mark is this many times its collision radius.
    /// </summary>
    private static readonly float targetSizeModifier = 1.5f;

    // Static Members
    private static VertexPositionColor[] vertices;
    private static BasicEffect basicEffect;

    public Reticle(Color color)
    {
        this.color = color;
        this.rotation = 0;

        if (Reticle.vertices == null)
        {
            InitVertices();
        }

        // One effect is shared by all reticles. Each Draw sets its own colour.
        if (Reticle.basicEffect == null)
        {
            Reticle.basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            Reticle.basicEffect.VertexColorEnabled = false;
            Reticle.basicEffect.TextureEnabled = false;
        }
    }

    /// <summary>
    /// Each corner of the unit square gets two lines a third of a side long.
    /// </summary>
    private static void InitVertices()
    {
        float arm = 2.0f / 3.0f;
        Vector3[] corners = { new Vector3(-1, 0, -1), new Vector3(1, 0, -1), new Vector3(1, 0, 1), new Vector3(-1, 0, 1) };

        vertices = new VertexPositionColor[16];
        int v = 0;
        foreach (Vector3 corner in corners)
        {
            Vector3 towardsX = new Vector3(-corner.X * arm, 0, 0);
            Vector3 towardsZ = new Vector3(0, 0, -corner.Z * arm);

            vertices[v++] = new VertexPositionColor(corner, Color.White);
            vertices[v++] = new VertexPositionColor(corner + towardsX, Color.White);
            vertices[v++] = new VertexPositionColor(corner, Color.White);
            vertices[v++] = new VertexPositionColor(corner + towardsZ, Color.White);
        }
    }

    public void Update()
    {
        rotation += rotationRate * Globals.timeElapsed;
        rotation %= MathHelper.TwoPi;
    }

    public void Draw(GameObject target)
    {
        Draw(target.position, target.collisionRadius * targetSizeModifier);
    }

    public void Draw(Vector3 pos, float size)
    {
        GraphicsDevice device = Globals.graphicsDevMgr.GraphicsDevice;
        // The mark stays visible over whatever it surrounds.
        device.BlendState = BlendState.Opaque;
        device.DepthStencilState = DepthStencilState.None;

        Reticle.basicEffect.DiffuseColor = color.ToVector3();
        Reticle.basicEffect.World = Matrix.CreateScale(size) * Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(pos);
        Reticle.basicEffect.View = Globals.chaseCamera.viewMatrix;
        Reticle.basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

        foreach (EffectPass pass in Reticle.basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineList, vertices, 0, vertices.Length / 2);
    }
}
