/*
 * Holds lists of integer indexes, one list per kind of game object. Each list is a fixed-size
 * array paired with a count field: entries below the count are live, and the Add methods append at
 * the count. The constructor sets each capacity once from the Globals maximums. ClearAllObjects
 * empties every list at once by zeroing the counts, so the bucket is refilled without allocating.
 * RemoveStation is the only method that takes a single entry out of a list.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class HashBucket
{
    // Object Counters
    public int stationCount;
    public int alienStationCount;
    public int pirateStationCount;
    public int playerProjectileCount;
    public int playerWarheadCount;
    public int alienProjectileCount;
    public int pirateProjectileCount;
    public int npcProjectileCount;
    public int spaceBlobProjectileCount;
    public int otherPlayerProjectileCount;
    public int otherPlayerWarheadCount;
    public int geonoidProjectileCount;
    public int asteroidCount;
    public int impactCount;
    public int floatingTextCount;
    public int playerShipCount;
    public int alienShipCount;
    public int pirateShipCount;
    public int npcShipCount;
    public int repairDroneCount;
    public int otherPlayerCount;
    public int spaceBlobCount;
    public int alienSuperEliteCount;
    public int pirateSuperEliteCount;
    public int alienDroneCount;
    public int geonoidCount;

    // Object Arrays
    public int[] stations;
    public int[] alienStations;
    public int[] pirateStations;
    public int[] playerProjectiles;
    public int[] playerWarheads;
    public int[] alienProjectiles;
    public int[] pirateProjectiles;
    public int[] npcProjectiles;
    public int[] spaceBlobProjectiles;
    public int[] otherPlayerProjectiles;
    public int[] otherPlayerWarheads;
    public int[] geonoidProjectiles;
    public int[] asteroids;
    public int[] impacts;
    public int[] floatingText;
    /// <summary>
    /// weaponPickups is allocated but has no counter or Add method in this class.
    /// </summary>
    public int[] weaponPickups;
    public int[] playerShips;
    public int[] alienShips;
    public int[] pirateShips;
    public int[] npcShips;
    public int[] repairDrones;
    public int[] otherPlayers;
    public int[] spaceBlobs;
    public int[] alienSuperElites;
    public int[] pirateSuperElites;
    public int[] alienDrones;
    public int[] geonoids;
    
    // Constructor
    public HashBucket()
	{
        // Init Arrays of Object Indexes
        this.stations = new int[Globals.maxStations];
        this.alienStations = new int[Globals.maxAlienStations];
        this.pirateStations = new int[Globals.maxPirateStations];
        this.playerProjectiles = new int[Globals.maxPlayerProjectiles];
        this.playerWarheads = new int[Globals.maxPlayerWarheads];
        this.alienProjectiles = new int[Globals.maxAlienProjectiles];
        this.pirateProjectiles = new int[Globals.maxPirateProjectiles];
        this.npcProjectiles = new int[Globals.maxNPCProjectiles];
        this.spaceBlobProjectiles = new int[Globals.maxSpaceBlobProjectiles];
        this.otherPlayerProjectiles = new int[Globals.maxOtherPlayerProjectiles];
        this.otherPlayerWarheads = new int[Globals.maxOtherPlayerWarheads];
        this.geonoidProjectiles = new int[Globals.maxGeonoidProjectiles];
        this.asteroids = new int[Globals.maxAsteroids];
        this.impacts = new int[Globals.maxImpacts];
        this.floatingText = new int[Globals.maxFloatingText];
        this.weaponPickups = new int[Globals.maxWeaponPickups];
        this.playerShips = new int[Globals.maxPlayerShips];
        this.alienShips = new int[Globals.maxAlienShips];
        this.pirateShips = new int[Globals.maxPirateShips];
        this.npcShips = new int[Globals.maxNPCShips];
        this.repairDrones = new int[Globals.maxNPCShips];
        this.otherPlayers = new int[Globals.maxOtherPlayers];
        this.spaceBlobs = new int[Globals.maxSpaceBlobs];
        this.alienSuperElites = new int[Globals.maxAlienSuperElites];
        this.pirateSuperElites = new int[Globals.maxPirateShips];
        this.alienDrones = new int[Globals.maxAlienSuperElites * 10];
        this.geonoids = new int[Globals.maxGeonoids];
    }

    /// <summary>
    /// Only the counts are reset; the arrays are left as they are and later Adds overwrite them
    /// from slot 0. weaponPickups has no counter, so it is unaffected.
    /// </summary>
    public void ClearAllObjects()
    {
        this.stationCount = 0;
        this.alienStationCount = 0;
        this.pirateStationCount = 0;
        this.playerProjectileCount = 0;
        this.playerWarheadCount = 0;
        this.alienProjectileCount = 0;
        this.pirateProjectileCount = 0;
        this.npcProjectileCount = 0;
        this.spaceBlobProjectileCount = 0;
        this.otherPlayerProjectileCount = 0;
        this.otherPlayerWarheadCount = 0;
        this.geonoidProjectileCount = 0;
        this.asteroidCount = 0;
        this.impactCount = 0;
        this.floatingTextCount = 0;
        this.playerShipCount = 0;
        this.alienShipCount = 0;
        this.pirateShipCount = 0;
        this.npcShipCount = 0;
        this.repairDroneCount = 0;
        this.otherPlayerCount = 0;
        this.spaceBlobCount = 0;
        this.alienSuperEliteCount = 0;
        this.pirateSuperEliteCount = 0;
        this.alienDroneCount = 0;
        this.geonoidCount = 0;
    }

    #region Add and Get Methods for Objects
    /// <summary>
    /// Each Add method stores the index in the next free slot and then increments the count, so
    /// entries stay in insertion order. Nothing checks for duplicates, so adding the same index
    /// twice gives two entries.
    /// </summary>
    public void AddPlayerShip(int index)
    {
        this.playerShips[this.playerShipCount] = index;
        this.playerShipCount++;
    }

    public void AddOtherPlayer(int index)
    {
        this.otherPlayers[this.otherPlayerCount] = index;
        this.otherPlayerCount++;
    }

    public void AddGeonoid(int index)
    {
        this.geonoids[this.geonoidCount] = index;
        this.geonoidCount++;
    }

    public void AddAlienShip(int index)
    {
        this.alienShips[this.alienShipCount] = index;
        this.alienShipCount++;
    }

    /// <summary>
    /// alienDrones has ten times maxAlienSuperElites slots, so up to ten drones per possible super
    /// elite can be added before the array is full.
    /// </summary>
    public void AddAlienDrone(int index)
    {
        this.alienDrones[this.alienDroneCount] = index;
        this.alienDroneCount++;
    }

    public void AddAlienSuperElite(int index)
    {
        this.alienSuperElites[this.alienSuperEliteCount] = index;
        this.alienSuperEliteCount++;
    }

    public void AddPirateShip(int index)
    {
        this.pirateShips[this.pirateShipCount] = index;
        this.pirateShipCount++;
    }

    public void AddPirateSuperElite(int index)
    {
        this.pirateSuperElites[this.pirateSuperEliteCount] = index;
        this.pirateSuperEliteCount++;
    }

    public void AddNPCShip(int index)
    {
        this.npcShips[this.npcShipCount] = index;
        this.npcShipCount++;
    }

    /// <summary>
    /// repairDrones shares its capacity with npcShips, using maxNPCShips rather than a maximum of
    /// its own.
    /// </summary>
    public void AddRepairDrone(int index)
    {
        this.repairDrones[this.repairDroneCount] = index;
        this.repairDroneCount++;
    }

    public void AddSpaceBlob(int index)
    {
        this.spaceBlobs[this.spaceBlobCount] = index;
        this.spaceBlobCount++;
    }

    public void AddStation(int index)
    {
        this.stations[this.stationCount] = index;
        this.stationCount++;
    }

    /// <summary>
    /// Removes the first stored entry equal to index by moving the entry at the new last live
    /// position into its slot, so order is not kept. Example: stations 7, 3, 9 with count 3, then
    /// RemoveStation(3), gives count 2 and live entries 7, 9. Removing the last live entry copies
    /// it onto itself, and removing the only station just sets the count to 0. An index that is not
    /// found, or a call on an empty list, changes nothing.
    /// </summary>
    public void RemoveStation(int index)
    {
        if (this.stationCount > 0)
        {
            for (int i = 0; i < this.stations.Length; i++)
            {
                if (this.stations[i] == index)
                {
                    this.stationCount--;

                    // No stations left
                    if (this.stationCount <= 0)
                    {
                        break;
                    }

                    // stationCount now points at the last live entry, which fills the hole.
                    this.stations[i] = this.stations[this.stationCount];

                    // Station at Index Removed
                    break;
                }
            }
        }
    }

    public void AddAlienStation(int index)
    {
        this.alienStations[this.alienStationCount] = index;
        this.alienStationCount++;
    }

    public void AddPirateStation(int index)
    {
        this.pirateStations[this.pirateStationCount] = index;
        this.pirateStationCount++;
    }

    public void AddAsteroid(int index)
    {
        this.asteroids[this.asteroidCount] = index;
        this.asteroidCount++;
    }

    public void AddPlayerProjectile(int index)
    {
        this.playerProjectiles[this.playerProjectileCount] = index;
        this.playerProjectileCount++;
    }

    public void AddPlayerWarhead(int index)
    {
        this.playerWarheads[this.playerWarheadCount] = index;
        this.playerWarheadCount++;
    }

    public void AddNPCProjectile(int index)
    {
        this.npcProjectiles[this.npcProjectileCount] = index;
        this.npcProjectileCount++;
    }

    public void AddAlienProjectile(int index)
    {
        this.alienProjectiles[this.alienProjectileCount] = index;
        this.alienProjectileCount++;
    }

    public void AddPirateProjectile(int index)
    {
        this.pirateProjectiles[this.pirateProjectileCount] = index;
        this.pirateProjectileCount++;
    }

    public void AddGeonoidProjectile(int index)
    {
        this.geonoidProjectiles[this.geonoidProjectileCount] = index;
        this.geonoidProjectileCount++;
    }

    public void AddSpaceBlobProjectile(int index)
    {
        this.spaceBlobProjectiles[this.spaceBlobProjectileCount] = index;
        this.spaceBlobProjectileCount++;
    }

    public void AddOtherPlayerProjectile(int index)
    {
        this.otherPlayerProjectiles[this.otherPlayerProjectileCount] = index;
        this.otherPlayerProjectileCount++;
    }

    public void AddOtherPlayerWarhead(int index)
    {
        this.otherPlayerWarheads[this.otherPlayerWarheadCount] = index;
        this.otherPlayerWarheadCount++;
    }

    public void AddImpact(int index)
    {
        this.impacts[this.impactCount] = index;
        this.impactCount++;
    }

    /// <summary>
    /// Like the other Add methods, this appends at floatingTextCount with no capacity check beyond
    /// the array's own bounds.
    /// </summary>
    public void AddFloatingText(int index)
    {
        this.floatingText[this.floatingTextCount] = index;
        this.floatingTextCount++;
    }
    #endregion
}
