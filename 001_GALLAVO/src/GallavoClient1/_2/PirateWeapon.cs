/*
 * Models a pirate ship's gun. The constructor and ScaleStatsToOwnerLevel set damage and a randomly
 * jittered cooldown from the owning ship's level and elite flag. Fire turns a target point into
 * one or three projectiles through SpawnManager and plays a sound at the ship's sector. Update
 * then counts time until the weapon is ready again. Fire clears readyToFire and only Update sets
 * it again, but Fire never checks the flag itself, so callers must check readyToFire before
 * calling Fire.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace GallavoClient1._2
{
    public class PirateWeapon
    {
        public static float muzzleVelocity = 50f;

        //cppn elite weapons
        public static Vector3 projectileOffset1 = new Vector3(-1500f, 0f, -1000f);
        public static Vector3 projectileOffset2 = new Vector3(0f, 0f, -1000f);
        public static Vector3 projectileOffset3 = new Vector3(1500f, 0f, -1000f);

        public string name;
        public int baseDamage;
        PirateShip owner;   //so we can scale baseDamage to its level
        public float cooldown;
        /// <summary>
        /// Time since the last shot. Fire resets it to 0, and Update advances it only while
        /// readyToFire is false.
        /// </summary>
        float cooldownTimer;
        public bool readyToFire;
        public int cppnID;

        public PirateWeapon(PirateShip owner)
        {
            name = "Pirate Weapon";
            readyToFire = true;
            baseDamage = Globals.pirateWeaponBaseDamage;
            this.owner = owner;
            cppnID = 0;
            // Runs after owner is stored, because the scaling reads owner.level and owner.elite.
            ScaleStatsToOwnerLevel();
        }

        public void ScaleStatsToOwnerLevel()
        {
            if (owner == null)
            {
                // Cooldown is the global base plus a random offset within plus or minus
                // weaponCooldownRandomness. The offset is drawn fresh on every call, so calling
                // this again rerolls the cooldown, and for elites the cppnID too.
                cooldown = Globals.pirateWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
                baseDamage = Globals.pirateWeaponBaseDamage;
            }
            else
            {
                cooldown = Globals.pirateWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
                // Damage grows linearly with level. For example, a base of 10 and an owner at
                // level 3 give 30 per projectile.
                baseDamage = Globals.pirateWeaponBaseDamage * owner.level;
            }
            if (owner != null && owner.elite == true)
            {
                // Elites pick one entry of AIManager.pirateCPPNList by index. Fire passes this id
                // to each of the three elite projectiles.
                cppnID = RNG.GetRandomInt(0, AIManager.pirateCPPNList.Length - 1);
                cooldown *= 0.5f;   //double the fire rate
            }
        }

        public void Fire(Vector3 shipPosition, Vector3 targetPosition)
        {
            // Example: a ship at (0,0,0) and a target at (300,0,400) give length 500 and the
            // normalized direction (0.6,0,0.8). After scaling by muzzleVelocity 50 this becomes a
            // velocity of (30,0,40).
            Vector3 direction = targetPosition - shipPosition;
            if (direction.Length() > .01f)
            {
                direction.Normalize();
            }
            else
            {
                // When target and ship nearly coincide, normalizing would divide by almost zero,
                // so the default facing is used instead.
                direction = PirateShip.defaultFacingVector;
            }
            // Fire reads owner's fields here and below, so unlike ScaleStatsToOwnerLevel it needs
            // a non-null owner.
            if (owner.elite == true)
            {
                //offsets for each barrel
                Vector3 rotatedOffset;
                float weaponYaw;
                // Barrel offsets are rotated by the ship's own yaw, not by the aim direction, so
                // the barrels stay fixed to the hull while the shots head toward the target. At
                // yaw 0 the offsets are used unchanged.
                Matrix rotationMatrix = Matrix.CreateRotationY(owner.yaw);
                //get weaponYaw from defaultFacingVector and direction to pass to the projectiles on each barrel
                float dotProduct = Vector3.Dot(direction, PirateShip.defaultFacingVector);
                // Acos of the dot product is the unsigned angle between the aim and the default
                // facing, from 0 to π. The X test below gives it a sign, so aims to either side
                // get different yaws.
                weaponYaw = (float)Math.Acos((double)dotProduct);
                if (direction.X > 0)
                {
                    weaponYaw *= -1;
                }
                //scale direction by muzzle velocity for all projectiles
                direction *= muzzleVelocity;
                //offset 1
                rotatedOffset = Vector3.Transform(projectileOffset1, rotationMatrix);
                SpawnManager.SpawnPirateEliteProjectile(shipPosition + rotatedOffset, direction, baseDamage, owner, weaponYaw, projectileOffset1, cppnID);
                //offset 2
                rotatedOffset = Vector3.Transform(projectileOffset2, rotationMatrix);
                SpawnManager.SpawnPirateEliteProjectile(shipPosition + rotatedOffset, direction, baseDamage, owner, weaponYaw, projectileOffset2, cppnID);
                //offset 3
                rotatedOffset = Vector3.Transform(projectileOffset3, rotationMatrix);
                SpawnManager.SpawnPirateEliteProjectile(shipPosition + rotatedOffset, direction, baseDamage, owner, weaponYaw, projectileOffset3, cppnID);
                //play sound
                SoundManager.PirateEliteFireWeapon(owner.sectorX, owner.sectorZ);
            }
            else
            {
                //scale direction by muzzle velocity
                direction *= muzzleVelocity;
                //play sound
                SoundManager.PirateFireWeapon(owner.sectorX, owner.sectorZ);
                //spawn regular projectile
                SpawnManager.SpawnPirateProjectile(shipPosition, direction, baseDamage, owner);
            }
            // Starts the cooldown only after the projectiles are spawned. Update sets readyToFire
            // again once cooldownTimer exceeds cooldown.
            cooldownTimer = 0;
            readyToFire = false;
        }

        public void Update()
        {
            if (readyToFire == false)
            {
                cooldownTimer += Globals.timeElapsed;
                // The test is strictly greater, so the weapon becomes ready on the first update
                // after the timer passes cooldown. Any time left over is lost, because Fire resets
                // the timer to 0.
                if (cooldownTimer > cooldown)
                {
                    readyToFire = true;
                }
            }
        }

        public override string ToString()
        {
            // Invariant culture keeps the decimal point as '.' regardless of the machine's locale,
            // for example "Cooldown: 120.5/250".
            string description = name + System.Environment.NewLine +
                "Cooldown: " + cooldownTimer.ToString(System.Globalization.CultureInfo.InvariantCulture) +
                "/" + cooldown.ToString(System.Globalization.CultureInfo.InvariantCulture) + System.Environment.NewLine;
            return description;
        }

    }
}
