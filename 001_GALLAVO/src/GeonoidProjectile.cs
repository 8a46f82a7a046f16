/*
 * A homing shot reused from a pool. Spawn aims it at a target on the XZ plane and clears its
 * trail. Update expires it after six seconds, or otherwise steers, moves and spins it and drops
 * trail sprites. Draw projects the head and the live trail sprites to the screen, into a sprite
 * batch the caller has open.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// The geonoids' smart warhead: a pooled shot that turns toward its target every update until the
/// target goes inactive, then flies straight on. It leaves a ring of ten trail sprites.
/// </summary>
public class GeonoidProjectile : BaseProjectile
{
    static float ttl = 6000f;
    float ttlTimer;

    /// <summary>
    /// Milliseconds between trail sprites; at most one is dropped per update.
    /// </summary>
    static float dropRate = 16f;
    float dropTimer;

    static float speed = 30f;
    /// <summary>
    /// Fraction of the gap between the current and the wanted velocity closed each millisecond;
    /// capped at the whole gap on long frames.
    /// </summary>
    static float turnRate = 0.002f;

    public Color color;

    GameObject target;

    int next;
    /// <summary>
    /// A ring of trail sprites; next is the slot the next drop overwrites.
    /// </summary>
    List<ProjectileParticle> particleList;

    static Texture2D texture;
    static Vector2 origin = Vector2.Zero;

    public GeonoidProjectile()
    {
        position = Vector3.Zero;
        velocity = Vector3.Zero;
        collisionRadius = 1000f;
        damage = 10;
        owner = null;
        target = null;
        color = Color.White;

        active = false;
        ttlTimer = 0f;
        dropTimer = 0f;
        next = 0;

        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-04");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        particleList = new List<ProjectileParticle>();
        for (int i = 0; i < 10; i++)
        {
            particleList.Add(new ProjectileParticle());
        }
        rotation = 0f;
    }

    /// <summary>
    /// target must not be null, since its position is read at once.
    /// </summary>
    public void Spawn(Vector3 position, GameObject target, Color color, int damage, GameObject owner)
    {
        this.position = position;
        this.target = target;
        this.color = color;
        this.damage = damage;
        this.owner = owner;

        // Launched straight at the target; Update keeps turning it toward the target from there.
        velocity = target.position - position;
        velocity.Y = 0f;
        // A target almost on top of the shot gives a vector too short to normalize, so it is only
        // multiplied by speed.
        if (velocity.Length() > 0.1f)
        {
            velocity.Normalize();
        }
        velocity *= speed;

        active = true;
        ttlTimer = 0f;
        dropTimer = 0f;
        next = 0;

        // Clears the trail left from the shot's previous use in the pool.
        foreach (ProjectileParticle particle in particleList)
        {
            particle.position = position;
            particle.size = 0f;
        }
    }

    public void Update()
    {
        ttlTimer += Globals.timeElapsed;
        if (ttlTimer > ttl)
        {
            active = false;
            return;
        }

        if (target != null && target.active)
        {
            Vector3 wanted = target.position - position;
            wanted.Y = 0f;
            if (wanted.Length() > 0.1f)
            {
                wanted.Normalize();
                wanted *= speed;
                // At a 16 ms frame the factor is 0.032, closing about 3% of the gap; a frame of
                // 500 ms or more snaps straight to the wanted velocity.
                velocity += (wanted - velocity) * MathHelper.Min(1f, turnRate * Globals.timeElapsed);
            }
        }

        // Speed is per millisecond: 30 over the 6000 ms life covers at most 180000 units.
        position += velocity * Globals.timeElapsed;
        rotation += 0.01f * Globals.timeElapsed;

        dropTimer += Globals.timeElapsed;
        if (dropTimer > dropRate)
        {
            // Keeps the remainder so drops stay on a 16 ms rhythm instead of restarting each time.
            dropTimer %= dropRate;
            particleList[next].position = position;
            particleList[next].size = Globals.projectileScale;
            next++;
            if (next == particleList.Count) next = 0;
        }

        foreach (ProjectileParticle particle in particleList)
        {
            // Sizes keep falling below zero; Draw skips those, so stale slots stay hidden.
            particle.size -= Globals.timeElapsed * Globals.projectileDecay;
        }
    }

    public void Draw()
    {
        Viewport viewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        Vector3 projected;
        Vector2 drawPosition;

        projected = viewport.Project(position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        drawPosition.X = projected.X;
        drawPosition.Y = projected.Y;
        // The head is drawn half again larger than a fresh trail sprite and spins; the trail
        // sprites do not.
        Globals.spriteBatch.Draw(texture, drawPosition, null, color, rotation, origin, Globals.projectileScale * 1.5f, SpriteEffects.None, 0f);

        foreach (ProjectileParticle particle in particleList)
        {
            if (particle.size > 0f)
            {
                projected = viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
                drawPosition.X = projected.X;
                drawPosition.Y = projected.Y;
                Globals.spriteBatch.Draw(texture, drawPosition, null, color, 0f, origin, particle.size, SpriteEffects.None, 0f);
            }
        }
    }
}
