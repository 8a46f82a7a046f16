/*
 * Drives one pooled pirate NPC. Spawn, or SpawnMP for ships sent by the server, resets the
 * instance, copies archetype stats into its Ship, applies level scaling and elite bonuses, rolls
 * AI attributes and starts the landing sequence. Update lets the landing finish, then moves the
 * ship, ticks its ship and weapon, and fires a led shot at a target in sensor range. TakeDamage
 * passes hits to the Ship and makes the first non-asteroid attacker the target; Die notifies the
 * station, effects and, in multiplayer, the network.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class PirateShip : GameObject
{
    private static readonly float scaleNonElite = 1.5f;
    private static readonly float scaleElite = 2.0f;

    public static float defaultYaw = MathHelper.ToRadians(180.0f);
    public static Vector3 defaultFacingVector = new Vector3(0.0f, 0.0f, -1.0f);
    public static float rotationRate = -0.001f;

    private int id;
    public GameObject target;
    public float yaw;
    public Vector3 oldVelocity;
    public int shipIndex;
    public Ship ship;
    private PirateWeapon weapon;
    private Vector3 aimPosition;
    public Vector3 homePosition;
    private PirateStation owner;
    public bool elite;
    public float scale = 1.5f;
    public bool landing;
    private float landingTimer = 0;

    public float orbitalDirection = 1.0f;
    public float orbitalDistance = 30000.0f;
    public Vector3 targetOffset = Vector3.Zero;

    private PirateDrone drone;

    public PirateShip(int id)
    {
        this.id = id;
        this.name = "a_Pirate_Ship_00";
        level = 1;
        active = false;        
        collisionRadius = 2500;        
        ship = new Ship();
        weapon = new PirateWeapon(this);
        drone = new PirateDrone(this);
    }

    /// <summary>
    /// Order matters here. Level and elite are set before the name tag and the weapon scaling read
    /// them, and archetype stats are copied before the elite bonuses double them. RepairFully comes
    /// after the bonuses, once the maximums are final.
    /// </summary>
    public void Spawn(Vector3 position, int shipIndex, int level, bool isElite, PirateStation owner)
    {
        this.active = true;
        this.position = position;
        this.shipIndex = shipIndex;
        this.level = level;
        this.elite = isElite;
        this.owner = owner;
        SetNameTag();
        this.velocity = Vector3.Zero;
        this.homePosition = position;
        this.yaw = 0;

        // Scale is reset on every spawn so a reused instance that was elite does not keep the 2.0
        // scale.
        this.scale = PirateShip.scaleNonElite;

        ship.CopyShipStats(Globals.pirateShipArchetypesList[shipIndex], this);
        weapon.ScaleStatsToOwnerLevel();

        if (elite == true)
        {
            ApplyEliteBonuses();
        }

        ship.RepairFully();
        drone.Spawn();
        RandomizeAIAttributes();
        // Every spawn begins in the landing sequence; SpawnMP then applies the server's flag.
        InitLandingSequence(true);

    }

    //spawn from server. multiplayer only.
    public void SpawnMP(int level, int shipIndex, bool isElite, AICombatType aiCombatType, int orbitalDirection,
        int orbitalDistance, int cppnId, Vector3 position, bool isLanding)
    {
        // A server spawn has no owning station, so Die later skips LoseShip for this ship.
        Spawn(position, shipIndex, level, isElite, null);
        // The values sent by the server overwrite the random AI attributes that Spawn just rolled.
        // Any direction other than 1 becomes −1, and the pursue and turret distances take
        // AIManager's base values with no random spread.
        this.aiCombatType = aiCombatType;

        if (orbitalDirection == 1)
        {
            this.orbitalDirection = 1;
        }
        else
        {
            this.orbitalDirection = -1;
        }

        this.orbitalDistance = orbitalDistance;
        this.pursueDistance = AIManager.pursueDistance;
        this.turretDistance = AIManager.turretDistance;
        this.targetOffset = Vector3.Zero;
        // This replaces the landing state that Spawn forced on, so a ship that has already landed
        // on the server starts landed here, with its timer at 0.
        InitLandingSequence(isLanding);


    }

    private void InitLandingSequence(bool isLanding)
    {
        if (isLanding)
        {
            this.landing = true;
        }
        else
        {
            this.landing = false;
        }

        this.landingTimer = 0;
    }

    private void SetNameTag()
    {
        if (this.elite == true)
        {
            this.name = "Pirate Elite ";
        }
        else
        {
            this.name = "Pirate ";
        }

        this.name = this.name + "[" + level + "]";

    }

    public void RandomizeAIAttributes()
    {
        this.target = null;
        this.aiState = AIState.wander;

        //ips adjusts the regions of each card region proportionately, ensuring that it is always possible to draw a 
        //card to every region that exists. if the total was not 100%, then it would be possible to draw a card and not
        //get a value for the AI attributes.

        //this is the equation used to adjust ips based on level. 
        //y=kx+c

        float ips = MathHelper.Clamp(0.90f - (0.008f * (float)level), 0.10f, 0.90f);
        // The share not given to standard is split evenly between boids and circle. ips falls by
        // 0.008 per level, from 0.892 at level 1 to the 0.10 floor at level 100; at level 50 the
        // split is 0.5 standard, 0.25 boids and 0.25 circle.
        float marginRemainder = 1.0f - ips;
        float boidsChance = marginRemainder * 0.50f;

        float rand = RNG.GetRandomFloat(0.0f, 1.0f);

        if (rand < ips)
        {
            this.aiCombatType = AICombatType.standard;
        }
        else if (rand < ips + boidsChance)
        {
            this.aiCombatType = AICombatType.boids;
        }
        else
        {
            this.aiCombatType = AICombatType.circle;
        }

        this.pursueDistance = AIManager.pursueDistance + RNG.GetRandomFloat(-AIManager.pursueDistanceRandomness, AIManager.pursueDistanceRandomness);
        this.turretDistance = AIManager.turretDistance + RNG.GetRandomFloat(-AIManager.turretDistanceRandomness, AIManager.turretDistanceRandomness);

        rand = RNG.GetRandomFloat(0.0f, 1.0f);

        if (rand < 0.50f)
        {
            this.orbitalDirection = -1.0f;
        }
        else
        {
            this.orbitalDirection = 1.0f;
        }

        // The orbit radius falls between 20000 and 60000; the target offset scatters the aim point
        // by up to 20000 on X and Z and leaves Y unchanged.
        this.orbitalDistance = 20000.0f + RNG.GetRandomFloat(0.0f, 40000.0f);

        targetOffset.X = RNG.GetRandomFloat(-20000.0f, 20000.0f);
        targetOffset.Z = RNG.GetRandomFloat(-20000.0f, 20000.0f);

    }
    
    /// <summary>
    /// Guarded by the elite flag, so a non-elite ship is unchanged. For an elite it doubles weapon
    /// base damage and the armor, hull and shield maximums, and raises scale to 2.0.
    /// </summary>
    private void ApplyEliteBonuses()
    {
        if (elite == true)
        {
            scale = PirateShip.scaleElite;
            this.weapon.baseDamage *= 2;
            ship.maxArmor *= 2;
            ship.maxHull *= 2;
            ship.maxShield *= 2;
        }
    }
    

    public void Update()
    {

        // While landing, the ship only counts time and spins: it does not move, update its ship or
        // weapon, or fire. When the timer passes Globals.landingTime, the flag clears and Y snaps
        // to 0.
        if (landing == true)
        {
            landingTimer += Globals.timeElapsed;

            yaw += PirateShip.rotationRate * Globals.timeElapsed;            
            yaw %= MathHelper.TwoPi;

            if (landingTimer > Globals.landingTime)
            {
                landing = false;
                position.Y = 0.0f;
            }

            return;
        }

        position += velocity * Globals.timeElapsed;
        ship.Update();
        weapon.Update();

        // The ship fires only with a target, a ready weapon, and the target within npcSensorRadius
        // sectors on both X and Z, which is a square test in sector units.
        if ((target != null) && (weapon.readyToFire == true))
        {
            //Can't use SensorContactSector distance check, because it doesn't include Y position.
            int variableX = Math.Abs(this.sectorX - target.sectorX);
            int variableZ = Math.Abs(this.sectorZ - target.sectorZ);

            if ((variableX <= SpatialHashManager.npcSensorRadius) && (variableZ <= SpatialHashManager.npcSensorRadius))
            {
                aimPosition = AIManager.CalculateLeadTargetPoint(position, PirateWeapon.muzzleVelocity, target.position, target.velocity);
                weapon.Fire(position, aimPosition);
            }
        }
    }
    public void Draw()
    {
        Vector3 landingOffset = Vector3.Zero;

        if (landing == true)
        {
            // The offset shrinks linearly as landing proceeds: the full Globals.landingOffset at
            // timer 0, half at the midpoint and none at the end, so the model slides into place.
            float timeLeft = 1.0f - (landingTimer / Globals.landingTime);
            landingOffset = Globals.landingOffset * timeLeft;
        }

        foreach (ModelMesh mesh in ship.model.Meshes)
        {
            foreach (BasicEffect be in mesh.Effects)
            {
                be.EnableDefaultLighting();
                be.PreferPerPixelLighting = true;
                // Default lighting enables three directional lights; turning off the second and
                // third leaves only the first lighting the ship in space, which the portrait does
                // not do.
                be.DirectionalLight1.Enabled = false;
                be.DirectionalLight2.Enabled = false;
                be.Projection = Globals.chaseCamera.projectionMatrix;
                be.View = Globals.chaseCamera.viewMatrix;
                be.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position + landingOffset);
            }
            mesh.Draw();
        }
    }

    private static Rectangle rect = new Rectangle();
    /// <summary>
    /// Draws shield, armor and hull as blue, orange and red bars 8 pixels apart, each up to 96
    /// pixels wide in proportion to current over max; 300 of 1200 shield gives 24 pixels.
    /// </summary>
    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = 96;
        rect.Height = 6;

        float percent = ((float)ship.currentShield / (float)ship.maxShield);
        rect.Width = (int)(96.0f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue);

        rect.Y += 8;
        percent = ((float)ship.currentArmor / (float)ship.maxArmor);
        rect.Width = (int)(96.0f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);

        rect.Y += 8;
        percent = ((float)ship.currentHull / (float)ship.maxHull);
        rect.Width = (int)(96.0f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    /// <summary>
    /// Draws into the given viewport with the static camera at 6× scale, using only yaw and no
    /// translation, then restores just the viewport.
    /// </summary>
    public override void DrawPortrait(Viewport viewport)
    {        
        Viewport oldViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;        
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in ship.model.Meshes)
        {
            foreach (BasicEffect be in mesh.Effects)
            {
                be.EnableDefaultLighting();
                be.PreferPerPixelLighting = true;
                be.Projection = Globals.staticCamera.projectionMatrix;
                be.View = Globals.staticCamera.viewMatrix;
                be.World = Matrix.CreateScale(scale * 6.0f) * Matrix.CreateRotationY(yaw);
            }
            mesh.Draw();
        }

        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewport;
    }

    public override string ToString()
    {
        string text = name + Environment.NewLine +
            "Level: " + level + Environment.NewLine +
            ship.ToString() +
            "Target: ";

        if (target == null)
        {
            text += "null";
        }
        else
        {
            text += target.name;
        }


        return text;
    }

    public void TakeDamage(int damage, GameObject from)
    {
        ship.TakeDamage(damage);

        if (from == Globals.player)
        {
            FPSCounter.LogDamage(damage);
        }


        if ((target == null) && (!(from is Asteroid)))
        {
            //if a enemy puts a shot on us, we will retalitate. the reverse is not true. does not apply to asteroids.
            target = from;

        }

        // Die runs for any source once hull drops below 1, but the kill is scored only when the
        // player lands the killing blow.
        if (ship.currentHull < 1)
        {
            Die();

            if (from == Globals.player)
            {
                Globals.player.ScorePirateKill(this);
            }
        }
    }

    public void Die()
    {
        this.active = false;

        // The station is told only when this ship has an owner that is still active; ships spawned
        // by the server have none.
        if (owner != null && owner.active == true)
        {
            owner.LoseShip();
        }

        //generate explosion
        SpawnManager.SpawnExplosion(position, sectorX, sectorZ);

        SoundManager.ShipDestroyed(sectorX, sectorZ);

        // In either multiplayer state, the destruction is reported with the zone and the id given
        // at construction.
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            NetworkManager.SendDestroyedPirateMessage(ZoneManager.currentZone.zoneID, id);
        }
    }
}
