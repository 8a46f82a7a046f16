/*
 * Runs a projectile fired by aliens through its life. The constructor leaves an instance inactive.
 * Spawn or SpawnElite re-arms it. Update is called each frame to move it and to deactivate it once
 * ttlTimer passes ttl. Draw projects it and its trail to screen space. Plain projectiles fly
 * straight. Elite ones are steered by a network from AIManager.alienCPPNList: it is fed the
 * projectile's position in the weapon's frame, and its outputs set direction and colour. Both
 * kinds reuse a ring of ten particles, dropped along the path and shrunk every frame, to form a
 * fading trail.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class AlienProjectile : BaseProjectile
{
    /// <summary>
    /// Accumulates time since spawn, in the same units as Globals.timeElapsed. Once it exceeds ttl
    /// the projectile goes inactive.
    /// </summary>
    public float ttlTimer;
    public float dropTimer;
    private float cppnUpdateTimer;
    /// <summary>
    /// Index of the trail particle to overwrite next. It wraps to 0 after the last one, so the
    /// oldest particle is always the one reused.
    /// </summary>
    int next;

    public static float ttl = 5000;
    public static float dropRate = 16.66f;
    /// <summary>
    /// The elite network is re-evaluated only at this interval. Between evaluations, the elite
    /// projectile keeps steering by the last outputs.
    /// </summary>
    private static float cppnUpdateTime = 33.33f;

    static Texture2D texture; 
    public Color color;
    private static Vector2 origin;

    private static float scale = 1.25f;
    private static float maxRange = 100000f;
    private static float distanceTraveled = 0;
    /// <summary>
    /// Scale factors for the network inputs. For example, a local X of 20000 becomes 20000 * 5 /
    /// 100000 = 1.0, and a local Z of 20000 becomes 0.2.
    /// </summary>
    private static float normalizeX = 5.0f / maxRange;
    private static float normalizeZ = 1.0f / maxRange; 

    List<ProjectileParticle> particleList;

    bool elite;
    /// <summary>
    /// Position in the weapon's unrotated frame, starting at the muzzle offset. The network reads
    /// this, while the world position is advanced separately.
    /// </summary>
    Vector3 localPosition;
    Vector3 localVelocity;
    private static Vector3 defaultDirection = new Vector3(0, 0, 1);
    Matrix transformMatrix;
    float weaponYaw;
    int cppnIndex;

    public AlienProjectile()
    {
        base.position = Vector3.Zero;
        base.velocity = Vector3.Zero;
        base.collisionRadius = 1000f;
        base.damage = 10;
        color = Color.LimeGreen;
        owner = null;

        elite = false;
        active = false;
        ttlTimer = 0f;
        dropTimer = 0f;
        cppnUpdateTimer = 0f;
        next = 0;

        // The texture and origin are static, so only the first instance loads them. Setting the
        // origin to the texture centre makes each sprite sit centred on its projected point.
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-01");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        particleList = new List<ProjectileParticle>();
        for (int i = 0; i < 10; i++)//init particle count to 10
        {
            ProjectileParticle particle = new ProjectileParticle();
            particleList.Add(particle);
        }
        rotation = 0;
    }

    public void Spawn(Vector3 position, Vector3 velocity, int damage, GameObject owner)
    {
        this.position = position;
        this.velocity = velocity;
        this.damage = damage;
        this.owner = owner;

        color = Color.LimeGreen;
        // Resets the static scale, which SpawnElite raises. Non-elite trail particles are dropped
        // at this size.
        scale = 1.25f;
        active = true;
        elite = false;
        ttlTimer = 0f;
        dropTimer = 0f;
        cppnUpdateTimer = 0f;
        next = 0;

        foreach (ProjectileParticle p in particleList)
        {
            // Collapses the trail to the spawn point at size 0, so a trail left over from the
            // previous use does not show.
            p.position = position;
            p.size = 0;
        }
    }

    public void SpawnElite(Vector3 position, Vector3 velocity, int damage, GameObject owner, float weaponYaw, Vector3 muzzleOffset, int cppnIndex)
    {
        this.position = position;
        this.velocity = velocity;
        this.damage = damage;
        this.owner = owner;
        this.weaponYaw = weaponYaw;
        this.cppnIndex = cppnIndex;
        

        elite = true;
        color = Color.MediumAquamarine;
        scale = 1.75f;
        localPosition = muzzleOffset;

        active = true;
        ttlTimer = 0f;
        // Both timers start at 100, above dropRate and cppnUpdateTime. The first elite Update
        // therefore drops a particle and evaluates the network at once, instead of waiting a full
        // interval.
        dropTimer = 100f;
        cppnUpdateTimer = 100f;
        next = 0;

        foreach (ProjectileParticle p in particleList)
        {
            p.position = position;
            p.size = 0;
        }
    }

    public void Update()
    {
        ttlTimer = ttlTimer + Globals.timeElapsed;
        dropTimer = dropTimer + Globals.timeElapsed;
        if (ttlTimer > ttl)
        {
            active = false;
            return;
        }

        if (elite)
        {
            UpdateElite();
            return;
        }

        UpdateNonElite();
    }
    private void UpdateNonElite()
    {
        position = position + velocity * Globals.timeElapsed;

        // At most one particle is dropped per frame. Because the timer is reset to 0 rather than
        // reduced, a long frame does not drop extra particles.
        if (dropTimer > AlienProjectile.dropRate)
        {
            particleList[next].position = position;
            particleList[next].size = scale;
            dropTimer = 0f;
            next++;
            if (next == particleList.Count) next = 0;
        }
        foreach (ProjectileParticle particle in particleList)
        {
            // Size shrinks linearly with time and is not clamped at zero.
            particle.size = particle.size - Globals.timeElapsed * Globals.projectileDecay;
        }
    }


    private void UpdateElite()
    {
        if (ttlTimer > ttl)
        {
            active = false;
            return;
        }

        cppnUpdateTimer = cppnUpdateTimer + Globals.timeElapsed;
        if (cppnUpdateTimer > cppnUpdateTime)
        {
            // The modulo keeps the leftover time. For example, a timer of 40 against 33.33 leaves
            // 6.67, so evaluations keep their cadence.
            cppnUpdateTimer %= cppnUpdateTime;
            // Nodes 0 to 2 are inputs. Outputs are read from nodes 4 and 5 for the X and Z
            // direction, and from nodes 6 to 8 for colour.
            AIManager.alienCPPNList[cppnIndex].nodes[0].data = localPosition.X * normalizeX;
            AIManager.alienCPPNList[cppnIndex].nodes[1].data = localPosition.Z * normalizeZ;
            AIManager.alienCPPNList[cppnIndex].nodes[2].data = distanceTraveled * normalizeZ;
            AIManager.alienCPPNList[cppnIndex].Activate();

            localVelocity.X = AIManager.alienCPPNList[cppnIndex].nodes[4].data;
            localVelocity.Y = 0f;
            localVelocity.Z = AIManager.alienCPPNList[cppnIndex].nodes[5].data * -1;
            // Each colour output v maps to (v + 1) * 0.6. An output of 0 gives 0.6, and an output
            // of 1 gives 1.2, which Color clamps to 1.
            color = new Color((AIManager.alienCPPNList[cppnIndex].nodes[6].data + 1) * 0.6f, (AIManager.alienCPPNList[cppnIndex].nodes[7].data + 1) * 0.6f, (AIManager.alienCPPNList[cppnIndex].nodes[8].data + 1) * 0.6f);
        }

        // Normalizing fixes the speed at AlienWeapon.muzzleVelocity whatever the output magnitude.
        // A near-zero vector falls back to straight +Z.
        if (localVelocity.Length() > 0.001f)
        {
            localVelocity.Normalize();
            localVelocity = localVelocity * AlienWeapon.muzzleVelocity;
        }
        else localVelocity = defaultDirection * AlienWeapon.muzzleVelocity;

        localPosition = localPosition + localVelocity * Globals.timeElapsed;
        // Rotating by weaponYaw maps the local frame into world space, so the steering pattern
        // follows the direction the weapon faced at launch.
        transformMatrix = Matrix.CreateRotationY(weaponYaw);
        velocity = Vector3.Transform(localVelocity, transformMatrix);
        position = position + velocity * Globals.timeElapsed;
        if (dropTimer > AlienProjectile.dropRate)
        {
            particleList[next].position = position;
            particleList[next].size = Globals.projectileScale;
            dropTimer = 0f;
            next++;
            if (next == particleList.Count) next = 0;
        }
        foreach (ProjectileParticle particle in particleList)
        {
            particle.size = particle.size - Globals.timeElapsed * Globals.projectileDecay;
        }
    }
    public void Draw()
    {
		// Projects the world position through the chase camera, and the projected depth is
		// discarded. The head is always drawn at Globals.projectileScale.
		Vector3 pos3 = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
        Vector2 pos2 = new Vector2();

        {
            pos2.X = pos3.X;
            pos2.Y = pos3.Y;
            Globals.spriteBatch.Draw(texture, pos2, null, color, 0, AlienProjectile.origin, Globals.projectileScale, SpriteEffects.None, 0);
        }

        foreach (ProjectileParticle particle in particleList)
        {
            pos3 = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position, Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);
            {
                pos2.X = pos3.X;
                pos2.Y = pos3.Y;
                Globals.spriteBatch.Draw(texture, pos2, null, color, 0, AlienProjectile.origin, particle.size, SpriteEffects.None, 0);
            }
        }
    }
}
