/*
 * Holds the settings of the current zone and keeps it populated with NPCs and pickups. Reset loads
 * the zone's limits, spawns its nebula, derives the elite chances, clears counters and timers, and
 * then seeds the initial spawns. Update, called each frame, ticks one timer per kind. When a
 * kind's timer reaches its respawn time and the kind is under its cap, it spawns at a random point
 * on the X/Z plane within spawnRadius of the origin, and the spawn resets the timer. The Lose
 * methods lower the counts so that replacements can spawn.
 */
using System;
using Microsoft.Xna.Framework;

public class Zone {
    /// <summary>
    /// Respawn delays are in the units of Globals.timeElapsed; the station delay serves both alien
    /// and pirate stations.
    /// </summary>
    public static readonly float stationRespawnTime = 15000;
    public static readonly float alienSuperEliteRespawnTime = 60000;
    public static readonly float spaceBlobRespawnTime = 90000;
    public static readonly float vortexRespawnTime = 45000;
    public static readonly float geonoidRespawnTime = 15000;
    public static readonly float nebulaRespawnTime = 30000;

    public string name;
    public string description;
    public int zoneID;
    public int minLevel, maxLevel;
    public bool pvpZone;

    public int maxAlienStations;
    public int maxPirateStations;
    public int maxAlienSuperElites;
    public int maxSpaceBlobs;
    public int maxVortex;
    public int maxGeonoids;

    public float chanceForEliteAlien;
    public float chanceForElitePirate;

    private float alienStationRespawnTimer;
    private int alienStationCount;

    private float pirateStationRespawnTimer;
    private int pirateStationCount;

    private float geonoidRespawnTimer;

    private float nebulaWispRespawnTimer;

    private int alienSuperEliteCount;
    private float alienSuperEliteRespawnTimer;

    private int spaceBlobCount;
    private float spaceBlobRespawnTimer;

    private int vortexCount;
    private float vortexRespawnTimer;

    private static float spawnRadius = 800000;

    // Constructor -------------
    public Zone() {
        name = "null";
        description = "none";
        zoneID = 666;
        minLevel = 1;
        maxLevel = 5;
        maxAlienStations = 5;
        maxPirateStations = 5;
        maxAlienSuperElites = 1;
        maxSpaceBlobs = 1;
        maxVortex = 5;
        maxGeonoids = 5;
        chanceForEliteAlien = 5.0f;
        chanceForElitePirate = 5.0f;
        pvpZone = false;
    }

    // Public Methods ------------
    public void LoseAlienStation() {
        // The count never drops below zero. The timer is reset only if it had already reached the
        // delay, which means the zone was sitting at its cap. In that case the replacement comes a
        // full delay later instead of on the next update, while a timer that is still counting is
        // left alone.
        if (alienStationCount > 0) {
            alienStationCount--;
        }
        if (alienStationRespawnTimer >= stationRespawnTime) {
            alienStationRespawnTimer = 0;
        }
    }

    public void LosePirateStation() {
        if (pirateStationCount > 0) {
            pirateStationCount--;
        }
        if (pirateStationRespawnTimer >= stationRespawnTime) {
            pirateStationRespawnTimer = 0;
        }
    }

    /// <summary>
    /// No timer reset here; the super-elite timer restarts only when the timed path spawns one.
    /// </summary>
    public void LoseAlienSuperElite() {
        if (alienSuperEliteCount > 0) {
            alienSuperEliteCount--;
        }
    }

    public void LoseSpaceBlob() {
        if (spaceBlobCount > 0) {
            spaceBlobCount--;
        }
        // Unlike the other Lose methods, this one restarts the timer every time, even in the
        // middle of a countdown.
        spaceBlobRespawnTimer = 0;
    }

    public void LoseVortex() {
        if (vortexCount > 0) {
            vortexCount--;
        }
        if (vortexRespawnTimer >= vortexRespawnTime) {
            vortexRespawnTimer = 0;
        }
    }

    /// <summary>
    /// Nebula wisps are not ticked here; UpdateNebulaWispSpawnTimer has to be called separately for
    /// timed wisps.
    /// </summary>
    public void Update() {  
        // Station spawn
        UpdateAlienStationSpawnTimer();
        UpdatePirateStationSpawnTimer();
        
        // Elite spawn
        UpdateSuperEliteSpawnTimer();   
        UpdateSpaceBlobSpawnTimer();
        UpdateVortexSpawnTimer();

        // Pickup spawn
        UpdateGeonoidSpawnTimer();
    }

