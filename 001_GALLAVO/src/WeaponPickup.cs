/*
 * A timed weapon pickup that holds a CPPN, shows itself with particles and can draw a weapon
 * model. Spawn evolves the pickup's own CPPN from a given one, while SpawnMP copies one with the
 * manager's bias settings; both place the pickup, record its spatial-hash sector and clear the
 * particle pool. Update counts toward expiry. While the pickup is alive, Update fires a
 * three-barrel burst on a fixed interval from a pool of twenty particles. The particle texture and
 * weapon model are static: the first instance loads them and every later one shares them.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class WeaponPickup : GameObject {
    public CPPN cppn;
    private float ttlTimer;
    private float refireTimer;
    public WeaponPickupParticle[] particleList;

    private static float ttl = 30000;   // 30 seconds
    private static float reFireTime = 500;
    private static int numberOfParticles = 20;
    private static Vector2 origin = Vector2.Zero;
    private static Texture2D texture;
    private static Model weaponModel;

    /// <summary>
    /// One entry per FireBurst barrel. FireBurst reads only X and Z, so the Y values do not move
    /// the spawn points.
    /// </summary>
    private static Vector3[] spawnOffsets = new Vector3[] {
        new Vector3(-600,-600,600),
        new Vector3(0,-600,600),
        new Vector3(600,-600,600)
    };

    /// <summary>
    /// Places three models side by side, 600 apart on X and 600 down, before the aim-yaw rotation
    /// is applied.
    /// </summary>
    private static Vector3 TBdrawOffset1 = new Vector3(-600f, -600f, 0);
    private static Vector3 TBdrawOffset2 = new Vector3(0f, -600f, 0);
    private static Vector3 TBdrawOffset3 = new Vector3(600f, -600f, 0);
    private static Vector3 defaultDirection = new Vector3(0, 0, 1);
    
    // Constructors ---------------
    public WeaponPickup() {
        name = "Neuralium Isotope";
        ttlTimer = 0;
        refireTimer = 0;
        collisionRadius = 5000;
        
        cppn = new CPPN();

        active = false;
        InitParticleList();
        InitParticleTextures();
        InitWeaponModel();
    }

    private void InitParticleList() {
        particleList = new WeaponPickupParticle[numberOfParticles];
        for (int i = 0; i < numberOfParticles; i++) {
            particleList[i] = new WeaponPickupParticle(this);
        }
    }

    private void InitParticleTextures() {
        // texture is static, so only the first pickup constructed loads it and centers origin on
        // it.
        if (texture == null) {
            texture = TextureMgr.GetTextureByName("projectile-01");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }
    }

    private void InitWeaponModel() {
        if (weaponModel == null) {
            weaponModel = ModelMgr.GetRefToModelByName("weapon-01");
        }
    }

    // Public Methods ---------------
    public void Spawn(Vector3 position, CPPN cppnToEvolveFrom) {
        this.position = position;
        this.active = true;
        this.ttlTimer = 0;
        this.refireTimer = 0;
        this.sectorX = SpatialHashManager.HashX(position.X);
        this.sectorZ = SpatialHashManager.HashZ(position.Z);
        cppn.EvolveFromTargetCPPN(cppnToEvolveFrom);
        foreach (WeaponPickupParticle particle in particleList) {
            // Clearing the pool drops any particles left over from this pickup's previous life.
            particle.active = false;
        }
    }

    public void SpawnMP(Vector3 position, CPPN cppnToCopy) {
        this.position = position;
        this.active = true;
        this.ttlTimer = 0;
        this.refireTimer = 0;
        this.sectorX = SpatialHashManager.HashX(position.X);
        this.sectorZ = SpatialHashManager.HashZ(position.Z);
        cppn.CopyTargetCPPN(cppnToCopy, cgNEATManager.biasNode, cgNEATManager.biasValue);
        foreach (WeaponPickupParticle particle in particleList) {
            particle.active = false;
        }
    }

    public void Update() {
        ttlTimer += Globals.timeElapsed;
        
        // If it's time to expire, then expire
        if (ttlTimer > ttl) {
            active = false;
            // Runs on the update in which ttlTimer passes ttl. From then on, live particles are
            // neither updated nor cleared until the next Spawn.
            AchievementMgr.CheckPassedUpWeapons();
        }
        // Else, do the update
        else {
            refireTimer += Globals.timeElapsed;
            // FireBurst sets refireTimer back to zero, so any time past reFireTime is dropped
            // rather than carried into the next interval.
            if (refireTimer > reFireTime) {
                FireBurst(3);
            }
                
            foreach (WeaponPickupParticle wpp in particleList) {
                if (wpp.active == true) {
                    wpp.Update();
                }
            }
        }
    }

    /// <summary>
    /// barrels must not exceed spawnOffsets.Length, which is 3, or spawnOffsets[x] throws. Each
    /// barrel takes the first inactive particle in the pool, and a barrel fires nothing when none
    /// is free. Example: at position (1000, 0, 2000), barrel 0 spawns at (400, 2600) and barrel 2
    /// at (1600, 2600).
    /// </summary>
    public void FireBurst(int barrels) {
        refireTimer = 0;
        for(int x=0; x < barrels; x++) {
            foreach (WeaponPickupParticle particle in particleList) {
                if (particle.active == false) {
                    float xSpawn = position.X + spawnOffsets[x].X;
                    float ySpawn = position.Z + spawnOffsets[x].Z;
                    particle.Spawn(xSpawn, ySpawn);
                    break;
                }
            }
        }
    }

    public void DrawParticles() {
        Vector3 projectedPosition;
        Vector2 position2d;
        foreach (WeaponPickupParticle particle in particleList) {
            if (particle.active == true) {
                projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
                position2d.X = projectedPosition.X;
                position2d.Y = projectedPosition.Y;
                // Drawn at scale 2 with no rotation, pivoting on the texture center; call between
                // Begin and End on Globals.spriteBatch.
                Globals.spriteBatch.Draw(texture,
                    position2d,
                    null,
                    particle.color,
                    0,
                    origin,
                    2,
                    SpriteEffects.None, 
                    0f
                    );
            }
        }
    }

    // Draws only for loot tab, at a fixed size
    public void DrawWeapon() {
        DrawWeapon(0, TBdrawOffset1);
        DrawWeapon(0, TBdrawOffset2);
        DrawWeapon(0, TBdrawOffset3);
    }

    /// <summary>
    /// The model's effects are shared by every pickup and by all three offsets. Each pass therefore
    /// sets them right before mesh.Draw, and the settings of the last call stay on them.
    /// </summary>
    private void DrawWeapon(int index, Vector3 offset) {
        //Since all MP weapons are the same, dont really need to grab the cppn index to grab the renders
        foreach (ModelMesh mesh in weaponModel.Meshes) {
            foreach (BasicEffect effect in mesh.Effects) {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;
                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // XNA matrices apply left to right. The mesh is scaled by 25, shifted by the
                // offset, turned about Y by the default aim yaw so the three copies rotate as a
                // group, and then moved to the pickup.
                effect.World =
                    Matrix.CreateScale(25f) *
                    Matrix.CreateTranslation(offset) *
                    Matrix.CreateRotationY(CPPNWeapon.defaultAimYaw) *
                    Matrix.CreateTranslation(position);
            }
            mesh.Draw();
        }
    }

    public override string ToString() {
        return "Weapon Pickup";
    }
}
