/*
 * Divides a square world running from -1,000,000 to 1,000,000 on X and Z into a 20 × 20 grid of
 * 100,000-unit cells, and keeps one bucket per cell holding list indices of the objects found
 * there. Initialize must run first to put a bucket in every cell. Each call to HashAllObjects then
 * empties every bucket and registers each active object from Globals' lists again. It writes each
 * object's cell back onto the object and, for ships, geonoids and alien drones, also a clamped
 * square of nearby cells to search. Sized objects go into every cell their bounding square's
 * corners land in, while projectiles, impacts, floating text and drones go only into the cell of
 * their position. The area-damage methods read one bucket, or for some kinds the whole global
 * list, to find targets within a radius, apply damage and spawn floating damage text.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

public static class SpatialHashManager
{
    /// <summary>
    /// Edge length of one cell in world units. Together with min and max it sets gridWidth to
    /// (1,000,000 - (-1,000,000)) / 100,000 = 20 cells per axis and conversionFactor to 1 /
    /// 100,000.
    /// </summary>
    public static float sectorSize = 100000;
    /// <summary>
    /// Lower world bound on X and Z, where cell 0 begins. The hashing formulas add max rather than
    /// subtract min, which gives the same offset only while min equals -max.
    /// </summary>
    public static float min = -1000000;
    public static float max = 1000000;
    /// <summary>
    /// Static field initializers run in textual order, so sectorSize, min and max must stay above
    /// this line; moved below it, they would still read 0 here. With the current values the result
    /// is 2,000,000 / 100,000 = 20.
    /// </summary>
    public static int gridWidth = (int)((max - min) / sectorSize);
    /// <summary>
    /// Every cell lookup multiplies by this instead of dividing by sectorSize. For x = 250,000:
    /// (250,000 + 1,000,000) × 0.00001 = 12.5, truncated to cell 12.
    /// </summary>
    public static float conversionFactor = 1 / sectorSize;
    /// <summary>
    /// Origin handed to the Grid below.
    /// </summary>
    static Vector3 position = new Vector3(0, 0, 0);
    /// <summary>
    /// Used here only by Draw. It is built with the full 2,000,000-unit span and the same
    /// 100,000-unit cell size as the table.
    /// </summary>
    static Grid grid = new Grid(position, max - min, sectorSize);
    /// <summary>
    /// 20 × 20 = 400 buckets, indexed as [cellX, cellZ]. Initialize places a new HashBucket in
    /// every entry.
    /// </summary>
    public static HashBucket[,] hashTable = new HashBucket[gridWidth, gridWidth];
    /// <summary>
    /// Sensor radii are counted in cells, not world units. A value of 2 reaches two cells each way,
    /// giving a 5 × 5 square of cells when clear of the grid edges.
    /// </summary>
    public static int playerSensorRadius = 2;
    public static int npcSensorRadius = 2;
    /// <summary>
    /// Ship limits sit one full cell in from each world edge, so they work out to ±900,000.
    /// </summary>
    public static float shipBoundingMaxX = max - sectorSize;
    public static float shipBoundingMinX = min + sectorSize;
    public static float shipBoundingMaxZ = max - sectorSize;
    public static float shipBoundingMinZ = min + sectorSize;
    /// <summary>
    /// Projectile limits sit 1,000 units in from each edge, so ±999,000. Cell 19 reaches up to
    /// 1,000,000; a position exactly at max would hash to 20, one past the end of the table.
    /// </summary>
    public static float projectileBoundingMaxX = max - 1000;
    public static float projectileBoundingMinX = min + 1000;
    public static float projectileBoundingMaxZ = max - 1000;
    public static float projectileBoundingMinZ = min + 1000;

    #region Initialization
    // Call once to set up the table
    public static void Initialize()
    {
        // Creates one bucket per cell, 400 in all. The hashing, clearing and damage methods index
        // these entries directly, so this has to run before any of them. A second call replaces
        // every bucket with a new one.
        for (int i = 0; i < gridWidth; i++)
        {
            for (int j = 0; j < gridWidth; j++)
            { hashTable[i, j] = new HashBucket(); }
        }
    }
    #endregion
    #region Hash Methods

    // Hash all, called every frame
    public static void HashAllObjects()
    {
        // Clearing first makes the table describe this call only. Buckets store list indices, not
        // objects, so entries left from an earlier call would point at whatever now occupies that
        // index.
        ClearTable();

        // The single player is always registered with index 0. For every kind, an inactive object
        // is skipped, so the table does not list it and its sector fields keep their previous
        // values.
        if (Globals.player.active == true)
        {
            HashPlayer(Globals.player, 0);
            // Sensor bounds read only the position, not the bucket contents, so this call does not
            // depend on HashPlayer running first.
            CalculateSensorRadius(Globals.player, playerSensorRadius);
        }

        // Other players get cells but no sensor bounds. The index stored is the position in
        // otherPlayerList.
        for (int i = 0; i < Globals.otherPlayerList.Count; i++)
        {
            if (Globals.otherPlayerList[i].active == true)
                HashOtherPlayer(Globals.otherPlayerList[i], i);
        }

        // NPC, alien, super elite and pirate ships all use npcSensorRadius, so changing that one
        // field widens or narrows the search square for all four kinds at once.
        for (int i = 0; i < Globals.npcShipList.Count; i++)
        {
            if (Globals.npcShipList[i].active == true)
            {
                HashNPCShip(Globals.npcShipList[i], i);
                // Bounds are centred on this ship's own position; its stored sector fields are not
                // used to compute them.
                CalculateSensorRadius(Globals.npcShipList[i], npcSensorRadius);
            }
        }

        // Alien ships repeat the NPC pattern: bucket registration through their own list index,
        // then sensor bounds.
        for (int i = 0; i < Globals.alienShipList.Count; i++)
        {
            if (Globals.alienShipList[i].active == true)
            {
                HashAlienShip(Globals.alienShipList[i], i);
                CalculateSensorRadius(Globals.alienShipList[i], npcSensorRadius);
            }
        }

        // Super elites are registered in buckets here, even though AEdamageSuperElites scans the
        // global list instead of reading buckets.
        for (int i = 0; i < Globals.alienSuperEliteList.Count; i++)
        {
            if (Globals.alienSuperEliteList[i].active == true)
            {
                HashAlienSuperElite(Globals.alienSuperEliteList[i], i);
                CalculateSensorRadius(Globals.alienSuperEliteList[i], npcSensorRadius);
            }
        }

        for (int i = 0; i < Globals.pirateShipList.Count; i++)
        {
            if (Globals.pirateShipList[i].active == true)
            {
                HashPirateShip(Globals.pirateShipList[i], i);
                CalculateSensorRadius(Globals.pirateShipList[i], npcSensorRadius);
            }
        }

        // Stations of all three kinds are registered again on every call, like the ships, but they
        // get no sensor bounds.
        for (int i = 0; i < Globals.stationList.Count; i++)
        {
            if (Globals.stationList[i].active == true)
                HashStation(Globals.stationList[i], i);
        }

        for (int i = 0; i < Globals.alienStationList.Count; i++)
        {
            if (Globals.alienStationList[i].active == true)
                HashAlienStation(Globals.alienStationList[i], i);
        }

        for (int i = 0; i < Globals.pirateStationList.Count; i++)
        {
            if (Globals.pirateStationList[i].active == true)
                HashPirateStation(Globals.pirateStationList[i], i);
        }

        // Geonoids are the only non-ship kind here that also get sensor bounds, and they use
        // npcSensorRadius.
        for (int i = 0; i < Globals.geonoidList.Count; i++)
        {
            if (Globals.geonoidList[i].active == true)
            {
                HashGeonoid(Globals.geonoidList[i], i);
                CalculateSensorRadius(Globals.geonoidList[i], npcSensorRadius);
            }
        }

        // Space blobs and asteroids are registered for lookups but get no sensor bounds.
        for (int i = 0; i < Globals.spaceBlobList.Count; i++)
            if (Globals.spaceBlobList[i].active == true)
                HashSpaceBlob(Globals.spaceBlobList[i], i);

        for (int i = 0; i < Globals.asteroidList.Count; i++)
            if (Globals.asteroidList[i].active == true)
                HashAsteroid(Globals.asteroidList[i], i);

        // From here on, every kind is treated as a point. Its cell comes from its position alone,
        // with no collision radius, so an object straddling a cell border can be found only in the
        // cell that holds its centre.
        for (int i = 0; i < Globals.playerProjectileList.Count; i++)
        {
            if (Globals.playerProjectileList[i].active == true)
            {
                // Example: a projectile at X = -150,000, Z = 40,000 gives 850,000 × 0.00001 = 8.5
                // → 8 and 1,040,000 × 0.00001 = 10.4 → 10, so it lands in cell (8, 10).
                int sectorX = HashX(Globals.playerProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.playerProjectileList[i].position.Z);

                // The cell is also written onto the projectile itself, where it stays until the
                // projectile is next hashed while active.
                Globals.playerProjectileList[i].sectorX = sectorX;
                Globals.playerProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddPlayerProjectile(i);
            }
        }

        // Other players' projectiles go through the same point hashing and get their own bucket
        // list through AddOtherPlayerProjectile.
        for (int i = 0; i < Globals.otherPlayerProjectileList.Count; i++)
        {
            if (Globals.otherPlayerProjectileList[i].active == true)
            {
                int sectorX = HashX(Globals.otherPlayerProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.otherPlayerProjectileList[i].position.Z);

                Globals.otherPlayerProjectileList[i].sectorX = sectorX;
                Globals.otherPlayerProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddOtherPlayerProjectile(i);
            }
        }

        // Warheads are kept apart from ordinary projectiles, each owner kind in its own bucket
        // list.
        for (int i = 0; i < Globals.playerWarheadList.Count; i++)
        {
            if (Globals.playerWarheadList[i].active == true)
            {
                int sectorX = HashX(Globals.playerWarheadList[i].position.X);
                int sectorZ = HashZ(Globals.playerWarheadList[i].position.Z);

                Globals.playerWarheadList[i].sectorX = sectorX;
                Globals.playerWarheadList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddPlayerWarhead(i);
            }
        }

        for (int i = 0; i < Globals.otherPlayerWarheadList.Count; i++)
        {
            if (Globals.otherPlayerWarheadList[i].active == true)
            {
                int sectorX = HashX(Globals.otherPlayerWarheadList[i].position.X);
                int sectorZ = HashZ(Globals.otherPlayerWarheadList[i].position.Z);

                Globals.otherPlayerWarheadList[i].sectorX = sectorX;
                Globals.otherPlayerWarheadList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddOtherPlayerWarhead(i);
            }
        }

        // NPC, alien, pirate, space blob and geonoid projectiles each fill a separate bucket list.
        // A lookup therefore has to name the kind it wants.
        for (int i = 0; i < Globals.npcProjectileList.Count; i++)
        {
            if (Globals.npcProjectileList[i].active == true)
            {
                int sectorX = HashX(Globals.npcProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.npcProjectileList[i].position.Z);

                Globals.npcProjectileList[i].sectorX = sectorX;
                Globals.npcProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddNPCProjectile(i);
            }
        }

        for (int i = 0; i < Globals.alienProjectileList.Count; i++)
        {
            if (Globals.alienProjectileList[i].active == true)
            {
                int sectorX = HashX(Globals.alienProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.alienProjectileList[i].position.Z);

                Globals.alienProjectileList[i].sectorX = sectorX;
                Globals.alienProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddAlienProjectile(i);
            }
        }

        for (int i = 0; i < Globals.pirateProjectileList.Count; i++)
        {
            if (Globals.pirateProjectileList[i].active == true)
            {
                int sectorX = HashX(Globals.pirateProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.pirateProjectileList[i].position.Z);

                Globals.pirateProjectileList[i].sectorX = sectorX;
                Globals.pirateProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddPirateProjectile(i);
            }
        }

        for (int i = 0; i < Globals.spaceBlobProjectileList.Count; i++)
        {
            if (Globals.spaceBlobProjectileList[i].active == true)
            {
                int sectorX = HashX(Globals.spaceBlobProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.spaceBlobProjectileList[i].position.Z);

                Globals.spaceBlobProjectileList[i].sectorX = sectorX;
                Globals.spaceBlobProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddSpaceBlobProjectile(i);
            }
        }

        for (int i = 0; i < Globals.geonoidProjectileList.Count; i++)
        {
            if (Globals.geonoidProjectileList[i].active == true)
            {
                int sectorX = HashX(Globals.geonoidProjectileList[i].position.X);
                int sectorZ = HashZ(Globals.geonoidProjectileList[i].position.Z);

                Globals.geonoidProjectileList[i].sectorX = sectorX;
                Globals.geonoidProjectileList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddGeonoidProjectile(i);
            }
        }

        // Impacts are placed in the grid the same way as projectiles, by position alone.
        for (int i = 0; i < Globals.impactList.Count; i++)
        {
            if (Globals.impactList[i].active == true)
            {
                int sectorX = HashX(Globals.impactList[i].position.X);
                int sectorZ = HashZ(Globals.impactList[i].position.Z);

                Globals.impactList[i].sectorX = sectorX;
                Globals.impactList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddImpact(i);
            }
        }

        // Floating text is placed by worldPosition rather than position; the X and Z of that
        // vector choose the cell.
        for (int i = 0; i < Globals.floatingTextList.Count; i++)
        {
            if (Globals.floatingTextList[i].active == true)
            {
                int sectorX = HashX(Globals.floatingTextList[i].worldPosition.X);
                int sectorZ = HashZ(Globals.floatingTextList[i].worldPosition.Z);

                Globals.floatingTextList[i].sectorX = sectorX;
                Globals.floatingTextList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddFloatingText(i);
            }
        }

        // Alien drones are the only point-hashed kind that also get sensor bounds. They use a
        // literal radius of 2, so changing npcSensorRadius does not affect them.
        for (int i = 0; i < Globals.alienDroneList.Count; i++)
        {
            if (Globals.alienDroneList[i].active == true)
            {
                int sectorX = HashX(Globals.alienDroneList[i].position.X);
                int sectorZ = HashZ(Globals.alienDroneList[i].position.Z);

                Globals.alienDroneList[i].sectorX = sectorX;
                Globals.alienDroneList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddAlienDrone(i);
                CalculateSensorRadius(Globals.alienDroneList[i], 2);
            }
        }

        // Repair drones are registered by position only and get no sensor bounds.
        for (int i = 0; i < Globals.repairDroneList.Count; i++)
        {
            if (Globals.repairDroneList[i].active == true)
            {
                int sectorX = HashX(Globals.repairDroneList[i].position.X);
                int sectorZ = HashZ(Globals.repairDroneList[i].position.Z);

                Globals.repairDroneList[i].sectorX = sectorX;
                Globals.repairDroneList[i].sectorZ = sectorZ;
                hashTable[sectorX, sectorZ].AddRepairDrone(i);
            }
        }
    }

    /// <summary>
    /// Removes obj.id from the same one, two or four cells that HashStation computes from the
    /// station's bounding square. HashAllObjects clears and rebuilds the whole table, so a station
    /// that is still active at the next rebuild is added back.
    /// </summary>
    public static void RemoveStation(Station obj)
    {
        // Same corner arithmetic as the hash methods: position ± collisionRadius, shifted by max
        // and scaled to cell units.
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].RemoveStation(obj.id);
        }

        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].RemoveStation(obj.id);
            hashTable[sector1X, sector2Z].RemoveStation(obj.id);
            hashTable[sector2X, sector1Z].RemoveStation(obj.id);
            hashTable[sector2X, sector2Z].RemoveStation(obj.id);
        }

        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].RemoveStation(obj.id);
            hashTable[sector2X, sector1Z].RemoveStation(obj.id);
        }

        else
        {
            hashTable[sector1X, sector1Z].RemoveStation(obj.id);
            hashTable[sector1X, sector2Z].RemoveStation(obj.id);
        }
    }

    // Clear all the indices
    public static void ClearTable()
    {
        // Calls ClearAllObjects on each of the 400 buckets, keeping the bucket instances that
        // Initialize created.
        for (int i = 0; i < gridWidth; i++)
            for (int j = 0; j < gridWidth; j++)
                hashTable[i, j].ClearAllObjects();
    }

    /// <summary>
    /// Same loop and same ClearAllObjects call as ClearTable, so the two produce the same result.
    /// </summary>
    public static void ClearTableAllObjects()
    {
        for (int i = 0; i < gridWidth; i++)
            for (int j = 0; j < gridWidth; j++)
                hashTable[i, j].ClearAllObjects();
    }

    //I mean, it calculates where to search
    public static void CalculateSensorRadius(GameObject obj, int sensorRadius)
    {
        // The centre cell comes from the position alone. The hash methods instead store the cell
        // of the bounding square's low corner, so for a large object near a border the two can
        // differ.
        int playerGridX = HashX(obj.position.X);
        int playerGridZ = HashZ(obj.position.Z);

        //check which grid before the player
        int temp = (playerGridX - sensorRadius);

        // Each bound is clamped to the grid. A ship in cell 1 with radius 2 gets a minimum of 1 -
        // 2 = -1, raised to 0, and a maximum of 3.
        if (temp >= 0)
            obj.minSensorSectorX = temp;
        else
            obj.minSensorSectorX = 0;

        temp = (playerGridX + sensorRadius);

        // Upper bounds stop at gridWidth - 1 = 19, the last valid index. A ship in cell 18 with
        // radius 2 gets 20, cut to 19, so the stored maximum can always be used as an index.
        if (temp < gridWidth)
            obj.maxSensorSectorX = temp;
        else
            obj.maxSensorSectorX = gridWidth - 1;

        //check which grid ahead of the player
        temp = (playerGridZ - sensorRadius);

        // The Z axis is clamped the same way. A ship in cell (0, 10) with radius 2 gets X from 0
        // to 2 and Z from 8 to 12.
        if (temp >= 0)
            obj.minSensorSectorZ = temp;
        else
            obj.minSensorSectorZ = 0;

        temp = (playerGridZ + sensorRadius);

        if (temp < gridWidth)
            obj.maxSensorSectorZ = temp;
        else
            obj.maxSensorSectorZ = gridWidth - 1;
    }

    // Hash a player
    public static void HashPlayer(Player obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        // The low and high corners of the square of side 2 × collisionRadius are each turned into
        // a cell. Example: X = 99,000 with radius 2,000 gives 1,097,000 × 0.00001 = 10.97 → 10 and
        // 1,101,000 × 0.00001 = 11.01 → 11, so the ship covers X cells 10 and 11.
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        // The stored cell belongs to the low corner, not the centre. A ship centred at X = 100,500
        // with radius 2,000 stores 10 (1,098,500 → 10.985), although its centre lies in cell 11
        // (1,100,500 → 11.005).
        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddPlayerShip(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            // Only the two corner cells per axis are registered. This covers the whole square as
            // long as its diameter is at most 100,000, so it cannot reach across three cells on
            // one axis.
            hashTable[sector1X, sector1Z].AddPlayerShip(index);
            hashTable[sector1X, sector2Z].AddPlayerShip(index);
            hashTable[sector2X, sector1Z].AddPlayerShip(index);
            hashTable[sector2X, sector2Z].AddPlayerShip(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            // Only X differs here, so both cells share sector1Z.
            hashTable[sector1X, sector1Z].AddPlayerShip(index);
            hashTable[sector2X, sector1Z].AddPlayerShip(index);
        }
        else
        {
            // Remaining case: only Z differs, so both cells share sector1X.
            hashTable[sector1X, sector1Z].AddPlayerShip(index);
            hashTable[sector1X, sector2Z].AddPlayerShip(index);
        }
    }

    /// <summary>
    /// Same corner-to-cell logic as HashPlayer. The index it stores is the position in
    /// otherPlayerList.
    /// </summary>
    public static void HashOtherPlayer(OtherPlayer obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        // The sector written on the other player is again the low-corner cell.
        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddOtherPlayer(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddOtherPlayer(index);
            hashTable[sector1X, sector2Z].AddOtherPlayer(index);
            hashTable[sector2X, sector1Z].AddOtherPlayer(index);
            hashTable[sector2X, sector2Z].AddOtherPlayer(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddOtherPlayer(index);
            hashTable[sector2X, sector1Z].AddOtherPlayer(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddOtherPlayer(index);
            hashTable[sector1X, sector2Z].AddOtherPlayer(index);
        }
    }

    // Hash a station, not dynamic
    public static void HashStation(Station obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        // The index stored here is the position in stationList, while RemoveStation removes by the
        // station's id. The two refer to the same bucket entries only where a station's id equals
        // its list position.
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        // Stations get sector fields from the same low-corner rule as ships.
        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddStation(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            // A station straddling a cell corner goes into all four cells, so a lookup from any of
            // them finds it.
            hashTable[sector1X, sector1Z].AddStation(index);
            hashTable[sector1X, sector2Z].AddStation(index);
            hashTable[sector2X, sector1Z].AddStation(index);
            hashTable[sector2X, sector2Z].AddStation(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddStation(index);
            hashTable[sector2X, sector1Z].AddStation(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddStation(index);
            hashTable[sector1X, sector2Z].AddStation(index);
        }

    }

    // Hash an alien station, not dynamic
    public static void HashAlienStation(AlienStation obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        // Same one-, two- or four-cell registration as the other sized kinds, storing positions in
        // alienStationList.
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddAlienStation(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            // Four-cell case: each cell's alien station list receives the same index.
            hashTable[sector1X, sector1Z].AddAlienStation(index);
            hashTable[sector1X, sector2Z].AddAlienStation(index);
            hashTable[sector2X, sector1Z].AddAlienStation(index);
            hashTable[sector2X, sector2Z].AddAlienStation(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddAlienStation(index);
            hashTable[sector2X, sector1Z].AddAlienStation(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddAlienStation(index);
            hashTable[sector1X, sector2Z].AddAlienStation(index);
        }

    }

    // Hash a pirate station, not dynamic
    public static void HashPirateStation(PirateStation obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        // Pirate stations follow the same corner rule, storing positions in pirateStationList.
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddPirateStation(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddPirateStation(index);
            hashTable[sector1X, sector2Z].AddPirateStation(index);
            hashTable[sector2X, sector1Z].AddPirateStation(index);
            hashTable[sector2X, sector2Z].AddPirateStation(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddPirateStation(index);
            hashTable[sector2X, sector1Z].AddPirateStation(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddPirateStation(index);
            hashTable[sector1X, sector2Z].AddPirateStation(index);
        }
    }

    // Hash an npc ship, dynamic
    public static void HashNPCShip(NPCShip obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        // NPC ships use the same corners. Their cells change only when HashAllObjects runs again,
        // so the stored sectors describe the ship's position at the last hash.
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            // An NPC ship fully inside one cell appears in exactly one bucket.
            hashTable[sector1X, sector1Z].AddNPCShip(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddNPCShip(index);
            hashTable[sector1X, sector2Z].AddNPCShip(index);
            hashTable[sector2X, sector1Z].AddNPCShip(index);
            hashTable[sector2X, sector2Z].AddNPCShip(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddNPCShip(index);
            hashTable[sector2X, sector1Z].AddNPCShip(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddNPCShip(index);
            hashTable[sector1X, sector2Z].AddNPCShip(index);
        }
    }


    /// <summary>
    /// Alien ships, registered through AddAlienShip with their alienShipList index. This is the
    /// bucket AEdamageAlienShips reads.
    /// </summary>
    public static void HashAlienShip(AlienShip obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            // A ship wholly inside one cell goes into one bucket, so a damage scan of that cell
            // sees it once.
            hashTable[sector1X, sector1Z].AddAlienShip(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddAlienShip(index);
            hashTable[sector1X, sector2Z].AddAlienShip(index);
            hashTable[sector2X, sector1Z].AddAlienShip(index);
            hashTable[sector2X, sector2Z].AddAlienShip(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddAlienShip(index);
            hashTable[sector2X, sector1Z].AddAlienShip(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddAlienShip(index);
            hashTable[sector1X, sector2Z].AddAlienShip(index);
        }
    }


    /// <summary>
    /// Super elites follow the same corner rule, storing indices into alienSuperEliteList.
    /// </summary>
    public static void HashAlienSuperElite(AlienSuperElite obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddAlienSuperElite(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddAlienSuperElite(index);
            hashTable[sector1X, sector2Z].AddAlienSuperElite(index);
            hashTable[sector2X, sector1Z].AddAlienSuperElite(index);
            hashTable[sector2X, sector2Z].AddAlienSuperElite(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddAlienSuperElite(index);
            hashTable[sector2X, sector1Z].AddAlienSuperElite(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddAlienSuperElite(index);
            hashTable[sector1X, sector2Z].AddAlienSuperElite(index);
        }
    }

    /// <summary>
    /// Pirate ships follow the same corner rule. AEdamagePirateShips reads the bucket filled here.
    /// </summary>
    public static void HashPirateShip(PirateShip obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddPirateShip(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddPirateShip(index);
            hashTable[sector1X, sector2Z].AddPirateShip(index);
            hashTable[sector2X, sector1Z].AddPirateShip(index);
            hashTable[sector2X, sector2Z].AddPirateShip(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddPirateShip(index);
            hashTable[sector2X, sector1Z].AddPirateShip(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddPirateShip(index);
            hashTable[sector1X, sector2Z].AddPirateShip(index);
        }
    }

    // Hash a geonoid, dynamic
    public static void HashGeonoid(Geonoid obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        // Geonoid cells come from the same corner rule. AEdamageGeonoids reads the bucket filled
        // here.
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddGeonoid(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddGeonoid(index);
            hashTable[sector1X, sector2Z].AddGeonoid(index);
            hashTable[sector2X, sector1Z].AddGeonoid(index);
            hashTable[sector2X, sector2Z].AddGeonoid(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddGeonoid(index);
            hashTable[sector2X, sector1Z].AddGeonoid(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddGeonoid(index);
            hashTable[sector1X, sector2Z].AddGeonoid(index);
        }
    }

    /// <summary>
    /// Space blobs are registered per cell like the others, though AEdamageSpaceBlob scans the
    /// global list directly.
    /// </summary>
    public static void HashSpaceBlob(SpaceBlob obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            hashTable[sector1X, sector1Z].AddSpaceBlob(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddSpaceBlob(index);
            hashTable[sector1X, sector2Z].AddSpaceBlob(index);
            hashTable[sector2X, sector1Z].AddSpaceBlob(index);
            hashTable[sector2X, sector2Z].AddSpaceBlob(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddSpaceBlob(index);
            hashTable[sector2X, sector1Z].AddSpaceBlob(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddSpaceBlob(index);
            hashTable[sector1X, sector2Z].AddSpaceBlob(index);
        }
    }

    /// <summary>
    /// Asteroids follow the same corner rule. AEdamageAsteroids reads the bucket filled here.
    /// </summary>
    public static void HashAsteroid(Asteroid obj, int index)
    {
        // Calculate the sectors the object occupies
        int sector1X = (int)((obj.position.X - obj.collisionRadius + max) * conversionFactor);
        int sector1Z = (int)((obj.position.Z - obj.collisionRadius + max) * conversionFactor);
        int sector2X = (int)((obj.position.X + obj.collisionRadius + max) * conversionFactor);
        int sector2Z = (int)((obj.position.Z + obj.collisionRadius + max) * conversionFactor);

        obj.sectorX = sector1X;
        obj.sectorZ = sector1Z;

        // if the object lies in one sector
        if (sector1X == sector2X && sector1Z == sector2Z)
        {
            // An asteroid spanning a border sits in several buckets, so a damage scan of either
            // neighbouring cell can hit it.
            hashTable[sector1X, sector1Z].AddAsteroid(index);
        }

        // if the object lies in four sectors
        else if (sector1X != sector2X && sector1Z != sector2Z)
        {
            hashTable[sector1X, sector1Z].AddAsteroid(index);
            hashTable[sector1X, sector2Z].AddAsteroid(index);
            hashTable[sector2X, sector1Z].AddAsteroid(index);
            hashTable[sector2X, sector2Z].AddAsteroid(index);
        }

        // if the object lies in two sectors
        else if (sector1X != sector2X)
        {
            hashTable[sector1X, sector1Z].AddAsteroid(index);
            hashTable[sector2X, sector1Z].AddAsteroid(index);
        }
        else
        {
            hashTable[sector1X, sector1Z].AddAsteroid(index);
            hashTable[sector1X, sector2Z].AddAsteroid(index);
        }
    }

    #endregion


    /// <summary>
    /// Only records the cell of the gate's centre on the gate. Nothing is added to any bucket, and
    /// HashAllObjects never calls this, so it must be called wherever a gate's cell is needed.
    /// </summary>
    public static void HashJumpGate(JumpGate gate)
    {
        gate.sectorX = (int)((gate.position.X + max) * conversionFactor);
        gate.sectorZ = (int)((gate.position.Z + max) * conversionFactor);
    }

    /// <summary>
    /// Same as HashJumpGate for a vortex: it stores the centre cell and touches no bucket.
    /// </summary>
    public static void HashVortex(Vortex v)
    {
        v.sectorX = (int)((v.position.X + max) * conversionFactor);
        v.sectorZ = (int)((v.position.Z + max) * conversionFactor);
    }

    /// <summary>
    /// Maps a world X to a cell by shifting by max and scaling; the int cast truncates toward zero.
    /// -1,000,000 gives 0, 999,999 gives 19 and 1,000,000 gives 20, past the table. -1,050,000
    /// gives -0.5, which also truncates to 0.
    /// </summary>
    public static int HashX(float x)
    {
        return (int)((x + max) * conversionFactor);
    }

    /// <summary>
    /// Same mapping for Z. It also adds max rather than subtracting min, so it depends on min being
    /// -max.
    /// </summary>
    public static int HashZ(float z)
    {
        return (int)((z + max) * conversionFactor);
    }

    /// <summary>
    /// Flips Globals.drawGrid. Draw below does not read that flag itself.
    /// </summary>
    public static void ToggleGrid()
    {
        if (Globals.drawGrid == true)
            Globals.drawGrid = false;
        else
            Globals.drawGrid = true;
    }

    /// <summary>
    /// Draws the 20 × 20 grid through the Grid built from the same span and cell size as the table.
    /// </summary>
    public static void Draw()
    {
        grid.Draw();
    }

    public static string Tostring()
    {
        // Float values are formatted with the invariant culture, so the decimal mark does not
        // depend on the machine's locale. SectorX and SectorZ show the low-corner cell from the
        // last HashPlayer call, not the cell of the player's centre.
        return "Cell size: " + sectorSize.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine
            + "Min: " + min.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine
            + "Max: " + max.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine
            + "GridWidth: " + gridWidth.ToString() + Environment.NewLine
            + "PlayerX: " + Globals.player.position.X.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine
            + "PlayerZ: " + Globals.player.position.Z.ToString(System.Globalization.CultureInfo.InvariantCulture) + Environment.NewLine
            + "SectorX: " + Globals.player.sectorX.ToString() + Environment.NewLine
            + "SectorZ: " + Globals.player.sectorZ.ToString() + Environment.NewLine;
    }

    /// <summary>
    /// Area damage against asteroids listed in one cell. Each active asteroid strictly inside
    /// radius is pushed straight away from position and takes damage / 10 using integer division:
    /// 45 becomes 4, and anything under 10 becomes 0.
    /// </summary>
    public static void AEdamageAsteroids(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        int index;

        // Only this cell's bucket is read, so an asteroid listed only in a neighbouring cell is
        // not reached by this call, even when it lies inside radius.
        for (int i = 0; i < hashTable[sectorX, sectorZ].asteroidCount; i++)
        {
            // The bucket holds indices into Globals.asteroidList, so they point at the right
            // asteroids only while that list keeps the order it had at the last HashAllObjects
            // call.
            index = hashTable[sectorX, sectorZ].asteroids[i];
            if (Globals.asteroidList[index].active == true &&
                Vector3.Distance(position, Globals.asteroidList[index].position) < radius)
            {
                // Direction from the blast centre out to the asteroid.
                Vector3 direction = Globals.asteroidList[index].position - position;
                // An asteroid almost on the blast centre has a near-zero direction that gives no
                // usable heading. Setting X to 0.5 makes the length at least 0.5, so the
                // normalized push points mostly along +X.
                if (direction.Length() < 0.1f)
                    direction.X = 0.5f;
                direction.Normalize();
                // The velocity is replaced rather than added to. After normalizing, every hit
                // asteroid moves away at exactly 100, whatever its previous motion.
                Globals.asteroidList[index].velocity = direction * 100;
                Globals.asteroidList[index].TakeDamage((int)(damage/10), from);
                // Text is attributed to the player when from is Globals.player, and to someone
                // else otherwise. It shows the full damage value, not the tenth applied, and uses
                // the cell passed in rather than the asteroid's own cell.
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.asteroidList[index].position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, Globals.asteroidList[index].position, sectorX, sectorZ);
            }
        }
    }
    /// <summary>
    /// Hits every alien ship listed in this cell that is not landing and lies strictly within
    /// radius, applying the full damage. The test here checks landing but not active.
    /// </summary>
    public static void AEdamageAlienShips(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        int index;

        for (int i = 0; i < hashTable[sectorX, sectorZ].alienShipCount; i++)
        {
            index = hashTable[sectorX, sectorZ].alienShips[i];
            // Distance is measured centre to centre, so a target's collision radius does not
            // extend the reach of the blast.
            if (Globals.alienShipList[index].landing == false &&
                Vector3.Distance(position, Globals.alienShipList[index].position) < radius)
            {
                Globals.alienShipList[index].TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.alienShipList[index].position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, Globals.alienShipList[index].position, sectorX, sectorZ);
            }
        }
    }
    /// <summary>
    /// Geonoids use the same test as alien ships: not landing and strictly within radius, with full
    /// damage.
    /// </summary>
    public static void AEdamageGeonoids(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        int index;

        for (int i = 0; i < hashTable[sectorX, sectorZ].geonoidCount; i++)
        {
            index = hashTable[sectorX, sectorZ].geonoids[i];
            if (Globals.geonoidList[index].landing == false &&
                Vector3.Distance(position, Globals.geonoidList[index].position) < radius)
            {
                Globals.geonoidList[index].TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.geonoidList[index].position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, Globals.geonoidList[index].position, sectorX, sectorZ);
            }
        }
    }
    /// <summary>
    /// Pirate ships must be active, not landing and strictly within radius to take the full damage.
    /// </summary>
    public static void AEdamagePirateShips(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        int index;

        for (int i = 0; i < hashTable[sectorX, sectorZ].pirateShipCount; i++)
        {
            index = hashTable[sectorX, sectorZ].pirateShips[i];
            if (Globals.pirateShipList[index].active == true &&
                Globals.pirateShipList[index].landing == false &&
                Vector3.Distance(position, Globals.pirateShipList[index].position) < radius)
            {
                Globals.pirateShipList[index].TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.pirateShipList[index].position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, Globals.pirateShipList[index].position, sectorX, sectorZ);
            }
        }
    }
    /// <summary>
    /// Alien stations use the same three-part test as pirate ships, reading the alienStations
    /// bucket of this cell.
    /// </summary>
    public static void AEdamageAlienStations(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        int index;

        for (int i = 0; i < hashTable[sectorX, sectorZ].alienStationCount; i++)
        {
            index = hashTable[sectorX, sectorZ].alienStations[i];
            if (Globals.alienStationList[index].active == true &&
                Globals.alienStationList[index].landing == false &&
                Vector3.Distance(position, Globals.alienStationList[index].position) < radius)
            {
                Globals.alienStationList[index].TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.alienStationList[index].position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, Globals.alienStationList[index].position, sectorX, sectorZ);
            }
        }
    }
    /// <summary>
    /// Pirate stations use the same three-part test, reading the pirateStations bucket of this
    /// cell.
    /// </summary>
    public static void AEdamagePirateStations(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        int index;

        for (int i = 0; i < hashTable[sectorX, sectorZ].pirateStationCount; i++)
        {
            index = hashTable[sectorX, sectorZ].pirateStations[i];
            if (Globals.pirateStationList[index].active == true &&
                Globals.pirateStationList[index].landing == false &&
                Vector3.Distance(position, Globals.pirateStationList[index].position) < radius)
            {
                Globals.pirateStationList[index].TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.pirateStationList[index].position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, Globals.pirateStationList[index].position, sectorX, sectorZ);
            }
        }
    }

    /// <summary>
    /// Scans the whole spaceBlobList rather than a bucket, so any active blob in the world within
    /// radius is hit. The cell arguments only place the floating text.
    /// </summary>
    public static void AEdamageSpaceBlob(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        foreach (SpaceBlob sb in Globals.spaceBlobList)
        {
            if (sb.active == true && Vector3.Distance(sb.position, position) < radius)
            {
                sb.TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, sb.position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, sb.position, sectorX, sectorZ);
            }
        }
    }

    /// <summary>
    /// Like the space blob version, this scans all of alienSuperEliteList. The cell arguments only
    /// place the damage text.
    /// </summary>
    public static void AEdamageSuperElites(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        foreach (AlienSuperElite se in Globals.alienSuperEliteList)
        {
            if (se.active == true && Vector3.Distance(se.position, position) < radius)
            {
                se.TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, se.position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, se.position, sectorX, sectorZ);
            }
        }
    }

    /// <summary>
    /// Alien drones are found by scanning the full global list too. Each active drone strictly
    /// within radius takes the full damage.
    /// </summary>
    public static void AEdamageAlienDrones(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        foreach (AlienDrone ad in Globals.alienDroneList)
        {
            if (ad.active == true && Vector3.Distance(ad.position, position) < radius)
            {
                ad.TakeDamage(damage, from);
                if (from == Globals.player)
                    UIManager.SpawnFloatingTextDamageByPlayer(damage, ad.position, sectorX, sectorZ);
                else
                    UIManager.SpawnFloatingTextDamageByOther(damage, ad.position, sectorX, sectorZ);
            }
        }
    }

    /// <summary>
    /// Any active wisp strictly within radius is passed to Die with the source, whatever the damage
    /// value. No floating text is spawned.
    /// </summary>
    public static void AEdamageNebulaWisps(int sectorX, int sectorZ, Vector3 position, float radius, int damage, GameObject from)
    {
        foreach (NebulaWisp nw in Globals.nebulaWispList)
        {
            if (nw.active == true && Vector3.Distance(nw.position, position) < radius)
            {
                nw.Die(from);
            }
        }
    }
}