    public void UpdateAlienStationSpawnTimer() {
        // The timer stops growing once it reaches the delay. From then on, a spawn fires on the
        // first update where the count is below its cap, and SpawnAlienStation resets the timer.
        if (alienStationRespawnTimer < stationRespawnTime) {
            alienStationRespawnTimer += Globals.timeElapsed;
        }
        else {
            if (alienStationCount < maxAlienStations) {
                SpawnAlienStation();                                    
            }
        }
    }

    public void UpdatePirateStationSpawnTimer() {
        if (pirateStationRespawnTimer < stationRespawnTime) {
            pirateStationRespawnTimer += Globals.timeElapsed;
        }
        else {
            if (pirateStationCount < maxPirateStations) {
                SpawnPirateStation();  
            }
        }
    }

    public void UpdateSuperEliteSpawnTimer() {
        // First, always spawn the elite if it's on an NPC message
        int currentMissionId = MissionManager.currentMissionId;
        // currentMissionId must be a valid index into missionList.
        MissionObjective objectiveType = MissionManager.missionList[currentMissionId].objectiveType;
        int objectiveZoneID = MissionManager.missionList[currentMissionId].objectiveZoneID;
        
        // While the current mission targets a super elite in this zone and none exists, one spawns
        // on this update regardless of maxAlienSuperElites, and the timer does not advance.
        if (objectiveType == MissionObjective.DESTROY_SUPER_ELITE 
        &&  objectiveZoneID == zoneID 
        &&  alienSuperEliteCount < 1) {
            SpawnAlienSuperElite();
        }
        // Else, spawn it only under a lengthier timer
        else {
            if (alienSuperEliteRespawnTimer < alienSuperEliteRespawnTime) {
                alienSuperEliteRespawnTimer += Globals.timeElapsed;
            }
            else {
                if (alienSuperEliteCount < maxAlienSuperElites) {
                    SpawnAlienSuperElite();
                    // This path resets the timer itself because SpawnAlienSuperElite does not.
                    alienSuperEliteRespawnTimer = 0;
                }
            }
        }
    }

    public void UpdateSpaceBlobSpawnTimer() {
        // First, always spawn the elite if it's on an NPC message
        int currentMissionId =  MissionManager.currentMissionId;
        MissionObjective objectiveType = MissionManager.missionList[currentMissionId].objectiveType;
        int objectiveZoneID = MissionManager.missionList[currentMissionId].objectiveZoneID;
        
        if (objectiveType == MissionObjective.DESTROY_SPACE_BLOB 
        &&  objectiveZoneID == zoneID 
        &&  spaceBlobCount < 1) {
            // No else follows, so the timer path below also runs on this update. With
            // maxSpaceBlobs at 1, the mission spawn raises the count to 1 first and the timer path
            // adds no second blob; with a cap of 2, both can spawn at once.
            SpawnSpaceBlob();
        }
        // Also spawn it under a lengthier timer
        if (spaceBlobRespawnTimer < spaceBlobRespawnTime) {
            spaceBlobRespawnTimer += Globals.timeElapsed;
        }
        else {
            // SpawnSpaceBlob does not reset the timer. Once the timer is due, a blob spawns on
            // every update where the count is below the cap, until LoseSpaceBlob or Reset restarts
            // the timer.
            if (spaceBlobCount < maxSpaceBlobs) {
                SpawnSpaceBlob();
            }
        }
    }

    public void UpdateVortexSpawnTimer() {
        if (vortexRespawnTimer < vortexRespawnTime) {
            vortexRespawnTimer += Globals.timeElapsed;
        }
        else {
            if (vortexCount < maxVortex) {
                SpawnVortex();
            }
        }
    }

    public void UpdateNebulaWispSpawnTimer() {
        if (nebulaWispRespawnTimer < nebulaRespawnTime) {
            nebulaWispRespawnTimer += Globals.timeElapsed;
        }
        else {
            // Wisps have no count or cap; each expiry spawns a set and restarts the timer.
            SpawnManager.SpawnNebulaWisps();
            nebulaWispRespawnTimer = 0;
        }
    }

    public void UpdateGeonoidSpawnTimer() {
        //if we dont have any, then return
        if (maxGeonoids <= 0) return;

        // No geonoid count is kept, so maxGeonoids only switches timed spawning on and sets the
        // size of the initial batch in SpawnInitialNPCs.
        if (geonoidRespawnTimer < geonoidRespawnTime) {
            geonoidRespawnTimer += Globals.timeElapsed;
        }
        else {
            SpawnGeonoids();
        }
    }

