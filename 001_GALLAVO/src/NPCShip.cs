using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;


/// <summary>
/// Computer-controlled ship. It moves by its velocity, fires at its target when the target is in
/// nearby sectors, now and then shows a chat bubble, and returns home fully repaired when its hull
/// drops below 1.
/// </summary>
public class NPCShip : GameObject
{
    public GameObject target;
    public float yaw;
    public int shipIndex;
    public Ship ship;
    public AIFaction faction;

    private NPCWeapon weapon;
    private Vector3 aimPosition;
    private float scale = 8.0f;
    public static float defaultYaw = MathHelper.ToRadians(180.0f);
    public static Vector3 defaultFacingVector = new Vector3(0, 0, -1);
    public Vector3 homePosition;

    public bool transmitting;
    private static float chanceToTransmit = 0.3f;
    private static float transmitTime = 3000;           //time in ms to show the text bubble
    private float timeToNextDialogue;   //time in ms till next chance of transmitting
    private float dialogueTimer;
    public string dialogueMessage;
    private static Rectangle rect = new Rectangle();


    public NPCShip()
    {
        name = "AI_Ship_00";
        level = 1;
        faction = AIFaction.Human;
        active = false;
        position = Vector3.Zero;
        velocity = Vector3.Zero;
        homePosition = Vector3.Zero;
        shipIndex = 0;
        ship = new Ship();
        // The constructor always copies archetype 0, and Spawn copies the real index later.
        // Globals.npcShipArchetypesList must be filled before any NPCShip is constructed.
        ship.CopyShipStats(Globals.npcShipArchetypesList[shipIndex], this);
        ship.RepairFully();
        collisionRadius = ship.collisionRadius;
        target = null;
        weapon = new NPCWeapon(this);
        aiState = AIState.wander;
        aiCombatType = AICombatType.standard;
        // Each ship gets its own pursue and turret distance, spread randomly around the AIManager
        // defaults.
        pursueDistance = AIManager.pursueDistance + RNG.GetRandomFloat(-AIManager.pursueDistanceRandomness, AIManager.pursueDistanceRandomness);
        turretDistance = AIManager.turretDistance + RNG.GetRandomFloat(-AIManager.turretDistanceRandomness, AIManager.turretDistanceRandomness);
        transmitting = false;
        // The first dialogue roll comes 10000 ms after construction. Spawn instead waits 10000 to
        // 15000 ms.
        timeToNextDialogue = 10000;
        dialogueTimer = 0;
        weapon.ScaleStatsToOwnerLevel(); //Needs to be last to override stats copied from Globals archetype
    }

    /// <summary>
    /// Reinitialises a reused ship. shipIndex must be a valid index into
    /// Globals.npcShipArchetypesList.
    /// </summary>
    public void Spawn(Vector3 position, string name, int shipIndex, int level, AIFaction faction)
    {
        // The level is added to the display name, e.g. "Raider" at level 5 becomes "Raider [5]".
        this.name = name + " [" + level.ToString() + "]";
        this.level = level;
        this.faction = faction;
        active = true;
        if ((shipIndex == 8) || (shipIndex == 9)) //Ship Scale: Navships
            scale = 180.0f;
        else //Ship Scale: All other ships
            scale = 8.0f;
        this.position = position;
        this.velocity = Vector3.Zero;
        homePosition = position;
        this.shipIndex = shipIndex;

        ship.CopyShipStats(Globals.npcShipArchetypesList[shipIndex], this);
        ship.RepairFully();
        collisionRadius = ship.collisionRadius;
        target = null;
        aiState = AIState.wander;
        aiCombatType = AICombatType.standard;
        pursueDistance = AIManager.pursueDistance + RNG.GetRandomFloat(-AIManager.pursueDistanceRandomness, AIManager.pursueDistanceRandomness);
        turretDistance = AIManager.turretDistance + RNG.GetRandomFloat(-AIManager.turretDistanceRandomness, AIManager.turretDistanceRandomness);
        transmitting = false;
        timeToNextDialogue = 10000 + RNG.GetRandomFloat(0, 5000);
        dialogueTimer = 0;
        weapon.ScaleStatsToOwnerLevel(); //Needs to be last to override stats copied from Globals archetype

        //Spawn a repair drone
        if (faction != AIFaction.Guardian)
        {
            // Guardian is the only faction that spawns without a repair drone.
            SpawnManager.SpawnRepairDrone(this);
        }
    }

