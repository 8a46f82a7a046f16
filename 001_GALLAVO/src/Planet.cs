/*
 * Models one planet that spins on a tilted axis, with an optional flat ring drawn as a textured
 * square. A planet is constructed with defaults, then Spawn places it and randomises its tilt,
 * spin and ring angles. Update advances both rotations each frame, and Draw, DrawAtmosphere and
 * DrawRing render the planet with the chase camera. The ring's vertex buffer and BasicEffect are
 * static and created once by the first constructor, so every planet shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class Planet
{
    public Vector3 position;
    float tilt;
    float rotation;
    float rotationRate;
    float scale;
    public bool active;
    public string name;
    string description;
    Model planetModel;
    Model atmosphereModel;
    static VertexBuffer vBuffer;
    /// <summary>
    /// Because this effect is static and shared by every Planet, DrawRing sets this planet's
    /// ring texture on it before each draw.
    /// </summary>
    static BasicEffect basicEffect;

    public bool hasRing;
    float ringRotation;
    float ringTilt;
    float ringScale;
    PlanetRingType ringTextureIndex;
    /// <summary>
    /// Indexes match PlanetRingType cast to int; three textures are loaded, so only indexes 0 to 2
    /// are valid.
    /// </summary>
    List<Texture2D> ringTextureList;


    public Planet()
    {
        position = Vector3.Zero;
        rotation = 0;
        tilt = 0;
        rotationRate = 0.1f;
        scale = 6000;
        active = false;
        name = "A Planet";
        description = "Default Planet";
        planetModel = ModelMgr.GetRefToModelByName("planet-colony-01");
        atmosphereModel = ModelMgr.GetRefToModelByName("planet-ice-01");

        hasRing = true;
        ringRotation = 0;
        ringTilt = 0;
        // Set to ten times the planet scale here; Spawn resets it to twenty times the scale it is
        // given.
        ringScale = scale * 10;
        ringTextureIndex = PlanetRingType.Wide;

        InitRingTextureList();
        // Both static objects need the graphics device, so the first Planet must be built after
        // the device exists.
        InitBasicEffect();
        InitVertexBuffer();        
    }

    void InitRingTextureList()
    {
        if (ringTextureList == null)
        {
            ringTextureList = new List<Texture2D>();
            Texture2D tex = TextureMgr.GetTextureByName("planet-ring-1");
            ringTextureList.Add(tex);
            tex = TextureMgr.GetTextureByName("planet-ring-2");
            ringTextureList.Add(tex);
            tex = TextureMgr.GetTextureByName("planet-ring-3");
            ringTextureList.Add(tex);
        }
    }

    void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.9f;
        }
    }

    void InitVertexBuffer()
    {           
        if (vBuffer == null)
        {
            VertexPositionTexture[] vpt = new VertexPositionTexture[6];

            // Two triangles, 0-1-2 and 3-4-5, cover the square from -1 to 1 in X and Z at Y = 0,
            // with each texture corner mapped to a square corner.
            vpt[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vpt[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
            vpt[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));
            vpt[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vpt[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
            vpt[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), vpt.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(vpt); 
        }
    }   
    
    public void Spawn(Vector3 position, string modelName, float scale, float rotationRate, string name, string description, bool hasRing, PlanetRingType ringType)
    {
        this.position = position;
        planetModel = ModelMgr.GetRefToModelByName(modelName);
        this.scale = scale;
        this.rotationRate = rotationRate;
        this.name = name;
        this.description = description;
        this.hasRing = hasRing;
        this.ringTextureIndex = ringType;
        // Values outside the three loaded textures fall back to Wide before indexing, so the list
        // lookup stays in range.
        if (this.ringTextureIndex < 0 || (int)this.ringTextureIndex >= this.ringTextureList.Count)
        {
            this.ringTextureIndex = PlanetRingType.Wide;
        }
        basicEffect.Texture = ringTextureList[(int)ringTextureIndex];
        this.active = true;

        // Tilt is picked between 100 and 120 degrees and converted to radians; ring tilt below is
        // picked between -10 and 10 degrees.
        tilt = MathHelper.ToRadians(RNG.GetRandomFloat(100.0f, 120.0f));
        rotationRate = RNG.GetRandomFloat(-0.0001f, 0.0001f);  
        // For example, scale 6000 gives ringScale 120000, and since the square spans -1 to 1, the
        // ring is 240000 units across.
        ringScale = scale * 20;   
        ringTilt = MathHelper.ToRadians(RNG.GetRandomFloat(-10.0f, 10.0f));
    }

    public void Update()
    {
        // For example, rate 0.0001 with timeElapsed 16 adds 0.0016 radians; the ring below turns
        // the other way at half that rate.
        rotation += rotationRate * Globals.timeElapsed;
        // C# % keeps the sign, so a negative rate wraps within (-2π, 0] rather than into 0 to 2π.
        rotation = rotation % MathHelper.TwoPi;

        ringRotation -= rotationRate * Globals.timeElapsed * 0.5f;
        ringRotation = ringRotation % MathHelper.TwoPi;
    }

    public override string ToString()
    {
        return name + Environment.NewLine +
               description;
    }

    public void Draw()
    {        
        // Settings are written onto the model's effects on every draw, because those effect
        // objects keep whatever values were set last.
        foreach (ModelMesh mesh in planetModel.Meshes)
        {         
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;
                
                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // The planet is scaled, spun about Y, tilted about X, then moved; spinning before
                // tilting turns it about its own tilted axis.
                effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(rotation) * Matrix.CreateRotationX(tilt) * Matrix.CreateTranslation(position);                
            }
            mesh.Draw();
        }
    }

    public void DrawAtmosphere(float atmosphereAlpha, float atmosphereScale)
    {        
        foreach (ModelMesh mesh in atmosphereModel.Meshes)
        {         
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                // All three directional lights are switched off after EnableDefaultLighting,
                // leaving no directional light on the atmosphere.
                effect.DirectionalLight0.Enabled = false;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;
                effect.Alpha = atmosphereAlpha;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // The atmosphere uses the same tilt but turns at a quarter of the planet's
                // rotation, and its size is scaled by atmosphereScale.
                effect.World = Matrix.CreateScale(scale * atmosphereScale) * Matrix.CreateRotationY(rotation * 0.25f) * Matrix.CreateRotationX(tilt) * Matrix.CreateTranslation(position);                
            }
            mesh.Draw();
        }
    }

    public void DrawRing()
    {
        basicEffect.Texture = ringTextureList[(int)ringTextureIndex];
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        basicEffect.World = Matrix.CreateScale(ringScale) * Matrix.CreateRotationY(ringRotation) * Matrix.CreateRotationX(ringTilt) * Matrix.CreateTranslation(position); ;

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);        
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        } 
        
        // Draws two triangles from vertex 0 of the shared buffer, using the effect state applied
        // in the loop above.
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);        
    }
}