    // Private Methods --------
    private void SpawnAlienStation() {
        // Determine the position to spawn
        Vector3 position = new Vector3
        (
            RNG.GetRandomFloat(-spawnRadius, spawnRadius),
            0,
            RNG.GetRandomFloat(-spawnRadius, spawnRadius)
        );
        // The clamps keep the point inside the square of side 2 * spawnRadius, whatever range
        // GetRandomFloat returns.
        if (position.X > spawnRadius) position.X = spawnRadius;
        else if (position.X < -spawnRadius) position.X = -spawnRadius;
        if (position.Z > spawnRadius) position.Z = spawnRadius;
        else if (position.Z < -spawnRadius) position.Z = -spawnRadius;

        // Set a cap on the max number of waves
        int waveCap = 2 + maxLevel / 10;
        // waveCap uses integer division: maxLevel 5 gives 2, 25 gives 4, and anything from 60 up
        // is held at the cap of 8.
        if (waveCap > 8) waveCap = 8;
        
        SpawnManager.SpawnAlienStation(position, RNG.GetRandomInt(minLevel, maxLevel), this, waveCap);

        // The count rises only after the spawn call; the seeding loops in SpawnInitialNPCs go
        // through this increment too.
        alienStationCount++;
        alienStationRespawnTimer = 0;
    }

    private void SpawnPirateStation() {
        // Determine the position to spawn
        Vector3 position = new Vector3
        (
            RNG.GetRandomFloat(-spawnRadius, spawnRadius),
            0,
            RNG.GetRandomFloat(-spawnRadius, spawnRadius)
        );
        if (position.X > spawnRadius) position.X = spawnRadius;
        else if (position.X < -spawnRadius) position.X = -spawnRadius;
        if (position.Z > spawnRadius) position.Z = spawnRadius;
        else if (position.Z < -spawnRadius) position.Z = -spawnRadius;

        // Set a cap on the max number of waves
        int waveCap = 2 + maxLevel / 10;
        if (waveCap > 8) waveCap = 8;
        
        SpawnManager.SpawnPirateStation(position, RNG.GetRandomInt(minLevel, maxLevel), this, waveCap);

        pirateStationCount++;
        pirateStationRespawnTimer = 0;
    }
    
    private void SpawnAlienSuperElite() {
        // Determine the position to spawn
        Vector3 position = new Vector3
        (
            RNG.GetRandomFloat(-spawnRadius, spawnRadius),
            0,
            RNG.GetRandomFloat(-spawnRadius, spawnRadius)
        );
        
        // Super elites and vortices get maxLevel rather than a random level drawn from the zone's
        // range.
        SpawnManager.SpawnAlienSuperElite(position, maxLevel);

        alienSuperEliteCount++;
    }

    private void SpawnSpaceBlob() {
        // Determine the position to spawn
        Vector3 position = new Vector3
        (
            RNG.GetRandomFloat(-spawnRadius, spawnRadius),
            0,
            RNG.GetRandomFloat(-spawnRadius, spawnRadius)
        );
        
        SpawnManager.SpawnSpaceBlob(position, RNG.GetRandomInt(minLevel, maxLevel), this);

        spaceBlobCount++;
    }

    private void SpawnVortex() {
        // Determine the position to spawn
        Vector3 position = new Vector3
        (
            RNG.GetRandomFloat(-spawnRadius, spawnRadius),
            0,
            RNG.GetRandomFloat(-spawnRadius, spawnRadius)
        );
        
        SpawnManager.SpawnVortex(position, maxLevel, this);

        vortexCount++;
        vortexRespawnTimer = 0;
    }

    private void SpawnGeonoids() {
        // Determine the position to spawn
        Vector3 position = new Vector3
        (
            RNG.GetRandomFloat(-spawnRadius, spawnRadius),
            0,
            RNG.GetRandomFloat(-spawnRadius, spawnRadius)
        );
        Vector3 pickupPosition = Vector3.Zero;
        // The loop bound is redrawn on each pass, so the cluster size comes from successive draws
        // rather than a single one.
        for (int i = 0; i < RNG.GetRandomInt(3, 5); i++) {
            // Each pickup lands within 50000 of the cluster center on X and Z, with Y left at 0.
            // pickupPosition is a struct, so reusing it does not alter pickups already passed on.
            pickupPosition.X = position.X + RNG.GetRandomInt(-50000,50000);
            pickupPosition.Z = position.Z + RNG.GetRandomInt(-50000, 50000);
            SpawnManager.SpawnGeonoid(RNG.GetRandomInt(minLevel, maxLevel), pickupPosition, GetRandomGeonoidType(), RNG.GetRandomInt(0, 1), true);
        }
        geonoidRespawnTimer = 0;
    }

