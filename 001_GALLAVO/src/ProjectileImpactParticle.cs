using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Starts zeroed and inactive with no lifetime. The owner must set the fields and active before it
/// shows.
/// </summary>
public class ProjectileImpactParticle
{
    public Vector3 position;
    public Vector3 velocity;
    public float rotation;
    public float rotationRate;
    public float ttl;       // Time to live
    public float ttlTimer;
    public float decayRate; // Alpha decay rate
    public Vector2 origin;
    public bool active;

    public ProjectileImpactParticle()
    {
        this.position = Vector3.Zero;
        this.velocity = Vector3.Zero;
        this.rotation = 0f;
        this.rotationRate = 0f;
        this.ttl = 0f;
        this.ttlTimer = 0f;
        this.origin = new Vector2(0f, 0f);
        this.decayRate = 0f;        
        this.active = false;
    }
}
