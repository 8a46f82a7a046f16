using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A 3D Model that spawns AI controlled alien ships around it, has a rotating shield and, at higher levels,
/// a point defense system. It can take damage and be destroyed.
/// </summary>
public class AlienStation : GameObject
{
    /// <summary>
    /// Negative value, so the model's yaw decreases over time. The shield turns the other way at
    /// three times this rate. The rate is applied per unit of Globals.timeElapsed.
    /// </summary>
    public static float rotationRate = -0.0001f;            // model spin rotation rate

    public int id;                                  // Unique identifier, used for MP games
    private Model stationModel;                     // Each alien station receives a random model to display
    private List<Model> stationModelList;           // Set the list of potential models to display
    /// <summary>
    /// Static, so every station draws at the same scale. Each constructor call writes it again.
    /// </summary>
    private static float scale;                     // Scale applied to all alien station models

    public float yaw;                               // Current rotation of the alien station
    public int currentHealth;                       // Remaining hull points of a station
    public int maxHealth;                           // Maximum amount of hull points for a station
    public int currentSpawns;                       // Number of alien ships currently associated with this station
    public int maxSpawns;                           // Maximum number of alien ships associated with this station, upon creation                  
    public float spawnRadius;                       // Maximum distance from station alien ships are spawned
    private float shipRespawnTimer;                 // Timer to track spaway interval
    private float shipRespawnTime;                  // Randomized timer to track when station spawns can occur
    private Zone owner;                             // Reference to the zone that controls this alien station

    public bool landing;							// Sets state to in process of landing
    private float landingTimer;						// Keeps track of the current time in the landing sequence
    
    private static VertexBuffer vBuffer;            // Draw shield geometry
    private float shieldYaw;                        // Rotation rate for alien station shield    

    //###### Station Shield (a simple spinning plane that overlaps the model)
    private static BasicEffect basicEffect;
    public static float shieldScale = 20000f;

    // Explosion offsets
    private static Vector3 explosionOffset1 = new Vector3(0f, 5000f, 0f);        // explosion vectors, so all three aren't on top of one another
    private static Vector3 explosionOffset2 = new Vector3(0f, -5000f, 0f);
    
    // Point Defense System
    private PointDefenseSystem pointDefenseSystem;

    // UI
    private static Rectangle rect = new Rectangle();        // Health bar rectangle
    
    /// <summary>
    /// Constructor
    /// sets reference to null
    /// </summary>
    public AlienStation(int id)
    {
        this.id = id;

        name = "Xindo Station";
        position = Vector3.Zero;
        active = false;

        scale = 50f;
        collisionRadius = 10000f;

        yaw = 0f;
        level = 1;
        // Spawn and SpawnMP both replace this with 500 per level before the station becomes
        // active.
        maxHealth = 250 * level;
        currentHealth = maxHealth;
        currentSpawns = 0;
        maxSpawns = 10;
        spawnRadius = 20000f;
        shipRespawnTimer = 0f;
        shipRespawnTime = Globals.alienStationRespawnTime;
        owner = null;

        InitStationModelList();
        InitBasicEffect();
        InitVertexBuffer();
        pointDefenseSystem = new PointDefenseSystem(this);
    }

    /// <summary>
    /// Sets all textures for the station shield effect
    /// </summary>
    private void InitBasicEffect()
    {
        // The effect is static and shared by all stations. Only the first constructor creates it
        // and sets its texture and alpha.
        if (basicEffect == null)
        {
            basicEffect = new BasicEffect(Globals.graphicsDevMgr.GraphicsDevice);
            basicEffect.VertexColorEnabled = false;
            basicEffect.TextureEnabled = true;
            basicEffect.Alpha = 0.7f;
            basicEffect.Texture = TextureMgr.GetTextureByName("shield-green");
        }
    }

