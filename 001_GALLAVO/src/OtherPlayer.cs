/*
 * Stands in for a remote player, kept in step by network data written into its public fields.
 * Update runs once per frame: it times out silent players, expires the chat bubble, snaps a
 * far-off position to the reported one, steps the eased yaws toward the reported yaws and moves
 * the player by its velocity. FireWeapon spawns three barrel projectiles, plus a fourth from the
 * drone once it is purchased. Every instance shares one static weapon model and one static scratch
 * rectangle for drawing.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class OtherPlayer : GameObject
{
    // remote players are removed from the engine when it hasn't sent any player state message for a while
    private static float deactivateTime = 10000f; // 10 seconds
    public static float chatBubbleTtl = 3000f; // chat bubble is visible for 3 seconds

	/// <summary>
	/// Both rates are radians per unit of Globals.timeElapsed, so an elapsed value of 16 turns the
	/// ship yaw by 0.032 per frame and the weapon yaw, below, by 0.08.
	/// </summary>
	public static float rotateShipRate = 0.002f;
	public static float rotateWeaponRate = 0.005f;

    /// <summary>
    /// Drawing offsets for the three barrels, 600 apart along X. They are applied after the model
    /// is scaled and before it is rotated by the weapon yaw.
    /// </summary>
    public static Vector3 TBdrawOffset1 = new Vector3(-600f, -800f, 0f);
	public static Vector3 TBdrawOffset2 = new Vector3(0f, -800f, 0f);
	public static Vector3 TBdrawOffset3 = new Vector3(600f, -800f, 0f);

    /// <summary>
    /// The same barrel positions pushed 600 forward along Z, so projectiles start ahead of the
    /// drawn barrels.
    /// </summary>
    public static Vector3 TBprojectileOffset1 = new Vector3(-600f, -800f, 600f);
    public static Vector3 TBprojectileOffset2 = new Vector3(0f, -800f, 600f);
    public static Vector3 TBprojectileOffset3 = new Vector3(600f, -800f, 600f);

    /// <summary>
    /// Every health-bar call sets X, Y, Width and Height before drawing, so no value carries over
    /// from another instance or call.
    /// </summary>
    private static Rectangle rect = new Rectangle();

    public string nameTag;
    public int pid;	// player ID
    public Vector3 lastPositionSent;	// last position player sent us, we are lerping towards it
    public int currentZoneID;	// current zoneID
    /// <summary>
    /// The current values are the last reported ones. Update steps the old values toward them.
    /// </summary>
    public float currentYaw, oldYaw;
    public float currentWeaponYaw, oldWeaponYaw;
    public int shipIndex;	// which ship he has
    public Ship ship;
    public CPPN[] cppnArray;
	/// <summary>
	/// Static, so InitWeaponModel looks it up only for the first instance built and every player
	/// then draws the same model.
	/// </summary>
	private static Model weaponModel;

    public Drone drone;
    public bool teleportCharging;	// the player is preparing to teleport somewhere

    /// <summary>
    /// Update adds Globals.timeElapsed each frame and clears active once this passes
    /// deactivateTime.
    /// </summary>
    public float activityTimer;	// when it runs past deactivateTime, we deactivate him
    public bool chatting;
    private float chatTimer;

    public OtherPlayer(int pid)
        : base()
    {
        this.pid = pid;
        this.name = "GALLAVO Player";
        this.nameTag = "GALLAVO Player";

        this.lastPositionSent = Vector3.Zero;
        this.currentZoneID = 0;
        this.currentYaw = 0f;
        this.oldYaw = 0f;
        this.currentWeaponYaw = 0f;
        this.oldWeaponYaw = 0f;
        
        this.shipIndex = 0;

        drone = new Drone(this);
        teleportCharging = false;

        activityTimer = 0f;

        this.shipIndex = 0;
        // The ship must exist before ChangeShip, because ChangeShip copies archetype stats into
        // it.
        this.ship = new Ship();
        ChangeShip(shipIndex);

        // spawning pool
        this.cppnArray = new CPPN[3];
        this.cppnArray[0] = new CPPN();
        this.cppnArray[1] = new CPPN();
        this.cppnArray[2] = new CPPN();
        cppnArray[0].LoadFromSpawningPool((int)CPPNsp.FIREPLUME);
        cppnArray[1].LoadFromSpawningPool((int)CPPNsp.FIREFLYGLOW);
        cppnArray[2].LoadFromSpawningPool((int)CPPNsp.XWING);

		InitWeaponModel();
    }

	private void InitWeaponModel()
	{
		if (weaponModel == null)
		{
			weaponModel = ModelMgr.GetRefToModelByName("weapon-01");
		}
	}

    // on failure, fall back to the default ship
    public void ChangeShip(int shipIndex)
    {
        try
        {
            this.shipIndex = shipIndex;
            // An out-of-range index makes the list indexer throw, and the catch below then retries
            // with archetype 0. The collision radius is taken from the ship after its stats are
            // copied.
            this.ship.CopyShipStats(Globals.playerShipArchetypesList[shipIndex], this);
            this.collisionRadius = this.ship.collisionRadius;
        }
        catch (Exception)
        {
            this.shipIndex = 0;
            ChangeShip(0);
        }
    }

    public void StartChatting()
    {
        chatting = true;
        // Restarting the timer gives the bubble the full chatBubbleTtl from the latest message.
        chatTimer = 0f;
    }

    public void EndChatting()
    {
        chatting = false;
    }

    public void Update()
    {
        // deactivate if he hasn't sent any message for too long
        this.activityTimer += Globals.timeElapsed;
        if (this.activityTimer > deactivateTime)
        {
            // Deactivation does not return early; the rest of Update still runs this frame.
            this.active = false;
        }

        // chatting?
        chatTimer += Globals.timeElapsed;
        // chatTimer keeps growing while not chatting, which only makes EndChatting clear an
        // already cleared flag.
        if (chatTimer > chatBubbleTtl)
        {
            EndChatting();
        }
		
		// snap to the reported position if we are too far away
		float dis = Vector3.Distance(this.lastPositionSent, this.position);
		// A gap of 5000 snaps straight to the reported position. A gap of 1500 is left to the
		// velocity step at the end of Update.
		if (dis > 4000f)
		{
			this.position = this.lastPositionSent;
		}
		else if (dis > 2000f)
        {
            float currentSpeed = this.velocity.Length();
            Vector3 v = this.lastPositionSent - this.position;
            v.Normalize();
            v *= currentSpeed * 1.5f;
        }

        // lerp rotation
        if (this.oldYaw != this.currentYaw)
        {
            // The clamp stops the yaw overshooting. For example, with oldYaw 0, currentYaw 0.05
            // and elapsed 16, the first frame gives 0.032 and the next gives 0.064, clamped to
            // 0.05.
            if (this.oldYaw < this.currentYaw)
            {
                this.oldYaw += rotateShipRate * Globals.timeElapsed;

                if (this.oldYaw > this.currentYaw)
                    this.oldYaw = this.currentYaw;
            }
            else
            {
                this.oldYaw -= rotateShipRate * Globals.timeElapsed;

                if (this.oldYaw < this.currentYaw)
                    this.oldYaw = this.currentYaw;
            }
        }
        // The same easing for the weapon turret, at the faster weapon rate.
        if (this.oldWeaponYaw != this.currentWeaponYaw)
        {
            if (this.oldWeaponYaw < this.currentWeaponYaw)
            {
                this.oldWeaponYaw += rotateWeaponRate * Globals.timeElapsed;

                if (this.oldWeaponYaw > this.currentWeaponYaw)
                    this.oldWeaponYaw = this.currentWeaponYaw;
            }
            else
            {
                this.oldWeaponYaw -= rotateWeaponRate * Globals.timeElapsed;

                if (this.oldWeaponYaw < this.currentWeaponYaw)
                    this.oldWeaponYaw = this.currentWeaponYaw;
            }
        }

        // update position
        this.position += this.velocity * Globals.timeElapsed;

        // An unpurchased drone is neither updated here nor fired in FireWeapon.
        if (this.drone.purchased)
        {
            this.drone.UpdateMP();
        }
    }

    public void FireWeapon(int pid, float px, float pz, float weaponYaw, int selectedWeapon, int damage,
                            float dronePX, float dronePZ, float droneAimYaw)
    {
        // Spawn positions are built from the reported px and pz with Y set to 0, not from this
        // object's interpolated position.
        Vector3 playerPos = Vector3.Zero;
        playerPos.X = px;
        playerPos.Z = pz;
        Vector3 spawnPos;
        Vector3 offset;
        // Each offset is rotated about Y by weaponYaw. At yaw 0, barrel 1 spawns at (px-600, -800,
        // pz+600). The unrotated offset is also passed to the spawner.
        Matrix rotMatrix = Matrix.CreateRotationY(weaponYaw);

        offset = Vector3.Transform(TBprojectileOffset1, rotMatrix);
        spawnPos = playerPos + offset;
        SpawnManager.SpawnOtherPlayerProjectile(pid, spawnPos, weaponYaw, TBprojectileOffset1, damage, selectedWeapon);

        offset = Vector3.Transform(TBprojectileOffset2, rotMatrix);
        spawnPos = playerPos + offset;
        SpawnManager.SpawnOtherPlayerProjectile(pid, spawnPos, weaponYaw, TBprojectileOffset2, damage, selectedWeapon);

        offset = Vector3.Transform(TBprojectileOffset3, rotMatrix);
        spawnPos = playerPos + offset;
        SpawnManager.SpawnOtherPlayerProjectile(pid, spawnPos, weaponYaw, TBprojectileOffset3, damage, selectedWeapon);

        // The sound is placed by this object's own sector, not by px and pz.
        SoundManager.OtherPlayerFireWeapon(this.sectorX, this.sectorZ);

        // drone
        if (this.drone.purchased)
        {
            // The drone shot starts at the reported drone position with zero offset and its own
            // aim yaw, and reuses the player's damage and weapon.
            Vector3 dronePos = new Vector3(dronePX, 0f, dronePZ);
            SpawnManager.SpawnOtherPlayerProjectile(pid, dronePos, droneAimYaw, Vector3.Zero, damage, selectedWeapon);
        }
    }

    public bool IsInSameStarSystem()
    {
        // True only when the zone last reported for this player matches the local current zone.
        return this.currentZoneID == ZoneManager.currentZone.zoneID;
    }

    // weapons are separate models from the ship
    public void DrawWeapon()
    {
        DrawWeaponBarrel(0, TBdrawOffset1);
        DrawWeaponBarrel(0, TBdrawOffset2);
        DrawWeaponBarrel(0, TBdrawOffset3);
    }

    public void DrawWeaponBarrel(int index, Vector3 offset)
    {
        foreach (var mesh in weaponModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                // Default lighting is enabled and then its second and third lights are turned off,
                // leaving only the first directional light.
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;

                // Reading left to right: scale the model by 15, move it to the barrel offset,
                // rotate it about the ship centre by the weapon yaw, then place it at the player's
                // position, so the barrels swing around the ship as the weapon turns.
                effect.World = Matrix.CreateScale(15f) * Matrix.CreateTranslation(offset)*
                                Matrix.CreateRotationY(this.currentWeaponYaw) *
                                Matrix.CreateTranslation(position);
            }
            mesh.Draw();
        }
    }

    public override string ToString()
    {
        // The result is multi-line: the name, then the level, then the ship's own text.
        return this.name + Environment.NewLine + "Level: " + this.level + Environment.NewLine +
                ship.ToString();
    }

    #region something happened to this OtherPlayer
    public void Die()
    {
        // Plays the sound and explosion at the current sector and position before deactivating, so
        // the effects show where the player died.
        SoundManager.StationDestroyed(sectorX, sectorZ);
        SpawnManager.SpawnBigExplosion(position, sectorX, sectorZ);

        this.active = false;
    }
    #endregion


    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = 96;
        rect.Height = 6;
        // Each bar is the full 96-pixel width scaled by current over max. For example, shield 30
        // of 120 gives 0.25 and a 24-pixel bar. The three bars are 6 high and stacked 8 pixels
        // apart.
        float percent = (float)ship.currentShield / (float)ship.maxShield;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue);
        rect.Y += 8;
        percent = (float)ship.currentArmor / (float)ship.maxArmor;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);
        rect.Y += 8;
        percent = (float)ship.currentHull / (float)ship.maxHull;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    /// <summary>
    /// Same as above but with a caller-chosen width, bars 8 high and stacked 10 pixels apart.
    /// </summary>
    public override void DrawHealthBar(int topLeftX, int topLeftY, int width)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = width;
        rect.Height = 8;
        float percent = (float)ship.currentShield / (float)ship.maxShield;
        rect.Width = (int)(width * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue);
        rect.Y += 10;
        percent = (float)ship.currentArmor / (float)ship.maxArmor;
        rect.Width = (int)(width * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);
        rect.Y += 10;
        percent = (float)ship.currentHull / (float)ship.maxHull;
        rect.Width = (int)(width * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    /// <summary>
    /// Draws three full-width grey bars in the same layout as the width overload, with no health
    /// values read.
    /// </summary>
    public void DrawHealthBarGrey(int topLeftX, int topLeftY, int width)
    {
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = width;
        rect.Height = 8;

        rect.Width = width;
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.DarkGray);
        rect.Y += 10;

        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Gray);
        rect.Y += 10;

        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.DimGray);
    }

    public override void DrawPortrait(Viewport viewport)
    {
        // The portrait faces the last reported ship yaw rather than the eased oldYaw.
        this.ship.DrawPortrait(viewport, this.currentYaw);
    }
}
