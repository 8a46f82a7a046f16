/*
 * An enemy shot meant to be reused: it is built inactive, started by Spawn, moved and expired by
 * Update, and drawn as a camera-projected sprite with a fading trail. The trail is a ring of ten
 * particles. Every dropRate of elapsed time, Update stamps the next particle at the current
 * position at full size, and all particles shrink steadily, so older ones fade away. The texture
 * and its centre origin are static and loaded by the first construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class NPCProjectile : BaseProjectile {

    public static float ttl = 5000.0f;
    public float ttlTimer;

    public static float dropRate = 15.0f;
    public float dropTimer;

    public Color color = Color.LightSkyBlue;

    int next;

    static Texture2D texture;

    List<ProjectileParticle> particleList;

    public NPCProjectile() {

        position = Vector3.Zero;
        velocity = Vector3.Zero;
        collisionRadius = 500.0f;

        damage = 50;

        owner = null;

        active = false;
        ttlTimer = 0.0f;
        dropTimer = 0.0f;

        next = 0;

        // The texture and origin are shared by every instance, so only the first constructed
        // projectile loads them.
        if (texture == null) {

            texture = TextureMgr.GetTextureByName("projectile-04");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        particleList = new List<ProjectileParticle>();

        int testListCount = 10;

        // The particle count is fixed at ten here, and Update reuses these objects as a ring
        // rather than allocating new ones.
        for (int index = 0; index < testListCount; index++) {

            ProjectileParticle test = new ProjectileParticle();
            particleList.Add(test);
        }

        rotation = 0.0f;
    }

    static Vector2 origin = Vector2.Zero;

    public void Spawn(Vector3 position, Vector3 velocity, int damage, NPCShip owner, Color color) {

        this.position = position;
        this.velocity = velocity;
        this.damage = damage;
        this.owner = owner;
        this.color = color;

        active = true;
        ttlTimer = 0.0f;
        dropTimer = 0.0f;

        next = 0;

        // Collapsing every particle to the spawn point at zero size keeps trail pieces from an
        // earlier flight from showing.
        foreach (ProjectileParticle particle in particleList) {
            particle.position = position;
            particle.size = 0.0f;
        }
    }

    public void Update() {

        ttlTimer += Globals.timeElapsed;
        dropTimer += Globals.timeElapsed;

        // Once the accumulated time passes ttl (5000), the shot goes inactive and stops moving in
        // the same call.
        if (ttlTimer > ttl) {
            active = false;
            return;
        }

        position += velocity * Globals.timeElapsed;

        // With dropRate 15, a particle is placed about every 15 units of elapsed time. After index
        // 9, next wraps to 0, so the oldest particle is reused.
        if (dropTimer > dropRate) {

            particleList[next].position = position;
            particleList[next].size = Globals.projectileScale;
            dropTimer = 0.0f;
            next++;

            if (next == particleList.Count)
                next = 0;
        }

        foreach (ProjectileParticle particle in particleList) {
            // Every particle loses 0.0045 size per unit of elapsed time, including freshly placed
            // ones.
            particle.size -= Globals.timeElapsed * 0.0045f;
        }
    }

    public void Draw() {

        Vector3 temp;
        Vector2 temp2;

        Viewport vp = Globals.graphicsDevMgr.GraphicsDevice.Viewport;

        // Projecting with an identity world matrix turns the world position into viewport pixel
        // coordinates. Only X and Y are kept.
        temp = vp.Project(position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        temp2.X = temp.X;
        temp2.Y = temp.Y;

        Globals.spriteBatch.Draw(texture, temp2, null, color, 0.0f, origin, Globals.projectileScale, SpriteEffects.None, 0.0f);

        foreach (ProjectileParticle particle in particleList) {

            temp = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
            temp2.X = temp.X;
            temp2.Y = temp.Y;

            // Each trail particle is drawn at its own shrinking size, so the trail tapers behind
            // the shot.
            Globals.spriteBatch.Draw(texture, temp2, null, color, 0.0f, origin, particle.size, SpriteEffects.None, 0.0f);
        }
    }
}
