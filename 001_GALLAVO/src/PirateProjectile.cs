/*
 * Moves a single pirate shot and draws it as a projected sprite trailed by ten fading droplets. A
 * plain shot flies in a straight line, while an elite shot follows a path steered by a network
 * from AIManager.pirateCPPNList. Spawn or SpawnElite resets the instance for reuse, and Update
 * advances it, turning active off once ttlTimer passes ttl. Draw projects the head and droplets to
 * screen space. Several fields are static and therefore shared by every instance: texture, origin,
 * scale and the scratch vectors used in Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class PirateProjectile : BaseProjectile
{
    // Public Members
    public static float ttl = 5000;
    public static float dropRate = 16.66f;
    public float ttlTimer;
    public float dropTimer;
    public Color color;

    // Private Members
    private static float cppnUpdateTime = 33.33f;
    private float cppnUpdateTimer;
    private int next;
    private static Vector2 origin = Vector2.Zero;
    private static Texture2D texture;
    private static float scale = 1.25f;
    private static float maxRange = 100000;
    private static float distanceTraveled = 0;
    /// <summary>
    /// The network inputs are scaled down by these factors, 5 / 100000 for X and 1 / 100000 for Z.
    /// A local offset of 20000 in X feeds 1.0, and the same offset in Z feeds 0.2.
    /// </summary>
    private static float normalizeX = 5 / maxRange;
    private static float normalizeZ = 1 / maxRange;
    /// <summary>
    /// Ten droplets used as a ring buffer; next is the slot the following droplet overwrites.
    /// </summary>
    private List<ProjectileParticle> particleList;
    private bool elite;
    private Vector3 localPosition;
    private Vector3 localVelocity;
    private static Vector3 defaultDirection = new Vector3(0, 0, 1);
    private Matrix transformMatrix;
    private float weaponYaw;
    private int cppnIndex;
    
    // Temporary Reusable Variables
    private static Vector3 projectedPosition;
    private static Vector2 position2d;

    public PirateProjectile()
    {
        this.position = Vector3.Zero;
        this.velocity = Vector3.Zero;
        this.collisionRadius = 1000;
        this.damage = 10;
        this.color = Color.Crimson;
        this.elite = false;
        // scale is static, so this assignment and those in Spawn and SpawnElite change it for
        // every PirateProjectile. Whichever set it most recently decides the droplet size
        // UpdateNonElite uses.
        PirateProjectile.scale = 1.25f;
        this.owner = null;
        this.active = false;
        this.ttlTimer = 0;
        this.dropTimer = 0;
        this.cppnUpdateTimer = 0;
        this.next = 0;

        // Only the first instance constructed loads the texture and takes its centre as the sprite
        // origin.
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-03");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        this.particleList = new List<ProjectileParticle>();

        for(int i = 0; i < 10; i++)
        {
            ProjectileParticle particle = new ProjectileParticle();
            this.particleList.Add(particle);
        }

        rotation = 0;
    }

    public void Spawn(Vector3 position, Vector3 velocity, int damage, GameObject owner)
    {
        this.position = position;
        this.velocity = velocity;
        this.damage = damage;
        this.owner = owner;
        this.color = Color.Crimson;
        this.elite = false;
        PirateProjectile.scale = 1.25f;
        this.active = true;
        this.ttlTimer = 0;
        this.dropTimer = 0;
        this.next = 0;

        // Droplets are collapsed onto the spawn point with size 0, so none from a previous use of
        // this instance stays visible.
        foreach (ProjectileParticle particle in this.particleList)
        {
            particle.position = position;
            particle.size = 0;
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

        this.elite = true;
        this.color = Color.DarkGoldenrod;
        PirateProjectile.scale = 1.5f;

        this.localPosition = muzzleOffset;

        this.active = true;
        this.ttlTimer = 0;
        // dropTimer and cppnUpdateTimer start at 100, above both dropRate and cppnUpdateTime. The
        // first Update therefore drops a droplet and evaluates the network before moving.
        this.dropTimer = 100;
        this.cppnUpdateTimer = 100;
        this.next = 0;

        foreach (ProjectileParticle particle in this.particleList)
        {
            particle.position = position;
            particle.size = 0;
        }
    }

    public void Update()
    {
        // Timers advance by Globals.timeElapsed, and ttl is compared in the same units.
        this.ttlTimer += Globals.timeElapsed;
        this.dropTimer += Globals.timeElapsed;

        // Expire Projectile
        if (this.ttlTimer > PirateProjectile.ttl)
        {
            this.active = false;
            return;
        }

        if (this.elite)
        {
            // Do CPPN Elite
            this.UpdateElite();
        }
        else
        {
            // Do non-elite
            this.UpdateNonElite();
        }
    }

    private void UpdateNonElite()
    {
        this.position += this.velocity * Globals.timeElapsed;

        // Update Droplets
        if (this.dropTimer > PirateProjectile.dropRate)
        {
            // The droplet takes the current head position at full size. It then shrinks each
            // Update by timeElapsed times projectileDecay until it is overwritten ten drops later.
            this.particleList[this.next].position = this.position;
            this.particleList[this.next].size = PirateProjectile.scale;
            this.dropTimer = 0;
            this.next++;

            if (this.next == this.particleList.Count)
            {
                this.next = 0;
            }
        }

        foreach (ProjectileParticle particle in this.particleList)
        {
            particle.size -= Globals.timeElapsed * Globals.projectileDecay;
        }
    }

    private void UpdateElite()
    {
        // Expire Projectile
        if (this.ttlTimer > PirateProjectile.ttl)
        {
            this.active = false;
            return;
        }

        // Update Direction from CPPN
        this.cppnUpdateTimer += Globals.timeElapsed;
        if (this.cppnUpdateTimer > PirateProjectile.cppnUpdateTime)
        {
            // Taking the remainder keeps any overshoot: a timer of 116 becomes 16.01, so
            // evaluations stay on a 33.33 step.
            this.cppnUpdateTimer %= PirateProjectile.cppnUpdateTime;

            // Nodes 0 to 2 are written as inputs, and after Activate nodes 4 to 8 are read as
            // outputs. The network object is shared by every shot with the same cppnIndex, so the
            // writes, the activation and the reads must happen together as they do here.
            AIManager.pirateCPPNList[this.cppnIndex].nodes[0].data = this.localPosition.X * PirateProjectile.normalizeX;
            AIManager.pirateCPPNList[this.cppnIndex].nodes[1].data = this.localPosition.Z * PirateProjectile.normalizeZ;
            AIManager.pirateCPPNList[this.cppnIndex].nodes[2].data = PirateProjectile.distanceTraveled * PirateProjectile.normalizeZ;
            AIManager.pirateCPPNList[this.cppnIndex].Activate();

            this.localVelocity.X = AIManager.pirateCPPNList[this.cppnIndex].nodes[4].data;
            this.localVelocity.Y = 0;
            // The Z output is negated. Each colour output x becomes (x + 1) * 0.6, so -1 maps to 0
            // and 0 maps to 0.6.
            this.localVelocity.Z = AIManager.pirateCPPNList[this.cppnIndex].nodes[5].data * -1;

            this.color = new Color((AIManager.pirateCPPNList[this.cppnIndex].nodes[6].data + 1) * 0.6f,
                                   (AIManager.pirateCPPNList[this.cppnIndex].nodes[7].data + 1) * 0.6f,
                                   (AIManager.pirateCPPNList[this.cppnIndex].nodes[8].data + 1) * 0.6f);
        }

        // Only the network's direction is kept: the vector is rescaled to
        // PirateWeapon.muzzleVelocity. A near-zero output falls back to straight ahead along local
        // +Z, so the shot keeps moving.
        if (this.localVelocity.Length() > 0.001f)
        {
            this.localVelocity.Normalize();
            this.localVelocity *= PirateWeapon.muzzleVelocity;
        }
        else
        {
            this.localVelocity = PirateProjectile.defaultDirection * PirateWeapon.muzzleVelocity;
        }


        // Move In Local Space
        this.localPosition += this.localVelocity * Globals.timeElapsed;


        // Transform Velocity
        this.transformMatrix = Matrix.CreateRotationY(this.weaponYaw);
        // localPosition stays in the weapon's own frame and feeds the next network inputs. The
        // same velocity, rotated by weaponYaw about Y, moves the world position.
        this.velocity = Vector3.Transform(this.localVelocity, this.transformMatrix);

        // Move In World Space
        this.position += this.velocity * Globals.timeElapsed;


        // Update Droplets
        if (this.dropTimer > PirateProjectile.dropRate)
        {
            this.particleList[this.next].position = this.position;
            this.particleList[this.next].size = Globals.projectileScale;
            this.dropTimer = 0;
            this.next++;

            if (this.next == this.particleList.Count)
            {
                this.next = 0;
            }
        }

        foreach (ProjectileParticle particle in this.particleList)
        {
            particle.size -= Globals.timeElapsed * Globals.projectileDecay;
        }
    }

    public void Draw()
    {
        // Draw Projectile
        PirateProjectile.projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(this.position,
            Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Matrix.Identity);

        PirateProjectile.position2d.X = PirateProjectile.projectedPosition.X;
        PirateProjectile.position2d.Y = PirateProjectile.projectedPosition.Y;

        // The head is drawn at Globals.projectileScale. The caller must already have begun
        // Globals.spriteBatch, since Draw only issues Draw calls.
        Globals.spriteBatch.Draw(texture, PirateProjectile.position2d, null, this.color, 0f, PirateProjectile.origin,
            Globals.projectileScale, SpriteEffects.None, 0f);

        // Draw Droplets
        foreach (ProjectileParticle particle in this.particleList)
        {
            PirateProjectile.projectedPosition = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(particle.position,
                Globals.chaseCamera.projectionMatrix, Globals.chaseCamera.viewMatrix, Microsoft.Xna.Framework.Matrix.Identity);

            PirateProjectile.position2d.X = PirateProjectile.projectedPosition.X;
            PirateProjectile.position2d.Y = PirateProjectile.projectedPosition.Y;

            Globals.spriteBatch.Draw(texture, PirateProjectile.position2d, null, this.color, 0f, PirateProjectile.origin,
                particle.size, SpriteEffects.None, 0f);
        }
    }
}
