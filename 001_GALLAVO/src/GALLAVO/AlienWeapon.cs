/*
 * Gives an alien ship its gun: cooldown and damage are rolled from global base values and the
 * owner's level, Fire spawns projectiles toward a target, and Update counts the cooldown back up.
 * Elite owners get half the cooldown, a random cppnID and three parallel projectiles from spawn
 * points turned by the ship's yaw; other owners fire one projectile from the ship's position. Fire
 * does not test readyToFire, so callers check it, fire, then keep calling Update each frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using System.Globalization;
namespace GALLAVO
{
    public class AlienWeapon
    {
        public string name;
        public int baseDamage;
        /// <summary>
        /// Can be null for ScaleStatsToOwnerLevel, but Fire reads owner.elite, yaw and the sector
        /// fields, so firing needs an owner.
        /// </summary>
        private AlienShip owner;

        // Cooldown fields
        public float cooldown;
        private float cooldownTimer;
        public bool readyToFire;
        // CPPN factor
        public int cppnID;

        #region Static
        public static float muzzleVelocity = 50f;
        /// <summary>
        /// Spawn offsets in the ship's unrotated frame: 1500 to the left, centre, and 1500 to the
        /// right, each 1000 along -Z.
        /// </summary>
        public static Vector3 projectileOffset1 = new Vector3(-1500, 0, -1000);
        public static Vector3 projectileOffset2 = new Vector3(0, 0, -1000);
        public static Vector3 projectileOffset3 = new Vector3(1500, 0, -1000);
        #endregion

        public AlienWeapon(AlienShip owner)
        {
            this.name = "Alien Weapon";
            this.readyToFire = true;
            this.owner = owner;

            this.baseDamage = Globals.alienWeaponBaseDamage;
            this.cppnID = 0;
            
            ScaleStatsToOwnerLevel();
        }

        public void ScaleStatsToOwnerLevel()
        {
            if (this.owner == null)
            {
                this.cooldown = Globals.alienWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
                this.baseDamage = Globals.alienWeaponBaseDamage;
            }
            else
            {
                this.cooldown = Globals.alienWeaponBaseCooldown + RNG.GetRandomFloat(-AIManager.weaponCooldownRandomness, AIManager.weaponCooldownRandomness);
                // Damage is linear in level: a base of 10 at level 7 gives 70, and level 0 gives
                // 0.
                this.baseDamage = Globals.alienWeaponBaseDamage * this.owner.level;
            }

            if (this.owner != null && this.owner.elite)
            {
                this.cppnID = RNG.GetRandomInt(0, AIManager.alienCPPNList.Length - 1);
                // Halves after the random roll, e.g. (1000 + 40) * 0.5 = 520.
                this.cooldown *= 0.5f;
            }
        }

        public void Fire(Vector3 shipPosition, Vector3 targetPosition)
        {
            Vector3 facing = targetPosition - shipPosition;
            // Avoids normalizing a near-zero vector when the target sits on the ship.
            if (facing.Length() > 0.01f)
                facing.Normalize();
            else
                facing = AlienShip.defaultFacingVector;

            if (this.owner.elite)
            {
                Matrix roamerDir = Matrix.CreateRotationY(this.owner.yaw);
                // determine the firing angle
                float dirDot = Vector3.Dot(facing, AlienShip.defaultFacingVector);
                // Unsigned angle from the default facing, e.g. a dot of 0 gives about 1.571
                // radians; the sign flips when facing.X is positive.
                float fireAngle = (float)Math.Acos((double)dirDot);
                if (facing.X > 0)
                    fireAngle *= -1;
                // Scale the facing vector by the muzzle velocity
                facing *= AlienWeapon.muzzleVelocity;
                Vector3 projectileOffset1Dir = Vector3.Transform(projectileOffset1, roamerDir);
                // All three share one velocity, so they fly in parallel; each also receives its
                // unrotated offset.
                SpawnManager.SpawnAlienEliteProjectile(shipPosition + projectileOffset1Dir, facing, baseDamage, this.owner, fireAngle, projectileOffset1,cppnID);
                Vector3 projectileOffset2Dir = Vector3.Transform(projectileOffset2, roamerDir);
                SpawnManager.SpawnAlienEliteProjectile(shipPosition + projectileOffset2Dir, facing, baseDamage, this.owner, fireAngle, projectileOffset2,cppnID);
                Vector3 projectileOffset3Dir = Vector3.Transform(projectileOffset3, roamerDir);
                SpawnManager.SpawnAlienEliteProjectile(shipPosition + projectileOffset3Dir, facing, baseDamage, this.owner, fireAngle, projectileOffset3,cppnID);
                // Play a sound effect
                SoundManager.AlienEliteFireWeapon(this.owner.sectorX, this.owner.sectorZ);
            }
            else
            {
                // Scale the facing vector by the muzzle velocity
                facing *= AlienWeapon.muzzleVelocity;
                // play a sound effect
                SoundManager.AlienFireWeapon(this.owner.sectorX, this.owner.sectorZ);
                SpawnManager.SpawnAlienProjectile(shipPosition, facing, baseDamage, this.owner);
            }

            this.cooldownTimer = 0f;
            this.readyToFire = false;
        }

        public void Update()
        {
            // Cooldown timer
            if (readyToFire == false)
            {
                cooldownTimer += Globals.timeElapsed;
                // Strict greater-than: a cooldown of 500 with steps of 100 turns ready at 600, on
                // the sixth step. The timer is reset only in Fire.
                if (cooldownTimer > cooldown)
                    readyToFire = true;
            }
        }

        override public string ToString()
        {
            // Once the weapon is ready, the timer stays at the first value that passed the
            // cooldown.
            return this.name + Environment.NewLine +
                   "Cooldown: " + this.cooldownTimer.ToString(CultureInfo.InvariantCulture) + "/" + this.cooldown.ToString(CultureInfo.InvariantCulture) + Environment.NewLine;
        }
    }
}
