using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Globalization;

/// <summary>
/// Position is kept in a local frame that the weapon's CPPN steers each tick. It is then rotated by
/// weaponYaw into world space.
/// </summary>
public class CPPNProjectile : BaseProjectile
{
    //timers
    public static float ttl = 10000;

    //how long in seconds before dropping a warhead
    public float ttlTimer;
    //drop a warhead on a timer
    public static float dropRate = 16f; // 60 per second 1/60
    public float dropTimer;
    private static Vector3 trailOffset = Vector3.Zero;
    /// <summary>
    /// Each trail particle lands within ±250 of the projectile on each axis.
    /// </summary>
    private static float trailOffsetAmount = 250f;

    private float cppnUpdateTimer;
    /// <summary>
    /// One sixtieth of 1000. The network is evaluated at most once per this much elapsed time.
    /// </summary>
    private static float cppnUpdateTime = 16.666f;//update @ 60 fps

    //constants
    private static float speed = 60f;
    
    //max range to drop bullets
    private static float maxRange = 150000f;
    /// <summary>
    /// Scales network inputs so maxRange maps to 10 on X and 2 on Z and distance. Example: local Z
    /// 75000 becomes 1.0, and local X 15000 becomes 1.0.
    /// </summary>
    public static float normalizeX = 10f / CPPNProjectile.maxRange;
    public static float normalizeZ = 2f / CPPNProjectile.maxRange;

    //graphics
    private static Texture2D texture;
    public Color color;
    private static Vector2 origin;

    //variables
    public int playerWeaponIndex;

    //projectile particle pool
    //hold holds a bunch of projectile particles
    private List<ProjectileParticle> particleList;
    /// <summary>
    /// Ring index of the particle to overwrite next.
    /// </summary>
    private int next;

    private float weaponYaw;
    private Vector3 localPosition;
    private Vector3 localVelocity;
    private Matrix transformMatrix;

    //calc'd to avoid redundant math
    private float distanceTraveled;


    //constructor
    public CPPNProjectile()
    {
        //placeholders
        this.position = Vector3.Zero;
        this.velocity = Vector3.Zero;

        //ships are 750, make this bigger - use final damage calc to find nearest ship target
        collisionRadius = 1000f;


        this.damage = 10;
        this.owner = null;
        this.playerWeaponIndex = 0;
        this.active = false;

        ttlTimer = 0f;
        dropTimer = 0f;
        cppnUpdateTimer = 0f;
        next = 0;
        color = new Color(new Vector4(1f, 1f, 1f, 1f));

        // Texture and origin are static, loaded by the first instance and shared by all.
        if (texture == null)
        {
            texture = TextureMgr.GetTextureByName("projectile-02");
            origin.X = texture.Width / 2;
            origin.Y = texture.Height / 2;
        }

        //projectile particle list
        particleList = new List<ProjectileParticle>();
            // The 20 particles are allocated once per projectile and reused by every Spawn.
            for (int i = 0; i < 20; i++)
            {
                ProjectileParticle pp = new ProjectileParticle();
                particleList.Add(pp);
            }


        //reused private vars
        localPosition = Vector3.Zero;
        this.position = Vector3.Zero;
    }

    /// <summary>
    /// localPosition starts at the muzzle offset, so range and network inputs are measured from the
    /// local origin, not from the muzzle.
    /// </summary>
    public void Spawn(Vector3 position, float weaponYaw, Vector3 muzzleOffset, int damage, Player owner, int playerWeaponIndex)
    {
        this.position = position;
        this.weaponYaw = weaponYaw;
        this.localPosition = muzzleOffset;

        color = Color.Black;

        this.owner = owner;
        this.damage = damage;
        this.playerWeaponIndex = playerWeaponIndex;

        this.active = true;

        ttlTimer = 0f;
        // Starting the timers at 100 makes the first Update both evaluate the network and drop a
        // particle, since 100 exceeds 16.666 and 16.
        dropTimer = 100f;
        cppnUpdateTimer = 100f;
        next = 0;

        foreach (ProjectileParticle pp in particleList)
        {
            // Particles collapse to the spawn point at size 0, so the previous shot's trail is
            // never drawn.
            pp.position = position;
            pp.size = 0f;
        }

    }