    /// <summary>
    /// Creates a vertex buffer for the station shield
    /// </summary>
    private void InitVertexBuffer()
    {
        // The quad is static and shared. Its corners lie at ±1 on X and Z with Y at 0, so a
        // shieldScale of 20000 makes the shield 40000 units across.
        if (vBuffer == null)
        {
            float positionModifier = 1f;
            VertexPositionTexture[] vertexList = new VertexPositionTexture[6];

            // Two triangles, vertices 0-2 and 3-5, cover the square. UVs run 0 to 1 edge to edge,
            // so the texture is stretched over the whole quad.
            vertexList[0] = new VertexPositionTexture(new Vector3(-positionModifier, 0, -positionModifier), new Vector2(0, 0));
            vertexList[1] = new VertexPositionTexture(new Vector3(positionModifier, 0, positionModifier), new Vector2(1, 1));
            vertexList[2] = new VertexPositionTexture(new Vector3(-positionModifier, 0, positionModifier), new Vector2(0, 1));
            vertexList[3] = new VertexPositionTexture(new Vector3(-positionModifier, 0, -positionModifier), new Vector2(0, 0));
            vertexList[4] = new VertexPositionTexture(new Vector3(positionModifier, 0, -positionModifier), new Vector2(1, 0));
            vertexList[5] = new VertexPositionTexture(new Vector3(positionModifier, 0, positionModifier), new Vector2(1, 1));

            vBuffer = new VertexBuffer(Globals.graphicsDevMgr.GraphicsDevice, typeof(VertexPositionTexture), vertexList.Length, BufferUsage.None);
            vBuffer.SetData<VertexPositionTexture>(vertexList);
        }
    }

    /// <summary>
    /// Load all of the possible station models into a list so one of each can be randomly chosen to display
    /// </summary>
    private void InitStationModelList()
    {
        if (stationModelList == null)
        {
            stationModelList = new List<Model>();
            
            Model m0 = ModelMgr.GetRefToModelByName("station-alien-01");
            stationModelList.Add(m0);

            Model m1 = ModelMgr.GetRefToModelByName("station-alien-02");
            stationModelList.Add(m1);
        }
    }

    /// <summary>
    /// Sets starting values for this alien station
    /// </summary>
    /// <param name="position">Start position for this alien station</param>
    public void Spawn(Vector3 position, int level, Zone owner, int maxSpawns)
    {
        this.position = position;
        this.level = level;
        // Owner must be set before the SpawnShip loop below, because SpawnShip reads the owner's
        // elite chance and level range.
        this.owner = owner;
        this.maxSpawns = maxSpawns;

        // Choose a random station model
        int i = RNG.GetRandomInt(0, stationModelList.Count - 1);
        stationModel = stationModelList[i];

        maxHealth = 500 * level;
        currentHealth = maxHealth;
        active = true;
        // The respawn interval is shortened by a random amount up to stationRespawnRandomess.
        // Starting the timer full means that with zero initial ships, a ship spawns on the first
        // eligible update.
        shipRespawnTime = Globals.alienStationRespawnTime - RNG.GetRandomFloat(0, Globals.stationRespawnRandomess);
        shipRespawnTimer = shipRespawnTime;
        currentSpawns = 0;
        landing = true;
        landingTimer = 0f;

        // Half the cap, by integer division, spawns at once: 5 gives 2 and 1 gives none. Each
        // SpawnShip call also resets the respawn timer to 0.
        for (int i2 = 0; i2 < (maxSpawns / 2); i2++)
        {
            SpawnShip();
        }
        
        pointDefenseSystem.Spawn(this);
    }

