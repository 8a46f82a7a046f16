/*
 * Draws a fog band around the edge of the SpatialHashManager area as two textured quads: an inner
 * band just inside max and an outer band beyond it. Each quad is built once on the +X side and
 * drawn four times, rotated 90° about Y, to cover all four sides. The effect and both vertex
 * buffers are static and built only when null, so every instance shares them. The two textures are
 * static too and are reassigned on each construction. Drawing uses additive blending, so the fog
 * only brightens what is behind it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class DeepSpaceFog
{
    // Primary Methods.
    #region Primary Methods
    public DeepSpaceFog()
    {
        InitBasicEffect();
        InitVertexBufferOuterEdge();
        InitVertexBufferInnerEdge();

        // The textures are static but reloaded by every constructor, so the last instance
        // constructed sets them for all instances.
        DeepSpaceFog.innerEdgeTexture = TextureMgr.GetTextureByName("deep-space-fog-edge");
        outerEdgeTexture = TextureMgr.GetTextureByName("deep-space-fog");
    }

    private void InitBasicEffect()
    {
        // A shared effect, created only once. Texturing is on and vertex colour and lighting are
        // off, so only the texture colours the fog.
        if (DeepSpaceFog.basicEffect == null)
        {
            DeepSpaceFog.basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            DeepSpaceFog.basicEffect.VertexColorEnabled = false;
            DeepSpaceFog.basicEffect.LightingEnabled = false;
            DeepSpaceFog.basicEffect.TextureEnabled = true;
            DeepSpaceFog.basicEffect.Alpha = 1.0f;
        }
    }

    private void InitVertexBufferOuterEdge()
    {
        // The outer band is 5 sectors deep, beginning exactly at the world edge max.
        float max = SpatialHashManager.max;
        float sectorSize = SpatialHashManager.sectorSize * 5;

        if (vBufferOuterEdge == null)
        {
            VertexPositionTexture[] circlePoints = new VertexPositionTexture[DeepSpaceFog.numberOfVertices];
            // The quad is a trapezoid at Y -20. It is 2·max wide along Z at X = max and widens by
            // the depth on each side at the far edge. Its slanted 45° sides let the four rotated
            // copies meet along the corner diagonals. For example, max 1000 and sectorSize 100 put
            // the far corners at (1500, ±1500).
            circlePoints[0] = new VertexPositionTexture(new Vector3(max, -20, -max), new Vector2(0, 0));
            circlePoints[1] = new VertexPositionTexture(new Vector3(max + sectorSize, -20, -max - sectorSize), new Vector2(1, 0));
            circlePoints[2] = new VertexPositionTexture(new Vector3(max + sectorSize, -20, +max + sectorSize), new Vector2(1, 1));
            // With no index buffer, the second triangle repeats vertices 0 and 2 as 3 and 4. U
            // runs from 0 at the inner edge to 1 at the outer edge, and V runs along Z.
            circlePoints[3] = new VertexPositionTexture(new Vector3(max, -20, -max), new Vector2(0, 0));
            circlePoints[4] = new VertexPositionTexture(new Vector3(max + sectorSize, -20, +max + sectorSize), new Vector2(1, 1));
            circlePoints[5] = new VertexPositionTexture(new Vector3(max, -20, +max), new Vector2(0, 1));

            vBufferOuterEdge = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), circlePoints.Length, BufferUsage.None);
            vBufferOuterEdge.SetData<VertexPositionTexture>(circlePoints);
        }
    }

    private void InitVertexBufferInnerEdge()
    {
        float max = SpatialHashManager.max;
        // The inner band is 2 sectors deep, lying inside the boundary and ending at max, where the
        // outer band starts.
        float sectorSize = SpatialHashManager.sectorSize;

        if (vBufferInnerEdge == null)
        {
            VertexPositionTexture[] circlePoints = new VertexPositionTexture[DeepSpaceFog.numberOfVertices];
            // The same trapezoid shape mirrored inward: narrowest at X = max − 2·sectorSize (Z
            // within ±(max − 2·sectorSize)) and widest at the world edge.
            circlePoints[0] = new VertexPositionTexture(new Vector3(max - sectorSize * 2, -20, -max + sectorSize * 2), new Vector2(0, 0));
            circlePoints[1] = new VertexPositionTexture(new Vector3(max, -20, -max), new Vector2(1, 0));
            circlePoints[2] = new VertexPositionTexture(new Vector3(max, -20, max), new Vector2(1, 1));
            circlePoints[3] = new VertexPositionTexture(new Vector3(max - sectorSize * 2, -20, -max + sectorSize * 2), new Vector2(0, 0));
            circlePoints[4] = new VertexPositionTexture(new Vector3(max, -20, max), new Vector2(1, 1));
            circlePoints[5] = new VertexPositionTexture(new Vector3(max - sectorSize * 2, -20, max - sectorSize * 2), new Vector2(0, 1));

            vBufferInnerEdge = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), circlePoints.Length, BufferUsage.None);
            vBufferInnerEdge.SetData<VertexPositionTexture>(circlePoints);
        }
    }

    public void Draw()
    {
        // Set the pixel shader and vertex buffer.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;

        DeepSpaceFog.basicEffect.View = Globals.chaseCamera.viewMatrix;
        DeepSpaceFog.basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        // An identity translation; DrawVertexBuffer replaces World for every rotated copy.
        DeepSpaceFog.basicEffect.World = Matrix.CreateTranslation(Vector3.Zero);

        // The buffer is bound and the texture chosen before the four draws, because
        // DrawVertexBuffer renders whatever buffer is currently bound.
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBufferOuterEdge);
        DeepSpaceFog.basicEffect.Texture = outerEdgeTexture;
        DrawVertexBuffer(vBufferOuterEdge, 0);
        DrawVertexBuffer(vBufferOuterEdge, MathHelper.ToRadians(90));
        DrawVertexBuffer(vBufferOuterEdge, MathHelper.ToRadians(180));
        DrawVertexBuffer(vBufferOuterEdge, MathHelper.ToRadians(270));

        // The texture is switched before the inner draws so that each pass Apply picks up the
        // inner texture.
        DeepSpaceFog.basicEffect.Texture = innerEdgeTexture;
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBufferInnerEdge);
        DrawVertexBuffer(vBufferInnerEdge, 0);
        DrawVertexBuffer(vBufferInnerEdge, MathHelper.ToRadians(90));
        DrawVertexBuffer(vBufferInnerEdge, MathHelper.ToRadians(180));
        DrawVertexBuffer(vBufferInnerEdge, MathHelper.ToRadians(270));
    }

    private void DrawVertexBuffer(VertexBuffer vBuffer, float rotation)
    {
        // A rotation about Y turns the +X-side quad onto the other sides at 90°, 180° and 270°.
        DeepSpaceFog.basicEffect.World = Matrix.CreateRotationY(rotation) * Matrix.CreateTranslation(Vector3.Zero);
        foreach (EffectPass pass in DeepSpaceFog.basicEffect.CurrentTechnique.Passes)
        {
            // Apply pushes the current World, View, Projection and Texture to the device, which is
            // why World is set before this loop.
            pass.Apply();
        }
        // Draws two triangles starting at vertex 0 of the bound buffer.
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, DeepSpaceFog.numberOfTriangles);
    }
    #endregion

    // Data.
    #region Data
    private static BasicEffect basicEffect;
    /// <summary>
    /// Six vertices make two triangles in a triangle list, which is one quad.
    /// </summary>
    private static int numberOfVertices = 6;
    private static int numberOfTriangles = 2;
    private static VertexBuffer vBufferOuterEdge;
    private static VertexBuffer vBufferInnerEdge;
    private static Texture2D innerEdgeTexture;
    private static Texture2D outerEdgeTexture;
    #endregion
}
