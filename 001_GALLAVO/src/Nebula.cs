/*
 * Draws the background nebula as one huge textured square at a fixed height. The texture list,
 * effect and vertex buffer are static, so the first constructor builds them in order and all
 * instances share them. Spawn picks a texture from the list, and Draw renders the quad with
 * additive blending. Because the effect is shared, Spawn on one instance changes the texture every
 * instance draws.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Nebula
{
    static List<Texture2D> nebulaTextureList;

    static VertexBuffer vBuffer;

    //Rendering variables
    static BasicEffect basicEffect;

    static float scale = 1.25e6f;
    static Vector3 position = new Vector3(0, -10, 0);

    public Nebula()
    {
            //intialize the static variables
            InitNebulaTextureList();
            InitBasicEffect();
            // Must follow InitNebulaTextureList, because InitBasicEffect reads the first texture
            // from that list.
            InitVBuffer();
    }

    void InitNebulaTextureList()
    {
        if (nebulaTextureList == null)
        {
            //initialize texture list
            nebulaTextureList = new List<Texture2D>();
            Texture2D tmp;
            tmp = TextureMgr.GetTextureByName("background-nebula-01");
            nebulaTextureList.Add(tmp);
            tmp = TextureMgr.GetTextureByName("background-nebula-02");
            nebulaTextureList.Add(tmp);
            tmp = TextureMgr.GetTextureByName("background-nebula-03");
            nebulaTextureList.Add(tmp);
            tmp = TextureMgr.GetTextureByName("background-nebula-04");
            nebulaTextureList.Add(tmp);
            tmp = TextureMgr.GetTextureByName("background-nebula-05");
            nebulaTextureList.Add(tmp);
            tmp = TextureMgr.GetTextureByName("background-nebula-06");
            nebulaTextureList.Add(tmp);
            tmp = TextureMgr.GetTextureByName("background-nebula-07");
            nebulaTextureList.Add(tmp);
        }
    }

    void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            //Setup the rendering state
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.LightingEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.8f;
            basicEffect.Texture = nebulaTextureList[0];                 
        }
    }

    void InitVBuffer()
    {
        if (vBuffer == null)
        {
            //setup planar nebula
            VertexPositionTexture[] verts = new VertexPositionTexture[6];
            // Unit half-extents, so the scale of 1.25e6 in Draw makes the quad span -1.25e6 to
            // 1.25e6 on X and Z, 10 units below the origin.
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

    /// <summary>
    /// Valid indices are 0 to 6, one per texture loaded. Index 0 fails the &gt; 0 test but still
    /// gets the first texture through the fallback, and negative or too-large values do the same.
    /// For example, Spawn(3) uses "background-nebula-04" and Spawn(7) uses "background-nebula-01".
    /// </summary>
    public void Spawn(int textureIndex)
    {
        if (textureIndex > 0 && textureIndex < nebulaTextureList.Count)
            basicEffect.Texture = nebulaTextureList[textureIndex];
        else
            basicEffect.Texture = nebulaTextureList[0];
    }

    /// <summary>
    /// Additive blending is set on the device and left in place, so the nebula brightens what lies
    /// behind it, and later draws inherit that blend state unless they set their own.
    /// </summary>
    public void Draw()
    {
        //Set additive blending
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;

        //Calculate the view and projection matrices for the camera
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        // No rotation is applied, so the square always lies flat in the XZ plane at the fixed
        // position.
        basicEffect.World = Matrix.CreateScale(scale) * Matrix.CreateTranslation(position);

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        // Tell the FX to be applied to the geometry.
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }
        
        //Draw it
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }
}