    /// <summary>
    /// One timer serves both dialogue phases. While transmitting it counts bubble display time,
    /// otherwise the wait before the next roll, and it returns to 0 at each phase change.
    /// </summary>
    public void Update()
    {
        position += velocity * Globals.timeElapsed;
        ship.Update();
        weapon.Update();

        //Shoot at target if we have one in range and we are ready to fire
        if ((target != null) && (weapon.readyToFire == true))
        {
            //see if it's in range
            int diffX = System.Math.Abs(sectorX - target.sectorX);
            int diffZ = System.Math.Abs(sectorZ - target.sectorZ);
            // Range is measured in sectors, not world distance: the target must be within
            // npcSensorRadius sectors on both axes, which makes a square. With a radius of 1, the
            // ship can fire into its own sector and the 8 around it.
            if ((diffX <= SpatialHashManager.npcSensorRadius) && (diffZ <= SpatialHashManager.npcSensorRadius))
            {
                // Aims at the point where a shot travelling at muzzle velocity would meet the
                // target, not at its current position.
                aimPosition = AIManager.CalculateLeadTargetPoint(this.position, NPCWeapon.muzzleVelocity, target.position, target.velocity);
                weapon.Fire(this.position, aimPosition);
            }
        }

        //Update dialogue timer
        if (transmitting == true)
        {
            dialogueTimer += Globals.timeElapsed;
            if (dialogueTimer > transmitTime)
            {
                dialogueTimer = 0;
                transmitting = false;
            }
        }
        else
        {
            dialogueTimer += Globals.timeElapsed;
            if (dialogueTimer > timeToNextDialogue)
            {
                // Transmit resets the timer whether or not the roll succeeds, so a failed roll
                // waits another 10000 to 15000 ms.
                Transmit();
            }
        }
    }

    public void Transmit()
    {
        if (transmitting == false)
        {
            //Roll for a chance to say something
            float roll = RNG.GetRandomFloat(0, 1);
            // A 30% chance per roll, e.g. a roll of 0.29 speaks and 0.3 does not.
            if (roll < chanceToTransmit)
            {
                transmitting = true;
                if (aiState == AIState.attack)
                    dialogueMessage = DialogueManager.GetAttackDialogue(faction);
                else
                    dialogueMessage = DialogueManager.GetLoiterDialogue(faction);
                // The bubble's lifetime equals transmitTime, so it disappears at about the time
                // transmitting ends.
                SpawnManager.SpawnChatBubble(this, dialogueMessage, transmitTime);
            }

            dialogueTimer = 0;
            timeToNextDialogue = 10000 + RNG.GetRandomFloat(0, 5000);
        }
    }

    public void Draw()
    {
        foreach (ModelMesh meshh in ship.model.Meshes)
        {
            foreach (BasicEffect effect in meshh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;
                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // Order matters: scale first, then rotate about Y by defaultYaw plus yaw, then
                // translate to position.
                effect.World = Matrix.CreateScale(this.scale) * Matrix.CreateRotationY(defaultYaw + this.yaw) * Matrix.CreateTranslation(this.position);
            }
            meshh.Draw();
        }
    }

    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = 96; //max width of bar
        rect.Height = 6; //6 px

        //Shield
        float percentage = (float)ship.currentShield / (float)ship.maxShield;
        // Each bar is current/max of 96 px, e.g. 250 of 1000 shield gives 24 px. The bars stack 8
        // px apart: shield, then armor, then hull.
        rect.Width = (int)(96 * percentage);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue);

        //Armor
        rect.Y += 8;
        percentage = (float)ship.currentArmor / (float)ship.maxArmor;
        rect.Width = (int)(96 * percentage);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);

        //Hull
        rect.Y += 8;
        percentage = (float)ship.currentHull / (float)ship.maxHull;
        rect.Width = (int)(96 * percentage);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);

    }

    public override void DrawPortrait(Viewport viewport)
    {
        // Only the viewport is restored afterwards. The blend and depth states set below stay in
        // effect.
        Viewport oldViewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewport;
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

        foreach (ModelMesh meshh in ship.model.Meshes)
        {
            foreach (BasicEffect effect in meshh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // Drawn at the player's position at five times the ship's scale, using the chase
                // camera matrices.
                effect.World = Matrix.CreateScale(this.scale * 5.0f) * Matrix.CreateRotationY(defaultYaw + this.yaw) * Matrix.CreateTranslation(Globals.player.position);
            }
            meshh.Draw();
        }
        
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = oldViewport;
    }

    public override string ToString()
    {
        //getter that returns names and stats. Let render loop call it.
        string info = name + System.Environment.NewLine + faction.ToString() + " Level: " + level + System.Environment.NewLine + ship.ToString() + "Target: ";
        if (target == null)
        {
            info += "null";
        }
        else
        {
            info += target.name;
        }

        return info;
    }

    /// <summary>
    /// from must not be null. Asteroid hits never become the target, and an existing target is
    /// never replaced here.
    /// </summary>
    public void TakeDamage(int damage, GameObject from)
    {
        ship.TakeDamage(damage);

        //Target who hit me if I don't have one
        if ((target == null) && (from.GetType() != typeof(Asteroid)))
        {
            target = from;
        }

        //Respawn if destroyed
        if (ship.currentHull < 1)
        {
            // A destroyed ship stays active. The effects play, then ReSpawn returns it home with
            // full repairs.
            SoundManager.ShipDestroyed(sectorX, sectorZ);
            SpawnManager.SpawnBigExplosion(this.position, this.sectorX, this.sectorZ);
            ReSpawn();
        }
    }

    public void ReSpawn()
    {
        // Only position and repairs are reset. Velocity, target and AI state carry over.
        this.position = homePosition;
        ship.RepairFully();
    }
}
