/*
 * Draws a spinning textured glow as two flat quads in the XZ plane around a given position, one
 * turning each way. The effect and vertex buffer are static, so the first constructor builds them
 * and every instance shares them. Update advances the instance's own yaw, and Draw then uses it
 * with the caller's position and scale.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class GlowEffect
{
    private static VertexBuffer vBuffer;
    private float rotationRate = 0.01f;
    private float yaw;

    //Rendering variables
    private static BasicEffect basicEffect;

    public GlowEffect()
    {
        yaw = 0;
        InitBasicEffect();
        InitVertexBuffer();
    }

    private void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            //Setup the rendering state
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.6f;
            basicEffect.Texture = TextureMgr.GetTextureByName("shield");
        }
    }

    /// <summary>
    /// Six vertices form two triangles covering the square from -1 to 1 on X and Z at Y = 0, with
    /// UVs spanning the whole texture, so a scale s gives a square 2s wide.
    /// </summary>
    private void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            //setup planar quad
            VertexPositionTexture[] verts = new VertexPositionTexture[6];
            float xMin = -1.0f;
            float xMax = 1.0f;
            float zMin = -1.0f;
            float zMax = 1.0f;

            //Side 1
            verts[0] = new VertexPositionTexture(
                new Vector3(xMin, 0.0f, zMin),
                new Vector2(0.0f, 0.0f));

            verts[1] = new VertexPositionTexture(
                new Vector3(xMax, 0.0f, zMax),
                new Vector2(1.0f, 1.0f));

            verts[2] = new VertexPositionTexture(
                new Vector3(xMin, 0.0f, zMax),
                new Vector2(0.0f, 1.0f));

            //Side 2
            verts[3] = new VertexPositionTexture(
                new Vector3(xMin, 0.0f, zMin),
                new Vector2(0.0f, 0.0f));

            verts[4] = new VertexPositionTexture(
                new Vector3(xMax, 0.0f, zMin),
                new Vector2(1.0f, 0.0f));

            verts[5] = new VertexPositionTexture(
                new Vector3(xMax, 0.0f, zMax),
                new Vector2(1.0f, 1.0f));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), verts.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(verts);
        }
    }

    public void Update()
    {
        // The rate is per unit of Globals.timeElapsed; for example, 16 per call adds 0.16 radians,
        // and the modulo keeps yaw within one turn.
        yaw += rotationRate * Globals.timeElapsed;
        yaw = yaw % (float)(2 * System.Math.PI);
    }

    public void Draw(Vector3 position, float scale)
    {
        //Calculate the view and projection matrices for the camera
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position);

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        // Without depth testing the glow shows over whatever was drawn before it. The state is
        // left in place after Draw returns, and the transparency from Alpha 0.6 depends on the
        // blend state already set on the device.
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.None;
        // Tell the FX to be applied to the geometry.
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        //Draw it
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);

        // The outer quad is 1.25 times larger and turns the other way. Changing World needs the
        // passes applied again, which is why the loop repeats before the second draw.
        basicEffect.World = Matrix.CreateScale(scale * 1.25f) * Matrix.CreateRotationY(-yaw) * Matrix.CreateTranslation(position);
        // Tell the FX to be applied to the geometry.
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        //Draw it
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }
}
