/*
 * Tracks a spherical region, given by a centre and a radius, that SpawnManager fills with
 * asteroids. Spawn resets the field and creates maxAsteroids at once. Update then adds one
 * asteroid per respawn interval while currentAsteroids is below the cap.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// This class handle the asteroids field
/// </summary>
public class AsteroidField
{
    public Vector3 position;
    public float radius;
    public bool active;
    public int currentAsteroids;

    private int maxAsteroids;
    private float respawnRate;
    private float respawnTimer;

    public AsteroidField()
    {
        this.position = Vector3.Zero;
        this.radius = 20000;
        this.active = false;
        this.currentAsteroids = 0;
        this.maxAsteroids = 10;
        this.respawnRate = 20000;
        this.respawnTimer = 0;
    }

    public void Spawn(Vector3 position, float radius, int maxAsteroids)
    {
        this.position = position;
        this.radius = radius;
        this.maxAsteroids = maxAsteroids;
        this.currentAsteroids = 0;
        active = true;

        respawnRate = 20000;
        respawnTimer = 0;

        // Fills the field immediately, so currentAsteroids equals maxAsteroids when Spawn returns.
        for (int n = 0; n < maxAsteroids; n++)
        {
            SpawnManager.SpawnAsteroid(this);
            currentAsteroids++;
        }
    }

    public void Update()
    {
        // The timer stops climbing once it reaches respawnRate, so a drop in currentAsteroids
        // after a quiet spell triggers a respawn on the next Update. This class only ever
        // increments the count.
        if (respawnTimer < respawnRate)
            respawnTimer += Globals.timeElapsed;

        if(currentAsteroids < maxAsteroids && respawnTimer >= respawnRate)
        {
            SpawnManager.SpawnAsteroid(this);
            this.currentAsteroids++;
            respawnTimer = 0;
        }

    }

    /// <summary>
    /// This class does not require a draw method;
    /// </summary>
    public void Draw()
    {


    }
}