    public void SpawnMP(Vector3 position, int level, bool isLanding)
    {
        this.position = position;
        this.level = level;
        // With no owner and a cap of 0, Update never reaches SpawnShip, which reads owner. Die
        // also skips the owner update.
        this.owner = null;
        this.maxSpawns = 0;
        active = true;

        // Choose a random station model
        int i = RNG.GetRandomInt(0, stationModelList.Count - 1);
        stationModel = stationModelList[i];

        maxHealth = 500 * level;
        currentHealth = maxHealth;
        shipRespawnTime = Globals.alienStationRespawnTime;
        shipRespawnTimer = shipRespawnTime;
        currentSpawns = 0;

        // The landing timer restarts at 0 either way. A station reported as landing replays the
        // full descent locally.
        if (isLanding)
        {
            landing = true;
            landingTimer = 0f;
        }
        else
        {
            landing = false;
            landingTimer = 0f;
        }

        pointDefenseSystem.Spawn(this);
    }

    /// <summary>
    /// Decrements the number of ships the alien station has to manage that are still alive
    /// </summary>
    public void LoseShip()
    {
        // Clamped so extra calls cannot push the count below zero.
        if (currentSpawns > 0) currentSpawns--;
        // A full timer means the station was waiting at its cap. Restarting it makes the
        // replacement ship wait a whole interval.
        if (shipRespawnTimer >= shipRespawnTime) shipRespawnTimer = 0f;
    }

    /// <summary>
    /// Alien Station takes indicated amount of damage and checks to see if it's destroyed
    /// </summary>
    /// <param name="damage">Amount of damage done to the station</param>
    public void TakeDamage(int damage, GameObject from)
    {
        currentHealth -= damage;

        if (from == Globals.player) FPSCounter.LogDamage(damage);

        if (currentHealth < 1)
        {
            Die();

            // This is an exact type match, so a subclass of OtherPlayer falls to the else branch.
            // A kill by a squadron member credits the local player.
            if (from.GetType() == typeof(OtherPlayer))
            {
                OtherPlayer otherPlayer = from as OtherPlayer;
                if (SquadronManager.IsMember(otherPlayer.name)) Globals.player.ScoreAlienStationKill(this);
            }
            else
            {
                if (from == Globals.player) Globals.player.ScoreAlienStationKill(this);
            }
        }
    }

