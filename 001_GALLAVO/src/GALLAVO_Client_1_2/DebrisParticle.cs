/*
 * Holds the state of one debris fragment as public fields that other code reads and writes, plus
 * the texture used to draw it. The constructor leaves the fragment inactive with a zero texture
 * origin and picks its texture from a random number.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GALLAVO_Client_1_2
{
    public class DebrisParticle
    {
        //variables
        public Vector3 position;
        public Vector3 velocity;
        public float rotation;
        public float rotationRate;
        public Color color;
        public float ttl;
        public float ttlTimer;
        public bool active;

        //stuff for drawing
        public Texture2D texture;
        public Vector2 textureOrigin;
        
        public DebrisParticle()
        {
            //initial values
            this.active = false;

            this.textureOrigin = Vector2.Zero;

            // Each value from 1 to 8 maps to the matching numbered debris texture, and any other
            // value leaves texture null, so the range asked of RNG and the texture names must stay
            // in step.
            int num = RNG.GetRandomInt(1, 8);

            if (num == 1)
                this.texture = TextureMgr.GetTextureByName("debris-01");
            else if (num == 2)
                this.texture = TextureMgr.GetTextureByName("debris-02");
            else if (num == 3)
                this.texture = TextureMgr.GetTextureByName("debris-03");
            else if (num == 4)
                this.texture = TextureMgr.GetTextureByName("debris-04");
            else if (num == 5)
                this.texture = TextureMgr.GetTextureByName("debris-05");
            else if (num == 6)
                this.texture = TextureMgr.GetTextureByName("debris-06");
            else if (num == 7)
                this.texture = TextureMgr.GetTextureByName("debris-07");
            else if (num == 8)
                this.texture = TextureMgr.GetTextureByName("debris-08");
        }
    }
}
