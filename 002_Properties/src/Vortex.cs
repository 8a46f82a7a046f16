/// <summary>
/// A vortex placed at a random position in a zone.
/// </summary>
public class Vortex
{
    /// <summary>
    /// Lifetime in milliseconds, the same unit as timer: 60000 is one minute.
    /// </summary>
    public static int ttl = 60000;

    public int color;
    public int px;
    public int pz;
    public float timer; // Elapsed Millseconds

    public Vortex()
    {
        px = RNG.GetRandomInt(Zone.spawnMin, Zone.spawnMax);
        pz = RNG.GetRandomInt(Zone.spawnMin, Zone.spawnMax);
        color = 0;
        timer = 0;
    }
    public void Spawn()
    {
        timer = 0;
        px = RNG.GetRandomInt(Zone.spawnMin, Zone.spawnMax);
        pz = RNG.GetRandomInt(Zone.spawnMin, Zone.spawnMax);

        // A constructed vortex keeps color 0 until Spawn picks one.
        color = RNG.GetRandomInt(1, 5);
    }
    public void Update()
    {
        timer += TimeMgr.timeElapsed;
    }
}
