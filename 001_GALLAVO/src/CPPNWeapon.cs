/*
 * Models the player's gun. Aim turns the direction to a target into a yaw angle, and Update counts
 * the cooldown up. Once the cooldown is full, Fire launches projectiles from the triple-barrel
 * offsets rotated by that yaw, counts shots and, in multiplayer, sends a fire message. DrawWeapon
 * places copies of a shared weapon model around the player at the same offsets and yaw. Both
 * constructors reset the shared static aim defaults, and the offset tables are static, so they are
 * shared by every instance.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
///  Wraps projectile creation, weapon stats, and weapon model.
///  Handles the cooldown.
/// </summary>
public class CPPNWeapon
{
    public string name;
    public Color projectileColor;
    public float muzzleVelocity;
    public int barrels;
    public int archetypeIndex;
    public int damage;
    public Player owner;
    /// <summary>
    /// Added to aimYaw for every spawned projectile and every sent message, but not to the drawn
    /// model.
    /// </summary>
    public float angleOffset;

    public static Vector3 defaultAimVector;
    public Vector3 aimVector;
    public static float defaultAimYaw;
    public float aimYaw;

    public float cooldownTimer;
    public float cooldown;

    /// <summary>
    /// Loaded once through ModelMgr by the first weapon constructed, then shared by all weapons.
    /// </summary>
    private static Model weaponModel;
    public CPPN cppn;

    private static Vector3 projectileOffset;
    private static Matrix projectileTransform;
    public Color lastColorFired = Color.Black;

    public CPPNWeapon(Player owner)
    {
        name = "Default Single Barrel";
        muzzleVelocity = 50;
        barrels = 1;
        damage = 10;
        this.owner = owner;
        archetypeIndex = 0;

        defaultAimVector = new Vector3(0, 0, 1);
        aimVector = defaultAimVector;
        defaultAimYaw = MathHelper.ToRadians(0);
        aimYaw = defaultAimYaw;

        cooldownTimer = 0;
        cooldown = Globals.playerWeaponBaseCooldown;

        cppn = new CPPN(3, 5);

        InitWeaponModel();
    }

    // Construct a weapon with specific stats (e.g. weapons la carte)
    public CPPNWeapon(string name, int barrels, float muzzleVelocity, float cooldown, int damage, int archetypeIndex)
    {
        this.name = name;
        projectileColor = Color.White;
        this.muzzleVelocity = muzzleVelocity;
        this.barrels = barrels;
        this.damage = damage;
        this.archetypeIndex = archetypeIndex;

        defaultAimVector = new Vector3(0, 0, 1);
        aimVector = defaultAimVector;
        defaultAimYaw = MathHelper.ToRadians(0);
        aimYaw = defaultAimYaw;

        cooldownTimer = 0;
        this.cooldown = cooldown;

        SBdrawOffset = new Vector3(0, -800, 0);
        SBprojectileOffset = new Vector3(0, -800, 1000);

        DBdrawOffset = new Vector3(0, -800, 0);
        DBprojectileOffset1 = new Vector3(-400, -800, 1000);
        DBprojectileOffset2 = new Vector3(400, -800, 1000);

        TBdrawOffset1 = new Vector3(-600, -800, 0);
        TBdrawOffset2 = new Vector3(0, -800, 0);
        TBdrawOffset3 = new Vector3(600, -800, 0);

        TBprojectileOffset1 = new Vector3(-600, -800, 600);
        TBprojectileOffset2 = new Vector3(0, -800, 600);
        TBprojectileOffset3 = new Vector3(600, -800, 600);

        cppn = new CPPN(3, 5);

        InitWeaponModel();
    }

    private void InitWeaponModel()
    {
        if (CPPNWeapon.weaponModel == null)
        {
            CPPNWeapon.weaponModel = ModelMgr.GetRefToModelByName("weapon-01");
        }
    }

    /// <summary>
    /// Yaw is the angle between the normalized aim and +Z, signed by X. A target along +X gives
    /// π/2, along -X gives -π/2, and straight behind gives π. Directions shorter than 0.1 fall back
    /// to the default aim, which keeps Normalize away from a near-zero vector.
    /// </summary>
    public void Aim(Vector3 weaponPosition, Vector3 targetPosition)
    {
        aimVector = targetPosition - weaponPosition;
        if (aimVector.Length() > 0.1f)
        {
            aimVector.Normalize();
        }
        else
        {
            aimVector = CPPNWeapon.defaultAimVector;
        }

        float dot = Vector3.Dot(aimVector, defaultAimVector);
        aimYaw = (float)(Math.Acos(dot));
        if (aimVector.X < 0)
        {
            aimYaw = aimYaw * -1.0f;
        }
    }

    public void Fire()
    {
        // Update clamps cooldownTimer at cooldown, so the timer reaches exactly cooldown and this
        // check passes.
        if (cooldownTimer >= cooldown)
        {
            cooldownTimer = 0;

            cppn.shotsFired++;

            // Only shots from CPPNs with an id above 9 count toward the player's total, while the
            // per-CPPN count always increases.
            if (cppn.id > 9)
            {
                Globals.player.totalShotsFired++;
                
            }

            // Runs the shot achievement check whenever the player's total is a multiple of 1000.
            if (Globals.player.totalShotsFired % 1000 == 0)
            {
                AchievementMgr.CheckShots();
            }
            

            // Launches one projectile at each triple-barrel offset.
            LaunchProjectile(TBprojectileOffset1);
            LaunchProjectile(TBprojectileOffset2);
            LaunchProjectile(TBprojectileOffset3);

            SoundManager.PlayerFirePlayerWeapon();

            if (StateManager.gameState == State.inSpaceMP)
            {
                float drone_aimYaw = 0;
                if (Globals.player.drone.purchased == true)
                {
                    drone_aimYaw = Globals.player.drone.GetAimYaw();
                }

                // In multiplayer, a separate crit roll decides the damage sent: a roll no greater
                // than modGunCritical doubles it. The drone yaw stays 0 unless a drone is bought,
                // but the drone position is sent either way.
                int randomCrit = RNG.GetRandomInt(1, 100);
                if (randomCrit <= Globals.player.modGunCritical)
                {
                    NetworkManager.SendFireMessage(owner.selectedWeaponIndex, damage * 2, aimYaw + angleOffset, owner.drone.position.X, owner.drone.position.Z, drone_aimYaw + angleOffset);
                }
                else
                {
                    NetworkManager.SendFireMessage(owner.selectedWeaponIndex, damage, aimYaw + angleOffset, owner.drone.position.X, owner.drone.position.Z, drone_aimYaw + angleOffset);
                }
            }
            
        }
    }

    public void LaunchProjectile(Vector3 offset)
    {
        // translate the offset based on the aim 
        projectileTransform = Matrix.CreateRotationY(aimYaw);
        // Offsets are in the weapon's frame and rotate with the aim, so the barrels stay beside
        // the line of fire. At yaw π/2, (-600, -800, 600) becomes (600, -800, 600).
        projectileOffset = Vector3.Transform(offset, projectileTransform);

        int critDamage = 0;
        int randomCrit = RNG.GetRandomInt(1, 100);
        // Each projectile rolls its own crit. A hit adds the damage again, so 10 becomes 20.
        if (randomCrit <= owner.modGunCritical)
        {
            critDamage = damage;
        }
       
        SpawnManager.SpawnPlayerProjectile(Globals.player.position + projectileOffset, aimYaw + angleOffset, offset, damage + critDamage, owner, owner.selectedWeaponIndex);
        
        // The impact effect spawns at the player's position in lastColorFired, not at the barrel
        // offset.
        SpawnManager.SpawnProjectileImpact(Globals.player.position, lastColorFired, owner.sectorX, owner.sectorZ);
    }

    public void LaunchDroneProjectile( Vector3 position)
    {
        int critDamage = 0;
        int randomCrit = RNG.GetRandomInt(1, 100);
        if (randomCrit <= owner.modGunCritical)
        {
            critDamage = damage;
        }
        
        // Drone shots use the player's aim yaw and crit chance, but no barrel offset.
        SpawnManager.SpawnPlayerProjectile(position, aimYaw + angleOffset, Vector3.Zero, damage + critDamage, owner, owner.selectedWeaponIndex);
        SpawnManager.SpawnProjectileImpact(position, lastColorFired, owner.sectorX, owner.sectorZ);
    }

    /// <summary>
    /// Copies the stats only; the CPPN, color, owner and aim stay with this instance.
    /// </summary>
    public void CopyStats(CPPNWeapon w)
    {
        name = w.name;
        muzzleVelocity = w.muzzleVelocity;
        barrels = w.barrels;
        damage = w.damage;
        archetypeIndex = w.archetypeIndex;
        cooldown = w.cooldown;
    }

    public void Update()
    {
        // Counts up by Globals.timeElapsed and stops at cooldown; Fire resets it to 0.
        if (cooldownTimer < cooldown)
        {
            cooldownTimer += Globals.timeElapsed;
            if (cooldownTimer > cooldown)
            {
                cooldownTimer = cooldown;
            }
        }
    }

    /// <summary>
    /// Offsets in the weapon's frame for single, double and triple barrel layouts. Draw offsets
    /// place the models, and projectile offsets place shots further along +Z. They are static, so
    /// any change affects every weapon.
    /// </summary>
    public static Vector3 SBdrawOffset = new Vector3(0, -800, 0);
    public static Vector3 SBprojectileOffset = new Vector3(0, -800, 1000);

    public static Vector3 DBdrawOffset = new Vector3(0, -800, 0);
    public static Vector3 DBprojectileOffset1 = new Vector3(-400, -800, 1000);
    public static Vector3 DBprojectileOffset2 = new Vector3(400, -800, 1000);

    public static Vector3 TBdrawOffset1 = new Vector3(-600, -800, 0);
    public static Vector3 TBdrawOffset2 = new Vector3(0, -800, 0);
    public static Vector3 TBdrawOffset3 = new Vector3(600, -800, 0);

    public static Vector3 TBprojectileOffset1 = new Vector3(-600, -800, 600);
    public static Vector3 TBprojectileOffset2 = new Vector3(0, -800, 600);
    public static Vector3 TBprojectileOffset3 = new Vector3(600, -800, 600);

    public void Draw()
    {
        DrawWeapon(0, TBdrawOffset1);
        DrawWeapon(0, TBdrawOffset2);
        DrawWeapon(0, TBdrawOffset3);



    }

    public void DrawWeapon(int index, Vector3 offset)
    {
        foreach (ModelMesh mesh in CPPNWeapon.weaponModel.Meshes)
        {
            foreach (BasicEffect effect in mesh.Effects)
            {
                effect.EnableDefaultLighting();
                effect.PreferPerPixelLighting = true;
                effect.DirectionalLight1.Enabled = false;
                effect.DirectionalLight2.Enabled = false;

                effect.Projection = Globals.chaseCamera.projectionMatrix;
                effect.View = Globals.chaseCamera.viewMatrix;
                // Scales the model, shifts it to the barrel offset, rotates it by the aim yaw
                // about the weapon origin, then moves it to the player. The barrel models
                // therefore swing around the player as the aim turns.
                effect.World = Matrix.CreateScale(15f) *
                               Matrix.CreateTranslation(offset) *
                               Matrix.CreateRotationY(CPPNWeapon.defaultAimYaw + aimYaw) *
                               Matrix.CreateTranslation(Globals.player.position);
            }
            mesh.Draw();
        }
    }

    public override string ToString()
    {
        return "Weapon: " + name + Environment.NewLine;
    }
}
