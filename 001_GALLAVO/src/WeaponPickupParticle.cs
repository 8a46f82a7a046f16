using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Particle emitted around a weapon pickup
/// </summary>
public class WeaponPickupParticle
{
    private WeaponPickup owner;
    public Vector3 position;
    public Vector3 localPosition;
    public Vector3 velocity;
    public float size;
    public Color color;
    public bool active;

    public float ttlTimer;

    private float cppnUpdateTimer;


    private static float speed = 27.5f;
    private static float maxRange = 50000;
    /// <summary>
    /// Network inputs are scaled by field range. For a local X of 5000 the input is 5000 * 10/50000
    /// = 1.0, while a local Z of 5000 gives 5000 * 2/50000 = 0.2.
    /// </summary>
    private static float normalizeX = 10 / maxRange;
    private static float normalizeZ = 2 / maxRange;
    private static Vector3 defaultDirection = new Vector3(0, 0, 1);


    /// <summary>
    /// This lifetime is static, so changing it affects every particle.
    /// </summary>
    public static float ttl = 2500;
    private static float cppnUpdateTime = 16;



    /// <summary>
    /// constructor of WeaponPickupParticle class
    /// </summary>
    public WeaponPickupParticle(WeaponPickup owner)
    {
        this.owner = owner;
        position = Vector3.Zero;
        velocity = Vector3.Zero;
        size = 0;
        color = Color.White;
        ttlTimer = 0;
        color = Color.White;
        active = false;
    }


    /// <summary>
    /// Spawn a particle
    /// </summary>
    /// <param name="px">where the particle should spawn in x coordinate</param>
    /// <param name="pz">where the particle should spawn in z coordinate</param>
    public void Spawn(float px, float pz)
    {
        position.X = px;
        position.Y = 0;
        position.Z = pz;

        active = true;
        ttlTimer = 0;
        // 100 is above cppnUpdateTime (16), so the first Update queries the network before the
        // particle moves.
        cppnUpdateTimer = 100; //force update
    }

    /// <summary>
    /// updating the particle
    /// </summary>
    public void Update()
    {
        ttlTimer += Globals.timeElapsed;
        if (ttlTimer > ttl)
        {
            active = false;
            return;
        }

        float dist = Vector3.Distance(position, this.position);
        if (dist > maxRange)
        {
            active = false;
            return;
        }

        cppnUpdateTimer += Globals.timeElapsed;
        if (cppnUpdateTimer > cppnUpdateTime)
        {
            // The modulo keeps the leftover time, so the update rate stays near one every 16. For
            // example, 40 elapsed leaves 8. Only one query runs per frame, however late it is.
            cppnUpdateTimer %= cppnUpdateTime;

            // The inputs are relative to the pickup, so the flow pattern follows the pickup
            // wherever it moves.
            localPosition = position - owner.position;

            //inputs
            owner.cppn.nodes[0].data = localPosition.X * normalizeX; //x
            owner.cppn.nodes[1].data = localPosition.Z * normalizeZ; //y
            owner.cppn.nodes[2].data = Vector3.Distance(localPosition, Vector3.Zero) * normalizeZ; //d
            owner.cppn.Activate();

            // Output nodes 4 and 5 give only a direction. The magnitude is thrown away below and
            // replaced by speed.
            velocity.X = owner.cppn.nodes[4].data;
            velocity.Y = 0;
            velocity.Z = owner.cppn.nodes[5].data;

            //regular color
            color = new Color( (owner.cppn.nodes[6].data + 1)*.6f, (owner.cppn.nodes[7].data + 1)*.6f, (owner.cppn.nodes[8].data + 1)*.6f);
        }

        // A near-zero vector cannot be normalized into a usable direction, so the particle falls
        // back to moving along +Z.
        if (velocity.Length() > .0001f)
        {
            velocity.Normalize();
            velocity *= speed;
        }
        else
        {
            //nodes are zero. use the default direction
            velocity = defaultDirection * speed;
        }

        // Movement scales with frame time, so a particle travels 27.5 * timeElapsed each frame.
        position += velocity * Globals.timeElapsed;
    }
}
