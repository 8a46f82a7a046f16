/*
 * Draws camera-facing textured quads in 3D. Initialize builds one shared BasicEffect, a six-vertex
 * quad in a vertex buffer and a matching colored vertex array, and both Draw overloads reuse them,
 * so Initialize must run once the graphics device exists and before any Draw. Each Draw sets
 * additive blending and default depth, builds a billboard matrix from the chase camera, scales it
 * and draws two triangles. The plain overload draws from the vertex buffer; the tinted overload
 * recolors the shared array and sends it as user primitives.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class BillBoard
{
    /// <summary>
    /// Recomputed on every Draw; it is kept static only between calls.
    /// </summary>
    static Matrix bbMatrix = Matrix.Identity;

    /// <summary>
    /// Holds the quad with position and texture coordinates only, for the untinted Draw.
    /// </summary>
    static VertexBuffer vBuffer;
    /// <summary>
    /// Holds the same quad with per-vertex color, kept in memory so SetPointListColor can rewrite
    /// it before each tinted draw.
    /// </summary>
    static VertexPositionColorTexture[] pointListColor;
    /// <summary>
    /// Shared by both overloads, so each Draw sets every property it needs, since the other
    /// overload may have changed VertexColorEnabled and Texture.
    /// </summary>
    static BasicEffect basicEffect; 

    

    /// <summary>
    /// Each step checks for null first, so calling this again does not recreate resources.
    /// </summary>
    public static void Initialize()
    {
        InitBasicEffect();
        InitVertexBuffer();
        InitColorVertexList();
    }
    private static void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = true;
            basicEffect.TextureEnabled = true;
            // Alpha 0.6 applies to every later draw, because neither Draw resets it; the shield
            // texture is only a default that each Draw replaces.
            basicEffect.Alpha = 0.6f;
            basicEffect.Texture = TextureMgr.GetTextureByName("shield");
        }
    }
    private static void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            // Corners run from -1 to 1 in X and Y at z 0, so a quad at scale s is 2s units wide.
            // Vertices 0-2 and 3-5 form two triangles sharing the diagonal from (1,-1) to (-1,1),
            // and (-1,1) maps to texture coordinate (0,0).
            VertexPositionTexture[] points = new VertexPositionTexture[6];

            points[0] = new VertexPositionTexture(new Vector3(1.0f, -1.0f, 0), new Vector2(1, 1));
            points[1] = new VertexPositionTexture(new Vector3(1, 1, 0), new Vector2(1, 0));
            points[2] = new VertexPositionTexture(new Vector3(-1, 1, 0), new Vector2(0, 0));

            points[3] = new VertexPositionTexture(new Vector3(-1.0f, -1, 0), new Vector2(0, 1));
            points[4] = new VertexPositionTexture(new Vector3(1.0f, -1, 0), new Vector2(1, 1));
            points[5] = new VertexPositionTexture(new Vector3(-1, 1, 0), new Vector2(0, 0));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), points.Length, BufferUsage.None);
            vBuffer.SetData(points);
        }
    }
    private static void InitColorVertexList()
    {
        if (pointListColor == null)
        {
            // Same layout as the buffer, filled with white, so until SetPointListColor runs the
            // texture is drawn untinted.
            pointListColor = new VertexPositionColorTexture[6];

            pointListColor[0] = new VertexPositionColorTexture(new Vector3(1.0f, -1.0f, 0), Color.White, new Vector2(1, 1));
            pointListColor[1] = new VertexPositionColorTexture(new Vector3(1, 1, 0),Color.White, new Vector2(1, 0));
            pointListColor[2] = new VertexPositionColorTexture(new Vector3(-1, 1, 0), Color.White, new Vector2(0, 0));

            pointListColor[3] = new VertexPositionColorTexture(new Vector3(-1.0f,-1, 0), Color.White, new Vector2(0, 1));
            pointListColor[4] = new VertexPositionColorTexture(new Vector3(1.0f, -1, 0),Color.White, new Vector2(1, 1));
            pointListColor[5] = new VertexPositionColorTexture(new Vector3(-1, 1, 0), Color.White, new Vector2(0, 0));
        }
    }
    /// <summary>
    /// Needs Initialize to have run first, since it writes into pointListColor.
    /// </summary>
    public static void SetPointListColor(Color color)
    {
        for (int count = 0; count < pointListColor.Length; count++)
        {
            // Only R, G and B are copied, and this constructor sets alpha to 255, so any alpha in
            // the argument does not reach the vertices.
            pointListColor[count].Color = new Color((int)color.R,(int)color.G,(int)color.B);
        }
    }
    public static void Draw(Vector3 position, float scale, Texture2D texture)
    {
        // With additive blending texel colors add to what is behind them, so black parts of the
        // texture leave the scene unchanged; the default depth state depth-tests the quad.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive; 
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default; 
        // The vertex buffer has no color channel, so vertex coloring must be off here.
        basicEffect.VertexColorEnabled = false; 
        // Turns the quad to face the camera position, using the camera's up vector; the null
        // forward vector is only consulted when the position and the camera coincide.
        bbMatrix = Matrix.CreateBillboard(position, 
            Globals.chaseCamera.position, 
            Globals.chaseCamera.up, 
            null); 
        basicEffect.View = Globals.chaseCamera.viewMatrix; 
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix; 
        // The scale is applied in local space before the billboard transform, so scale 5 gives a
        // 10-unit square centered on position.
        basicEffect.World = Matrix.CreateScale(scale) * bbMatrix; 
        basicEffect.Texture = texture; 
        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer); 
        // The draw call comes after the loop, which relies on the BasicEffect technique having a
        // single pass.
        foreach ( EffectPass pass in basicEffect.CurrentTechnique.Passes ){ 
            pass.Apply(); 
        }  
        // Two triangles from offset 0 use all six vertices of the bound buffer.
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2); 
    }
    public static void Draw(Vector3 position, float scale, Texture2D texture, Color color)
    {
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        // Turns on vertex colors so the per-vertex tint multiplies the texture.
        basicEffect.VertexColorEnabled = true;
        // Rewrites the shared array, so the tint stays there until the next tinted Draw replaces
        // it.
        SetPointListColor(color);
        bbMatrix = Matrix.CreateBillboard(position,
            Globals.chaseCamera.position,
            Globals.chaseCamera.up,
            null);
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        basicEffect.World = Matrix.CreateScale(scale) * bbMatrix;
        basicEffect.Texture = texture;

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        
        // Sends the array from memory on every call, so no vertex buffer needs to be bound for
        // this overload.
        Globals.graphicsDevMgr.GraphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(PrimitiveType.TriangleList, pointListColor, 0, 2);
    }
    
}
