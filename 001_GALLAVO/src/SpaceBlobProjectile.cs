/*
 * A projectile that flies in a straight line, spins, and leaves a fading trail of ten pooled
 * particles. Spawn must run before use: it tints the projectile by its owner's colour and
 * collapses every particle onto the start point at size zero. Update expires it after ttl, moves
 * it, drops one particle every dropRate into a rotating ring slot, and shrinks all particles. Draw
 * projects the projectile and its trail with the chase camera and issues sprite draws without
 * Begin, so the caller must have a batch open.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using Microsoft.Xna.Framework.Input;

public class SpaceBlobProjectile : BaseProjectile
{
    public float ttlTimer;
    public float dropTimer;
    /// <summary>
    /// Ring index of the particle slot that is overwritten next.
    /// </summary>
    int next;
    static Texture2D texture;
    public Color color;
    List<ProjectileParticle> particleList;
    /// <summary>
    /// Scratch values shared by all instances; they are valid only inside one Draw call.
    /// </summary>
    static Vector3 projectedPosition;
    static Vector2 position2d;
    public static float ttl = 3000f;
    public static float dropRate = 15f;

    static Vector2 origin = Vector2.Zero;

    public SpaceBlobProjectile()
    {
        position = Vector3.Zero;
        velocity = Vector3.Zero;
        collisionRadius = 1000;
        damage = 25;
        owner = null;
        active = false;
        ttlTimer = 0;
        dropTimer = 0;
        next = 0;
        color = Color.White;
        // The texture and its centre origin are loaded once, on the first construction, and shared
        // by every instance.
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-04");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        particleList = new List<ProjectileParticle>();

        for(int i = 0; i < 10; i++)
        {
            ProjectileParticle particle = new ProjectileParticle();
            particleList.Add(particle);
        }
    }

    public void Spawn(Vector3 position, Vector3 velocity, int damage, SpaceBlob owner)
    {
        this.position = position;
        this.velocity = velocity;
        this.damage = damage;
        this.owner = owner;

        // Red blobs fire crimson, green blobs fire green-yellow, and every other colour fires
        // blue.
        if (owner.spaceBlobColor == SpaceBlobColor.Red) color = Color.Crimson;
        else if (owner.spaceBlobColor == SpaceBlobColor.Green) color = Color.GreenYellow;
        else color = Color.Blue;

        active = true;
        ttlTimer = 0;
        dropTimer = 0;
        next = 0;
        foreach(ProjectileParticle particle in particleList)
        {
            particle.position = position;
            particle.size = 0f;
        }
        rotation = 0f;
    }
    
    public void Update()
    {
        ttlTimer += Globals.timeElapsed;
        dropTimer += Globals.timeElapsed;

        // Expires once more than 3000 time units have built up since Spawn. It returns before
        // moving, so the trail stops shrinking as well.
        if (ttlTimer > ttl)
        {
            active = false;
            return;
        }

        // Velocity is per time unit, so the movement scales with frame time.
        position = position + velocity * Globals.timeElapsed;
        rotation += 0.01f * Globals.timeElapsed;

        // The timer resets to zero, so any overshoot is lost. Ten slots at one drop per 15 units
        // give a trail of roughly 150 time units.
        if (dropTimer > dropRate)
        {
            dropTimer = 0;
            particleList[next].position = this.position;
            particleList[next].size = Globals.projectileScale * 1.25f;

            //Increase index, reset if needed
            next++;
            // Wraps the index so that the oldest particle is reused: 0…9, then back to 0.
            if (next == particleList.Count) next = 0;
        }

        foreach (ProjectileParticle particle in particleList)
        {
            particle.size -= (Globals.timeElapsed * Globals.projectileDecay);
        }
    }
    
    public void Draw()
    {
        Viewport viewport = Globals.graphicsDevMgr.GraphicsDevice.Viewport;

        //Draw projectile
        projectedPosition = viewport.Project(position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        position2d.X = projectedPosition.X;
        position2d.Y = projectedPosition.Y;
        // The projectile itself is drawn at a fixed scale of 2 with its spin, while trail
        // particles use their shrinking sizes and no rotation.
        Globals.spriteBatch.Draw(texture, position2d, null, color, rotation, origin, 2f, SpriteEffects.None, 0f);

        //Draw particles trail
        foreach (ProjectileParticle particle in particleList)
        {
            projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
            position2d.X = projectedPosition.X;
            position2d.Y = projectedPosition.Y;
            Globals.spriteBatch.Draw(texture, position2d, null, color, 0f, origin, particle.size, SpriteEffects.None, 0f);
        }
    }

}