    /// <summary>
    /// Updates the zones records, plays sound, spawns explosion,
    /// removes any weapons associated with this station, removes ship and resets to inactive state
    /// </summary>
    public void Die()
    {
        // Update references
        active = false;
        landing = false;

        // Owner is null for stations created by SpawnMP.
        if (owner != null) owner.LoseAlienStation();
        
        // Play sound
        SoundManager.StationDestroyed(sectorX, sectorZ);

        // Spawn explosions where the station was located & two more around it
        SpawnManager.SpawnExplosion(position, sectorX, sectorZ);
        SpawnManager.SpawnBigExplosion(position + explosionOffset1, sectorX, sectorZ);
        SpawnManager.SpawnBigExplosion(position + explosionOffset2, sectorX, sectorZ);

        pointDefenseSystem.DetonateProjectiles();

        // Send to server
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            // The zone id comes from ZoneManager, not owner, because multiplayer stations have no
            // owner. It is also sent while the local player is dead.
            NetworkManager.SendDestroyedAlienStationMessage(ZoneManager.currentZone.zoneID, id);
        }
    }

    /// <summary>
    /// Checks for alien ship spawn conditions, i.e., current spawns vs. max spawns, game state, and correct amount of time has
    /// elapsed in the game since last respawn
    /// </summary>
    public void Update()
    {        
        if (landing)
        {
            // move station from up over the zone towards the ground
            landingTimer += Globals.timeElapsed;
            // Position is not moved during the descent; Draw applies the landing offset instead.
            // Here the station snaps to ground level.
            if (landingTimer > Globals.landingTime)
            {
                landing = false;
                position.Y = 0;
            }
        }
        else
        {
            // Y is forced to 0 every frame, so any vertical change made elsewhere is discarded.
            landing = false;
            // Ensure final postion at ground level
            position.Y = 0;

            // Ships spawn only in the single-player inSpace state.
            if (StateManager.gameState == State.inSpaceSP)
            {
                // Check to see if we can respawn a new ship
                if (shipRespawnTimer < shipRespawnTime)
                {
                    // The timer counts up to the interval. Each SpawnShip resets it, so at most
                    // one ship appears per interval while below the cap.
                    shipRespawnTimer += Globals.timeElapsed;
                }
                else if (currentSpawns < maxSpawns)
                {
                    SpawnShip();
                }
            }
        }

        // Runs during landing too; the level check is inside.
        UpdatePointDefense();

        // Ensure the station rotates
        yaw += rotationRate * Globals.timeElapsed;
        // C# % keeps the sign of the dividend. With a negative rate, yaw stays within (-2π, 0].
        yaw %= MathHelper.TwoPi;

        // Rotate the shield even when landing/won't be drawn
        shieldYaw -= rotationRate * 3f * Globals.timeElapsed;
        // Minus a negative rate makes shieldYaw increase, staying within [0, 2π).
        shieldYaw %= MathHelper.TwoPi;
    }

    /// <summary>
    /// Checks to see if the point defense system can be deployed and cycles any weapons it's implemented
    /// </summary>
    private void UpdatePointDefense()
    {
        // The level 20 threshold must match DrawPointDefenseSystem.
        if (level >= 20) pointDefenseSystem.Update();
    }

    /// <summary>
    /// Increments the number of ships the station has spawned,
    /// Determines the placement of the spawn and
    /// Calls @SpawnManager to manage the actual spawning process
    /// </summary>
    private void SpawnShip()
    {
        currentSpawns++;
        // Offsets are drawn in a square, not a circle. A corner can be about 28284 units away
        // (20000 × √2), always at the station's height.
        Vector3 stationSpawnRadiusVector = new Vector3(RNG.GetRandomFloat(-spawnRadius, spawnRadius), 0f, RNG.GetRandomFloat(-spawnRadius, spawnRadius));

        // Determine if an elite alien ship will spawn
        float RNGForElite = RNG.GetRandomFloat(0f, 100f);
        // The roll is a percentage. A chanceForEliteAlien of 5 gives about a 5% elite chance.
        if (RNGForElite < owner.chanceForEliteAlien)
        {
            SpawnManager.SpawnAlienShip(position + stationSpawnRadiusVector, RNG.GetRandomInt(0,Globals.alienShipArchetypesList.Count - 1),
                                        RNG.GetRandomInt(owner.minLevel, owner.maxLevel), true, this);
        }
        else
        {
            SpawnManager.SpawnAlienShip(position + stationSpawnRadiusVector, RNG.GetRandomInt(0, Globals.alienShipArchetypesList.Count - 1), 
                                RNG.GetRandomInt(owner.minLevel, owner.maxLevel), false, this);
        }

        // Reset the spawn timer so ships aren't respawned too fast
        shipRespawnTimer = 0f;
    }

    /// <summary>
    /// Rotates the station on its yaw and moves it to position in the scene, then draws it with a custom lighting method.
    /// </summary>
    public void Draw()
    {
        // While landing use this offset to adjust y-axis placement
        Vector3 landingOffset = Vector3.Zero;
        if (landing)
        {
            // Goes from 1 to 0 as the landing timer runs, shrinking the offset linearly. Halfway
            // through, half of Globals.landingOffset remains.
            float ratioComplete = 1 - landingTimer / Globals.landingTime;
            landingOffset = Globals.landingOffset * ratioComplete;
        }

        // For custom lighting
        foreach (ModelMesh mesh in stationModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                // DrawPortrait changes these same effects (static camera, 1.5× scale, light 1 on),
                // so every value is set again on each draw.
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                // EnableDefaultLighting turns all three lights back on, so this line must follow
                // it.
                effect.DirectionalLight1.Enabled = false; // want more of a spot light effect than a lighting everything up

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;

                // each effect can have its own position and rotation, so we use BasicEffect's world member
                effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position + landingOffset);
            }

            mesh.Draw();
        }
    }

    /// <summary>
    /// Draws a health bar in the top left of the game screen
    /// </summary>
    /// <param name="topLeftX">X coordinates of the upper left corner of the health bar pre-UI scaling</param> 
    /// <param name="topLeftY">Y coordinates of the upper left corner of the health bar pre-UI scaling</param>
    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        // Draw partial health bar based on remaining station health
        rect.X = topLeftX;
        rect.Y = topLeftY + 16; //spacing
        rect.Width = 96;
        rect.Height = 6;

        // Example: a level 3 station has 1500 max hull; with 750 left, the bar is 48 px wide. The
        // cast truncates.
        float ratio = (float)currentHealth / (float)maxHealth;
        rect.Width = (int)((96f * ratio));

        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.DarkRed);
    }
    
    /// <summary>
    /// Draws the object a second time with a slightly larger scale and set to a different viewport
    /// </summary>
    /// <param name="viewport">Custom viewport to be used as the projection parameter</param>
    public override void DrawPortrait(Viewport viewport)
    {
        // The viewport is restored at the end. The blend state is left additive by
        // DrawShieldPortrait.
        Viewport origViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        // For custom lighting
        foreach (ModelMesh mesh in stationModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                effect.Projection = Globals.staticCamera.projectionMatrix;
                effect.View = Globals.staticCamera.viewMatrix;

                // each effect can have its own position and rotation, so we use BasicEffect's world member
				effect.World = Matrix.CreateScale(scale * 1.5f) * Matrix.CreateRotationY(yaw);
            }

            mesh.Draw();
        }

        DrawShieldPortrait();
        
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = origViewport;
    }

    /// <summary>
    /// Sets the graphics device state and renders a quad with the texture of an alien station shield on it
    /// for the portrait view
    /// </summary>
    public void DrawShieldPortrait()
    {
        // Additive blending makes the shield glow. The default depth state tests the shield
        // against the model drawn just before.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Additive;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        basicEffect.View = Globals.staticCamera.viewMatrix;
        basicEffect.Projection = Globals.staticCamera.projectionMatrix;
        // No translation here; the portrait draws at the origin for the static camera.
        basicEffect.World = Matrix.CreateScale(shieldScale) * Matrix.CreateRotationY(shieldYaw);

        // The draw call follows the loop. This works while the effect has a single pass, as
        // BasicEffect does.
        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);
    }

    /// <summary>
    /// Sets the graphcics device state and renders a quad with the texture of an alien station shield on it
    /// </summary>
    public void DrawShield()
    {
        // Blend and depth state are whatever the caller left set.
        basicEffect.View = Globals.chaseCamera.viewMatrix;
        basicEffect.Projection = Globals.chaseCamera.projectionMatrix;
        // Unlike Draw, no landing offset is applied.
        basicEffect.World = Matrix.CreateScale(shieldScale) * Matrix.CreateRotationY(shieldYaw) * Matrix.CreateTranslation(position);

        foreach (EffectPass pass in basicEffect.CurrentTechnique.Passes)
        {
            pass.Apply();
        }

        Globals.graphicsDevMgr.GraphicsDevice.SetVertexBuffer(vBuffer);
        Globals.graphicsDevMgr.GraphicsDevice.DrawPrimitives(PrimitiveType.TriangleList, 0, 2);     //render the quad - two triangles
    }

    /// <summary>
    /// Displays all projectiles fired by point defense system
    /// </summary>
    public void DrawPointDefenseSystem()
    {
        if (level >= 20) pointDefenseSystem.Draw();
    }

    /// <summary>
    /// returns a string containing an in depth description of the alien station
    /// </summary>
    public override string ToString()
    {
        // Range is listed even below level 20, where point defense does not run.
        return name + Environment.NewLine
         + "Faction: Xindo" + Environment.NewLine
            + "Level: " + level.ToString() + Environment.NewLine
         + "Hull: " + currentHealth.ToString() + Environment.NewLine
         + "Range: " + pointDefenseSystem.range.ToString();
    }
}
