using System;

/// <summary>
/// One star system on the server. It holds a slot list for each enemy kind, fills the empty slots
/// when ZoneManager calls SpawnEnemies, and tells the players in the zone through GALLAVOServer's
/// spawn messages. Each current...Count equals the number of active slots of its kind, because the
/// full-zone messages send the count ahead of the active entries.
/// </summary>
public class Zone
{
    //ranges shared with the client, which reads these values back as ranged integers
    public static int spawnMin = -800000;
    public static int spawnMax = 800000;
    public static int maxAlienArchetype = 29;
    public static int maxPirateArchetype = 12;
    public static int minOrbitalDistance = 20000;
    public static int maxOrbitalDistance = 40000;

    //ships per station (ZoneManager.maxAliens / ZoneManager.maxAlienStations) and how far from
    //their station they spawn
    private static int shipsPerStation = 10;
    private static int shipSpawnRadius = 20000;

    public int id;
    public string name;
    public int minLevel;
    public int maxLevel;
    public int maxAlienStations;
    public int maxPirateStations;
    public int maxGeonoids;

    //percent chance for a ship to spawn elite
    private float chanceForElite;

    public Vortex vortex;
    public SpaceBlob spaceBlob;
    public AlienSuperElite superElite;

    public EnemyShip[] alienList;
    public EnemyShip[] pirateList;
    public AlienStation[] alienStationList;
    public PirateStation[] pirateStationList;
    public Geonoid[] geonoidList;

    public int currentAlienCount;
    public int currentPirateCount;
    public int currentAlienStationCount;
    public int currentPirateStationCount;
    public int currentGeonoidCount;

    /// <summary>
    /// Each station brings shipsPerStation ships of its kind, so a zone with 10 alien stations
    /// keeps 100 aliens.
    /// </summary>
    public Zone(int id, string name, int minLevel, int maxLevel, int maxAlienStations, int maxPirateStations, int maxGeonoids)
    {
        this.id = id;
        this.name = name;
        this.minLevel = minLevel;
        this.maxLevel = maxLevel;
        this.maxAlienStations = maxAlienStations;
        this.maxPirateStations = maxPirateStations;
        this.maxGeonoids = maxGeonoids;

        // No elites up to level 5, then 5% plus 1% for every 5 levels of minLevel, up to 20%, as
        // in the client's zones.
        if (maxLevel <= 5)
        {
            chanceForElite = 0.0f;
        }
        else
        {
            chanceForElite = Math.Min(5.0f + minLevel / 5.0f, 20.0f);
        }

        //empty slots
        alienList = new EnemyShip[ZoneManager.maxAliens];
        for (int i = 0; i < alienList.Length; i++)
        {
            alienList[i] = new EnemyShip();
        }
        pirateList = new EnemyShip[ZoneManager.maxPirates];
        for (int i = 0; i < pirateList.Length; i++)
        {
            pirateList[i] = new EnemyShip();
        }
        alienStationList = new AlienStation[ZoneManager.maxAlienStations];
        for (int i = 0; i < alienStationList.Length; i++)
        {
            alienStationList[i] = new AlienStation();
        }
        pirateStationList = new PirateStation[ZoneManager.maxPirateStations];
        for (int i = 0; i < pirateStationList.Length; i++)
        {
            pirateStationList[i] = new PirateStation();
        }
        geonoidList = new Geonoid[ZoneManager.maxGeonoids];
        for (int i = 0; i < geonoidList.Length; i++)
        {
            geonoidList[i] = new Geonoid();
        }

        currentAlienCount = 0;
        currentPirateCount = 0;
        currentAlienStationCount = 0;
        currentPirateStationCount = 0;
        currentGeonoidCount = 0;

        // The zones are built before the server runs, so these are placed without a message.
        vortex = new Vortex();
        vortex.Spawn();
        spaceBlob = new SpaceBlob(id);
        PlaceSpaceBlob();
        superElite = new AlienSuperElite(id);
        PlaceSuperElite();
    }

    /// <summary>
    /// Fills every empty slot up to the zone's limits and sends a spawn message for each. Stations
    /// go first, so every ship has its station in place.
    /// </summary>
    public void SpawnEnemies()
    {
        for (int i = 0; i < maxAlienStations; i++)
        {
            if (!alienStationList[i].active)
            {
                SpawnAlienStation(i);
            }
        }
        for (int i = 0; i < maxPirateStations; i++)
        {
            if (!pirateStationList[i].active)
            {
                SpawnPirateStation(i);
            }
        }
        for (int i = 0; i < maxAlienStations * shipsPerStation; i++)
        {
            if (!alienList[i].active)
            {
                SpawnAlien(i);
            }
        }
        for (int i = 0; i < maxPirateStations * shipsPerStation; i++)
        {
            if (!pirateList[i].active)
            {
                SpawnPirate(i);
            }
        }
        for (int i = 0; i < maxGeonoids; i++)
        {
            if (!geonoidList[i].active)
            {
                SpawnGeonoid(i);
            }
        }
    }

