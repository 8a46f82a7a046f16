/*
 * Gives an NPC ship a single cooldown-gated gun. The constructor and ScaleStatsToOwnerLevel derive
 * damage from the owner's level, roll a randomly jittered cooldown and pick a faction colour.
 * Update adds elapsed time until the cooldown passes, then sets readyToFire. Fire spawns a
 * projectile toward the target and resets the timer, so callers are expected to check readyToFire
 * before firing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

public class NPCWeapon
{
    //properties-------------------------------
    public string name;
    /// <summary>
    /// Static, so every NPC weapon shares one value, and each new weapon sets it back to 45.
    /// </summary>
    public static float muzzleVelocity; //m/s   gets used with timeElapsed, which is in ms

    /// <summary>
    /// Stays black for any faction that SetColor does not match.
    /// </summary>
    private Color projectileColor = Color.Black;
    
    private NPCShip owner;
    public int baseDamage;  //this be auto scaled with ship level

    private float cooldown;  //ms  gets used with timeElapsed, which is in ms
    private float cooldownTimer;
    public bool readyToFire;

    //constructors----------------------------
    public NPCWeapon(NPCShip owner)
    {
        this.name = "NPC weapon";
        muzzleVelocity = 45f;
        // Each weapon gets its own offset within plus or minus the AI randomness, so different
        // weapons come off cooldown at different times.
        this.cooldown = Globals.npcWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
        this.readyToFire = false;
        // Example: a level 3 owner gets three times the global base damage.
        this.baseDamage = Globals.npcWeaponBaseDamage * owner.level;
        // This must be set before SetColor runs, because SetColor reads the faction through this
        // field.
        this.owner = owner;
        SetColor();
    }

    private void SetColor()
    {
        if (owner.faction == AIFaction.Human)
        {
            this.projectileColor = Color.LightSkyBlue;
        }
        else if (owner.faction == AIFaction.Gruba)
        {
            this.projectileColor = Color.GreenYellow;
        }
        else if (owner.faction == AIFaction.Vulpan)
        {
            this.projectileColor = Color.DarkOrange;
        }
        else if (owner.faction == AIFaction.Mercenary)
        {
            this.projectileColor = Color.Violet;
        }
    }

    /// <summary>
    /// Re-rolls the cooldown jitter and recomputes damage from the owner's current level.
    /// </summary>
    public void ScaleStatsToOwnerLevel()
    {
        if (owner == null)
        {
            cooldown = Globals.npcWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
            baseDamage = Globals.npcWeaponBaseDamage;
        }
        else
        {
            cooldown = Globals.npcWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
            baseDamage = Globals.npcWeaponBaseDamage * owner.level;
        }
        SetColor();
    }

    //methods---------------------------------
    public void Fire(Vector3 shipPosition, Vector3 targetPosition)
    {
        Vector3 directionVector = targetPosition - shipPosition;

        // A near-zero vector can't be normalized reliably, so a target closer than 0.1 falls back
        // to the ship's default facing.
        if (directionVector.Length() > 0.1f)
        {
            directionVector.Normalize();
        }
        else
        {
            directionVector = NPCShip.defaultFacingVector;  //tagent blow up fail check
        }

        // The unit direction times the speed becomes the projectile's velocity.
        directionVector *= muzzleVelocity;

        SpawnManager.SpawnNPCProjectile(shipPosition, directionVector, this.baseDamage, this.owner, projectileColor);
        this.cooldownTimer = 0;
        readyToFire = false;

        SoundManager.NPCFirePlayerWeapon(owner.sectorX, owner.sectorZ);
        // Also spawns an impact effect at the owner's position in the projectile colour.
        SpawnManager.SpawnProjectileImpact(owner.position, projectileColor, owner.sectorX, owner.sectorZ);
    }

    public void Update()
    {
        if (!readyToFire)
        {
            // Example: with a cooldown of 800 and 16 ms frames, the weapon becomes ready on the
            // 51st update, at 816.
            cooldownTimer += Globals.timeElapsed;
            if (cooldownTimer > cooldown)
            {
                readyToFire = true;
            }
        }
    }

    public override string ToString()
    {
        return name + Environment.NewLine +
               "Cooldown: " + cooldownTimer.ToString(System.Globalization.CultureInfo.InvariantCulture) + "/" + cooldown.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine;
    }
}
