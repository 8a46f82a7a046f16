/*
 * Models one pooled asteroid. The constructor builds an inactive instance and picks its mesh once.
 * Spawn places it at random inside an AsteroidField and rerolls its size, health and spin, Update
 * drifts it with damping, and Draw spins it and renders it through the chase camera. Damage
 * arrives through TakeDamage, which calls Die once integrity drops below 1; Die decrements the
 * owning field's currentAsteroids, so Spawn must have run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class Asteroid : GameObject
{  
    public float scale;
    public int currentHealth;
    public int maxHealth;
    public float rotationX;
    public float rotationY;
    public float rotationZ;
    public float rotationRateX;
    public float rotationRateY;
    public float rotationRateZ;
    public Model model;
    private AsteroidField owner;    

    public static float maxSpeed = 40.0f;
    public static int collisionDamage = 10;

    public Asteroid()
    {
        this.position = Vector3.Zero;
        this.owner = null;
        this.velocity = Vector3.Zero;
        this.active = false;
        this.scale = 1.0f;
        this.collisionRadius = 1500 * this.scale;
        this.maxHealth = (int)(5000.0f * this.scale);
        this.currentHealth = maxHealth;
        this.name = "Asteroid";        
        this.rotationX = 0.0f;
        this.rotationY = 0.0f;
        this.rotationZ = 0.0f;
        this.rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
        this.rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
        this.rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);

        // The model is chosen only here, so a pooled asteroid keeps the same mesh across respawns;
        // draws below 50 pick asteroid_1 and the rest pick asteroid_2.
        int num = RNG.GetRandomInt(1, 100);

        if (num < 50)
        {
            this.model = ModelMgr.GetRefToModelByName("asteroid_1");
        }
        else
        {
            this.model = ModelMgr.GetRefToModelByName("asteroid_2");
        }
        
    }

    public void Spawn(AsteroidField owner)
    {
        this.owner = owner;
        // X and Z are drawn independently within ±radius of the field's centre, so asteroids fill
        // a square of side 2 × radius on the Y = 0 plane rather than a circle.
        this.position.X = owner.position.X + RNG.GetRandomFloat(-owner.radius, owner.radius);
        this.position.Y = 0;
        this.position.Z = owner.position.Z + RNG.GetRandomFloat(-owner.radius, owner.radius);
        this.velocity = Vector3.Zero;
        this.active = true;

        // Radius and health both scale linearly with size: scale 0.75 gives radius 1125 and 1875
        // health, and scale 2.5 gives radius 3750 and 6250 health.
        this.scale = RNG.GetRandomFloat(0.75f, 2.5f);
        this.collisionRadius = 1500 * this.scale;
        this.maxHealth = (int)(2500.0f * this.scale);
        this.currentHealth = maxHealth;


        this.rotationX = 0.0f;
        this.rotationY = 0.0f;
        this.rotationZ = 0.0f;
        this.rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
        this.rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
        this.rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);
    }

    public void Update()
    {
        // Damping is exponential in elapsed time, so the slowdown does not depend on frame rate:
        // one 16 ms frame multiplies velocity by 0.999^16 ≈ 0.984, the same as two 8 ms frames.
        velocity *= (float)Math.Pow(0.999f, Globals.timeElapsed);
        this.position = this.position + (this.velocity * Globals.timeElapsed);
    }

    public void Draw()
    {
        // Spin advances in Draw rather than Update, so rotation only moves forward on frames where
        // the asteroid is drawn.
        rotationX += (rotationRateX * Globals.timeElapsed);
        rotationY += (rotationRateY * Globals.timeElapsed);
        rotationZ += (rotationRateZ * Globals.timeElapsed);

        rotationX = rotationX % MathHelper.TwoPi;
        rotationY = rotationY % MathHelper.TwoPi;
        rotationZ = rotationZ % MathHelper.TwoPi;

        foreach (ModelMesh mesh in this.model.Meshes)
        {
            foreach (BasicEffect be in mesh.Effects)
            {
                be.EnableDefaultLighting();
                be.PreferPerPixelLighting = true;
                be.Projection = Globals.chaseCamera.projectionMatrix;
                be.View = Globals.chaseCamera.viewMatrix;

                // XNA multiplies row vectors, so the mesh is scaled first, then rotated about X, Y
                // and Z in that order, then moved to its world position.
                be.World = Matrix.CreateScale(this.scale) *
                    Matrix.CreateRotationX(rotationX) *
                    Matrix.CreateRotationY(rotationY) *
                    Matrix.CreateRotationZ(rotationZ) *
                    Matrix.CreateTranslation(this.position);
            }
            mesh.Draw();
        }
    }

    //Public overrides

    private static Rectangle rect = new Rectangle();
    /// <summary>
    /// The single integrity bar sits 16 pixels down, level with the third bar a PirateShip draws.
    /// The static rect is shared by all asteroids. Width follows health: 1250 of 5000 gives 24 of
    /// 96 pixels.
    /// </summary>
    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY + 16;
        rect.Width = 96;
        rect.Height = 6;

        float percent = ((float)this.currentHealth / (float)this.maxHealth);
        rect.Width = (int)(96.0f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.DarkRed);
    }

    /// <summary>
    /// Player damage is logged whether or not it kills; DESTROY_ASTEROID credit is given only when
    /// the player's hit takes health below 1.
    /// </summary>
    public void TakeDamage(int damage, GameObject from)
    {
        currentHealth -= damage;        
        
        if (from == Globals.player)
        {
            FPSCounter.LogDamage(damage);
        }

        if (currentHealth < 1)
        {
            Die();

            if (from == Globals.player)
            {
                MissionManager.ProcessObjective(MissionObjective.DESTROY_ASTEROID, ZoneManager.currentZone.zoneID, null);
            }
        }
    }

    public void Die()
    {        
        this.active = false;
        SoundManager.AsteroidDestroyed(this.sectorX, this.sectorZ);
        SpawnManager.SpawnSmallExplosion(position, this.sectorX, this.sectorZ);            
        // This needs the owner set by Spawn; on an asteroid that was only constructed, owner is
        // null and this line throws.
        owner.currentAsteroids--;
    }

    public override string ToString()
    {
        string text =  this.name + Environment.NewLine +
            "Integrity: " + currentHealth + " / " + maxHealth;

        return text;
    }

    /// <summary>
    /// Renders into the given viewport with the static camera at 5× scale and no translation,
    /// keeping the current spin. Only the viewport is restored afterwards; the blend and depth
    /// states stay set.
    /// </summary>
    public override void DrawPortrait(Viewport viewport)
    {
        Viewport oldViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;                
        
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;        
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in this.model.Meshes)
        {
            foreach (BasicEffect be in mesh.Effects)
            {
                be.EnableDefaultLighting();
                be.PreferPerPixelLighting = true;
                be.Projection = Globals.staticCamera.projectionMatrix;
                be.View = Globals.staticCamera.viewMatrix;

                be.World = Matrix.CreateScale(this.scale * 5.0f) *
                    Matrix.CreateRotationX(rotationX) *
                    Matrix.CreateRotationY(rotationY) *
                    Matrix.CreateRotationZ(rotationZ);
            }
            mesh.Draw();
        }
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewport;
    }
}