    private void SpawnAlienStation(int i)
    {
        AlienStation s = alienStationList[i];
        s.active = true;
        s.level = RNG.GetRandomInt(minLevel, maxLevel);
        s.px = RNG.GetRandomInt(spawnMin, spawnMax);
        s.pz = RNG.GetRandomInt(spawnMin, spawnMax);
        currentAlienStationCount++;

        GALLAVOServer.SendSpawnAlienStationMessage(id, i, s.level, s.px, s.pz);
    }

    private void SpawnPirateStation(int i)
    {
        PirateStation s = pirateStationList[i];
        s.active = true;
        s.level = RNG.GetRandomInt(minLevel, maxLevel);
        s.px = RNG.GetRandomInt(spawnMin, spawnMax);
        s.pz = RNG.GetRandomInt(spawnMin, spawnMax);
        currentPirateStationCount++;

        GALLAVOServer.SendSpawnPirateStationMessage(id, i, s.level, s.px, s.pz);
    }

    //ship i spawns beside station i / shipsPerStation
    private void SpawnAlien(int i)
    {
        AlienStation station = alienStationList[i / shipsPerStation];
        EnemyShip a = alienList[i];
        RollShip(a, maxAlienArchetype, station.px, station.pz);
        currentAlienCount++;

        GALLAVOServer.SendSpawnAlienMessage(id, i, a.level, a.archetype, a.elite, a.combatType, a.orbitalDirection, a.orbitalDistance, a.cppnID, a.px, a.pz);
    }

    private void SpawnPirate(int i)
    {
        PirateStation station = pirateStationList[i / shipsPerStation];
        EnemyShip p = pirateList[i];
        RollShip(p, maxPirateArchetype, station.px, station.pz);
        currentPirateCount++;

        GALLAVOServer.SendSpawnPirateMessage(id, i, p.level, p.archetype, p.elite, p.combatType, p.orbitalDirection, p.orbitalDistance, p.cppnID, p.px, p.pz);
    }

    //a new ship of the zone's levels beside its station (stationX, stationZ)
    private void RollShip(EnemyShip s, int maxArchetype, int stationX, int stationZ)
    {
        s.active = true;
        s.level = RNG.GetRandomInt(minLevel, maxLevel);
        s.archetype = RNG.GetRandomInt(0, maxArchetype);
        s.elite = RNG.GetRandomFloat(0.0f, 100.0f) < chanceForElite;
        s.combatType = ChooseCombatType(s.level);
        s.orbitalDirection = RNG.GetRandomInt(0, 1) * 2 - 1;
        s.orbitalDistance = RNG.GetRandomInt(minOrbitalDistance, maxOrbitalDistance);
        s.cppnID = RNG.GetRandomInt(0, 24); //one of the client's 25 weapons for the kind
        s.px = stationX + RNG.GetRandomInt(-shipSpawnRadius, shipSpawnRadius);
        s.pz = stationZ + RNG.GetRandomInt(-shipSpawnRadius, shipSpawnRadius);
    }

    private void SpawnGeonoid(int i)
    {
        Geonoid g = geonoidList[i];
        g.active = true;
        g.level = RNG.GetRandomInt(minLevel, maxLevel);
        g.type = RNG.GetRandomInt(1, 3);
        g.patrolDirection = RNG.GetRandomInt(0, 1);
        g.px = RNG.GetRandomInt(spawnMin, spawnMax);
        g.pz = RNG.GetRandomInt(spawnMin, spawnMax);
        currentGeonoidCount++;

        GALLAVOServer.SendSpawnGeonoidMessage(id, i, g.level, g.type, g.patrolDirection, g.px, g.pz);
    }

    // Standard AI grows rarer with level, as the client rolls it for its own ships: 89% at level
    // 1, 10% from level 100, the rest split evenly between boids and circle.
    private static AICombatType ChooseCombatType(int level)
    {
        float standard = Math.Min(Math.Max(0.9f - 0.008f * level, 0.1f), 0.9f);
        float n = RNG.GetRandomFloat(0.0f, 1.0f);

        if (n < standard)
        {
            return AICombatType.standard;
        }
        if (n < standard + (1.0f - standard) * 0.5f)
        {
            return AICombatType.boids;
        }
        return AICombatType.circle;
    }

