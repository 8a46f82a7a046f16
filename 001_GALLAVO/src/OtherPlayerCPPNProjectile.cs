/*
 * Flies another player's projectile using the shooter's own CPPN, looked up by owner ID and weapon
 * index on each evaluation. Spawn sets the start state and must run before Update. Each Update
 * first checks lifetime and range, then re-runs the network about 60 times a second to steer and
 * colour the shot in a local frame. It rotates that local step by the weapon yaw into world space,
 * and drops trail particles into a fixed ring. Draw projects the shot and its live particles to
 * screen through the chase camera.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A shot fired by another player, flown here the way CPPNProjectile flies the local player's: the
/// position is kept in a local frame that the shooter's CPPN (OtherPlayer.cppnArray) steers each
/// tick, then rotated by weaponYaw into world space.
/// </summary>
public class OtherPlayerCPPNProjectile : BaseProjectile
{
    //timers
    private static float ttl = 10000;
    private float ttlTimer;
    /// <summary>
    /// Milliseconds between trail particles; at most one is dropped per Update, however long the
    /// tick.
    /// </summary>
    private static float dropRate = 16f;
    private float dropTimer;
    /// <summary>
    /// A static scratch vector, refilled before each particle is placed.
    /// </summary>
    private static Vector3 trailOffset = Vector3.Zero;
    private static float trailOffsetAmount = 250f;

    private float cppnUpdateTimer;
    private static float cppnUpdateTime = 16.666f;//update @ 60 fps

    //constants
    private static float speed = 60f;
    /// <summary>
    /// Compared with the local position's distance from the local origin, not with the path length;
    /// at 60 units a millisecond a straight shot reaches it in 2500 ms.
    /// </summary>
    private static float maxRange = 150000f;

    //graphics
    private static Texture2D texture;
    public Color color;
    private static Vector2 origin;

    //variables
    /// <summary>
    /// The shooter's player ID, its index in Globals.otherPlayerList.
    /// </summary>
    public int ownerID;
    private int weaponIndex;

    /// <summary>
    /// Twenty pooled particles used as a ring; next is the slot the next drop overwrites, so the
    /// oldest particle is replaced first.
    /// </summary>
    private List<ProjectileParticle> particleList;
    private int next;

    private float weaponYaw;
    private Vector3 localPosition;
    private Vector3 localVelocity;
    private Matrix transformMatrix;
    private float distanceTraveled;

    //constructor
    public OtherPlayerCPPNProjectile()
    {
        this.position = Vector3.Zero;
        this.velocity = Vector3.Zero;
        collisionRadius = 1000f;

        this.damage = 10;
        this.owner = null;
        this.ownerID = 0;
        this.weaponIndex = 0;
        this.active = false;

        ttlTimer = 0f;
        dropTimer = 0f;
        cppnUpdateTimer = 0f;
        next = 0;
        color = Color.White;

        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-02");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        particleList = new List<ProjectileParticle>();
        for (int i = 0; i < 20; i++)
        {
            particleList.Add(new ProjectileParticle());
        }

        localPosition = Vector3.Zero;
    }

    public void Spawn(int playerID, Vector3 position, float weaponYaw, Vector3 muzzleOffset, int damage, int weaponIndex)
    {
        this.position = position;
        this.weaponYaw = weaponYaw;
        this.localPosition = muzzleOffset;

        // Black until the first network evaluation sets the colour.
        color = Color.Black;

        this.ownerID = playerID;
        // Damage is credited to the shooter's OtherPlayer.
        this.owner = Globals.otherPlayerList[playerID];
        this.damage = damage;
        this.weaponIndex = weaponIndex;

        this.active = true;

        ttlTimer = 0f;
        // As in CPPNProjectile, the first Update evaluates the network and drops a particle.
        dropTimer = 100f;
        // Both timers start above their periods, so the first Update evaluates the network and
        // drops a particle at once.
        cppnUpdateTimer = 100f;
        next = 0;

        foreach (ProjectileParticle pp in particleList)
        {
            pp.position = position;
            // Size 0 hides every particle until it is dropped, since Draw skips non-positive
            // sizes.
            pp.size = 0f;
        }
    }

    public void Update()
    {
        ttlTimer += Globals.timeElapsed;
        if (ttlTimer > ttl)
        {
            this.active = false;
            return;
        }

        distanceTraveled = Vector3.Distance(this.localPosition, Vector3.Zero);
        if (distanceTraveled > maxRange)
        {
            this.active = false;
            return;
        }

        cppnUpdateTimer += Globals.timeElapsed;
        if (cppnUpdateTimer > cppnUpdateTime)
        {
            // The modulo keeps the overshoot; a 20 ms tick leaves about 3.33 ms toward the next
            // evaluation.
            cppnUpdateTimer %= cppnUpdateTime;

            // Same inputs and outputs as CPPNProjectile, on the shooter's network.
            CPPN cppn = Globals.otherPlayerList[ownerID].cppnArray[weaponIndex];
            cppn.nodes[0].data = this.localPosition.X * CPPNProjectile.normalizeX;
            cppn.nodes[1].data = this.localPosition.Z * CPPNProjectile.normalizeZ;
            // Node 3 is skipped as the bias node (cgNEATManager.biasNode).
            cppn.nodes[2].data = distanceTraveled * CPPNProjectile.normalizeZ;
            cppn.Activate();

            localVelocity.X = cppn.nodes[4].data;
            localVelocity.Y = 0;
            localVelocity.Z = cppn.nodes[5].data;
            // Each colour output x becomes (x + 1) / 2, so -1 gives 0, 0 gives 0.5 and 1 gives 1.
            color = new Color((cppn.nodes[6].data + 1f) * 0.5f,
                              (cppn.nodes[7].data + 1f) * 0.5f,
                              (cppn.nodes[8].data + 1f) * 0.5f);
        }

        // The network only chooses a direction: the velocity is rescaled to the fixed speed each
        // tick. A near-zero output falls back to straight along local +Z.
        if (localVelocity.Length() > 0.001f)
        {
            localVelocity.Normalize();
            localVelocity *= speed;
        }
        else
        {
            localVelocity = defaultDirection * speed;
        }

        // The local and world positions advance together; the world step is the local step turned
        // about Y by the yaw fixed at spawn.
        localPosition += localVelocity * Globals.timeElapsed;
        transformMatrix = Matrix.CreateRotationY(this.weaponYaw);
        velocity = Vector3.Transform(localVelocity, transformMatrix);
        position += velocity * Globals.timeElapsed;

        dropTimer += Globals.timeElapsed;
        if (dropTimer > dropRate)
        {
            trailOffset.X = RNG.GetRandomFloat(-trailOffsetAmount, trailOffsetAmount);
            trailOffset.Y = RNG.GetRandomFloat(-trailOffsetAmount, trailOffsetAmount);
            trailOffset.Z = RNG.GetRandomFloat(-trailOffsetAmount, trailOffsetAmount);
            this.particleList[next].position = this.position + trailOffset;
            particleList[next].size = Globals.projectileScale;
            particleList[next].color = this.color;
            next++;
            if (next == particleList.Count)
            {
                next = 0;
            }
            // This timer also keeps its remainder, so drops stay on a 16 ms rhythm.
            dropTimer %= dropRate;
        }

        foreach (ProjectileParticle pp in particleList)
        {
            // Sizes keep shrinking below zero; Draw simply skips those particles.
            pp.size -= Globals.timeElapsed * Globals.projectileDecay;
        }
    }

    public void Draw()
    {
        Vector3 projectScreenPos;
        Vector2 drawOrigin;
        Viewport gdvp = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        // Only the projected X and Y are used; the sprite is drawn flat on screen at the shot's
        // place.
        projectScreenPos = gdvp.Project(position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        drawOrigin.X = projectScreenPos.X;
        drawOrigin.Y = projectScreenPos.Y;

        // Draws inside a sprite batch the caller has already begun, since this method calls no
        // Begin or End.
        Globals.spriteBatch.Draw(texture, drawOrigin, null, color, rotation, origin, Globals.projectileScale, SpriteEffects.None, 0f);

        foreach (ProjectileParticle pp in particleList)
        {
            if (pp.size > 0f)
            {
                projectScreenPos = gdvp.Project(pp.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
                drawOrigin.X = projectScreenPos.X;
                drawOrigin.Y = projectScreenPos.Y;

                Globals.spriteBatch.Draw(texture, drawOrigin, null, pp.color, rotation, origin, pp.size, SpriteEffects.None, 0f);
            }
        }
    }

    //constants
    private static Vector3 defaultDirection = new Vector3(0f, 0f, 1f);
}
