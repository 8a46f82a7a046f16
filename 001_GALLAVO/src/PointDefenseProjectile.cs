using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A point defence mine: it flies from the turret to where its target was when fired, arriving
/// after flightTime, and detonates there, damaging the local player if inside blastRadius. It is
/// drawn with the turret's own crossed quads, smaller.
/// </summary>
public class PointDefenseProjectile
{
    GameObject owner;
    public bool active;

    Vector3 position;
    Vector3 velocity;
    float rotation;
    float flightTimer;

    static float flightTime = 2000f;
    static float rotationRate = 0.01f;
    static float drawScale = 1500f;
    static float blastRadius = 5000f;
    /// <summary>
    /// Damage is this times the owner's level, e.g. 500 from a level 20 station.
    /// </summary>
    static int damagePerLevel = 25;

    public PointDefenseProjectile(GameObject owner)
    {
        this.owner = owner;
        active = false;
    }

    public void Spawn(GameObject owner, Vector3 pos, Vector3 target)
    {
        this.owner = owner;
        position = pos;
        // Aimed at the target's position at launch; a target that moves away can dodge it.
        velocity = (target - pos) / flightTime;
        rotation = 0f;
        flightTimer = 0f;
        active = true;
    }

    public void Update()
    {
        flightTimer += Globals.timeElapsed;
        if (flightTimer > flightTime)
        {
            Detonate();
            return;
        }

        position += velocity * Globals.timeElapsed;
        rotation += rotationRate * Globals.timeElapsed;
        rotation %= MathHelper.TwoPi;
    }

    public void Detonate()
    {
        active = false;

        int sectorX = SpatialHashManager.HashX(position.X);
        int sectorZ = SpatialHashManager.HashZ(position.Z);
        SpawnManager.SpawnExplosion(position, sectorX, sectorZ);

        if (Globals.player.active && Vector3.Distance(Globals.player.position, position) < blastRadius)
        {
            int damage = damagePerLevel * owner.level;
            Globals.player.TakeDamage(damage, owner);
            UIManager.SpawnFloatingTextDamageToPlayer(damage, Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);
            SoundManager.ShipDamaged(Globals.player.sectorX, Globals.player.sectorZ);
        }
    }

    /// <summary>
    /// Uses the turret's effect and quad, so a PointDefenseSystem must have been built first.
    /// </summary>
    public void Draw()
    {
        PointDefenseSystem.DrawPoint(position, rotation, drawScale);
    }
}