    public void Update()
    {
        ttlTimer += Globals.timeElapsed;
        if (ttlTimer > ttl) //more than x seconds have past
        {
            this.active = false;
            return;
        }

        //single projectile lifespan beyond?
        distanceTraveled = Vector3.Distance(this.localPosition, Vector3.Zero);
        // Measured from the local origin, so a projectile can be deactivated by range or by ttl,
        // whichever comes first.
        if (distanceTraveled > maxRange)
        {
            this.active = false;
            return;
        }

        //set velocity based on direction every so many updates
        cppnUpdateTimer += Globals.timeElapsed;
        if (cppnUpdateTimer > cppnUpdateTime)
        {
            // Modulo keeps the leftover time. A long frame still triggers only one evaluation.
            cppnUpdateTimer %= cppnUpdateTime;

            //set direction and color from CPPN

            //input = local position only
            //0 = local x
            //1 = local z
            //2 = distance from warhead (spawn)
            //3 = bias
            //oddly enough, the x and z are inverted in the visualization
            Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[0].data = this.localPosition.X * CPPNProjectile.normalizeX;
            // The network is read from Globals.player whatever the owner is, and each projectile
            // overwrites the same nodes. Inputs, Activate and output reads must stay in this order
            // with nothing in between.
            Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[1].data = this.localPosition.Z * CPPNProjectile.normalizeZ;
            //distance traveled from origin
            Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[2].data = distanceTraveled * CPPNProjectile.normalizeZ;
            //bias node is always last in my list
            Globals.player.weaponArray[this.playerWeaponIndex].cppn.Activate();

            //vx = 4
            //vz = 5
            //r = 6
            //g = 7
            //b = 8
            localVelocity.X = Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[4].data;
            // Zero Y keeps flight in the XZ plane.
            localVelocity.Y = 0;//weapon always shoots down the Z axis
            //turn on speed data for steering
            localVelocity.Z = Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[5].data;
            //remap from -1 to 1 to 0 to 1 color space
            color = new Color((Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[6].data + 1f) * 0.5f,
                              (Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[7].data + 1f) * 0.5f,
                              (Globals.player.weaponArray[this.playerWeaponIndex].cppn.nodes[8].data + 1f) * 0.5f);
            //save last color
            Globals.player.weaponArray[this.playerWeaponIndex].lastColorFired = color;
                
                
        }
        //ROTATE

        //direction normal
        //normalize vector first since we reference direction for over-time position change
        if (localVelocity.Length() > 0.001f)
        {
            //use CPPN data for steering
            localVelocity.Normalize();
            // Only the direction comes from the network, and speed stays 60. Outputs shorter than
            // 0.001 fall back to +Z.
            localVelocity *= speed;//set to a constant speed
        }
        else
        {
            //keep going forward if the projectile is stuck in a strange spot
            localVelocity = defaultDirection * speed;
        }//end if else

        //integrate position in local space
        localPosition += localVelocity * Globals.timeElapsed;
        //world position
        transformMatrix = Matrix.CreateRotationY(this.weaponYaw);
        // Only the world velocity is rotated. localPosition stays unrotated, so network inputs do
        // not depend on aim direction.
        velocity = Vector3.Transform(localVelocity, transformMatrix);
        position += velocity * Globals.timeElapsed;

        //drop particles along path
        dropTimer += Globals.timeElapsed;
        if (dropTimer > dropRate) //drop a warhead
        {
            //particle offset +/- offset amount
            trailOffset.X = RNG.GetRandomFloat(-trailOffsetAmount, trailOffsetAmount);
            trailOffset.Y = RNG.GetRandomFloat(-trailOffsetAmount, trailOffsetAmount);
            trailOffset.Z = RNG.GetRandomFloat(-trailOffsetAmount, trailOffsetAmount);
            // trailOffset is a static scratch vector, and all three components are rewritten
            // before this use.
            this.particleList[next].position = this.position + trailOffset;
            particleList[next].size = Globals.projectileScale;
            particleList[next].color = this.color;
            next++;
            // After 20 drops the oldest particle is overwritten.
            if (next == particleList.Count) //start over
            {
                next = 0;
            }
            dropTimer %= dropRate;
        }

        //make all particles start to fade
        //update all particles
        foreach (ProjectileParticle pp in particleList)
        {
            // Sizes keep shrinking below zero, and Draw skips any particle with size 0 or less.
            pp.size -= Globals.timeElapsed * Globals.projectileDecay;
        }
    }//end update

    //draw
    public void Draw()
    {
        //draw main bullet
        Vector3 projectScreenPos;
        Vector2 drawOrigin;
        Viewport gdvp = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        // Only the projected X and Y are used, so depth does not order the sprites.
        projectScreenPos = gdvp.Project(
            position, //vector3 projection from 3d to 2d space
            Globals.chaseCamera.projectionMatrix,
            Globals.chaseCamera.viewMatrix,
            Matrix.Identity);
        drawOrigin.X = projectScreenPos.X;
        drawOrigin.Y = projectScreenPos.Y;

        //draw white bullet in color
        Globals.spriteBatch.Draw(texture,
            drawOrigin,
            null,
            color,
            //drawRot, drawOrigin, drawScale, drawEffect, drawLayerDepth
            rotation, origin, Globals.projectileScale, SpriteEffects.None, 0f);

        //draw all particles in the list
        foreach (ProjectileParticle pp in particleList)
        {
            if (pp.size > 0f)
            {
                //calc and override old values
                //all but texture and origin need to be set
                projectScreenPos = Globals.graphicsDevMgr.GraphicsDevice.Viewport.Project(
                    pp.position, //vector3 projection from 3d to 2d space
                    Globals.chaseCamera.projectionMatrix,
                    Globals.chaseCamera.viewMatrix,
                    Matrix.Identity);
                drawOrigin.X = projectScreenPos.X;
                drawOrigin.Y = projectScreenPos.Y;

                //draw white bullet in color
                //particles all use the same origin
                Globals.spriteBatch.Draw(texture,
                    drawOrigin,
                    null,
                    pp.color,
                    rotation, origin, pp.size, SpriteEffects.None, 0f);

            }
        }

    }//end draw

    //debug
    public override string ToString()
    {
        //player ship is flying in the x
        //enemies or cpu objects might be flying in the z
        float localX = localPosition.X / CPPNProjectile.normalizeX;
        float localZ = localPosition.Z / CPPNProjectile.normalizeZ;
        float localDist = Vector3.Distance(localPosition, Vector3.Zero) / CPPNProjectile.normalizeZ;
        return "X:" + localX.ToString(CultureInfo.InvariantCulture) +
               "  Z:" + localZ.ToString(CultureInfo.InvariantCulture) +
               "  D:" + localDist.ToString(CultureInfo.InvariantCulture);
    }

    //constants
    private static Vector3 defaultDirection = new Vector3(0f, 0f, 1f);
}//end warhead class