    private GeonoidType GetRandomGeonoidType() {
        // 1, 2 and 3 map to the three sizes; any other value also yields quadranoid.
        int size = RNG.GetRandomInt(1, 3);
        if (size == 1) return GeonoidType.mononoid;
        if (size == 2) return GeonoidType.trinoid;
        // size == 3
        return GeonoidType.quadranoid;
    }

    public void Reset(
        int zoneID, 
        string name, 
        string description, 
        int minLevel, 
        int maxLevel, 
        int maxAlienStations, 
        int maxPirateStations, 
        int maxSpaceBlobs,
        int maxVortex,
        int maxAlienSuperElites,
        int maxGeonoids,
        bool pvpZone,
        int nebulaTextureIndex) {

        this.zoneID = zoneID;
        this.name = name;
        this.description = description;
        this.minLevel = minLevel;
        this.maxLevel = maxLevel;
        this.maxAlienStations = maxAlienStations;
        this.maxPirateStations = maxPirateStations;
        this.maxSpaceBlobs = maxSpaceBlobs;
        this.maxVortex = maxVortex;
        this.maxAlienSuperElites = maxAlienSuperElites;
        this.maxGeonoids = maxGeonoids;
        this.pvpZone = pvpZone;
        // The fields are assigned before the calls below because those calls read minLevel,
        // maxLevel and the caps.
        Globals.nebula.Spawn(nebulaTextureIndex);

        CalculateChanceForElites();
        // Counters must be cleared before SpawnInitialNPCs, which increments them. In the other
        // order, the seeded stations would not be counted and the zone would spawn up to a full
        // cap again.
        ResetSpawnTimers();

        SpawnInitialNPCs();
    }

    private void CalculateChanceForElites() {
        // No elites until level 6
        if (maxLevel <= 5) {
            chanceForEliteAlien = 0.00f;
            chanceForElitePirate = 0.00f;
            return;
        }

        // 5% base chance, plus 1% for every 5 levels, up to 20%
        chanceForEliteAlien = 5.0f + minLevel / 5.0f;
        // The gate above uses maxLevel, but the bonus uses minLevel with float division. Examples:
        // minLevel 1 with maxLevel 10 gives 5.2, minLevel 30 gives 11, and the cap of 20 is
        // reached at minLevel 75.
        chanceForElitePirate = 5.0f + minLevel / 5.0f;

        if (chanceForEliteAlien > 20.0f) chanceForEliteAlien = 20.0f;
        if (chanceForElitePirate > 20.0f) chanceForElitePirate = 20.0f;
    }

    private void ResetSpawnTimers() {
        // geonoidRespawnTimer is not cleared here and carries over from the previous zone.
        alienStationRespawnTimer = 0;
        alienStationCount = 0;

        pirateStationRespawnTimer = 0;
        pirateStationCount = 0;

        spaceBlobRespawnTimer = 0;
        spaceBlobCount = 0;

        vortexCount = 0;
        vortexRespawnTimer = 0;

        alienSuperEliteRespawnTimer = 0;
        alienSuperEliteCount = 0;

        nebulaWispRespawnTimer = 0;
    }

    private void SpawnInitialNPCs() {
        SpawnManager.SpawnNebulaWisps();

        // Outside single-player only wisps are seeded here; the other kinds wait for their timers
        // in Update.
        if (StateManager.gameState == State.inSpaceSP) {
            // Integer division seeds half the cap, rounded down: a cap of 5 gives 2 stations.
            for (int i = 0; i < maxAlienStations / 2; i++) {
                SpawnAlienStation();
            }
            for (int i = 0; i < maxPirateStations / 2; i++) {
                SpawnPirateStation();
            }

            if (maxGeonoids > 0) {
                // maxGeonoids / 4 clusters are seeded: 5 gives 1 cluster and 3 gives none.
                for (int i = 0; i < maxGeonoids / 4; i++) {
                    SpawnGeonoids();
                }
            }
        }
    }

    public override string ToString() {
        String display = "System: " + name + " - " + description + " Level Range: " + minLevel + " to " + maxLevel;
        return display;
    }
}
