/*
 * Runs one alien ship's life. Spawn, or SpawnMP for networked zones, copies archetype stats,
 * scales them to level and elite status, rolls AI traits and starts a landing phase. Update then
 * either plays the landing spin until Globals.landingTime passes, or moves the ship and fires its
 * weapon at a target while leading that target's motion. Draw and DrawPortrait render the Ship
 * model at the ship's scale; Draw also lowers the model by a landing offset that shrinks over the
 * landing. TakeDamage passes damage to the Ship and picks the first non-asteroid attacker as the
 * target. Once hull drops below 1 it calls Die, which deactivates the ship and notifies the owning
 * station and, in multiplayer states, the server.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


public class AlienShip : GameObject
{
    /// <summary>
    /// Identifier passed, together with the zone ID, in the destroyed-alien network message that
    /// Die sends.
    /// </summary>
    public int id;
    /// <summary>
    /// Set by TakeDamage to the first attacker that is not an Asteroid, and cleared by
    /// RandomizeAIAttributes. Update only fires while it is non-null.
    /// </summary>
    public GameObject target;
    /// <summary>
    /// Extra rotation about Y, added to defaultYaw when drawing. Within this class it only changes
    /// during landing, where it spins at rotationRate.
    /// </summary>
    public float yaw;
    public Vector3 oldVelocity;

    public int shipIndex;
    public Ship ship;

    /// <summary>
    /// Its stats are scaled to the ship's level on each Spawn, and its readyToFire flag gates
    /// shooting in Update.
    /// </summary>
    private AlienWeapon weapon;
    private Vector3 aimPosition;

    public Vector3 homePosition;
    /// <summary>
    /// Station that spawned this ship. SpawnMP ships have a null owner, so Die skips the LoseShip
    /// call for them.
    /// </summary>
    private AlienStation owner;

    public  bool elite;
    public bool landing;
    private float landingTimer;

    public static float defaultYaw = MathHelper.ToRadians(180);
    public static Vector3 defaultFacingVector = new Vector3(0, 0, -1);


    /// <summary>
    /// Spawn sets the draw scale to 200, and ApplyEliteBonuses raises it to 250 for elites. The
    /// initializer of 100 only holds before the first Spawn.
    /// </summary>
    private static readonly float scaleNonElite = 200;
    private static readonly float scaleElite = 250;
    public float scale = 100f;

    //MP-only fields
    public float orbitalDirection = 1f;
    /// <summary>
    /// RandomizeAIAttributes rerolls this to 20000 plus up to 40000, and SpawnMP overwrites it with
    /// the received value.
    /// </summary>
    public float orbitalDistance = 20000f;
    /// <summary>
    /// RandomizeAIAttributes rolls X and Z in ±20000 on each spawn, and SpawnMP zeroes the offset.
    /// Y is never set here.
    /// </summary>
    public Vector3 targetOffset = Vector3.Zero;

    // spin around in the space station ramp-up
    public static float rotationRate = -0.001f;

    /// <summary>
    /// Creates an inactive ship with its own Ship and AlienWeapon instances. Spawn activates it and
    /// fills in its stats and position.
    /// </summary>
    public AlienShip(int id)
    {
        this.id = id;
        name = "a_Xindo_Ship_00";
        level = 1;
        active = false;

        collisionRadius = 2500;

        ship = new Ship();
        weapon = new AlienWeapon(this);
    }

    public void Spawn(Vector3 position, int shipIndex, int level, bool isElite, AlienStation owner)
    {
        active = true;

        this.position = position;
        this.shipIndex = shipIndex;
        this.level = level;
        this.elite = isElite;
        this.owner = owner;

        SetNameTag();

        velocity = Vector3.Zero;
        homePosition = position;
        yaw = 0f;

        scale = scaleNonElite;

        // Order matters. Archetype stats are copied first, the weapon is then scaled to level, and
        // elite bonuses double the maxima. Only after that does RepairFully fill the current
        // values, so an elite starts at its doubled maxima.
        ship.CopyShipStats(Globals.alienShipArchetypesList[shipIndex], this);
        weapon.ScaleStatsToOwnerLevel();
        if (elite == true)
        {
            ApplyEliteBonuses();
        }
        ship.RepairFully();

        // This also clears target, so a respawned ship does not keep the target from its previous
        // life.
        RandomizeAIAttributes();

        // Every spawn begins with the landing sequence; SpawnMP may override this.
        InitLandingSequence(true);
    }

    public void SpawnMP(int level, int shipIndex, bool isElite, AICombatType aiCombatType, int orbitalDirection, int orbitalDistance, int cppnId, Vector3 position, bool isLanding)
    {
        // Spawn already rolls AI traits and starts landing. The lines after it replace the random
        // landing flag, AI type, orbit and distance values with the received ones. The null owner
        // stops Die from notifying any station.
        Spawn(position, shipIndex, level, isElite, null);
        InitLandingSequence(isLanding);

        this.aiCombatType = aiCombatType;
        // Any value other than 1 becomes -1, so 0 and -1 both mean the opposite direction.
        if (orbitalDirection == 1)
        {
            this.orbitalDirection = 1f;
        }
        else
        {
            this.orbitalDirection = -1f;
        }
        this.orbitalDistance = (float)orbitalDistance;
        this.pursueDistance = AIManager.pursueDistance;
        this.turretDistance = AIManager.turretDistance;
        this.targetOffset = Vector3.Zero;
    }

    private void InitLandingSequence(bool isLanding)
    {
        if (isLanding == true)
        {
            landing = true;
        }
        else
        {
            landing = false;
        }
        landingTimer = 0f;
    }

    private void SetNameTag()
    {
        if (elite == true)
        {
            name = "Xindo Elite ";
        }
        else
        {
            name = "Xindo ";
        }
        name = name + "[" + level.ToString() + "]";
    }

    public void RandomizeAIAttributes()
    {
        target = null;
        aiState = AIState.wander;

        // The chance of standard AI drops with level, and the rest is split evenly between boids
        // and circle. At level 10, p1 = 0.82 and p2 = 0.09: n below 0.82 gives standard, below
        // 0.91 gives boids, and anything higher gives circle. From level 100 up, the clamp holds
        // p1 at 0.1, which leaves 0.45 each for boids and circle.
        float p1 = MathHelper.Clamp(0.9f - 0.008f * this.level, 0.1f, 0.9f);
        float p2 = (1f - p1) * 0.5f;
        float n = RNG.GetRandomFloat(0f, 1f);

        if (n < p1)
        {
            aiCombatType = AICombatType.standard;
        }
        else if (n < p1 + p2)
        {
            aiCombatType = AICombatType.boids;
        }
        else
        {
            aiCombatType = AICombatType.circle;
        }

        // Each ship gets its own jitter around the AIManager defaults, so ships spawned together
        // do not all engage at the same range.
        pursueDistance = AIManager.pursueDistance + RNG.GetRandomFloat(-AIManager.pursueDistanceRandomness, AIManager.pursueDistanceRandomness);
        turretDistance = AIManager.turretDistance + RNG.GetRandomFloat(-AIManager.turretDistanceRandomness, AIManager.turretDistanceRandomness);

        n = RNG.GetRandomFloat(0f, 1f);
        if (n < 0.5f)
        {
            orbitalDirection = -1f;
        }
        else
        {
            orbitalDirection = 1f;
        }
        orbitalDistance = 20000f + RNG.GetRandomFloat(0f, 40000f);

        targetOffset.X = RNG.GetRandomFloat(-20000f, 20000f);
        targetOffset.Z = RNG.GetRandomFloat(-20000f, 20000f);
    }

    private void ApplyEliteBonuses()
    {
        // Only the maxima are doubled. Spawn fills the current values afterwards through
        // RepairFully.
        if (elite == true)
        {
            scale = AlienShip.scaleElite;
            weapon.baseDamage *= 2;
            ship.maxArmor *= 2;
            ship.maxHull *= 2;
            ship.maxShield *= 2;
        }
    }

    public void Update()
    {
        // While landing, the ship does not move, update its Ship or fire. It only spins and counts
        // up toward Globals.landingTime.
        if (landing == true)
        {
            landingTimer += Globals.timeElapsed;

            yaw += AlienShip.rotationRate * Globals.timeElapsed;
            // C# % keeps the sign of the left operand, so with the negative rotationRate, yaw
            // stays between -2π and 0.
            yaw %= MathHelper.TwoPi;

            if(landingTimer > Globals.landingTime)
            {
                landing = false;
                // Y is pinned to 0 when landing ends. Because this call returns here, movement and
                // firing resume on the next Update.
                position.Y = 0f;
                return;
            }
        }
        else
        {
            position += (velocity * Globals.timeElapsed);
            ship.Update();
            weapon.Update();

            if (target != null)
            {
                if (weapon.readyToFire == true)
                {
                    // Sector distance on each axis. The target is only fired at while both deltas
                    // are within npcSensorRadius, which makes a square of sectors around the ship.
                    int xDelta = (int)(Math.Abs(sectorX - target.sectorX));
                    int zDelta = (int)(Math.Abs(sectorZ - target.sectorZ));
                    if (xDelta <= SpatialHashManager.npcSensorRadius && zDelta <= SpatialHashManager.npcSensorRadius)
                    {
                        // Aims at where the target will be, using AlienWeapon.muzzleVelocity and
                        // the target's current velocity, rather than where it is now.
                        aimPosition = AIManager.CalculateLeadTargetPoint(position, AlienWeapon.muzzleVelocity, target.position, target.velocity);
                        weapon.Fire(position, aimPosition);
                    }
                }
            }
        }
    }

    public void Draw()
    {
        Vector3 landingOffset = Vector3.Zero;
        if (landing == true)
        {
            // n runs from 1 at the start of landing down to 0 at landingTime. The ship is first
            // drawn at the full Globals.landingOffset and slides into place; halfway through the
            // landing it is drawn at half the offset.
            float n = 1f - (landingTimer / Globals.landingTime);

            landingOffset = Globals.landingOffset * n;
        }

        foreach (ModelMesh mesh in ship.model.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // Scales the model, turns it about Y by defaultYaw (180°) plus yaw, then moves it
                // to the position plus any landing offset.
                effect.World = Matrix.CreateScale(scale) *
                               Matrix.CreateRotationY(AlienShip.defaultYaw + yaw) *
                               Matrix.CreateTranslation(this.position + landingOffset);
            }
            mesh.Draw();
        }
    }

    /// <summary>
    /// One rectangle is shared by every ship's health bar, and each call overwrites all of its
    /// fields.
    /// </summary>
    private static Rectangle rect = new Rectangle();

    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = 96;
        rect.Height = 6;

        // Each bar is 96 pixels wide when full and shrinks with its ratio, truncated to whole
        // pixels: 50 of 200 shield gives a width of 24. Bars are 6 pixels high and stacked 8
        // apart, in the order shield, armor, hull.
        float percentage = (float)this.ship.currentShield / (float)this.ship.maxShield;
        rect.Width = (int)(96 * percentage);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue);

        rect.Y += 8;
        percentage = (float)this.ship.currentArmor / (float)this.ship.maxArmor;
        rect.Width = (int)(96 * percentage);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);

        rect.Y += 8;
        percentage = (float)this.ship.currentHull / (float)this.ship.maxHull;
        rect.Width = (int)(96 * percentage);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    public override void DrawPortrait(Viewport viewport)
    {
        // The viewport is swapped for the portrait one and restored at the end. Blend and depth
        // states are left as set here.
        Viewport oldViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in ship.model.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                effect.Projection = Globals.staticCamera.projectionMatrix;
                effect.View = Globals.staticCamera.viewMatrix;
                // Drawn six times larger at the origin with the static camera and no translation,
                // so the portrait shows the ship's current spin whatever its position.
                effect.World = Matrix.CreateScale(scale * 6) *
                               Matrix.CreateRotationY(AlienShip.defaultYaw + yaw);
            }

            mesh.Draw();
        }

        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewport;
    }

    public override string ToString()
    {
        return name + Environment.NewLine +
               "Level: " + level + Environment.NewLine +
               ship.ToString() +
               "Target: " + (target == null ? "null" : target.name);
    }

    public void TakeDamage(int damage, GameObject from)
    {
        ship.TakeDamage(damage);

        // Only damage dealt by the player is logged.
        if (from == Globals.player)
        {
            FPSCounter.LogDamage(damage);
        }

        // Asteroid hits never become the target, and an existing target is kept.
        if (target == null && !(from is Asteroid))
        {
            target = from;
        }

        // Die runs before scoring, so the station and the server are notified before the player is
        // credited with the kill.
        if (ship.currentHull < 1)
        {
            Die();
            if (from == Globals.player)
            {
                Globals.player.ScoreAlienKill(this);
            }
        }
    }

    public void Die()
    {
        active = false;

        // The station is only notified while it is still active.
        if(owner != null && owner.active)
        {
            owner.LoseShip();
        }

        SpawnManager.SpawnExplosion(this.position, sectorX, sectorZ);
        SoundManager.ShipDestroyed(sectorX, sectorZ);

        // The message is sent in both the alive and the dead multiplayer states, so a ship
        // destroyed while the player is dead is still reported.
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            NetworkManager.SendDestroyedAlienMessage(ZoneManager.currentZone.zoneID, this.id);
        }
    }

}
