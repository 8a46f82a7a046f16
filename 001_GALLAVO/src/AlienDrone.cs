/*
 * Drives a small escort unit launched by an AlienSuperElite owner. Spawn ties it to the owner and
 * scales health and damage from the owner's level. Each Update then either circles the owner at a
 * random offset or chases a target and self-destructs when close. Targets come from a timed search
 * in UpdateTarget, or from whoever damaged the drone while it was idle. Die is the single exit
 * path: it tells the owner, deactivates the drone, and deals area damage to pirate ships, pirate
 * stations and the player within explodeDistance. The model is loaded once and shared by every
 * drone, and drawing is skipped while the owner is landing.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Lidgren.Network;

public class AlienDrone : GameObject
{
    //Constants:
    static float scale = 150;
    /// <summary>
    /// Radians added to yaw per unit of Globals.timeElapsed, in both Draw and DrawPortrait.
    /// </summary>
    float rotationRate = -0.005f;
    static float minOffset = 25000; //Offset from owner subship
    /// <summary>
    /// Once a chasing drone is farther than this from its owner, Update drops the target and delays
    /// the next search.
    /// </summary>
    static float maxOffset = 100000; //How far they can roam before returning to their subship
    /// <summary>
    /// Die also uses this value as the radius of its area damage.
    /// </summary>
    float explodeDistance = 10000; //Distance at which they start heading towards player and explode
    /// <summary>
    /// Interval between target searches in UpdateTarget, measured against targetTimer.
    /// </summary>
    float targetTime = 1000;

    private int maxHealth;
    private int health;
    private int damage;
    Vector3 thrust;
    private float maxSpeed;
    float yaw;
    /// <summary>
    /// Shared by all drones; DrawHealthBar rewrites X, Y, Width and Height before each draw, so no
    /// value carries over from one drone to the next.
    /// </summary>
    static Rectangle rect;
    public AlienSuperElite owner;
    private Vector3 targetLocation;
    public Vector3 loiterOffset;
    float loiterTimer;
    float loiterTimeChange;
    public GameObject target; //Ship it's trying to destroy, and player is trying to destroy
    float targetTimer;
    Color destructColor = Color.GreenYellow;
    /// <summary>
    /// Loaded on first construction and then reused by all instances.
    /// </summary>
    static Model droneModel;

    //Constructor:
    public AlienDrone()
    {  
        // These values hold only until Spawn copies the owner's level and ScaleStatsToLevel
        // overwrites health.
        level = 1;
       
        health = 10;
        maxHealth = 10;

        InitDroneModel();
    }

    void InitDroneModel()
    {
        if (droneModel == null)
        { droneModel = ModelMgr.GetRefToModelByName("alien_drone"); }
    }

    //Game Methods:
    public void ScaleStatsToLevel()
    {
        // Stats grow linearly with the owner's level: at level 3 the drone gets 150 health and its
        // explosion deals 150 damage.
        health = owner.level * 50;
        maxHealth = health;
        damage = owner.level * 50;

        // Drawn per drone, between 10000 and 20000, so drones spawned together change loiter
        // offsets at different times.
        loiterTimeChange = RNG.GetRandomFloat(10000, 20000);
        ChangeLoiterOffset();
    }

    public void Spawn(AlienSuperElite owner)
    {
        active = true;
        target = null;
        this.owner = owner;

        level = owner.level;
        // Set only here from the owner's speed at spawn time, so later changes to owner.speed are
        // not picked up.
        maxSpeed = owner.speed + 15;

        ScaleStatsToLevel();

        // Starts at the owner's position, then is moved by up to minOffset on X and Z; Y stays at
        // the owner's height.
        position = owner.position;

        position.X += RNG.GetRandomFloat(-minOffset, minOffset);
        position.Z += RNG.GetRandomFloat(-minOffset, minOffset);
        velocity = Vector3.Zero;
    }
    public void TakeDamage(int damage, GameObject attacker)
    {
        // Health can go negative; any value below 1 counts as dead.
        health -= damage;
        //If the player damaged this drone, count it
        if (attacker == Globals.player) { FPSCounter.LogDamage(damage); }
        if (health < 1) { Die(); }
        else
        {
            // Only an idle drone retaliates; a drone already chasing keeps its target even when a
            // different attacker hits it.
            if (target == null)
            {
                target = attacker;
            }
        }

    }
    public void Die()
    {
        // Guarded because owner stays null until Spawn assigns it; LoseDrone lets the owner
        // account for the lost drone.
        if (owner != null) { owner.LoseDrone(); }

        active = false;

        SpawnManager.SpawnSmallExplosion(position, sectorX, sectorZ);
        SoundManager.DroneDestroyed(sectorX, sectorZ);

        // The blast reuses explodeDistance as its radius and the level-scaled damage, with this
        // drone passed as the source.
        SpatialHashManager.AEdamagePirateShips(sectorX, sectorZ, position, explodeDistance, damage, this);
        SpatialHashManager.AEdamagePirateStations(sectorX, sectorZ, position, explodeDistance, damage, this);

        //Player exploding damage
        if (Globals.player.active && Vector3.Distance(position, Globals.player.position) < explodeDistance)
        {
            // This player hit is separate from the spatial hash calls and needs the player to be
            // active and strictly inside explodeDistance.
            Globals.player.TakeDamage(damage, this);
            SpawnManager.SpawnProjectileImpact(Globals.player.position, Color.White, sectorX, sectorZ);
            //Note: uses projectile impact effect for now
            //Combat sound
            SoundManager.ProjectileCollision(sectorX, sectorZ);
            UIManager.SpawnFloatingTextDamageToPlayer(damage, Globals.player.position, sectorX, sectorZ);
        }
    }
    public void Update()
    {
        //If the owner is not active we die
        if (owner.active == false) { Die(); return; }

        // While the owner is landing the drone freezes: no timers, targeting or movement, and Draw
        // hides it as well.
        if (owner.landing) { return; }
        
        //Update loiter timer
        loiterTimer += Globals.timeElapsed;
        //Randomly change loiter offset
        if (loiterTimer > loiterTimeChange) { ChangeLoiterOffset(); }
        
        //Try to get target, has nothing to do if already has one
        UpdateTarget();
        
        //No target, loiter around owner
        if (target == null)
        {
            //These drones loiter around the ship that launched them
            targetLocation = owner.position + loiterOffset;
            // Within 100 units counts as arrived. Beyond that, the drone flies straight at the
            // point at full maxSpeed, replacing its velocity rather than accelerating.
            float distance = Vector3.Distance(targetLocation, position);

            if (distance > 100)
            {
                thrust = targetLocation - position;
                thrust.Normalize();
                thrust *= maxSpeed;
                velocity = thrust;
            }
            else
            {
                //We've reached our destination, time to get a new one
                ChangeLoiterOffset();
            }
        }
        //Has target, pursue
        else 
        {
            //First check is target killed itself or something
            if (target.active == false) { target = null; }
            else
            {
                // The leash check below sets targetTimer to -5000. After abandoning a chase, the
                // drone therefore waits 6000 units of elapsed time (from -5000 up past targetTime
                // 1000) before UpdateTarget searches again.
                targetLocation = target.position;

                //Move to target
                float distance = Vector3.Distance(targetLocation, position);
                //Explode on target
                if (distance < explodeDistance)
                {
                    // Reaching explodeDistance of the target is how a chase ends in an attack; the
                    // rest of this Update still applies friction and movement to the now inactive
                    // drone.
                    Die();
                }
                //Lose target if distance gets to far from owner
                else if (Vector3.Distance(owner.position, position) > maxOffset) { targetTimer = -5000; target = null; }

                //Normal pursuit
                else
                {
                    thrust = targetLocation - position;
                    // Guards Normalize against a near-zero vector when the drone sits on the
                    // target; the drone then simply moves along +Z.
                    if (thrust.Length() > 1) { thrust.Normalize(); }
                    else { thrust = Vector3.UnitZ; }
                    thrust *= maxSpeed;

                    velocity = thrust;
                }
            }
        }

        //Slow ship down
        float friction = (float)Math.Pow(0.999f, Globals.timeElapsed);
        // Velocity is multiplied by 0.999 to the power of elapsed time, so damping does not depend
        // on frame rate; for 16 units of elapsed time it keeps about 98.4 percent.
        velocity *= friction;

        // Velocity is distance per unit of elapsed time, so this step moves the drone in
        // proportion to the frame length.
        position += (velocity * Globals.timeElapsed);
    }

    public void UpdateTarget()
    {
        //If no target then look for one
        if (target == null)
        {
            // The timer runs only while idle, so a search happens at most once per targetTime.
            targetTimer += Globals.timeElapsed;

            if (targetTimer > targetTime)
            {
                targetTimer = 0;

                // The local player is preferred; other player ships are tried only when this
                // search returns null.
                target = AIManager.TargetPlayerShip(position, sectorX, sectorZ, 2);

                //Then if not targeting player try other players
                if (target == null) { target = AIManager.TargetOtherPlayerShip(position, sectorX, sectorZ, SpatialHashManager.playerSensorRadius); }
            }
        }
    }

    public void ChangeLoiterOffset()
    {
        // X and Z are drawn independently, then normalized and scaled to length minOffset: a draw
        // of (3000, 4000) becomes (15000, 20000).
        loiterOffset.X = RNG.GetRandomFloat(-minOffset, minOffset);
        loiterOffset.Z = RNG.GetRandomFloat(-minOffset, minOffset);
        if (loiterOffset.Length() > 0.001f)
        {
            loiterOffset.Normalize();
            loiterOffset *= minOffset;
        }
        else
        {
            // Fallback for a near-zero draw, which cannot be normalized; this offset is diagonal,
            // so its length is about 35355 rather than 25000.
            loiterOffset.X = minOffset;
            loiterOffset.Z = minOffset;
        }

        // Restarting the timer here covers both callers: the timed switch in Update and arrival at
        // the loiter point.
        loiterTimer = 0;
    }
    public void Draw()
    {
        if (!owner.landing)
        {
            //Draw Mesh
            yaw += rotationRate * Globals.timeElapsed;
            // Keeps yaw within one turn; because the rate is negative, the C# remainder stays
            // between -2π and 0.
            yaw %= MathHelper.TwoPi;

            foreach (ModelMesh mesh in droneModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.PreferPerPixelLighting = true;
                    // Only the first default light stays on for the in-world model.
                    effect.DirectionalLight1.Enabled = false;
                    effect.DirectionalLight2.Enabled = false;

                    effect.Projection = Globals.chaseCamera.projectionMatrix;
                    effect.View = Globals.chaseCamera.viewMatrix;
                    // Scale, then spin about Y, then move to the world position; translating
                    // before rotating would swing the drone around the origin.
                    effect.World = Matrix.CreateScale(scale) * Matrix.CreateRotationY(yaw) * Matrix.CreateTranslation(position);
                }
                mesh.Draw();
            }
        }
    }
    public override void DrawPortrait(Viewport viewport)
    {
        //Swap viewport
        Viewport saveViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        // The caller's viewport is saved and restored at the end, so the portrait does not leave
        // its own viewport active.
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;

        yaw += rotationRate * Globals.timeElapsed;
        yaw %= MathHelper.TwoPi;

        // Blend and depth states are set for 3D drawing here and are left that way after the
        // portrait.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh mesh in droneModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;

                effect.Projection = Globals.staticCamera.projectionMatrix;
                effect.View = Globals.staticCamera.viewMatrix;
                // Drawn at the origin at five times the scale, framed by the static camera instead
                // of the chase camera.
                effect.World = Matrix.CreateScale(scale * 5f) * Matrix.CreateRotationY(yaw);
            }
            mesh.Draw();
        }

        //Return viewport
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = saveViewport;
    }
    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        //Bar is 96x6
        //Hull
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = 96;
        rect.Height = 6;

        float percent = (float)health / (float)maxHealth;
        // Width is the 96-pixel bar times the health fraction: 25 of 50 health gives 48 pixels.
        rect.Width = (int)(0.96f * 100 * percent);

        //Draw
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    //Tool Tip:
    public override string ToString()
    {
        // Tooltip text; the target line shows the chased object's name, or null when idle.
        string text = "Xindo Drone" + Environment.NewLine;
        text += "Hull:" + health + "/" + maxHealth + Environment.NewLine;
        text += "Target: ";
        if (target == null) { text += "null"; }
        else { text += target.name; }
        
        return text;
    }
}