    public void SpawnVortex()
    {
        vortex.Spawn();
        GALLAVOServer.SendSpawnVortexMessage(id, vortex.px, vortex.pz, vortex.color);
    }

    public void SpawnBlob()
    {
        PlaceSpaceBlob();
        GALLAVOServer.SendSpaceBlobStatusMessage(id, spaceBlob.level, spaceBlob.color, spaceBlob.health, spaceBlob.px, spaceBlob.pz, spaceBlob.vx, spaceBlob.vz, -1);
    }

    public void SpawnSuperElite()
    {
        PlaceSuperElite();
        GALLAVOServer.SendSuperEliteStatusMessage(id, superElite.level, superElite.health, superElite.cppnIndex, superElite.px, superElite.pz, superElite.vx, superElite.vz, -1);
    }

    //a new blob somewhere in the zone, with 500 health per level like the client's super elite
    private void PlaceSpaceBlob()
    {
        spaceBlob.level = RNG.GetRandomInt(minLevel, maxLevel);
        spaceBlob.health = 500 * spaceBlob.level;
        spaceBlob.color = RNG.GetRandomInt(0, 2);
        spaceBlob.px = RNG.GetRandomInt(spawnMin, spawnMax);
        spaceBlob.pz = RNG.GetRandomInt(spawnMin, spawnMax);
        spaceBlob.CalculateHeading();
    }

    //super elites always take the zone's top level, as in the client
    private void PlaceSuperElite()
    {
        superElite.level = maxLevel;
        superElite.health = 500 * superElite.level;
        superElite.cppnIndex = RNG.GetRandomInt(0, 24);
        superElite.px = RNG.GetRandomInt(spawnMin, spawnMax);
        superElite.pz = RNG.GetRandomInt(spawnMin, spawnMax);
        superElite.CalculateHeading();
    }

    // A kill reported twice counts once. The slot is filled again by a later SpawnEnemies, whose
    // spawn message also takes the old enemy off the other players' screens.
    public void DestroyAlien(int alienID)
    {
        if (alienList[alienID].active)
        {
            alienList[alienID].active = false;
            currentAlienCount--;
        }
    }

    public void DestroyAlienStation(int stationID)
    {
        if (alienStationList[stationID].active)
        {
            alienStationList[stationID].active = false;
            currentAlienStationCount--;
        }
    }

    public void DestroyPirate(int pirateID)
    {
        if (pirateList[pirateID].active)
        {
            pirateList[pirateID].active = false;
            currentPirateCount--;
        }
    }

    public void DestroyPirateStation(int stationID)
    {
        if (pirateStationList[stationID].active)
        {
            pirateStationList[stationID].active = false;
            currentPirateStationCount--;
        }
    }

    public void DestroyGeonoid(int geonoidID)
    {
        if (geonoidList[geonoidID].active)
        {
            geonoidList[geonoidID].active = false;
            currentGeonoidCount--;
        }
    }

    // Each hit is sent to the zone with the attacker, so the client whose hit takes the health
    // below 1 gets the kill. ZoneManager respawns a dead blob or super elite on its next update.
    public void DamageSpaceBlob(int playerID, int damage)
    {
        spaceBlob.health -= damage;
        GALLAVOServer.SendSpaceBlobStatusMessage(id, spaceBlob.level, spaceBlob.color, spaceBlob.health, spaceBlob.px, spaceBlob.pz, spaceBlob.vx, spaceBlob.vz, playerID);
    }

    public void DamageSuperElite(int playerID, int damage)
    {
        superElite.health -= damage;
        GALLAVOServer.SendSuperEliteStatusMessage(id, superElite.level, superElite.health, superElite.cppnIndex, superElite.px, superElite.pz, superElite.vx, superElite.vz, playerID);
    }

    //one line on the status tab
    public override string ToString()
    {
        return id.ToString() + " " + name + " (level " + minLevel.ToString() + "-" + maxLevel.ToString() + ")" +
            "  aliens:" + currentAlienCount.ToString() + " alien stations:" + currentAlienStationCount.ToString() +
            "  pirates:" + currentPirateCount.ToString() + " pirate stations:" + currentPirateStationCount.ToString() +
            "  geonoids:" + currentGeonoidCount.ToString();
    }
}
