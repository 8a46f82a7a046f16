/*
 * Represents a space station: a rotating model with a translucent shield quad below it, a faction,
 * health and vendor data. Stations are built from a model index or a template. Spawn then
 * activates one at a position and copies stats from an entry in Globals.stationArchetypesList.
 * Update turns the station and its shield in opposite directions, and Draw, DrawShield and
 * DrawPortrait render them with the chase or static camera. The shield's effect and vertex buffer
 * are static and shared, so each shield draw first resets the effect's texture to this station's
 * faction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


public class Station : GameObject
{ //properties----------------------------
    public int id;
    public string faction;
    public float scale;
    public float yaw;
    public int currentHealth;
    public int maxHealth;

    private Model stationModel;
    /// <summary>
    /// This is an instance field, so each new station builds its own list of six models in
    /// InitStationModelList.
    /// </summary>
    private List<Model> stationModelList;
    

    public bool isVendor;
    public int shipForSale1;
    public int shipForSale2;

    //shield stuff
    const float shieldScale = 20000f;
    /// <summary>
    /// Shared by all stations and created once, by the first constructor to run.
    /// </summary>
    static VertexBuffer vBuffer = null;
    static Rectangle rect = new Rectangle();
    static Vector3 shieldOffset = new Vector3(0f, -1000, 0f);
    float shieldYaw;

    /// <summary>
    /// Shared by all stations; its texture is switched to the right faction before each shield
    /// draw.
    /// </summary>
    static BasicEffect basicEffect = null;

    public static int collisionDamage = 10;

    /// <summary>
    /// Radians per ms. It is negative, so yaw decreases, and a full turn takes about 125,664 ms.
    /// </summary>
    public static float rotationRate = -5e-05f;

    //constructors------------------------------------
    public Station(int id)
    {
        this.id = id;
        this.name = "A Station";
        this.faction = "Neutral";
        this.position = Vector3.Zero;
        this.active = false;
        scale = 60f;
        collisionRadius = 20000;
        yaw = 0f;
        maxHealth = 100000;
        currentHealth = maxHealth;

        isVendor = true;
        shipForSale1 = 0;
        shipForSale2 = 1;

        InitStationModelList(0);  //0 is the default station
        InitBasicEffect();
        InitVertexBuffer();
    }

    public Station(string name, string faction, int modelIndex, float scale, bool isVendor)
    {
        this.name = name;
        this.faction = faction;
        this.scale = scale;
        this.isVendor = isVendor;
        yaw = 0f;
        collisionRadius = 20000;
        active = false;
        maxHealth = 100000;
        currentHealth = maxHealth;

        shipForSale1 = 0;
        shipForSale2 = 1;


        InitStationModelList(modelIndex);
        InitBasicEffect();
        InitVertexBuffer();

    }

    private void InitStationModelList(int modelIndex)
    {

        if (stationModelList == null)
        {
            stationModelList = new List<Model>();

            Microsoft.Xna.Framework.Graphics.Model stationHuman01Model = ModelMgr.GetRefToModelByName("station-human-01");
            stationModelList.Add(stationHuman01Model);

            Microsoft.Xna.Framework.Graphics.Model stationHuman02Model = ModelMgr.GetRefToModelByName("station-human-02");
            stationModelList.Add(stationHuman02Model);

            Microsoft.Xna.Framework.Graphics.Model stationGruba01Model = ModelMgr.GetRefToModelByName("station-gruba-01");
            stationModelList.Add(stationGruba01Model);

            Microsoft.Xna.Framework.Graphics.Model stationGruba02Model = ModelMgr.GetRefToModelByName("station-gruba-02");
            stationModelList.Add(stationGruba02Model);

            Microsoft.Xna.Framework.Graphics.Model stationVulpan01Model = ModelMgr.GetRefToModelByName("station-vulpan-01");
            stationModelList.Add(stationVulpan01Model);

            Microsoft.Xna.Framework.Graphics.Model megalithModel = ModelMgr.GetRefToModelByName("megalith");
            stationModelList.Add(megalithModel);
            
        }

        // Index 0 and any out-of-range index both fall back to the first model. Example: 5 selects
        // megalith, and 6 selects station-human-01.
        if (modelIndex > 0 && modelIndex < stationModelList.Count)
        {
            stationModel = stationModelList[modelIndex];
        }
        else
        {
            stationModel = stationModelList[0];
        }
    }

    private void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            // The shield is drawn textured at 70% opacity, and InitShieldColor replaces this
            // starting texture before each draw.
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.7f;
            basicEffect.Texture = TextureMgr.GetTextureByName("shield");

        }
    }

    private void InitShieldColor()
    {
        if (basicEffect != null)
        {
            // Human is blue, Vulpan is orange, and Gruba and every other faction are green.
            if (faction == "Human")
            {
                basicEffect.Texture = TextureMgr.GetTextureByName("shield-blue");
            }
            else if (faction == "Gruba")
            {
                basicEffect.Texture = TextureMgr.GetTextureByName("shield-green");
            }
            else if (faction == "Vulpan")
            {
                basicEffect.Texture = TextureMgr.GetTextureByName("shield-orange");
            }
            else
            {
                //neutral is green
                basicEffect.Texture = TextureMgr.GetTextureByName("shield-green");
            }
        }
    }

    private void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            // Two triangles forming a unit square from -1 to 1 in the XZ plane, with texture
            // coordinates spanning 0 to 1. shieldScale stretches the square to 40000 units across.
            VertexPositionTexture[] data = new VertexPositionTexture[6];

            data[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            data[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
            data[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));

            data[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            data[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
            data[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), data.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(data);
        }
    }

    //methods-----------------------------------------
    public void Spawn(Vector3 position, int archetypeIndex, string name, float yaw, int shipForSale1, int shipForSale2, bool isVendor)
    {
        this.position = position;
        this.yaw = yaw;
        this.active = true;
        this.shipForSale1 = shipForSale1;
        this.shipForSale2 = shipForSale2;
        this.isVendor = isVendor;

        // Health, vendor flag and ships for sale are not copied, so they keep the values set above
        // or in the constructor.
        CopyStats(Globals.stationArchetypesList[archetypeIndex]);

        //overwrite name after cp
        this.name = name;
    }

    /// <summary>
    /// Takes the model reference straight from the template, so this station draws the archetype's
    /// model.
    /// </summary>
    public void CopyStats(Station s)
    {
        name = s.name;
        faction = s.faction;
        collisionRadius = s.collisionRadius;
        
        stationModel = s.stationModel;
        scale = s.scale;
        
        // Sets the shared shield texture from the newly copied faction.
        InitShieldColor();
    }

    public void TakeDamage(int damage)
    {
        return;
    }

    public void Update()
    {
        // Example: a 16 ms frame lowers yaw by 0.0008 rad. C# % keeps the sign of yaw, so wrapping
        // keeps its magnitude under 2π instead of mapping it into 0 to 2π.
        yaw += rotationRate * Globals.timeElapsed;
        yaw %= 6.2831855f;  //wrap

        // The shield turns the opposite way, at three times the station's rate.
        shieldYaw -= rotationRate * 3 * Globals.timeElapsed;
        shieldYaw %= 6.2831855f;  //wrap
    }

    public void Draw()
    {
        // The matrices are set on every draw because DrawPortrait sets these same effects to the
        // static camera.
        foreach (ModelMesh mesh in stationModel.Meshes)
        {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    effect.DirectionalLight1.Enabled = false; //just use backlight       

                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    // XNA applies these left to right: scale, then spin about Y, then move to
                    // position.
                    effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            
        }
    }

    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY + 16;
        rect.Width = 96;
        rect.Height = 6;


        // Bar width follows the health fraction, so 50000 of 100000 gives a 48-pixel bar. The bar
        // sits 16 pixels below the given corner.
        float healthPercent = (float)currentHealth / (float)maxHealth;
        rect.Width = (int)(96 * healthPercent);

        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    public override void DrawPortrait(Viewport viewport)
    {
        // Renders into the given viewport and puts the original viewport back at the end. Blend
        // and depth states are set for the solid model.
        Viewport orgViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in stationModel.Meshes)
        {

            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                effect.Projection = Globals.staticCamera.projectionMatrix;
                effect.View = Globals.staticCamera.viewMatrix;
                // No translation here: the portrait shows the station at the origin in front of
                // the static camera, with its current spin.
                effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw);
            }
            mesh.Draw();

        }
        DrawShieldPortrait();

        Globals.graphicsDevMgr.GraphicsDevice.Viewport = orgViewport;
    }

    public void DrawShieldPortrait()
    {
        InitShieldColor();

        // Additive blending brightens the shield over the portrait model.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        basicEffect.View = Globals.staticCamera.viewMatrix;
        basicEffect.Projection = Globals.staticCamera.projectionMatrix;
        // The shield sits 1000 units below the model centre and spins with shieldYaw.
        basicEffect.World = Matrix.CreateScale(shieldScale) * Matrix.CreateRotationY(shieldYaw) * Matrix.CreateTranslation(shieldOffset);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        // Draws the six vertices as two triangles.
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    public void DrawShield()
    {
        // Unlike the portrait, no blend or depth state is set here, so the caller's current states
        // apply.
        InitShieldColor();
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        // World-space version of the portrait shield, offset from the station's position.
        basicEffect.World = Matrix.CreateScale(shieldScale) * Matrix.CreateRotationY(shieldYaw) * Matrix.CreateTranslation(position + shieldOffset);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    public override string ToString()
    {
        return name + Environment.NewLine + "Faction: " + faction + Environment.NewLine + "Hull: 1000000";
    }
}
