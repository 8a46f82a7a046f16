/*
 * Plain data holder for one explosion particle: motion, scale, spin, colour, lifetime, fade and an
 * active flag, all public for other code to drive.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GALLAVO_Client_1_2
{
    public class ExplosionParticle
    {
        public Vector3 position = Vector3.Zero;
        public Vector3 velocity = Vector3.Zero;
        public float scale = 0;
        public float rotation = 0;
        public float rotationRate = 0;
        public Color color = Color.Black;
        public float ttl = 0;
        public float ttlTimer = 0;
        public float alpha = 1;
        public float decayRate = 0;
        public bool active = false;

        /// <summary>
        /// Sets every field to the same values as the field initializers, so a new particle starts
        /// inactive, fully opaque and motionless.
        /// </summary>
        public ExplosionParticle()
        {
            this.position = Vector3.Zero;
            this.velocity = Vector3.Zero;

            this.scale = 0;

            this.rotation = 0;
            this.rotationRate = 0;

            this.color = Color.Black;

            this.ttl = 0;
            this.ttlTimer = 0;

            this.alpha = 1;
            this.decayRate = 0;

            this.active = false;
        }
    }
}
