/*
 * Drives one large enemy ship: it spawns inactive, is placed and levelled by Spawn or SpawnMP,
 * then descends during a landing phase before it wanders, spins two shield quads, keeps a fleet of
 * drones topped up and fires rotating six-way volleys. The per-frame path is Update for logic,
 * then Draw and DrawShield for rendering; in multiplayer, UpdateMP overwrites stats and motion
 * with values received from the network. The model list, shield effect, vertex buffer and firing
 * angle offset are static, so every instance shares them. TakeDamage reports hits to the server in
 * multiplayer and calls Die once health drops below 1; Die also destroys the drones this ship
 * owns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class AlienSuperElite : GameObject
{
    #region Properties
    //instance vars
    public float yaw;
    /// <summary>
    /// Only ScaleStatsToLevel and UpdateMP write speed, so it stays zero until one of them runs.
    /// </summary>
    public float scale;
    public float speed;

    public int health;
    public int maxHealth;

    /// <summary>
    /// Starts facing -Z; Fire rotates this vector, so volleys aim along the last heading Update
    /// computed while the ship was moving fast enough.
    /// </summary>
    private Vector3 heading = defaultFacingVector;
    private Model shipModel;
    //Model list holds the same model several times, use same model for all entities
    private static List<Model> modelList;

    public static int shieldTextureIndex;

    static float modelScale = 180f;

    public static float defaultYaw = MathHelper.ToRadians(180f);
    public static Vector3 defaultFacingVector = new Vector3(0f, 0f, -1f);

    static private VertexBuffer vBuffer;
    static BasicEffect basicEffect;

    /// <summary>
    /// Shield spin angles, kept in [0, 2π) by the modulo in Update; inner turns clockwise and outer
    /// counter-clockwise at twice the rate.
    /// </summary>
    private float innerYaw;
    private float outerYaw;
    /// <summary>
    /// The shield quad spans -1..1, so these scales make the inner disc 20000 units across and the
    /// outer 40000.
    /// </summary>
    static float innerScale = 10000f;
    static float outerScale = 20000f;
    static float rotationRateInner = 0.001f;
    static float rotationRateOuter = 0.002f;

    private float weaponCooldown;
    private float weaponTimer;
    static float weaponSpeed = 45f;
    public int weaponDamage;
    /// <summary>
    /// Static, so every super elite shares and advances this firing angle.
    /// </summary>
    static float weaponAngleOffset = 25f;
    private int weaponCPPNindex;

    public bool landing;
    /// <summary>
    /// Counts up from 0 to Globals.landingTime; Draw uses the ratio to lower the model and Update
    /// ends landing when it is exceeded.
    /// </summary>
    private float landingTimer;
    private float changeDirectionTimer;
    private float timeToNextDirectionChange;
    public int droneCount;
    public int maxDroneCount = 10;
    public float droneSpawnTimer;
    /// <summary>
    /// Drone spawn interval in the same time units as Globals.timeElapsed.
    /// </summary>
    public float droneSpawnTime = 1000f;
    
    public static float rotationRate = -0.001f;

    static Rectangle rect = new Rectangle();
    #endregion

    #region Constructor and Initializers
    public AlienSuperElite()
    {
        name = "Xindo Super Elite";
        position = Vector3.Zero;
        active = false;
        // The level defaults to the zone's maximum; Spawn or UpdateMP replace it.
        level = ZoneManager.currentZone.maxLevel;

        collisionRadius = 10000f;
        weaponTimer = 0f;

        droneCount = 0;

        // These initializers build their shared resources only when null, so only the first
        // construction pays for loading.
        InitModelList();
        InitBasicEffect();
        InitVertexBuffer();
    }

    void InitModelList()
    {
        if (modelList == null)
        {
            modelList = new List<Model>();
            Model mesh1 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh1);
            Model mesh2 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh2);
            Model mesh3 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh3);
            Model mesh4 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh4);
            Model mesh5 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh5);
            Model mesh6 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh6);
            Model mesh7 = ModelMgr.GetRefToModelByName("alienSuperElite-01");
            modelList.Add(mesh7);
        }

        // Every instance starts on the first entry; Spawn then picks a random one.
        shipModel = modelList[0];
    }

    private void InitBasicEffect()
    {
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.8f;
            basicEffect.Texture = TextureMgr.GetTextureByName("shield-green");
        }
    }

    private void InitVertexBuffer()
    {
        if (vBuffer == null)
        {
            // Two triangles covering a square from -1 to 1 in the XZ plane, with UVs 0 to 1, so a
            // single texture lies flat under the ship. DrawShield draws exactly 2 primitives from
            // it.
            VertexPositionTexture[] vertices = new VertexPositionTexture[6];
            vertices[0] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vertices[1] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));
            vertices[2] = new VertexPositionTexture(new Vector3(-1, 0, 1), new Vector2(0, 1));

            vertices[3] = new VertexPositionTexture(new Vector3(-1, 0, -1), new Vector2(0, 0));
            vertices[4] = new VertexPositionTexture(new Vector3(1, 0, -1), new Vector2(1, 0));
            vertices[5] = new VertexPositionTexture(new Vector3(1, 0, 1), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice,
                typeof(VertexPositionTexture),
                vertices.Length,
                BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(vertices);
        }
    }
    #endregion

    public void Spawn(Vector3 position, int level)
    {
        active = true;
        this.position = position;
        this.level = level;

        landing = true;
        landingTimer = 0f;
        weaponTimer = 0f;

        // Reseeding the model here keeps each spawn independent of the constructor's default.
        int modelIndex = RNG.GetRandomInt(0, (modelList.Count - 1));
        shipModel = modelList[modelIndex];

        name = "Xindo Super Elite [" + level + "]";

        // Must run after level is set above, since every derived stat reads it.
        ScaleStatsToLevel();
    }

    public void ScaleStatsToLevel()
    {
        // Example at level 50: health 25000, cooldown 750, speed 0.5, drone cap 1 + 5 = 6. The
        // cooldown floor of 400 is reached at level 400 and the drone cap of 10 at level 90.
        maxHealth = 500 * level;
        health = maxHealth;

        weaponCPPNindex = RNG.GetRandomInt(0, 24);
        weaponCooldown = 800f - level;
        if (weaponCooldown < 400f)
        {
            weaponCooldown = 400f;
        }

        weaponDamage = Globals.superEliteWeaponDamage * level;

        speed = (float)level / 100f;
        // Integer division, so the cap rises by one every 10 levels.
        maxDroneCount = 1 + level / 10;
        if (maxDroneCount > 10)
        {
            maxDroneCount = 10;
        }

        // Only one drone is added here; the rest arrive one per droneSpawnTime through Update.
        SpawnDrones();
    }

    public void SpawnMP()
    {
        // Unlike Spawn, position, level and model are left as they are, so callers set level
        // beforehand.
        ScaleStatsToLevel();
        active = true;
        landing = true;
    }

    public void SpawnDrones()
    {
        if (droneCount < maxDroneCount)
        {
            SpawnManager.SpawnAlienDrone(this);
            droneCount++;
            // Keeps the overshoot, e.g. a timer at 1250 with interval 1000 becomes 250. At the cap
            // nothing resets the timer, so after a drone is lost a replacement spawns on the next
            // Update.
            droneSpawnTimer %= droneSpawnTime;
        }
    }

    public void LoseDrone()
    {
        // Clamped at zero so extra calls cannot push the count below an empty fleet.
        droneCount--;
        if (droneCount < 0)
        {
            droneCount = 0;
        }
    }

    public void TakeDamage(int damage, GameObject from)
    {
        health -= damage;

        // Only the local player's damage is logged to the FPS counter.
        if (from == Globals.player)
        {
            FPSCounter.LogDamage(damage);
        }

        if (StateManager.gameState == State.inSpaceMP)
        {
            //let the server know if we damaged the alien
            if (from == Globals.player)
            {
                NetworkManager.SendSuperEliteDamaged(Globals.player.playerID,
                                                ZoneManager.currentZone.zoneID,
                                                damage);
            }
            //always let the server know so that it may (eventually)
            //sync each client's health on the model
            else //alien was damaged by another player or NPC
            {
                // -1 stands in the player ID slot for damage that did not come from the local
                // player.
                NetworkManager.SendSuperEliteDamaged(-1,
                                                ZoneManager.currentZone.zoneID,
                                                damage);
            }
        }

        // A hit that takes health to 0 or lower triggers death.
        if (health < 1)
        {
            Die(from);
        }
    }

    public void Die(GameObject attacker)
    {
        active = false;
        landing = false;
        SpawnManager.SpawnBigExplosion(position, sectorX, sectorZ);
        SoundManager.StationDestroyed(sectorX, sectorZ);
        ZoneManager.currentZone.LoseAlienSuperElite();

        // Owned drones are destroyed so none outlive their carrier.
        foreach (AlienDrone drone in Globals.alienDroneList)
        {
            if (drone.owner == this && drone.active == true)
            {
                drone.Die();
            }
        }

        if (attacker == Globals.player)
        {
            // Score is awarded only in single-player and defense modes.
            if (StateManager.gameState == State.inSpaceSP ||
                StateManager.gameState == State.inSpaceDefense)
            {
                Globals.player.ScoreSuperEliteKill(this);
            }
        }
    }


    public void Update()
    {
        if (landing == true)
        {
            // While landing the ship only spins in place; wandering, drones and firing wait until
            // landing ends.
            landingTimer += Globals.timeElapsed;

            yaw += rotationRate * Globals.timeElapsed;
            yaw %= MathHelper.TwoPi;

            if (landingTimer > Globals.landingTime)
            {
                landing = false;
                // The ship is snapped onto the Y = 0 plane when it lands.
                position.Y = 0f;
            }
        }
        else //no longer landing, do normal update
        {
            droneSpawnTimer += Globals.timeElapsed;
            if (droneSpawnTimer > droneSpawnTime)
            {
                SpawnDrones();
            }

            // Random wandering runs only outside the multiplayer states; there velocity comes from
            // UpdateMP.
            if (StateManager.gameState != State.inSpaceMP &&
                StateManager.gameState != State.isDeadMP)
            {
                changeDirectionTimer += Globals.timeElapsed;
                if (changeDirectionTimer > timeToNextDirectionChange)
                {
                    velocity.X = RNG.GetRandomFloat(-1f, 1f);
                    velocity.Z = RNG.GetRandomFloat(-1f, 1f);
                    // The random vector is normalized and scaled to speed only when it is long
                    // enough; a near-zero roll keeps its tiny raw velocity until the next change.
                    if (velocity.Length() > 0.01f)
                    {
                        velocity.Normalize();
                        velocity *= speed;
                    }

                    changeDirectionTimer = 0f;
                    // The next change comes between 5000 and 10000 time units later.
                    timeToNextDirectionChange = 5000f + RNG.GetRandomFloat(0f, 5000f);
                }
            }

            position += velocity * Globals.timeElapsed;

            //rotate the model if moving
            if (velocity.Length() > 0.1f)
            {
                heading = velocity;
                heading.Normalize();
                float cosine = Vector3.Dot(heading, defaultFacingVector);
                // Acos only yields 0 to π, so the sign comes from X. Example: heading (1,0,0)
                // gives dot 0, yaw π/2, then -π/2 because X > 0.
                yaw = (float)Math.Acos(cosine);

                if (heading.X > 0)
                {
                    yaw *= -1;
                }
            }
            else //not moving, face default direction
            {
                yaw = defaultYaw;
            }

            innerYaw -= rotationRateInner * Globals.timeElapsed;
            innerYaw %= MathHelper.TwoPi;

            outerYaw += rotationRateOuter * Globals.timeElapsed;
            outerYaw %= MathHelper.TwoPi;

            weaponTimer += Globals.timeElapsed;
            // Resetting to zero rather than subtracting drops any overshoot, so the real interval
            // is a little over weaponCooldown.
            if (weaponTimer > weaponCooldown)
            {
                Fire();
                weaponTimer = 0f;
            }

        }
    }

    /// <summary>
    /// Applies the server's copy of this ship: level-derived stats are recomputed here as in
    /// ScaleStatsToLevel, with speed using a divisor of 50 instead of 100.
    /// </summary>
    public void UpdateMP(int level, int health, int cppnIndex, 
                        int px, int pz, float vx, float vz)
    {
        name = "Xindo Super Elite [" + level + "]";
        position.X = px;
        position.Z = pz;
        velocity.X = vx;
        velocity.Z = vz;
        
        this.level = level;
        this.health = health;
        maxHealth = 500 * level;
        weaponCPPNindex = cppnIndex;
        weaponCooldown = 800f - level;
        if (weaponCooldown < 400f)
        {
            weaponCooldown = 400f;
        }
        weaponDamage = Globals.superEliteWeaponDamage * level;
        speed = (float)level / 50f;


        // A ship first seen through this call plays the landing sequence once.
        if (active == false)
        {
            landing = true;
            landingTimer = 0f;
        }
        active = true;

        Vector3 servPosition = new Vector3(px, 0, pz);
        
        // The server position is compared with the position of the first entry in
        // Globals.spaceBlobList; above 5000 units, position and velocity are taken straight from
        // the server.
        float distToServ = Vector3.Distance(servPosition, Globals.spaceBlobList[0].position);
        if (distToServ > 5000)
        {
            position.X = px;
            position.Z = pz;
            velocity.X = vx;
            velocity.Z = vz;
        }
        else if (distToServ > 2500)
        {
            float newMag = velocity.Length();
            Vector3 heading = servPosition - position;
            heading.Normalize();

            heading *= newMag * 1.5f;
        }
        else 
        {
            velocity.X = vx;
            velocity.Z = vz;
        }
    }

    void Fire()
    {
        SoundManager.PirateEliteFireWeapon(sectorX, sectorZ);

        // Each volley turns 10 degrees further, wrapping at 180. Because the six shots are 60
        // degrees apart, the spread repeats every 6 volleys.
        weaponAngleOffset += 10f;
        weaponAngleOffset %= 180f;

        // Each shot rotates the heading about Y, normalizes it and scales it to weaponSpeed,
        // giving six projectiles evenly spaced around the ship.
        Matrix forwardMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(0f + weaponAngleOffset));
        Vector3 dir = Vector3.Transform(heading, forwardMatrix);
        dir.Normalize();
        dir *= weaponSpeed;
        SpawnManager.SpawnAlienEliteProjectile(position, dir, weaponDamage, this, MathHelper.ToRadians(0f + weaponAngleOffset), dir, weaponCPPNindex);

        forwardMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(60f + weaponAngleOffset));
        dir = Vector3.Transform(heading, forwardMatrix);
        dir.Normalize();
        dir *= weaponSpeed;
        SpawnManager.SpawnAlienEliteProjectile(position, dir, weaponDamage, this, MathHelper.ToRadians(60f + weaponAngleOffset), dir, weaponCPPNindex);

        forwardMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(-60f + weaponAngleOffset));
        dir = Vector3.Transform(heading, forwardMatrix);
        dir.Normalize();
        dir *= weaponSpeed;
        SpawnManager.SpawnAlienEliteProjectile(position, dir, weaponDamage, this, MathHelper.ToRadians(-60f + weaponAngleOffset), dir, weaponCPPNindex);

        forwardMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(120f + weaponAngleOffset));
        dir = Vector3.Transform(heading, forwardMatrix);
        dir.Normalize();
        dir *= weaponSpeed;
        SpawnManager.SpawnAlienEliteProjectile(position, dir, weaponDamage, this, MathHelper.ToRadians(120f + weaponAngleOffset), dir, weaponCPPNindex);

        forwardMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(-120f + weaponAngleOffset));
        dir = Vector3.Transform(heading, forwardMatrix);
        dir.Normalize();
        dir *= weaponSpeed;
        SpawnManager.SpawnAlienEliteProjectile(position, dir, weaponDamage, this, MathHelper.ToRadians(-120f + weaponAngleOffset), dir, weaponCPPNindex);

        forwardMatrix = Matrix.CreateRotationY(MathHelper.ToRadians(180f + weaponAngleOffset));
        dir = Vector3.Transform(heading, forwardMatrix);
        dir.Normalize();
        dir *= weaponSpeed;
        SpawnManager.SpawnAlienEliteProjectile(position, dir, weaponDamage, this, MathHelper.ToRadians(180f + weaponAngleOffset), dir, weaponCPPNindex);
    }

    #region Draw methods
    public void Draw()
    {
        Vector3 landingOffset = Vector3.Zero;
        if (landing == true)
        {
            // Falls linearly from 1 to 0 over the landing; halfway through, the model is drawn at
            // half of Globals.landingOffset.
            float landingScale = 1f - (landingTimer / Globals.landingTime);
            landingOffset = Globals.landingOffset * landingScale;
        }

        foreach (ModelMesh mesh in shipModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;

                // Scale, then rotation, then translation: the model is scaled about its own origin
                // before it is placed in the world.
                effect.World = Matrix.CreateScale(modelScale) *
                               Matrix.CreateRotationY(defaultYaw + yaw) *
                               Matrix.CreateTranslation(position + landingOffset);
            }

            mesh.Draw();
        }
    }

    public void DrawShield()
    {
        // Shields appear only after landing, when innerYaw and outerYaw start advancing.
        if (landing == false)
        {
            basicEffect.View = Globals.chaseCamera.viewMatrix;
            basicEffect.Projection = Globals.chaseCamera.projectionMatrix;

            // Both passes reuse the single shared quad, changing only scale and spin between
            // draws.
            basicEffect.World = Matrix.CreateScale(innerScale) *
                           Matrix.CreateRotationY(innerYaw) *
                           Matrix.CreateTranslation(position);
            Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            }

            basicEffect.World = Matrix.CreateScale(outerScale) *
                           Matrix.CreateRotationY(outerYaw) *
                           Matrix.CreateTranslation(position);
            Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
            foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
            {
                pass.Apply();
                Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
            }
        }
    }

    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY + 16;
        rect.Width = 96;
        rect.Height = 6;
        float per = (float)health / (float)maxHealth;
        // The bar's width follows the health fraction, e.g. 250 of 500 health gives a 48-pixel
        // bar.
        rect.Width = (int)(96 * per);

        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    public override void DrawPortrait(Viewport viewport)
    {
        // The caller's viewport is saved and restored at the end, so the portrait render does not
        // leak into later drawing.
        Viewport oldView = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;

        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in shipModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;

                // The ship is drawn at the player's position at double scale, so the chase camera
                // can frame it inside the portrait viewport.
                effect.World = Matrix.CreateScale(modelScale * 2f) *
                               Matrix.CreateRotationY(defaultYaw + yaw) *
                               Matrix.CreateTranslation(Globals.player.position);
            }
            mesh.Draw();
        }

        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldView;
    }
    #endregion

    public override string ToString()
    {
        // Gives the name on the first line and hull as current/max on the second.
        string s = name + Environment.NewLine;
        s += "Hull:" + health + "/" + maxHealth + Environment.NewLine;

        return s;
    }
}
