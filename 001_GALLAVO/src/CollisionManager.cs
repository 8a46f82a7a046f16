/*
 * Keeps ships, stations, asteroids, drones and projectiles inside the system's limits and resolves
 * contacts between them, reading and writing the shared object lists in Globals. CollideAllObjects
 * drives a pass. It first clamps or retires objects through BoundAllObjects and the Bound*
 * helpers. It then has SpatialHashManager rebuild its grid of per-sector buckets, runs a few
 * checks that scan whole lists, and finally sweeps every grid cell. Inside a cell, each Collide*
 * pair test reads index arrays and counts from that cell's bucket and looks the objects up by
 * index in the Globals lists. On contact it applies damage, retires projectiles by clearing
 * active, pushes bodies apart, and raises sound, floating text and impact effects. Apart from the
 * whole-list checks, two objects are only tested against each other when they share a bucket, so
 * the hash has to be rebuilt after movement and bounding and before any cell test runs.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class CollisionManager
{
    /// <summary>
    /// called once a frame. clamps all objects to the system boundaries and retires projectiles that leave it
    /// </summary>
    public static void BoundAllObjects()
    {
        // BOUND SHIPS

        if (Globals.player.active)
            CollisionManager.BoundPlayer(Globals.player);

        // do other players too
        foreach (OtherPlayer p in Globals.otherPlayerList)
        {
            if (p.active)
            {
                // An other player's drone is clamped only while that player is active and the
                // drone has been purchased; an unpurchased drone keeps whatever position it had.
                CollisionManager.BoundObject(p);

                // player's drone
                if (p.drone.purchased)
                    CollisionManager.BoundObject(p.drone);

            }
        }

        // npcShipList is walked by index rather than foreach. Each active NPC ship gets the plain
        // clamp with no change to its behaviour, unlike the alien and pirate ships below.
        for (int i = 0; i < Globals.npcShipList.Count; i++)
        {
            NPCShip s = Globals.npcShipList[i];
            if (s.active)
                CollisionManager.BoundObject(s);
        }

        // Repair drones, space blobs and geonoids are clamped the same way as NPC ships; only
        // their X and Z change.
        foreach (RepairDrone s in Globals.repairDroneList)
        {
            if (s.active)
                CollisionManager.BoundObject(s);
        }

        foreach (SpaceBlob s in Globals.spaceBlobList)
        {
            if (s.active)
                CollisionManager.BoundObject(s);
        }

        foreach (AlienShip s in Globals.alienShipList)
        {
            if (s.active)
            {
                // BoundAlien clamps and also switches the alien's combat mode whenever it had to
                // move it.
                CollisionManager.BoundAlien(s);
            }
        }

        foreach (AlienSuperElite s in Globals.alienSuperEliteList)
        {
            // Super elites bounce: BoundAlienSuperElite negates their velocity when clamped
            // instead of changing their AI.
            if (s.active)
                CollisionManager.BoundAlienSuperElite(s);
        }

        foreach (PirateShip s in Globals.pirateShipList)
        {
            // Pirate ships go through BoundPirate, which mirrors the alien rule and sets the same
            // kamikaze mode on an edge hit.
            if (s.active)
                CollisionManager.BoundPirate(s);
        }

        foreach (Geonoid s in Globals.geonoidList)
        {
            if (s.active)
                CollisionManager.BoundObject(s);
        }

        // BOUND STATIONS

        foreach (AlienStation s in Globals.alienStationList)
        {
            // Stations of both hostile kinds use the plain ship-limit clamp. Stations from
            // Globals.stationList are not bounded here.
            if (s.active)
                CollisionManager.BoundObject(s);

        }

        foreach (PirateStation s in Globals.pirateStationList)
        {
            if (s.active)
                CollisionManager.BoundObject(s);
        }

        // BOUND ASTEROIDS

        foreach (Asteroid s in Globals.asteroidList)
        {
            // Asteroids are clamped like ships. Their velocity is kept, so one drifting outward
            // stays pinned at the limit until its velocity changes.
            if (s.active)
                CollisionManager.BoundObject(s);
        }

        // BOUND PROJECTILES

        // player projectiles
        foreach (CPPNProjectile p in Globals.playerProjectileList)
        {
            // A projectile past the projectile limits is deactivated rather than moved back, so it
            // stops taking part in the collision tests that check active.
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // other players' projectiles
        foreach (OtherPlayerCPPNProjectile p in Globals.otherPlayerProjectileList)
        {
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // player warheads
        foreach (Warhead p in Globals.playerWarheadList)
        {
            // Warheads are not simply switched off at the edge; BoundWarhead calls Detonate on
            // them instead.
            if (p.active)
                CollisionManager.BoundWarhead(p);
        }

        // other players' warheads
        foreach (OtherPlayerWarhead p in Globals.otherPlayerWarheadList)
        {
            // Other players' warheads follow the same detonate-at-edge rule through their own
            // helper, since they are a separate type.
            if (p.active)
                CollisionManager.BoundOtherPlayerWarhead(p);
        }

        // NPC projectiles
        foreach (NPCProjectile p in Globals.npcProjectileList)
        {
            // NPC, alien, pirate, blob and geonoid projectiles all share BoundProjectile through
            // the BaseProjectile parameter.
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // alien projectiles
        foreach (AlienProjectile p in Globals.alienProjectileList)
        {
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // pirate
        foreach (PirateProjectile p in Globals.pirateProjectileList)
        {
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // blob
        foreach (SpaceBlobProjectile p in Globals.spaceBlobProjectileList)
        {
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // geonoid
        foreach (GeonoidProjectile p in Globals.geonoidProjectileList)
        {
            if (p.active)
                CollisionManager.BoundProjectile(p);
        }

        // DRONES
        foreach (AlienDrone p in Globals.alienDroneList)
        {
            // Alien drones use BoundDrone, which flips their loiterOffset when they are pulled
            // back.
            if (p.active)
                CollisionManager.BoundDrone(p);
        }
    }

    /// <summary>
    /// Moves asteroids, all listed projectile kinds, NPC, alien, pirate and super elite ships,
    /// blobs, alien drones, geonoids, the player and the player's drone to random X and Z positions
    /// between -1,000,000 and 1,000,000, then fires the player's primary weapon. Y is left as it
    /// was. None of the loops check active, so inactive entries are moved too. Active objects
    /// placed beyond the limits are clamped or retired the next time BoundAllObjects runs.
    /// </summary>
    private static void DoHardCoreCollisionTesting()
    {
        foreach (Asteroid a in Globals.asteroidList)
        {
            // X and Z are drawn independently from the same range, so positions fill a square
            // centred on the origin rather than a circle.
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (CPPNProjectile a in Globals.playerProjectileList)
        {
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (OtherPlayerCPPNProjectile a in Globals.otherPlayerProjectileList)
        {
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (AlienProjectile a in Globals.alienProjectileList)
        {
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (PirateProjectile a in Globals.pirateProjectileList)
        {
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (NPCProjectile a in Globals.npcProjectileList)
        {
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (SpaceBlobProjectile a in Globals.spaceBlobProjectileList)
        {
            a.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            a.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (NPCShip s in Globals.npcShipList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (AlienShip s in Globals.alienShipList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (PirateShip s in Globals.pirateShipList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (SpaceBlob s in Globals.spaceBlobList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (AlienSuperElite s in Globals.alienSuperEliteList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (AlienDrone s in Globals.alienDroneList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (Geonoid s in Globals.geonoidList)
        {
            s.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            s.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        foreach (GeonoidProjectile p in Globals.geonoidProjectileList)
        {
            p.position.X = RNG.GetRandomFloat(-1000000, 1000000);
            p.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        }
        // The player and its drone are moved even when the drone has not been purchased, since no
        // purchased check is made here.
        Globals.player.position.X = RNG.GetRandomFloat(-1000000, 1000000);
        Globals.player.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        Globals.player.drone.position.X = RNG.GetRandomFloat(-1000000, 1000000);
        Globals.player.drone.position.Z = RNG.GetRandomFloat(-1000000, 1000000);
        Globals.player.FirePrimaryWeapon();
    }

    /// <summary>
    /// Clamps the player one axis at a time. X and Z are handled independently, so a ship past a
    /// corner is pulled back on both. For each axis that needs clamping, the edge-of-system
    /// priority message is queued and the sector grid is switched on, so a corner hit queues two
    /// messages in one call. Afterwards, the drone of Globals.player is clamped with the same
    /// limits, but without a message or a grid change, and only while it is purchased.
    /// </summary>
    public static void BoundPlayer(Player p)
    {
        // Only position is changed; velocity is kept, so a player still thrusting outward is
        // pulled back to the limit and shown the message again on each pass that it crosses.
        if (p.position.X > SpatialHashManager.shipBoundingMaxX)
        {
            p.position.X = SpatialHashManager.shipBoundingMaxX;
            MessageQueue.AddPriorityBigMessage("Edge of system (sector grid can be toggled on/off).");
            // This method only ever sets drawGrid to true; nothing in this file switches it back
            // off.
            Globals.drawGrid = true;
        }
        else if (p.position.X < SpatialHashManager.shipBoundingMinX)
        {
            p.position.X = SpatialHashManager.shipBoundingMinX;
            MessageQueue.AddPriorityBigMessage("Edge of system (sector grid can be toggled on/off).");
            Globals.drawGrid = true;
        }

        if (p.position.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            p.position.Z = SpatialHashManager.shipBoundingMaxZ;
            MessageQueue.AddPriorityBigMessage("Edge of system (sector grid can be toggled on/off).");
            Globals.drawGrid = true;
        }
        else if (p.position.Z < SpatialHashManager.shipBoundingMinZ)
        {
            p.position.Z = SpatialHashManager.shipBoundingMinZ;
            MessageQueue.AddPriorityBigMessage("Edge of system (sector grid can be toggled on/off).");
            Globals.drawGrid = true;
        }

        // The drone check reads Globals.player rather than the parameter p, so the drone clamped
        // is the global player's drone.
        if (Globals.player.drone.purchased)
        {
            // player's drone
            if (Globals.player.drone.position.X > SpatialHashManager.shipBoundingMaxX)
            {
                Globals.player.drone.position.X = SpatialHashManager.shipBoundingMaxX;
            }
            else if (Globals.player.drone.position.X < SpatialHashManager.shipBoundingMinX)
            {
                Globals.player.drone.position.X = SpatialHashManager.shipBoundingMinX;
            }

            if (Globals.player.drone.position.Z > SpatialHashManager.shipBoundingMaxZ)
            {
                Globals.player.drone.position.Z = SpatialHashManager.shipBoundingMaxZ;
            }
            else if (Globals.player.drone.position.Z < SpatialHashManager.shipBoundingMinZ)
            {
                Globals.player.drone.position.Z = SpatialHashManager.shipBoundingMinZ;
            }
        }
    }

    /// <summary>
    /// Clamps a GameObject's X and Z into the ship limits without touching Y, velocity or any other
    /// state. Example: with a maximum X of 500000, an object at X 510000 is set to 500000, and its
    /// Z is then checked separately against its own pair of limits.
    /// </summary>
    public static void BoundObject(GameObject obj)
    {
        if (obj.position.X > SpatialHashManager.shipBoundingMaxX)
        {
            obj.position.X = SpatialHashManager.shipBoundingMaxX;

        }
        else if (obj.position.X < SpatialHashManager.shipBoundingMinX)
        {
            obj.position.X = SpatialHashManager.shipBoundingMinX;
        }

        if (obj.position.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            obj.position.Z = SpatialHashManager.shipBoundingMaxZ;
        }
        else if (obj.position.Z < SpatialHashManager.shipBoundingMinZ)
        {
            obj.position.Z = SpatialHashManager.shipBoundingMinZ;
        }
    }

    /// <summary>
    /// Same clamp as BoundObject, but against the projectile limits. Objects passed here are held
    /// at the edge, whereas BoundProjectile deactivates projectiles once they leave those same
    /// limits.
    /// </summary>
    public static void BoundEffect(GameObject obj)
    {
        if (obj.position.X > SpatialHashManager.projectileBoundingMaxX)
        {
            obj.position.X = SpatialHashManager.projectileBoundingMaxX;
        }
        else if (obj.position.X < SpatialHashManager.projectileBoundingMinX)
        {
            obj.position.X = SpatialHashManager.projectileBoundingMinX;
        }

        if (obj.position.Z > SpatialHashManager.projectileBoundingMaxZ)
        {
            obj.position.Z = SpatialHashManager.projectileBoundingMaxZ;
        }
        else if (obj.position.Z < SpatialHashManager.projectileBoundingMinZ)
        {
            obj.position.Z = SpatialHashManager.projectileBoundingMinZ;
        }
    }

    /// <summary>
    /// Clamps an alien ship to the ship limits and, for each axis it had to clamp, sets
    /// aiCombatType to kamikaze. Nothing in this method restores the previous mode, so the change
    /// outlasts the clamp. Only the edge contact triggers it; an alien well inside the limits keeps
    /// whatever mode it has.
    /// </summary>
    public static void BoundAlien(AlienShip s)
    {
        if (s.position.X > SpatialHashManager.shipBoundingMaxX)
        {
            s.position.X = SpatialHashManager.shipBoundingMaxX;

            RNG.GetRandomInt(1, 10);

            // The mode is assigned after the position is corrected, so the alien starts its new
            // behaviour from the limit, not from beyond it.
            s.aiCombatType = AICombatType.kamikaze;
        }
        else if (s.position.X < SpatialHashManager.shipBoundingMinX)
        {
            s.position.X = SpatialHashManager.shipBoundingMinX;
            s.aiCombatType = AICombatType.kamikaze;
        }

        if (s.position.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMaxZ;
            s.aiCombatType = AICombatType.kamikaze;
        }
        else if (s.position.Z < SpatialHashManager.shipBoundingMinZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMinZ;
            s.aiCombatType = AICombatType.kamikaze;
        }
    }

    /// <summary>
    /// Clamps a super elite and negates its whole velocity vector for each axis it clamps. The X
    /// and Z components both flip, not just the one pointing into the wall. Example: velocity (10,
    /// 0, -5) clamped on X only becomes (-10, 0, 5). A corner hit that clamps both axes negates the
    /// vector twice, which leaves it as it was.
    /// </summary>
    public static void BoundAlienSuperElite(AlienSuperElite s)
    {
        if (s.position.X > SpatialHashManager.shipBoundingMaxX)
        {
            s.position.X = SpatialHashManager.shipBoundingMaxX;
            // Multiplying by -1 reverses direction and keeps speed, so the ship moves back inward
            // at the same rate it hit the edge.
            s.velocity *= -1;
        }
        else if (s.position.X < SpatialHashManager.shipBoundingMinX)
        {
            s.position.X = SpatialHashManager.shipBoundingMinX;
            s.velocity *= -1;
        }

        if (s.position.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMaxZ;
            s.velocity *= -1;
        }
        else if (s.position.Z < SpatialHashManager.shipBoundingMinZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMinZ;
            s.velocity *= -1;
        }
    }

    
    /// <summary>
    /// Pirate counterpart of BoundAlien. Each clamped axis sets aiCombatType to kamikaze, and the
    /// previous mode is not restored here. X and Z are checked independently, so a corner hit
    /// clamps both and assigns the mode twice with the same result.
    /// </summary>
    public static void BoundPirate(PirateShip s)
    {
        if (s.position.X > SpatialHashManager.shipBoundingMaxX)
        {
            s.position.X = SpatialHashManager.shipBoundingMaxX;
            s.aiCombatType = AICombatType.kamikaze;

        }
        else if (s.position.X < SpatialHashManager.shipBoundingMinX)
        {
            s.position.X = SpatialHashManager.shipBoundingMinX;
            s.aiCombatType = AICombatType.kamikaze;
        }

        if (s.position.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMaxZ;
            s.aiCombatType = AICombatType.kamikaze;
        }
        else if (s.position.Z < SpatialHashManager.shipBoundingMinZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMinZ;
            s.aiCombatType = AICombatType.kamikaze;
        }
    }
    
    /// <summary>
    /// Clamps an alien drone to the ship limits and negates loiterOffset for each axis it clamps.
    /// An X-only or Z-only hit flips the sign once, while a hit that clamps both axes flips it
    /// twice and leaves it unchanged. Position is corrected before the flip, so the drone starts
    /// from the limit.
    /// </summary>
    public static void BoundDrone(AlienDrone s)
    {
        if (s.position.X > SpatialHashManager.shipBoundingMaxX)
        {
            s.position.X = SpatialHashManager.shipBoundingMaxX;
            s.loiterOffset *= -1;
        }
        else if (s.position.X < SpatialHashManager.shipBoundingMinX)
        {
            s.position.X = SpatialHashManager.shipBoundingMinX;
            s.loiterOffset *= -1;
        }

        if (s.position.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMaxZ;
            s.loiterOffset *= -1;
        }
        else if (s.position.Z < SpatialHashManager.shipBoundingMinZ)
        {
            s.position.Z = SpatialHashManager.shipBoundingMinZ;
            s.loiterOffset *= -1;
        }
    }

    /// <summary>
    /// Deactivates a projectile once its X or Z leaves the projectile limits. Position is left
    /// where it is. Clearing active more than once has no further effect, so a projectile out on
    /// both axes just ends up inactive. Y is not checked.
    /// </summary>
    public static void BoundProjectile(BaseProjectile p)
    {
        if (p.position.X > SpatialHashManager.projectileBoundingMaxX)
        {
            p.active = false;
        }
        else if (p.position.X < SpatialHashManager.projectileBoundingMinX)
        {
            p.active = false;
        }

        if (p.position.Z > SpatialHashManager.projectileBoundingMaxZ)
        {
            p.active = false;
        }
        else if (p.position.Z < SpatialHashManager.projectileBoundingMinZ)
        {
            p.active = false;
        }
    }

    /// <summary>
    /// Handles player warheads that leave the projectile limits by calling Warhead.Detonate instead
    /// of deactivating them, so whatever the detonation does happens at the edge. Position is not
    /// clamped first; the warhead detonates where it stands, possibly slightly outside the limits.
    /// </summary>
    public static void BoundWarhead(Warhead p)
    {
        if (p.position.X > SpatialHashManager.projectileBoundingMaxX)
        {
            p.Detonate();

        }
        else if (p.position.X < SpatialHashManager.projectileBoundingMinX)
        {
            p.Detonate();
        }

        if (p.position.Z > SpatialHashManager.projectileBoundingMaxZ)
        {
            p.Detonate();
        }
        else if (p.position.Z < SpatialHashManager.projectileBoundingMinZ)
        {
            p.Detonate();
        }
    }

    /// <summary>
    /// Other-player version of BoundWarhead. It uses the same limits and test and calls
    /// OtherPlayerWarhead.Detonate when X or Z is outside the projectile limits.
    /// </summary>
    public static void BoundOtherPlayerWarhead(OtherPlayerWarhead p)
    {
        if (p.position.X > SpatialHashManager.projectileBoundingMaxX)
        {
            p.Detonate();
        }
        else if (p.position.X < SpatialHashManager.projectileBoundingMinX)
        {
            p.Detonate();
        }

        if (p.position.Z > SpatialHashManager.projectileBoundingMaxZ)
        {
            p.Detonate();
        }
        else if (p.position.Z < SpatialHashManager.projectileBoundingMinZ)
        {
            p.Detonate();
        }
    }

    /// <summary>
    /// Returns v clamped to the ship limits on X and Z. Vector3 is a struct, so the caller's
    /// variable is not changed and the returned value must be used. Example: (900000, 50, -20) with
    /// X limits of ±500000 returns (500000, 50, -20); Y is never altered.
    /// </summary>
    public static Vector3 BoundVector(Vector3 v)
    {
        if (v.X > SpatialHashManager.shipBoundingMaxX)
        {
            v.X = SpatialHashManager.shipBoundingMaxX;
        }
        else if (v.X < SpatialHashManager.shipBoundingMinX)
        {
            v.X = SpatialHashManager.shipBoundingMinX;
        }

        if (v.Z > SpatialHashManager.shipBoundingMaxZ)
        {
            v.Z = SpatialHashManager.shipBoundingMaxZ;
        }
        else if (v.Z < SpatialHashManager.shipBoundingMinZ)
        {
            v.Z = SpatialHashManager.shipBoundingMinZ;
        }
        return v;
    }

    /// <summary>
    /// Runs one full collision pass in a fixed order. Bounding comes first so the hash is built
    /// from in-bounds positions, with out-of-range projectiles already deactivated. HashAllObjects
    /// then fills the per-cell buckets that the sweep reads. Next come the checks that scan whole
    /// lists, and finally the cell-by-cell sweep. Running a cell test before HashAllObjects would
    /// read buckets from the previous pass.
    /// </summary>
    public static void CollideAllObjects()
    {
        CollisionManager.BoundAllObjects();

        // The buckets hold counts and indices into the Globals lists for each object type. Every
        // (x, z) test below reads them, so this must follow BoundAllObjects and precede the sweep.
        SpatialHashManager.HashAllObjects();

        // detached from any sector
        CollisionManager.CollideBlobsToNPCStations();
        // Super elites are held 20000 from stations by scanning both whole lists, the same way
        // blobs are held 25000 away on the line above.
        CollisionManager.CollideAlienSuperElitesToNPCStations();
        // The repair drone check compares sector coordinates directly instead of using the hash.
        CollisionManager.CollidePlayerToRepairDrones();

        // nebula wisps absorb player projectiles
        CollideNebulaWispsToPlayerProjectiles();

        // SECTOR BY SECTOR-------------------------------

        for (int x = 0; x < SpatialHashManager.gridWidth; x++)
        {
            // Both loops run to gridWidth, so the grid is treated as square: x and z each cover 0
            // to gridWidth - 1, and cell (x, z) is passed to the tests as (i, j).
            for (int z = 0; z < SpatialHashManager.gridWidth; z++)
            {

                // PLAYER -------------------------------------------
                if (Globals.player.active && SpatialHashManager.hashTable[x, z].playerShipCount > 0)
                {
                    // hitting things
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollidePlayerToStations(x, z);
                    // Each test runs only when the bucket holds at least one object of the other
                    // type, so a cell without, say, stations costs just this count check.
                    if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                        CollidePlayerToAlienStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                        CollidePlayerToPirateStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                        CollidePlayerToNPCShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                        CollidePlayerToAlienShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienSuperEliteCount > 0)
                        CollidePlayerToAlienSuperElites(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                        CollidePlayerToPirateShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollidePlayerToAsteroids(x, z);
                    if (SpatialHashManager.hashTable[x, z].spaceBlobCount > 0)
                        CollidePlayerToSpaceBlobs(x, z);

                    // hit by projectiles

                    if (SpatialHashManager.hashTable[x, z].spaceBlobProjectileCount > 0)
                        CollideBlobProjectilesToPlayer(x, z);
                    // The player's whole block is guarded by Globals.player.active, so an inactive
                    // player is neither pushed by bodies nor hit by projectiles in any cell.
                    if (SpatialHashManager.hashTable[x, z].alienProjectileCount > 0)
                        CollideAlienProjectilesToPlayer(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateProjectileCount > 0)
                        CollidePirateProjectilesToPlayer(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidProjectileCount > 0)
                        CollideGeonoidProjectilesToPlayer(x, z);

                    // COLLIDE WITH OTHER PLAYERS____________________________________
                    if (SpatialHashManager.hashTable[x, z].otherPlayerCount > 0)
                        CollidePlayerToOtherPlayers(x, z);
                    // Shots from other players at the local player go through
                    // CollidePlayerToOtherPlayerProjectiles, which applies the PvP zone,
                    // invulnerability and squadron rules.
                    if (SpatialHashManager.hashTable[x, z].otherPlayerProjectileCount > 0)
                        CollidePlayerToOtherPlayerProjectiles(x, z);

                }

                // OTHER PLAYER ------------------------------------------



                if (SpatialHashManager.hashTable[x, z].otherPlayerCount > 0)
                {
                    // projectiles onto other players
                    if (SpatialHashManager.hashTable[x, z].otherPlayerProjectileCount > 0)
                    {
                        // Shots from other players are tested against other players in the same
                        // cell. The callee skips any shot whose owner is the ship being tested.
                        CollideOtherPlayerProjectilesToOtherPlayers(x, z);
                    }

                    // player projectiles onto other players
                    if (SpatialHashManager.hashTable[x, z].playerProjectileCount > 0)
                        CollidePlayerProjectilesToOtherPlayers(x, z);

                    // other players into asteroids
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideOtherPlayersToAsteroids(x, z);

                    // other projectiles onto other players
                    if (SpatialHashManager.hashTable[x, z].alienProjectileCount > 0)
                        CollideAlienProjectilesToOtherPlayers(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateProjectileCount > 0)
                        CollidePirateProjectilesToOtherPlayers(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidProjectileCount > 0)
                        CollideGeonoidProjectilesToOtherPlayers(x, z);
                }

                // PLAYER PROJECTILES _____________________________________________________
                if (SpatialHashManager.hashTable[x, z].playerProjectileCount > 0)
                {
                    // Every test in this block checks the player projectile's active flag, so a
                    // shot that hits a target earlier in this list is skipped by the later tests.
                    // The order of these lines therefore decides which target wins when one shot
                    // overlaps several.
                    if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                        CollidePlayerProjectilesToAlienShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                        CollidePlayerProjectilesToPirateShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidCount > 0)
                        CollidePlayerProjectilesToGeonoids(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienDroneCount > 0)
                        CollidePlayerProjectilesToAlienDrones(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienSuperEliteCount > 0)
                        CollidePlayerProjectilesToAlienSuperElites(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollidePlayerProjectilesToAsteroids(x, z);
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollidePlayerProjectilesToStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                        CollidePlayerProjectilesToAlienStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                        CollidePlayerProjectilesToPirateStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                        CollidePlayerProjectilesToNPCShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].repairDroneCount > 0)
                        CollidePlayerProjectilesToRepairDrones(x, z);
                    // Projectile-against-projectile tests come after the ship and station tests,
                    // so a shot that already struck a ship this pass cannot also cancel an enemy
                    // shot.
                    if (SpatialHashManager.hashTable[x, z].alienProjectileCount > 0)
                        CollidePlayerProjectilesToAlienProjectiles(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateProjectileCount > 0)
                        CollidePlayerProjectilesToPirateProjectiles(x, z);
                    if (SpatialHashManager.hashTable[x, z].spaceBlobCount > 0)
                        CollidePlayerProjectilesToSpaceBlobs(x, z);
                    if (SpatialHashManager.hashTable[x, z].spaceBlobProjectileCount > 0)
                        CollidePlayerProjectilesToBlobProjectiles(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidProjectileCount > 0)
                        CollidePlayerProjectilesToGeonoidProjectiles(x, z);
                    if (SpatialHashManager.hashTable[x, z].otherPlayerProjectileCount > 0)
                        CollidePlayerProjectilesToOtherPlayerProjectiles(x, z);

                }

                // other player projectiles ________________________
                if (SpatialHashManager.hashTable[x, z].otherPlayerProjectileCount > 0)
                {
                    // As with the player's shots, every test here checks the other player's
                    // projectile for active, so the first target in this order that a shot reaches
                    // is the one it affects.
                    if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                        CollideOtherPlayerProjectilesToAlienStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                        CollideOtherPlayerProjectilesToPirateStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideOtherPlayerProjectilesToAsteroids(x, z);
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollideOtherPlayerProjectilesToStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].spaceBlobCount > 0)
                        CollideOtherPlayerProjectilesToSpaceBlobs(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienSuperEliteCount > 0)
                        CollideOtherPlayerProjectilesToAlienSuperElites(x, z);
                    if (SpatialHashManager.hashTable[x, z].spaceBlobProjectileCount > 0)
                        CollideOtherPlayerProjectilesToSpaceBlobProjectiles(x, z);
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                        CollideOtherPlayerProjectilesToNPCShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                        CollideOtherPlayerProjectilesToAlienShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                        CollideOtherPlayerProjectilesToPirateShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidCount > 0)
                        CollideOtherPlayerProjectilesToGeonoids(x, z);
                }

                // NPC Ships _______________________________
                if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                {
                    // NPC ships are separated from each other first, then tested against asteroids
                    // using the separated positions.
                    CollideNPCShips(x, z);

                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideNPCShipsToAsteroids(x, z);
                }

                // NPC Projectiles __________________________
                if (SpatialHashManager.hashTable[x, z].npcProjectileCount > 0)
                {
                    // NPC shots are tested against alien and pirate ships before geonoids,
                    // asteroids, stations, blobs and super elites.
                    if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                        CollideNPCProjectilesToAlienShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                        CollideNPCProjectilesToPirateShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidCount > 0)
                        CollideNPCProjectilesToGeonoids(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideNPCProjectilesToAsteroids(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                        CollideNPCProjectilesToAlienStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                        CollideNPCProjectilesToPirateStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].spaceBlobCount > 0)
                        CollideNPCProjectilesToSpaceBlobs(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienSuperEliteCount > 0)
                        CollideNPCProjectilesToSuperElites(x, z);
                }

                // Alien Ships -------------------------------

                if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                {
                    // Alien ships are separated pairwise before the asteroid test, so the asteroid
                    // push uses the corrected positions.
                    CollideAlienShips(x, z);

                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideAlienShipsToAsteroids(x, z);
                }

                // Alien Projectiles -------------------------

                if (SpatialHashManager.hashTable[x, z].alienProjectileCount > 0)
                {
                    // Alien shots are tested against pirate and NPC ships, asteroids, stations and
                    // pirate stations. Alien stations and other alien ships are not among the
                    // targets.
                    if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                        CollideAlienProjectilesToPirateShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                        CollideAlienProjectilesToNPCShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideAlienProjectilesToAsteroids(x, z);
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollideAlienProjectilesToStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                        CollideAlienProjectilesToPirateStations(x, z);
                }

                // Pirate Ships -------------------------

                if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                {
                    // Pirate ships get the same two-step treatment as aliens: separation among
                    // themselves, then asteroids.
                    CollidePirateShips(x, z);

                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollidePirateShipsToAsteroids(x, z);
                }

                // Pirate Projectiles ------------------------
                if (SpatialHashManager.hashTable[x, z].pirateProjectileCount > 0)
                {
                    // Pirate shots are tested against alien and NPC ships, asteroids, stations and
                    // alien stations; pirate ships and pirate stations are not among the targets.
                    if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                        CollidePirateProjectilesToAlienShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                        CollidePirateProjectilesToNPCShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollidePirateProjectilesToAsteroids(x, z);
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollidePirateProjectilesToStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                        CollidePirateProjectilesToAlienStations(x, z);
                }

                // Geonoids-----------------------------------
                if (SpatialHashManager.hashTable[x, z].geonoidCount > 0 && SpatialHashManager.hashTable[x, z].stationCount > 0)
                    CollideGeonoidsToStations(x, z);

                // Geonoid Projectiles----------------------------
                if (SpatialHashManager.hashTable[x, z].geonoidProjectileCount > 0)
                {
                    // Geonoid shots are only tested here against NPC ships and stations. Their
                    // tests against the player and other players run in the earlier player blocks.
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                    {
                        CollideGeonoidProjectilesToNPCShips(x, z);
                    }
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                    {
                        CollideGeonoidProjectilesToStations(x, z);
                    }
                }

                // Space Blob Projectiles --------------------
                if (SpatialHashManager.hashTable[x, z].spaceBlobProjectileCount > 0)
                {
                    // Blob shots are tested against every ship, station and asteroid type in the
                    // cell. Their hit on the local player is handled in the player block above.
                    if (SpatialHashManager.hashTable[x, z].alienShipCount > 0)
                        CollideBlobProjectilesToAlienShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateShipCount > 0)
                        CollideBlobProjectilesToPirateShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].geonoidCount > 0)
                        CollideBlobProjectilesToGeonoids(x, z);
                    if (SpatialHashManager.hashTable[x, z].npcShipCount > 0)
                        CollideBlobProjectilesToNPCShips(x, z);
                    if (SpatialHashManager.hashTable[x, z].alienStationCount > 0)
                        CollideBlobProjectilesToAlienStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].pirateStationCount > 0)
                        CollideBlobProjectilesToPirateStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollideBlobProjectilesToStations(x, z);
                    if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                        CollideBlobProjectilesToAsteroids(x, z);
                }

                // Asteroids ---------------------------------

                if (SpatialHashManager.hashTable[x, z].asteroidCount > 0)
                {
                    // Asteroids come last in the cell, after every ship and projectile test has
                    // had a chance to move or damage them.
                    CollideAsteroids(x, z);

                    if (SpatialHashManager.hashTable[x, z].stationCount > 0)
                        CollideAsteroidsToStations(x, z);
                }

            }
        }

    }

    /// <summary>
    /// Keeps every active space blob at least 25000 from every active station by scanning both
    /// whole lists, not the buckets, so the test works across cell borders. A blob inside that
    /// radius is moved onto the 25000 sphere around the station, along the station-to-blob
    /// direction; its velocity is untouched. Example: station at the origin and blob at (0, 0,
    /// 10000) give direction (0, 0, 1), so the blob is set to (0, 0, 25000).
    /// </summary>
    public static void CollideBlobsToNPCStations()
    {
        float blobStationCollisionDistance = 25000;

        foreach (SpaceBlob c in Globals.spaceBlobList)
        {
            if (c.active)
            {
                foreach (Station c2 in Globals.stationList)
                {
                    if (c2.active)
                    {
                        // The test uses full 3D distance, so a height difference counts toward the
                        // 25000 clearance.
                        if (Vector3.Distance(c.position, c2.position) < blobStationCollisionDistance)
                        {
                            // move away from the station's center
                            Vector3 tempVec = c.position - c2.position;

                            // avoid a divide by zero with normalizing
                            if (tempVec.Length() < 0.01)
                                tempVec = Vector3.UnitZ;

                            // When the blob sits on the station's centre, the fallback direction
                            // is +Z, so the blob lands at the station position plus (0, 0, 25000).
                            tempVec.Normalize();
                            tempVec *= blobStationCollisionDistance;
                            c.position = c2.position + tempVec;
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Tests the blob projectiles in cell (i, j) against the player using 3D distance and a fixed
    /// range of 3500. A hit damages the player, shows damage text, retires the projectile, plays
    /// the ship-damage sound, spawns an impact and knocks the player away from the projectile. It
    /// then applies one of three disruptions, chosen by a blob's spaceBlobColor. The projectile's
    /// active flag is not tested in this method.
    /// </summary>
    public static void CollideBlobProjectilesToPlayer(int i, int j)
    {
        int a, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            p = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];
            distance = Vector3.Distance(Globals.spaceBlobProjectileList[p].position, Globals.player.position);
            // The lower bound keeps the knock-back direction from being normalised at near-zero
            // length. A projectile within 0.1 of the player's centre is therefore not counted.
            if (distance < collisionDistance && distance > 0.1f)
            {
                // The projectile's owner is passed as the damage source, so whatever
                // Player.TakeDamage does with its attacker sees the blob that fired.
                Globals.player.TakeDamage(Globals.spaceBlobProjectileList[p].damage, Globals.spaceBlobProjectileList[p].owner);

                // also tell the player he was hit
                UIManager.SpawnFloatingTextDamageToPlayer(Globals.spaceBlobProjectileList[p].damage, Globals.spaceBlobProjectileList[p].position, i, j);

                Globals.spaceBlobProjectileList[p].active = false;

                SoundManager.ShipDamaged(i, j);

                SpawnManager.SpawnProjectileImpact(Globals.spaceBlobProjectileList[p].position, Globals.spaceBlobProjectileList[p].color, i, j);

                // bump the player
                Vector3 tempVec = Globals.player.position - Globals.spaceBlobProjectileList[p].position;
                tempVec.Normalize();

                // Velocity is replaced, not added to. Whatever speed the player had becomes 30
                // directly away from the projectile. Example: player at (100, 0, 0) and projectile
                // at the origin give velocity (30, 0, 0).
                Globals.player.velocity = tempVec * 30;

                // apply a special effect based on the blob's color
                if (Globals.spaceBlobList[0].spaceBlobColor == SpaceBlobColor.Red)
                {
                    // knock the weapon's cooldown timer negative
                    int weaponIndex = Globals.player.selectedWeaponIndex;

                    // Only the selected weapon is affected. The value is assigned rather than
                    // subtracted, so a second hit before the timer recovers resets it to -500
                    // instead of pushing it lower.
                    Globals.player.weaponArray[weaponIndex].cooldownTimer = -500;

                    // This text is placed in the player's own sector, whereas the damage text
                    // above uses the cell being swept.
                    UIManager.SpawnFloatingTextMessage("WEAPON DISRUPT", Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);
                }
                else if (Globals.spaceBlobList[0].spaceBlobColor == SpaceBlobColor.Green)
                {
                    // kill the player's momentum
                    Globals.player.velocity *= 0;

                    // knock the player up to 45 degrees off track
                    Globals.player.yaw += MathHelper.ToRadians(RNG.GetRandomFloat(-45, 45));

                    // Zeroing velocity cancels the 30-unit knock-back set just above. In this
                    // branch the ship is left stationary, turned by a random angle between -45 and
                    // 45 degrees.
                    UIManager.SpawnFloatingTextMessage("ENGINE DISRUPT", Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);
                }
                else
                {
                    // knock out the player's teleporter
                    Globals.player.TeleporterDisrupt();

                    // Any colour other than Red or Green reaches this branch; the effect itself is
                    // left to Player.TeleporterDisrupt.
                    UIManager.SpawnFloatingTextMessage("TELEPORT DISRUPT", Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);

                }
            }
        }
    }

    /// <summary>
    /// Pairs each blob projectile with each asteroid in the cell. A hit counts when the 3D distance
    /// is below the sum of the two collisionRadius values. On a hit, the asteroid takes the
    /// projectile's damage, the projectile is retired and half of the projectile's velocity is
    /// added to the asteroid's. Example: radii 500 and 2000 give a range of 2500, and a projectile
    /// moving at (0, 0, 80) adds (0, 0, 40).
    /// </summary>
    public static void CollideBlobProjectilesToAsteroids(int i, int j)
    {
        // compare all the blob projectiles with all the asteroids
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (int b = 0; b < SpatialHashManager.hashTable[i, j].asteroidCount; b++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];
                n = SpatialHashManager.hashTable[i, j].asteroids[b];
                float distance = Vector3.Distance(Globals.spaceBlobProjectileList[p].position, Globals.asteroidList[n].position);
                float collisionDistance = Globals.spaceBlobProjectileList[p].collisionRadius + Globals.asteroidList[n].collisionRadius;
                if (distance < collisionDistance)
                {
                    Globals.asteroidList[n].TakeDamage(Globals.spaceBlobProjectileList[p].damage, Globals.spaceBlobProjectileList[p].owner);

                    // also tell the player he hit the asteroid
                    UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[p].damage, Globals.spaceBlobProjectileList[p].position, i, j);

                    Globals.spaceBlobProjectileList[p].active = false;

                    SoundManager.AsteroidDamaged(i, j);

                    // The impact is spawned at the asteroid's centre rather than at the
                    // projectile's position.
                    SpawnManager.SpawnProjectileImpact(Globals.asteroidList[n].position, Globals.spaceBlobProjectileList[p].color, i, j);

                    Globals.asteroidList[n].velocity += Globals.spaceBlobProjectileList[p].velocity * 0.5f;
                }
            }
        }
    }

    /// <summary>
    /// Tests blob projectiles against pirate ships in the cell with a fixed 3D range of 3500,
    /// skipping ships that are inactive or landing. A hit damages the ship on behalf of the
    /// projectile's owner, shows text and an impact at the projectile, retires the projectile and
    /// plays the ship-damage sound. The projectile index n depends only on the outer loop, so it
    /// stays fixed while the inner loop walks the ships.
    /// </summary>
    public static void CollideBlobProjectilesToPirateShips(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].pirateShipCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].pirateShips[p];
                if (Globals.pirateShipList[s].active && !Globals.pirateShipList[s].landing)
                {
                    distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.pirateShipList[s].position);
                    if (distance < collisionDistance)
                    {
                        Globals.pirateShipList[s].TakeDamage(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                        // cool spark feedback
                        SpawnManager.SpawnProjectileImpact(Globals.spaceBlobProjectileList[n].position, Globals.spaceBlobProjectileList[n].color, i, j);

                        Globals.spaceBlobProjectileList[n].active = false;

                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tests blob projectiles against pirate stations with a 3D range of 15000, skipping stations
    /// that are inactive or landing. The text is spawned before TakeDamage and shows the
    /// projectile's damage value. The projectile is then retired and the station-damage sound
    /// plays. No impact effect is spawned here.
    /// </summary>
    public static void CollideBlobProjectilesToPirateStations(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].pirateStationCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].pirateStations[p];
                if (Globals.pirateStationList[s].active && !Globals.pirateStationList[s].landing)
                {
                    distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.pirateStationList[s].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                        Globals.pirateStationList[s].TakeDamage(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].owner);

                        Globals.spaceBlobProjectileList[n].active = false;

                        SoundManager.StationDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Alien-station version of the blob projectile test. The range is 10000, smaller than the
    /// 15000 used for pirate stations, and stations that are inactive or landing are skipped.
    /// Damage, retirement and the station sound follow in the same order.
    /// </summary>
    public static void CollideBlobProjectilesToAlienStations(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].alienStationCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].alienStations[p];
                if (Globals.alienStationList[s].active && !Globals.alienStationList[s].landing)
                {
                    distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.alienStationList[s].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                        Globals.alienStationList[s].TakeDamage(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].owner);

                        Globals.spaceBlobProjectileList[n].active = false;

                        SoundManager.StationDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Blob projectiles that come within 10000 of a station from stationList are absorbed. The
    /// projectile is retired with text and the station sound, but the station itself takes no
    /// damage and is not checked for active. The text still shows the projectile's damage value,
    /// not 0.
    /// </summary>
    public static void CollideBlobProjectilesToStations(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].stationCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].stations[p];
                distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.stationList[s].position);
                if (distance < collisionDistance)
                {
                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                    Globals.spaceBlobProjectileList[n].active = false;

                    SoundManager.StationDamaged(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Tests blob projectiles against alien ships in the cell with a 3D range of 3500, skipping
    /// aliens that are inactive or landing. A hit damages the alien for the projectile's owner,
    /// shows text and an impact, retires the projectile and plays the ship-damage sound.
    /// </summary>
    public static void CollideBlobProjectilesToAlienShips(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].alienShipCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].alienShips[p];
                if (Globals.alienShipList[s].active && !Globals.alienShipList[s].landing)
                {
                    distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.alienShipList[s].position);
                    if (distance < collisionDistance)
                    {
                        Globals.alienShipList[s].TakeDamage(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                        // cool spark feedback
                        SpawnManager.SpawnProjectileImpact(Globals.spaceBlobProjectileList[n].position, Globals.spaceBlobProjectileList[n].color, i, j);

                        Globals.spaceBlobProjectileList[n].active = false;

                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Geonoid version of the blob projectile test. The range is 6000 rather than the ship range of
    /// 3500, and geonoids that are inactive or landing are skipped.
    /// </summary>
    public static void CollideBlobProjectilesToGeonoids(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 6000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].geonoidCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].geonoids[p];
                if (Globals.geonoidList[s].active && !Globals.geonoidList[s].landing)
                {
                    distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.geonoidList[s].position);
                    if (distance < collisionDistance)
                    {
                        Globals.geonoidList[s].TakeDamage(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                        // cool spark feedback
                        SpawnManager.SpawnProjectileImpact(Globals.spaceBlobProjectileList[n].position, Globals.spaceBlobProjectileList[n].color, i, j);

                        Globals.spaceBlobProjectileList[n].active = false;

                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tests blob projectiles against NPC ships in the cell with a 3D range of 3500. NPC ships are
    /// not checked for active or landing here. A hit damages the ship, shows text and an impact,
    /// retires the projectile and plays the ship-damage sound.
    /// </summary>
    public static void CollideBlobProjectilesToNPCShips(int i, int j)
    {
        int a, p, n;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (p = 0; p < SpatialHashManager.hashTable[i, j].npcShipCount; p++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                int s = SpatialHashManager.hashTable[i, j].npcShips[p];
                distance = Vector3.Distance(Globals.spaceBlobProjectileList[n].position, Globals.npcShipList[s].position);
                if (distance < collisionDistance)
                {
                    Globals.npcShipList[s].TakeDamage(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.spaceBlobProjectileList[n].damage, Globals.spaceBlobProjectileList[n].position, i, j);

                    // cool spark feedback
                    SpawnManager.SpawnProjectileImpact(Globals.spaceBlobProjectileList[n].position, Globals.spaceBlobProjectileList[n].color, i, j);

                    Globals.spaceBlobProjectileList[n].active = false;

                    SoundManager.ShipDamaged(i, j);
                }
            }
        }
    }


    /// <summary>
    /// Pushes the player out of any station in the cell that lies within 20000 in 3D. The station's
    /// active flag is not checked. The player's speed is kept but redirected straight away from the
    /// station's centre, and the position is set exactly on the 20000 sphere. No damage is dealt.
    /// </summary>
    public static void CollidePlayerToStations(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 20000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].stationCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].stations[s];

            distance = Vector3.Distance(Globals.player.position, Globals.stationList[k].position);
            if (distance < collisionDistance && distance > 0.1f)
            {
                // push player away
                Vector3 tempVec = Globals.player.position - Globals.stationList[k].position;
                tempVec.Normalize();
                // Only direction changes. Example: a player moving at 40 toward a station at the
                // origin from (12000, 0, 0) leaves at (40, 0, 0) from (20000, 0, 0).
                float playerSpeed = Globals.player.velocity.Length();
                Globals.player.velocity = tempVec * playerSpeed;
                

                // snap to boundary
                tempVec *= collisionDistance;
                // The position lands exactly on 20000, so the strict test above fails on the next
                // pass unless the player moves inward again.
                Globals.player.position = Globals.stationList[k].position + tempVec;
            }
        }
    }

    /// <summary>
    /// Scans every repair drone rather than a bucket and only considers active drones in the
    /// player's own sector. A close drone across a sector border is not tested. The push uses a
    /// 3000 radius and keeps the player's speed, just like the station push.
    /// </summary>
    public static void CollidePlayerToRepairDrones()
    {
        float collisionDistance = 3000.0f;
        foreach (RepairDrone d in Globals.repairDroneList)
        {
            // collide with player
            if (d.active && d.sectorX == Globals.player.sectorX && d.sectorZ == Globals.player.sectorZ && Vector3.Distance(Globals.player.position, d.position) < collisionDistance) 
            {

                Vector3 tempVec = Globals.player.position - d.position;
                tempVec.Normalize();
                float playerSpeed = Globals.player.velocity.Length();
                Globals.player.velocity = tempVec * playerSpeed;


                // snap to boundary
                tempVec *= collisionDistance;
                Globals.player.position = d.position + tempVec;
            }
        }
    }


    /// <summary>
    /// Pushes the player out of active, non-landing alien stations within 15000 and deals level *
    /// 100 damage on contact, credited to the station. Because the player is set exactly on the
    /// 15000 sphere, the damage repeats only on passes where the player is back inside. The
    /// floating text and sound use the player's sector, not (i, j).
    /// </summary>
    public static void CollidePlayerToAlienStations(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 15000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].alienStationCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].alienStations[s];
            if (Globals.alienStationList[k].active && !Globals.alienStationList[k].landing)
            {
                distance = Vector3.Distance(Globals.player.position, Globals.alienStationList[k].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    Vector3 tempVec = Globals.player.position - Globals.alienStationList[k].position;
                    tempVec.Normalize();
                    float playerSpeed = Globals.player.velocity.Length();
                    Globals.player.velocity = tempVec * playerSpeed;

                    // snap to boundary
                    tempVec *= collisionDistance;
                    Globals.player.position = Globals.alienStationList[k].position + tempVec;

                    // Example: a level 4 station deals 400 per contact.
                    int dam = Globals.alienStationList[k].level * 100;

                    Globals.player.TakeDamage(dam, Globals.alienStationList[k]);

                    SoundManager.ShipDamaged(Globals.player.sectorX, Globals.player.sectorZ);

                    UIManager.SpawnFloatingTextDamageToPlayer(dam, Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);

                }
            }
        }
    }


    /// <summary>
    /// Pirate-station counterpart of the alien station test, with the same 15000 radius and level *
    /// 100 damage. Example: a level 2 station pushes the player to 15000 from its centre and deals
    /// 200.
    /// </summary>
    public static void CollidePlayerToPirateStations(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 15000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].pirateStationCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].pirateStations[s];
            if (Globals.pirateStationList[k].active && !Globals.pirateStationList[k].landing)
            {
                distance = Vector3.Distance(Globals.player.position, Globals.pirateStationList[k].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    Vector3 tempVec = Globals.player.position - Globals.pirateStationList[k].position;
                    tempVec.Normalize();
                    float playerSpeed = Globals.player.velocity.Length();
                    Globals.player.velocity = tempVec * playerSpeed;

                    // snap to boundary
                    tempVec *= collisionDistance;
                    Globals.player.position = Globals.pirateStationList[k].position + tempVec;

                    int dam = Globals.pirateStationList[k].level * 100;

                    Globals.player.TakeDamage(dam, Globals.pirateStationList[k]);

                    SoundManager.ShipDamaged(Globals.player.sectorX, Globals.player.sectorZ);

                    UIManager.SpawnFloatingTextDamageToPlayer(dam, Globals.player.position, Globals.player.sectorX, Globals.player.sectorZ);
                }
            }
        }
    }

    /// <summary>
    /// Pushes the player out of NPC ships within 5000 in the cell, keeping the player's speed and
    /// pointing it away from the NPC. No damage is dealt; the no-damage sound plays instead. The
    /// NPC ship itself is not moved, and its active flag is not checked.
    /// </summary>
    public static void CollidePlayerToNPCShips(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 5000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].npcShipCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].npcShips[s];

            distance = Vector3.Distance(Globals.player.position, Globals.npcShipList[k].position);
            if (distance < collisionDistance && distance > 0.1f)
            {
                Vector3 tempVec = Globals.player.position - Globals.npcShipList[k].position;
                tempVec.Normalize();
                float playerSpeed = Globals.player.velocity.Length();
                Globals.player.velocity = tempVec * playerSpeed;

                // snap to boundary
                tempVec *= collisionDistance;
                Globals.player.position = Globals.npcShipList[k].position + tempVec;

                SoundManager.NoDamage(i, j);

            }
        }
    }

    /// <summary>
    /// Pushes the local player out of other players within 5000, keeping the player's speed; the
    /// other ship is not moved. Before the push, a distance below the player's own collisionRadius
    /// triggers the space-invasion achievement check. That check runs even when the distance is at
    /// or under 0.1, where no push happens.
    /// </summary>
    public static void CollidePlayerToOtherPlayers(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 5000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].otherPlayerCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].otherPlayers[s];

            distance = Vector3.Distance(Globals.player.position, Globals.otherPlayerList[k].position);
            if (distance < Globals.player.collisionRadius)
                AchievementMgr.CheckSpaceInvasion();
            if (distance < collisionDistance && distance > 0.1f)
            {
                Vector3 tempVec = Globals.player.position - Globals.otherPlayerList[k].position;
                tempVec.Normalize();
                float playerSpeed = Globals.player.velocity.Length();
                // The other player's speed is read only for the bumper-car check further down.
                float otherSpeed = Globals.otherPlayerList[k].velocity.Length();
                Globals.player.velocity = tempVec * playerSpeed;

                // snap to boundary
                tempVec *= collisionDistance;
                Globals.player.position = Globals.otherPlayerList[k].position + tempVec;

                // Fires only when both ships are at or above Player.maxThrust at contact.
                // playerSpeed was read before the player's velocity was rewritten.
                if (playerSpeed >= Player.maxThrust && otherSpeed >= Player.maxThrust)
                    AchievementMgr.CheckBumperCar();

            }
        }
    }

    /// <summary>
    /// Handles other players' shots at the local player with a 3D range of 3500. The shot must be
    /// active and the player's hull above zero, so a ship at zero hull is not hit again. Inside
    /// range, the shot is retired and the sound and impact play in every case. Damage depends on
    /// the rules: outside PvP zones the text shows 0; in PvP an invulnerable player gets a message,
    /// a squadron member's shot shows 0, and anyone else's shot deals its damage.
    /// </summary>
    public static void CollidePlayerToOtherPlayerProjectiles(int i, int j)
    {
        int s, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; s++)
        {
            p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[s];
            if (Globals.otherPlayerProjectileList[p].active && Globals.player.ship.currentHull > 0)
            {
                distance = Vector3.Distance(Globals.player.position, Globals.otherPlayerProjectileList[p].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    if (ZoneManager.currentZone.pvpZone)
                    {

                        if (Globals.player.invulnerable)
                        {
                            UIManager.SpawnFloatingTextMessage("Invulnerable 5 seconds!", Globals.otherPlayerProjectileList[p].position, i, j);
                        }
                        else
                        {
                            // Squadron membership is looked up by the shot's ownerID, so it
                            // depends on who fired the shot.
                            if (SquadronManager.IsMember(Globals.otherPlayerProjectileList[p].ownerID))
                            {
                                // squadron members don't hurt each other
                                UIManager.SpawnFloatingTextDamageToPlayer(0, Globals.otherPlayerProjectileList[p].position, i, j);
                            }
                            else
                            {

                                Globals.player.TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                                // also tell the player he was hit
                                UIManager.SpawnFloatingTextDamageToPlayer(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);
                            }

                        }
                    }
                    else
                    {
                        UIManager.SpawnFloatingTextDamageToPlayer(0, Globals.otherPlayerProjectileList[p].position, i, j);
                    }
                    
                    // This runs after all three rule branches, so even a blocked or harmless shot
                    // is spent.
                    Globals.otherPlayerProjectileList[p].active = false;

                    SoundManager.ShipDamaged(i, j);

                    // cool spark feedback
                    SpawnManager.SpawnProjectileImpact(Globals.otherPlayerProjectileList[p].position, Globals.otherPlayerProjectileList[p].color, i, j);
                }
            }
        }
    }

    /// <summary>
    /// Pushes the player out of active, non-landing space blobs within 10000, keeping the player's
    /// speed. No damage is dealt in either direction, and the blob is not moved. Example: a blob at
    /// the origin and a player at (0, 0, 6000) put the player at (0, 0, 10000).
    /// </summary>
    public static void CollidePlayerToSpaceBlobs(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 10000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].spaceBlobCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].spaceBlobs[s];

            if (Globals.spaceBlobList[k].active && !Globals.spaceBlobList[k].landing)
            {

                distance = Vector3.Distance(Globals.player.position, Globals.spaceBlobList[k].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    Vector3 tempVec = Globals.player.position - Globals.spaceBlobList[k].position;
                    tempVec.Normalize();
                    float playerSpeed = Globals.player.velocity.Length();
                    Globals.player.velocity = tempVec * playerSpeed;

                    // snap to boundary
                    tempVec *= collisionDistance;
                    Globals.player.position = Globals.spaceBlobList[k].position + tempVec;
                }
            }
        }
    }

    /// <summary>
    /// Moves the player to exactly 5000 from an active, non-landing alien ship. Unlike the station
    /// pushes, velocity is left unchanged, so a player still heading inward is set back to 5000 on
    /// each pass. The alien ship is not moved and neither side takes damage.
    /// </summary>
    public static void CollidePlayerToAlienShips(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 5000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].alienShipCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].alienShips[s];

            if (Globals.alienShipList[k].active && !Globals.alienShipList[k].landing)
            {
                distance = Vector3.Distance(Globals.player.position, Globals.alienShipList[k].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    // calculate new player's position
                    Vector3 tempVec = Globals.player.position - Globals.alienShipList[k].position;
                    tempVec.Normalize();
                    tempVec = tempVec * (collisionDistance);
                    Globals.player.position = Globals.alienShipList[k].position + tempVec;
                }
            }
        }
    }

    /// <summary>
    /// Super elite version of the position-only push, with a radius of 10000 instead of 5000; the
    /// player's velocity is again left unchanged.
    /// </summary>
    public static void CollidePlayerToAlienSuperElites(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 10000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].alienSuperEliteCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].alienSuperElites[s];

            if (Globals.alienSuperEliteList[k].active && !Globals.alienSuperEliteList[k].landing)
            {
                distance = Vector3.Distance(Globals.player.position, Globals.alienSuperEliteList[k].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    // calculate new player's position
                    Vector3 tempVec = Globals.player.position - Globals.alienSuperEliteList[k].position;
                    tempVec.Normalize();
                    tempVec = tempVec * (collisionDistance);
                    Globals.player.position = Globals.alienSuperEliteList[k].position + tempVec;
                }
            }
        }
    }

    /// <summary>
    /// Pirate version of the position-only push, using 5000 and skipping pirates that are inactive
    /// or landing.
    /// </summary>
    public static void CollidePlayerToPirateShips(int i, int j)
    {
        int s;
        float distance;
        float collisionDistance = 5000.0f;

        for (s = 0; s < SpatialHashManager.hashTable[i, j].pirateShipCount; s++)
        {
            int k = SpatialHashManager.hashTable[i, j].pirateShips[s];

            if (Globals.pirateShipList[k].active && !Globals.pirateShipList[k].landing)
            {

                distance = Vector3.Distance(Globals.player.position, Globals.pirateShipList[k].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    // calculate new player's position
                    Vector3 tempVec = Globals.player.position - Globals.pirateShipList[k].position;
                    tempVec.Normalize();
                    tempVec = tempVec * (collisionDistance);
                    Globals.player.position = Globals.pirateShipList[k].position + tempVec;
                }
            }
        }
    }

    /// <summary>
    /// Range here is 2500 plus the asteroid's collisionRadius. On contact, the player takes
    /// Asteroid.collisionDamage and the asteroid takes Ship.collisionDamage. The asteroid, not the
    /// player, is moved: it is placed exactly at the range along the player-to-asteroid line and
    /// sent off at 1.5 times the player ship's speed, with a new small random spin. Example: radius
    /// 1500 gives range 4000, and with ship.speed 60 the asteroid leaves at 90.
    /// </summary>
    public static void CollidePlayerToAsteroids(int i, int j)
    {
        for (int r = 0; r < SpatialHashManager.hashTable[i, j].asteroidCount; r++)
        {
            int k = SpatialHashManager.hashTable[i, j].asteroids[r];

            float distance = Vector3.Distance(Globals.player.position, Globals.asteroidList[k].position);

            float collisionDistance = 2500.0f + Globals.asteroidList[k].collisionRadius;

            if (distance < collisionDistance && distance > 0.1f)
            {

                SoundManager.AsteroidCollide(i, j);

                Globals.player.TakeDamage(Asteroid.collisionDamage, Globals.asteroidList[k]);
                Globals.asteroidList[k].TakeDamage(Ship.collisionDamage, Globals.player);

                UIManager.SpawnFloatingTextDamageByPlayer(Ship.collisionDamage, Globals.asteroidList[k].position, i, j);
                UIManager.SpawnFloatingTextDamageToPlayer(Asteroid.collisionDamage, Globals.player.position, i, j);

                // snap to boundary
                Vector3 tempVec = Globals.asteroidList[k].position - Globals.player.position;
                tempVec.Normalize();
                tempVec *= collisionDistance;
                // Setting the asteroid exactly on the range boundary means the strict < test fails
                // next pass unless the player follows it.
                Globals.asteroidList[k].position = Globals.player.position + tempVec;

                // add some velocity
                tempVec.Normalize();
                Globals.asteroidList[k].velocity = tempVec * Globals.player.ship.speed * 1.5f;

                // spin a little
                Globals.asteroidList[k].rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
                Globals.asteroidList[k].rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
                Globals.asteroidList[k].rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);
            }
        }
    }

    /// <summary>
    /// Tests each other player in the cell against each asteroid, with a range of 2500 plus the
    /// asteroid's radius. Only the asteroid takes damage. The second text shows
    /// Asteroid.collisionDamage at the other player without applying it. The asteroid is pushed to
    /// 1.1 times the range and launched at 1.5 times that player's ship speed. Example: radius 1500
    /// gives range 4000, so the asteroid is placed 4400 away.
    /// </summary>
    public static void CollideOtherPlayersToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].otherPlayerCount; a++)
        {
            for (int r = 0; r < SpatialHashManager.hashTable[i, j].asteroidCount; r++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].otherPlayers[a];
                n = SpatialHashManager.hashTable[i, j].asteroids[r];

                float distance = Vector3.Distance(Globals.otherPlayerList[p].position, Globals.asteroidList[n].position);

                float collisionDistance = 2500.0f + Globals.asteroidList[n].collisionRadius;
               
                if (distance < collisionDistance && distance > 0.1f)
                {
                    SoundManager.AsteroidCollide(i, j);

                    Globals.asteroidList[n].TakeDamage(Ship.collisionDamage, Globals.otherPlayerList[p]);

                    UIManager.SpawnFloatingTextDamageByOther(Ship.collisionDamage, Globals.asteroidList[n].position, i, j);
                    UIManager.SpawnFloatingTextDamageByOther(Asteroid.collisionDamage, Globals.otherPlayerList[p].position, i, j);

                    // snap to boundary
                    Vector3 tempVec = Globals.asteroidList[n].position - Globals.otherPlayerList[p].position;
                    tempVec.Normalize();
                    // The extra 10% leaves a gap, so the pair is not counted again on the next
                    // pass.
                    tempVec *= (collisionDistance * 1.1f);
                    Globals.asteroidList[n].position = Globals.otherPlayerList[p].position + tempVec;


                    // add some velocity
                    tempVec.Normalize();
                    Globals.asteroidList[n].velocity = tempVec * Globals.otherPlayerList[p].ship.speed * 1.5f;

                    // spin a little
                    Globals.asteroidList[n].rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
                    Globals.asteroidList[n].rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
                    Globals.asteroidList[n].rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);
                }
            }
        }
    }

    /// <summary>
    /// Distance is computed before the active check, but only an active player projectile within
    /// 3500 counts as a hit. The hit shows 0, retires the projectile and plays the no-damage sound.
    /// TakeDamage is still called, with 0 and the player as the source.
    /// </summary>
    public static void CollidePlayerProjectilesToNPCShips(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].npcShipCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].npcShips[r];

                distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.npcShipList[n].position);
                if (Globals.playerProjectileList[p].active && distance < collisionDistance)
                {
                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByPlayer(0, Globals.playerProjectileList[p].position, i, j);

                    Globals.playerProjectileList[p].active = false;

                    // NPC ships take no damage from the player
                    Globals.npcShipList[n].TakeDamage(0, Globals.player);

                    SoundManager.NoDamage(i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);
                }
            }
        }
    }

    /// <summary>
    /// Player shots that reach an active repair drone within 2500 are absorbed. The projectile is
    /// retired with a 0 text, an impact at the drone and the no-damage sound. The drone itself is
    /// not damaged.
    /// </summary>
    public static void CollidePlayerProjectilesToRepairDrones(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 2500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].repairDroneCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].repairDrones[r];

                if (Globals.playerProjectileList[p].active && Globals.repairDroneList[n].active)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.repairDroneList[n].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(0, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SpawnManager.SpawnProjectileImpact(Globals.repairDroneList[n].position, Globals.playerProjectileList[p].color, i, j);

                        SoundManager.NoDamage(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots against active, non-landing alien ships within 5000. Damage is taken from the
    /// projectile and credited to its owner. The text, sound and impact follow, and the shot is
    /// retired. If nothing is selected, the ship that was hit becomes the selected object.
    /// </summary>
    public static void CollidePlayerProjectilesToAlienShips(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 5000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].alienShipCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].alienShips[r];
                if (Globals.playerProjectileList[p].active && Globals.alienShipList[n].active && !Globals.alienShipList[n].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.alienShipList[n].position);
                    if (distance < collisionDistance)
                    {
                        // damage is copied once, so the text and TakeDamage show the same value.
                        int damage = Globals.playerProjectileList[p].damage;

                        Globals.alienShipList[n].TakeDamage(damage, Globals.playerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.alienShipList[n].position, Globals.playerProjectileList[p].color, i, j);

                        // Selection is set only when empty, so an existing target is never
                        // replaced by a hit on something else.
                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.alienShipList[n];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots against alien drones use a 4000 range. The landing check reads the drone's
    /// owner rather than the drone. Unlike the ship tests, no hit sound is played.
    /// </summary>
    public static void CollidePlayerProjectilesToAlienDrones(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 4000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].alienDroneCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].alienDrones[r];
                if (Globals.playerProjectileList[p].active && Globals.alienDroneList[n].active && !Globals.alienDroneList[n].owner.landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.alienDroneList[n].position);
                    if (distance < collisionDistance)
                    {
                        int damage = Globals.playerProjectileList[p].damage;

                        Globals.alienDroneList[n].TakeDamage(damage, Globals.playerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;

                        SpawnManager.SpawnProjectileImpact(Globals.alienDroneList[n].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.alienDroneList[n];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Super elite version of the player shot test, with a 10000 range. It includes damage for the
    /// owner, text, sound, impact, retirement and selection when none is set.
    /// </summary>
    public static void CollidePlayerProjectilesToAlienSuperElites(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].alienSuperEliteCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].alienSuperElites[r];
                if (Globals.playerProjectileList[p].active && Globals.alienSuperEliteList[n].active && !Globals.alienSuperEliteList[n].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.alienSuperEliteList[n].position);
                    if (distance < collisionDistance)
                    {
                        int damage = Globals.playerProjectileList[p].damage;

                        Globals.alienSuperEliteList[n].TakeDamage(damage, Globals.playerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.alienSuperEliteList[n].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.alienSuperEliteList[n];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate ship version of the player shot test with a 5000 range. It skips pirates that are
    /// inactive or landing, damages the hit ship for the projectile's owner, and selects it if no
    /// target is set.
    /// </summary>
    public static void CollidePlayerProjectilesToPirateShips(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 5000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].pirateShipCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].pirateShips[r];

                if (Globals.playerProjectileList[p].active && Globals.pirateShipList[n].active && !Globals.pirateShipList[n].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.pirateShipList[n].position);
                    if (distance < collisionDistance)
                    {
                        Globals.pirateShipList[n].TakeDamage(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.pirateShipList[n].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.pirateShipList[n];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots against geonoids use Geonoid.scale as the 3D hit range rather than a fixed
    /// number. The impact is spawned at the projectile's position, not at the geonoid's.
    /// </summary>
    public static void CollidePlayerProjectilesToGeonoids(int i, int j)
    {
        int a, b, c, p;
        float distance;
        float collisionDistance = Geonoid.scale;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].geonoidCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                c = SpatialHashManager.hashTable[i, j].geonoids[b];
                if (Globals.playerProjectileList[p].active && Globals.geonoidList[c].active && !Globals.geonoidList[c].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.geonoidList[c].position);
                    if (distance < collisionDistance)
                    {

                        Globals.geonoidList[c].TakeDamage(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                        {
                            Globals.selectedObject = Globals.geonoidList[c];
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// A player shot and a geonoid shot within 3000 cancel each other out. Both are retired,
    /// whatever their damage values, and the text shows the player shot's damage.
    /// </summary>
    public static void CollidePlayerProjectilesToGeonoidProjectiles(int i, int j)
    {
        int a, b, p, r;
        float distance;
        float collisionDistance = 3000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].geonoidProjectileCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                r = SpatialHashManager.hashTable[i, j].geonoidProjectiles[b];
                if (Globals.playerProjectileList[p].active && Globals.geonoidProjectileList[r].active)
                {
                    // Distance is measured on X and Z only, so a height difference between the two
                    // shots does not stop the hit.
                    Vector2 one = new Vector2(Globals.playerProjectileList[p].position.X, Globals.playerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.geonoidProjectileList[r].position.X, Globals.geonoidProjectileList[r].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        Globals.playerProjectileList[p].active = false;
                        Globals.geonoidProjectileList[r].active = false;

                        SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        SoundManager.ProjectileCollision(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots against other players use a 3D range of 3500. The other player takes no damage
    /// through TakeDamage here. The local side only shows text and, in a PvP zone, records the
    /// damage with FPSCounter.LogDamage. The squadron test comes first, so a squadron member shows
    /// 0 even in PvP. The shot is retired in all three branches, and the hit player is selected if
    /// nothing is.
    /// </summary>
    public static void CollidePlayerProjectilesToOtherPlayers(int i, int j)
    {
        int a, b, p, z;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                z = SpatialHashManager.hashTable[i, j].otherPlayers[b];

                if (Globals.playerProjectileList[p].active && Globals.otherPlayerList[z].active)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.otherPlayerList[z].position);
                    if (distance < collisionDistance)
                    {
                        // if we are on the same squadron, we don't do any damage to each other
                        if (SquadronManager.IsMember(z))
                        {
                            UIManager.SpawnFloatingTextDamageByPlayer(0, Globals.playerProjectileList[p].position, i, j);
                        }
                        else if (ZoneManager.currentZone.pvpZone)
                        {
                            int damage = Globals.playerProjectileList[p].damage;

                            // also tell the player he hit them
                            UIManager.SpawnFloatingTextDamageByPlayer(damage, Globals.playerProjectileList[p].position, i, j);

                            FPSCounter.LogDamage(damage);
                        }
                        else
                        {
                            UIManager.SpawnFloatingTextDamageByPlayer(0, Globals.playerProjectileList[p].position, i, j);
                        }

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.otherPlayerList[z].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.otherPlayerList[z];
                    }
                }
            }
        }
    }

    /// <summary>
    /// A player shot and another player's shot within 2000 on X and Z wear each other down. Each
    /// loses the other's damage, and a shot is retired only when fewer than 1 point remains, so the
    /// stronger shot carries on weakened.
    /// </summary>
    public static void CollidePlayerProjectilesToOtherPlayerProjectiles(int i, int j)
    {
        int a, b, p, z;
        float distance;
        float collisionDistance = 2000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                z = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];
                if (Globals.playerProjectileList[p].active && Globals.otherPlayerProjectileList[z].active)
                {
                    Vector2 one = new Vector2(Globals.playerProjectileList[p].position.X, Globals.playerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.otherPlayerProjectileList[z].position.X, Globals.otherPlayerProjectileList[z].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.otherPlayerProjectileList[z].damage, Globals.otherPlayerProjectileList[z].position, i, j);

                        Globals.playerProjectileList[p].damage -= Globals.otherPlayerProjectileList[z].damage;
                        // The player's damage was already reduced on the line above, so this
                        // subtraction leaves the other shot at its old value minus the player's
                        // old value. Example: player 10 against other 4 gives player 6 and other 4
                        // - (6 + 4) = -6, which equals 4 - 10.
                        Globals.otherPlayerProjectileList[z].damage -= (Globals.playerProjectileList[p].damage + Globals.otherPlayerProjectileList[z].damage);

                        SoundManager.ProjectileCollision(i, j);

                        // With 5 against 5, both end at 0 and both are retired. With 10 against 4,
                        // only the other shot goes, and the player's shot continues with 6.
                        if (Globals.playerProjectileList[p].damage < 1)
                        {
                            Globals.playerProjectileList[p].active = false;
                            SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);

                        }
                        if (Globals.otherPlayerProjectileList[z].damage < 1)
                        {
                            Globals.otherPlayerProjectileList[z].active = false;
                            SpawnManager.SpawnProjectileImpact(Globals.otherPlayerProjectileList[z].position, Globals.otherPlayerProjectileList[z].color, i, j);
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Other players' shots against other players within 2000 on X and Z. A shot is skipped when
    /// its owner is the ship being tested, so a ship cannot hit itself. No damage is applied here;
    /// the shot is retired with a sound and an impact. The text shows the damage only in a PvP zone
    /// and 0 elsewhere.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToOtherPlayers(int i, int j)
    {
        int a, b, z, p;
        float distance;
        float collisionDistance = 2000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].otherPlayerCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                z = SpatialHashManager.hashTable[i, j].otherPlayers[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];
                if (Globals.otherPlayerProjectileList[p].active && Globals.otherPlayerProjectileList[p].owner != Globals.otherPlayerList[z])
                {
                    Vector2 one = new Vector2(Globals.otherPlayerList[z].position.X, Globals.otherPlayerList[z].position.Z);
                    Vector2 two = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {

                        // also tell the player he hit them
                        if (ZoneManager.currentZone.pvpZone)
                        {
                            UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);
                        }
                        else
                        {
                            UIManager.SpawnFloatingTextDamageByOther(0, Globals.otherPlayerProjectileList[p].position, i, j);
                        }
                        Globals.otherPlayerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.otherPlayerProjectileList[p].position, Globals.otherPlayerProjectileList[p].color, i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Other players' shots against active, non-landing alien stations within 15000 on X and Z. The
    /// station takes the shot's damage, credited to its owner, and the shot is retired with text
    /// and the station sound. The outer loop runs over stations and the inner loop over shots; the
    /// result is the same as the reverse order.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToAlienStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienStationCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienStations[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];

                if (Globals.alienStationList[n].active && !Globals.alienStationList[n].landing)
                {
                    if (Globals.otherPlayerProjectileList[p].active)
                    {
                        Vector2 one = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);
                        Vector2 two = new Vector2(Globals.alienStationList[n].position.X, Globals.alienStationList[n].position.Z);

                        distance = Vector2.Distance(one, two);
                        if (distance < collisionDistance)
                        {

                            // also tell the player he hit them
                            UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                            Globals.alienStationList[n].TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                            Globals.otherPlayerProjectileList[p].active = false;

                            SoundManager.StationDamaged(i, j);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate-station version of the test above, with the same 15000 planar range, the same damage
    /// crediting to the shot's owner, and the same station sound.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToPirateStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateStationCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateStations[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];

                if (Globals.pirateStationList[n].active && !Globals.pirateStationList[n].landing)
                {
                    if (Globals.otherPlayerProjectileList[p].active)
                    {
                        Vector2 one = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);
                        Vector2 two = new Vector2(Globals.pirateStationList[n].position.X, Globals.pirateStationList[n].position.Z);

                        distance = Vector2.Distance(one, two);
                        if (distance < collisionDistance)
                        {

                            // also tell the player he hit them
                            UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                            Globals.pirateStationList[n].TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                            Globals.otherPlayerProjectileList[p].active = false;

                            SoundManager.StationDamaged(i, j);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Other players' shots within 20000 on X and Z of a station from stationList are absorbed. The
    /// shot is retired with a 0 text, the station sound and an impact, and the station takes no
    /// damage.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 20000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].stationCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].stations[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];

                if (Globals.otherPlayerProjectileList[p].active)
                {
                    Vector2 one = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.stationList[n].position.X, Globals.stationList[n].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(0, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.otherPlayerProjectileList[p].active = false;

                        SoundManager.StationDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.otherPlayerProjectileList[p].position, Globals.otherPlayerProjectileList[p].color, i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Other players' shots within 3500 of an NPC ship on X and Z are absorbed with a 0 text. The
    /// ship takes no damage and is not checked for active.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToNPCShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcShipCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcShips[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];

                if (Globals.otherPlayerProjectileList[p].active)
                {
                    Vector2 one = new Vector2(Globals.npcShipList[n].position.X, Globals.npcShipList[n].position.Z);
                    Vector2 two = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(0, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.otherPlayerProjectileList[p].active = false;

                        SoundManager.StationDamaged(i, j);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Other players' shots against active, non-landing alien ships within 3500 on X and Z. The
    /// alien takes the damage, credited to the shot's owner, and the shot is retired. No sound or
    /// impact is spawned here.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToAlienShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienShipCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienShips[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];
                if (Globals.otherPlayerProjectileList[p].active && Globals.alienShipList[n].active && !Globals.alienShipList[n].landing)
                {
                    Vector2 one = new Vector2(Globals.alienShipList[n].position.X, Globals.alienShipList[n].position.Z);
                    Vector2 two = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.alienShipList[n].TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                        Globals.otherPlayerProjectileList[p].active = false;
                    }
                }
            }
        }
    }

   

    /// <summary>
    /// Pirate ship version of the other-player shot test: same 3500 planar range, damage credited
    /// to the owner, and no sound or impact.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToPirateShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateShipCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateShips[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];

                if (Globals.otherPlayerProjectileList[p].active && Globals.pirateShipList[n].active && !Globals.pirateShipList[n].landing)
                {
                    Vector2 one = new Vector2(Globals.pirateShipList[n].position.X, Globals.pirateShipList[n].position.Z);
                    Vector2 two = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.pirateShipList[n].TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                        Globals.otherPlayerProjectileList[p].active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Geonoid version of the other-player shot test. Geonoid.scale is used as the range, measured
    /// on X and Z only.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToGeonoids(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = Geonoid.scale;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].geonoidCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].geonoids[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];

                if (Globals.otherPlayerProjectileList[p].active && Globals.geonoidList[n].active && !Globals.geonoidList[n].landing)
                {
                    Vector2 one = new Vector2(Globals.geonoidList[n].position.X, Globals.geonoidList[n].position.Z);
                    Vector2 two = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.geonoidList[n].TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                        Globals.otherPlayerProjectileList[p].active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Other players' shots within 8000 of an active, non-landing blob on X and Z are retired with
    /// a damage text. The blob itself is not damaged here.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToSpaceBlobs(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 8000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobs[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];
                
                if (Globals.spaceBlobList[n].active && !Globals.spaceBlobList[n].landing && Globals.otherPlayerProjectileList[p].active)
                {
                    Vector2 one = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.spaceBlobList[n].position.X, Globals.spaceBlobList[n].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.otherPlayerProjectileList[p].active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Super elite version of the blob test above. Shots within 8000 on X and Z are retired with
    /// text, and the super elite takes no damage here.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToAlienSuperElites(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 8000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienSuperEliteCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienSuperElites[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];
                if (Globals.alienSuperEliteList[n].active && !Globals.alienSuperEliteList[n].landing && Globals.otherPlayerProjectileList[p].active)
                {
                    Vector2 one = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.alienSuperEliteList[n].position.X, Globals.alienSuperEliteList[n].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        Globals.otherPlayerProjectileList[p].active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// An other player's shot within 2000 of a blob shot on X and Z is retired with text and an
    /// impact. The blob shot is neither checked for active nor changed, so it keeps flying.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToSpaceBlobProjectiles(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 2000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[b];
                if (Globals.otherPlayerProjectileList[p].active)
                {
                    Vector2 one = new Vector2(Globals.otherPlayerProjectileList[p].position.X, Globals.otherPlayerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.spaceBlobProjectileList[n].position.X, Globals.spaceBlobProjectileList[n].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.otherPlayerProjectileList[p].position, Globals.otherPlayerProjectileList[p].color, i, j);

                        Globals.otherPlayerProjectileList[p].active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Other players' shots against active asteroids, with a range of 1000 plus the asteroid's
    /// radius. The asteroid takes the damage and gains half of the shot's velocity, and the shot is
    /// retired. Example: radius 2000 gives a range of 3000.
    /// </summary>
    public static void CollideOtherPlayerProjectilesToAsteroids(int i, int j)
    {

        for (int r = 0; r < SpatialHashManager.hashTable[i, j].otherPlayerProjectileCount; r++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].otherPlayerProjectiles[r];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];
                if (Globals.asteroidList[n].active && Globals.otherPlayerProjectileList[p].active)
                {
                    float distance = Vector3.Distance(Globals.otherPlayerProjectileList[p].position, Globals.asteroidList[n].position);

                    float collisionDistance = 1000 + Globals.asteroidList[n].collisionRadius;

                    if (distance < collisionDistance)
                    {
                        Globals.asteroidList[n].TakeDamage(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.otherPlayerProjectileList[p].damage, Globals.otherPlayerProjectileList[p].position, i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.asteroidList[n].position, Globals.otherPlayerProjectileList[p].color, i, j);

                        Globals.asteroidList[n].velocity += Globals.otherPlayerProjectileList[p].velocity * 0.5f;

                        Globals.otherPlayerProjectileList[p].active = false;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots against active asteroids, with a range of 1000 plus the asteroid's radius.
    /// Example: radius 1200 gives 2200. On a hit, the asteroid takes the damage for the shot's
    /// owner and gains half the shot's velocity, the shot is retired, and the asteroid is selected
    /// if nothing is.
    /// </summary>
    public static void CollidePlayerProjectilesToAsteroids(int i, int j)
    {

        for (int r = 0; r < SpatialHashManager.hashTable[i, j].playerProjectileCount; r++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[r];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];
                if (Globals.playerProjectileList[p].active && Globals.asteroidList[n].active)
                {
                    float distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.asteroidList[n].position);

                    float collisionDistance = 1000 + Globals.asteroidList[n].collisionRadius;

                    if (distance < collisionDistance)
                    {
                        Globals.asteroidList[n].TakeDamage(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.AsteroidDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.asteroidList[n].position, Globals.playerProjectileList[p].color, i, j);

                        // Velocity is added, not replaced, so several hits in a row keep pushing
                        // the asteroid along the shots' direction.
                        Globals.asteroidList[n].velocity += Globals.playerProjectileList[p].velocity * 0.5f;

                        // selected object
                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.asteroidList[n];

                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots within 20000 of a station from stationList are absorbed with a 0 text, the
    /// no-damage sound and an impact. Distance is computed before the active check, but only active
    /// shots count.
    /// </summary>
    public static void CollidePlayerProjectilesToStations(int i, int j)
    {
        int a, b, c, p;
        float distance;
        float collisionDistance = 20000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                c = SpatialHashManager.hashTable[i, j].stations[b];
                distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.stationList[c].position);
                if (Globals.playerProjectileList[p].active && distance < collisionDistance)
                {

                    UIManager.SpawnFloatingTextDamageByPlayer(0, Globals.playerProjectileList[p].position, i, j);

                    Globals.playerProjectileList[p].active = false;

                    SoundManager.NoDamage(i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);
                }
            }
        }
    }

    /// <summary>
    /// Player shots against active, non-landing blobs within 8000. The blob takes the shot's damage
    /// with Globals.player as the source, instead of the projectile's owner. The shot is retired
    /// with text and a sound but no impact, and the blob is selected if nothing is.
    /// </summary>
    public static void CollidePlayerProjectilesToSpaceBlobs(int i, int j)
    {
        int a, b, c, p;
        float distance;
        float collisionDistance = 8000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].spaceBlobCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                c = SpatialHashManager.hashTable[i, j].spaceBlobs[b];
                if (Globals.playerProjectileList[p].active && Globals.spaceBlobList[c].active && !Globals.spaceBlobList[c].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.spaceBlobList[c].position);
                    if (distance < collisionDistance)
                    {

                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.AsteroidDamaged(i, j);

                        // The damage value is read after active was cleared. Clearing active does
                        // not change damage, so the full value is applied.
                        Globals.spaceBlobList[c].TakeDamage(Globals.playerProjectileList[p].damage, Globals.player);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.spaceBlobList[c];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Player shots against active, non-landing alien stations within 15000. The station takes the
    /// damage for the shot's owner, the shot is retired with the ship-damage sound and an impact,
    /// and the station is selected if nothing is.
    /// </summary>
    public static void CollidePlayerProjectilesToAlienStations(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].alienStationCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].alienStations[r];
                if (Globals.playerProjectileList[p].active && Globals.alienStationList[n].active && !Globals.alienStationList[n].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.alienStationList[n].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.alienStationList[n].TakeDamage(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].owner);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.alienStationList[n];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate-station version of the player shot test. It uses the same 15000 range and the same
    /// damage, sound, impact and selection steps.
    /// </summary>
    public static void CollidePlayerProjectilesToPirateStations(int i, int j)
    {
        int a, r, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (r = 0; r < SpatialHashManager.hashTable[i, j].pirateStationCount; r++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].pirateStations[r];
                if (Globals.playerProjectileList[p].active && Globals.pirateStationList[n].active && !Globals.pirateStationList[n].landing)
                {

                    distance = Vector3.Distance(Globals.playerProjectileList[p].position, Globals.pirateStationList[n].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        Globals.pirateStationList[n].TakeDamage(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].owner);

                        Globals.playerProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);

                        if (Globals.selectedObject == null)
                            Globals.selectedObject = Globals.pirateStationList[n];
                    }
                }
            }
        }
    }

    /// <summary>
    /// A player shot and a pirate shot within 2000 on X and Z wear each other down. Both original
    /// damage values are copied before either is changed, so the subtraction is symmetric. Example:
    /// 12 against 20 leaves the pirate shot at 8 and the player shot at -8, so only the player shot
    /// is retired.
    /// </summary>
    public static void CollidePlayerProjectilesToPirateProjectiles(int i, int j)
    {
        int a, b, p, r;
        float distance;
        float collisionDistance = 2000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].pirateProjectileCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                r = SpatialHashManager.hashTable[i, j].pirateProjectiles[b];
                if (Globals.playerProjectileList[p].active && Globals.pirateProjectileList[r].active)
                {
                    Vector2 one = new Vector2(Globals.playerProjectileList[p].position.X, Globals.playerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.pirateProjectileList[r].position.X, Globals.pirateProjectileList[r].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        SoundManager.ProjectileCollision(i, j);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        int damagePlayer = Globals.playerProjectileList[p].damage;
                        int damagePirate = Globals.pirateProjectileList[r].damage;

                        Globals.pirateProjectileList[r].damage -= damagePlayer;
                        Globals.playerProjectileList[p].damage -= damagePirate;

                        if (Globals.playerProjectileList[p].damage < 1)
                        {
                            Globals.playerProjectileList[p].active = false;
                            SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);
                        }

                        // A pirate shot that survives keeps its reduced damage for any later
                        // target in this pass.
                        if (Globals.pirateProjectileList[r].damage < 1)
                        {
                            Globals.pirateProjectileList[r].active = false;
                            SpawnManager.SpawnProjectileImpact(Globals.pirateProjectileList[r].position, Globals.pirateProjectileList[r].color, i, j);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Alien version of the projectile trade. Both damages are copied first and each side loses the
    /// other's value. Example: 15 against 15 leaves both at 0, so both are retired.
    /// </summary>
    public static void CollidePlayerProjectilesToAlienProjectiles(int i, int j)
    {
        int a, b, p, r;
        float distance;
        float collisionDistance = 2000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].alienProjectileCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                r = SpatialHashManager.hashTable[i, j].alienProjectiles[b];
                if (Globals.playerProjectileList[p].active && Globals.alienProjectileList[r].active)
                {
                    Vector2 one = new Vector2(Globals.playerProjectileList[p].position.X, Globals.playerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.alienProjectileList[r].position.X, Globals.alienProjectileList[r].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        SoundManager.ProjectileCollision(i, j);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        int damagePlayer = Globals.playerProjectileList[p].damage;
                        int damageAlien = Globals.alienProjectileList[r].damage;

                        Globals.alienProjectileList[r].damage -= damagePlayer;
                        Globals.playerProjectileList[p].damage -= damageAlien;

                        if (Globals.playerProjectileList[p].damage < 1)
                        {
                            Globals.playerProjectileList[p].active = false;
                            SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);
                        }

                        if (Globals.alienProjectileList[r].damage < 1)
                        {
                            Globals.alienProjectileList[r].active = false;
                            SpawnManager.SpawnProjectileImpact(Globals.alienProjectileList[r].position, Globals.alienProjectileList[r].color, i, j);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// A player shot within 2000 of a blob shot on X and Z is retired with an impact and text. The
    /// blob shot is left active and unchanged, so blob shots cannot be shot down this way.
    /// </summary>
    public static void CollidePlayerProjectilesToBlobProjectiles(int i, int j)
    {
        int a, b, p, r;
        float distance;
        float collisionDistance = 2000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].playerProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].spaceBlobProjectileCount; b++)
            {
                p = SpatialHashManager.hashTable[i, j].playerProjectiles[a];

                r = SpatialHashManager.hashTable[i, j].spaceBlobProjectiles[b];
                if (Globals.playerProjectileList[p].active && Globals.spaceBlobProjectileList[r].active)
                {
                    Vector2 one = new Vector2(Globals.playerProjectileList[p].position.X, Globals.playerProjectileList[p].position.Z);
                    Vector2 two = new Vector2(Globals.spaceBlobProjectileList[r].position.X, Globals.spaceBlobProjectileList[r].position.Z);

                    distance = Vector2.Distance(one, two);
                    if (distance < collisionDistance)
                    {
                        Globals.playerProjectileList[p].active = false;
                        SpawnManager.SpawnProjectileImpact(Globals.playerProjectileList[p].position, Globals.playerProjectileList[p].color, i, j);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByPlayer(Globals.playerProjectileList[p].damage, Globals.playerProjectileList[p].position, i, j);

                        SoundManager.ProjectileCollision(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Separates NPC ships in the cell, two at a time. Each unordered pair is visited once, with a
    /// &lt; x. The later ship is placed exactly 5000 from the earlier one, and the earlier one is
    /// never moved. Later pairs see positions already changed by earlier ones. Example: ships at
    /// the origin and at (3000, 0, 0) leave the second at (5000, 0, 0).
    /// </summary>
    public static void CollideNPCShips(int i, int j)
    {
        int a, x, p, p2;
        float distance;
        float collisionDistance = 5000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcShipCount - 1; a++)
        {
            for (x = a + 1; x < SpatialHashManager.hashTable[i, j].npcShipCount; x++)
            {
                p = SpatialHashManager.hashTable[i, j].npcShips[a];

                p2 = SpatialHashManager.hashTable[i, j].npcShips[x];
                distance = Vector3.Distance(Globals.npcShipList[p].position, Globals.npcShipList[p2].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    Vector3 tempVec = Globals.npcShipList[p2].position - Globals.npcShipList[p].position;
                    tempVec.Normalize();
                    tempVec = tempVec * (collisionDistance);
                    Globals.npcShipList[p2].position = Globals.npcShipList[p].position + tempVec;

                }
            }
        }
    }

    /// <summary>
    /// NPC ships against asteroids, with a range of 2500 plus the asteroid's radius. Both sides
    /// take the fixed collision damage. The asteroid is pushed to 1.1 times the range and launched
    /// at 1.5 times the NPC ship's speed, with a new random spin. The NPC ship keeps its position.
    /// </summary>
    public static void CollideNPCShipsToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].npcShipCount; a++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].npcShips[a];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];

                float distance = Vector3.Distance(Globals.npcShipList[p].position, Globals.asteroidList[n].position);

                float collisionDistance = 2500.0f + Globals.asteroidList[n].collisionRadius;

                if (distance < collisionDistance && distance > 0.1f)
                {

                    SoundManager.AsteroidCollide(i, j);

                    Globals.npcShipList[p].TakeDamage(Asteroid.collisionDamage, Globals.asteroidList[n]);
                    Globals.asteroidList[n].TakeDamage(Ship.collisionDamage, Globals.npcShipList[p]);

                    UIManager.SpawnFloatingTextDamageByOther(Ship.collisionDamage, Globals.asteroidList[n].position, i, j);
                    UIManager.SpawnFloatingTextDamageByOther(Asteroid.collisionDamage, Globals.npcShipList[p].position, i, j);

                    // snap to boundary
                    Vector3 tempVec = Globals.asteroidList[n].position - Globals.npcShipList[p].position;
                    tempVec.Normalize();
                    tempVec *= (collisionDistance * 1.1f);
                    Globals.asteroidList[n].position = Globals.npcShipList[p].position + tempVec;


                    // add some velocity
                    tempVec.Normalize();
                    Globals.asteroidList[n].velocity = tempVec * Globals.npcShipList[p].ship.speed * 1.5f;

                    // spin a little
                    Globals.asteroidList[n].rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
                    Globals.asteroidList[n].rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
                    Globals.asteroidList[n].rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);

                }
            }
        }
        
    }

    /// <summary>
    /// Sweeps every bucket in the table itself rather than a given cell, so it takes no (i, j). An
    /// alien that is active, not landing and within 5000 of an NPC ship is moved to exactly 5000
    /// from it on the side it already occupied. Example: NPC at the origin and alien at (3000, 0,
    /// 0) give tempVec (-5000, 0, 0), so the alien is set to (5000, 0, 0).
    /// </summary>
    public static void CollideNPCShipsToAlienShips()
    {
        int n, a, z;
        float distance;
        float collisionDistance = 5000.0f;
        Vector3 tempVec;

        HashBucket b;
        foreach (HashBucket thing in SpatialHashManager.hashTable)
        {
            b = thing;

            for (n = 0; n < b.npcShipCount; n++)
            {
                z = b.npcShips[n];

                for (a = 0; a < b.alienShipCount; a++)
                {
                    int p = b.alienShips[a];

                    if (Globals.alienShipList[p].active && !Globals.alienShipList[p].landing)
                    {

                        distance = Vector3.Distance(Globals.npcShipList[z].position, Globals.alienShipList[p].position);
                        if (distance < collisionDistance && distance > 0.1f)
                        {
                            // calculate new alien ships's position
                            tempVec = Globals.npcShipList[z].position - Globals.alienShipList[p].position;
                            tempVec.Normalize();
                            tempVec = tempVec * (collisionDistance);
                            // Subtracting a vector that points from the alien toward the NPC keeps
                            // the alien on its own side of the NPC.
                            Globals.alienShipList[p].position = Globals.npcShipList[z].position - tempVec;
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate version of the NPC sweep across all buckets. A pirate that is active, not landing and
    /// within 5000 of an NPC ship is moved out to 5000 on its own side, and the NPC ship is not
    /// moved.
    /// </summary>
    public static void CollideNPCShipsToPirateShips()
    {
        int n, a, z;
        float distance;
        float collisionDistance = 5000.0f;
        Vector3 tempVec;

        HashBucket b;
        foreach (HashBucket thing in SpatialHashManager.hashTable)
        {
            b = thing;

            for (n = 0; n < b.npcShipCount; n++)
            {
                z = b.npcShips[n];

                for (a = 0; a < b.pirateShipCount; a++)
                {
                    int p = b.pirateShips[a];

                    if (Globals.pirateShipList[p].active && !Globals.pirateShipList[p].landing)
                    {

                        distance = Vector3.Distance(Globals.npcShipList[z].position, Globals.pirateShipList[p].position);
                        if (distance < collisionDistance && distance > 0.1f)
                        {
                            // calculate new pirate ship's position
                            tempVec = Globals.npcShipList[z].position - Globals.pirateShipList[p].position;
                            tempVec.Normalize();
                            tempVec = tempVec * (collisionDistance);
                            Globals.pirateShipList[p].position = Globals.npcShipList[z].position - tempVec;
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// NPC shots against asteroids, with a range of 1000 plus the asteroid's radius. The asteroid
    /// takes the damage and the shot is retired with text and sound. Unlike player and other-player
    /// shots, the asteroid gets no push from the hit.
    /// </summary>
    public static void CollideNPCProjectilesToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];

                float distance = Vector3.Distance(Globals.npcProjectileList[p].position, Globals.asteroidList[n].position);

                float collisionDistance = 1000 + Globals.asteroidList[n].collisionRadius;

                if (distance < collisionDistance)
                {
                    Globals.asteroidList[n].TakeDamage(Globals.npcProjectileList[p].damage, Globals.npcProjectileList[p].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[p].damage, Globals.npcProjectileList[p].position, i, j);

                    Globals.npcProjectileList[p].active = false;
                    SoundManager.AsteroidDamaged(i, j);
                }
            }
        }
        
    }

    /// <summary>
    /// NPC shots against active, non-landing alien ships within 3500 in 3D. The alien takes the
    /// shot's damage credited to its owner, and the shot is retired with text and the ship-damage
    /// sound. No impact is spawned.
    /// </summary>
    public static void CollideNPCProjectilesToAlienShips(int i, int j)
    {
        int a, x, p, z;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (x = 0; x < SpatialHashManager.hashTable[i, j].alienShipCount; x++)
            {
                p = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                z = SpatialHashManager.hashTable[i, j].alienShips[x];

                if (Globals.alienShipList[z].active && !Globals.alienShipList[z].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[p].position, Globals.alienShipList[z].position);
                    if (distance < collisionDistance)
                    {
                        Globals.alienShipList[z].TakeDamage(Globals.npcProjectileList[p].damage, Globals.npcProjectileList[p].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[p].damage, Globals.npcProjectileList[p].position, i, j);

                        Globals.npcProjectileList[p].active = false;
                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// NPC shots against active, non-landing blobs within 8000. The blob takes the damage for the
    /// shot's owner, and the shot is retired with text and the asteroid-damage sound.
    /// </summary>
    public static void CollideNPCProjectilesToSpaceBlobs(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 8000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].spaceBlobCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].spaceBlobs[b];
                if (Globals.spaceBlobList[p].active && !Globals.spaceBlobList[p].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.spaceBlobList[p].position);
                    if (distance < collisionDistance)
                    {
                        Globals.spaceBlobList[p].TakeDamage(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].position, i, j);

                        Globals.npcProjectileList[n].active = false;

                        SoundManager.AsteroidDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// NPC shots against active, non-landing super elites within 10000. They deal damage and are
    /// retired with text. No sound or impact is played here.
    /// </summary>
    public static void CollideNPCProjectilesToSuperElites(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].alienSuperEliteCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].alienSuperElites[b];
                if (Globals.alienSuperEliteList[p].active && !Globals.alienSuperEliteList[p].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.alienSuperEliteList[p].position);
                    if (distance < collisionDistance)
                    {
                        Globals.alienSuperEliteList[p].TakeDamage(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].position, i, j);

                        Globals.npcProjectileList[n].active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// NPC shots against active, non-landing pirate ships within 3500. The pirate takes the damage
    /// for the shot's owner, and the shot is retired with text and the ship-damage sound.
    /// </summary>
    public static void CollideNPCProjectilesToPirateShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].pirateShipCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].pirateShips[b];

                if (Globals.pirateShipList[p].active && !Globals.pirateShipList[p].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.pirateShipList[p].position);
                    if (distance < collisionDistance)
                    {
                        Globals.pirateShipList[p].TakeDamage(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].position, i, j);

                        Globals.npcProjectileList[n].active = false;
                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// NPC shots against active, non-landing geonoids use a fixed 3500 range, not Geonoid.scale as
    /// the player and other-player tests do.
    /// </summary>
    public static void CollideNPCProjectilesToGeonoids(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].geonoidCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].geonoids[b];

                if (Globals.geonoidList[p].active && !Globals.geonoidList[p].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.geonoidList[p].position);
                    if (distance < collisionDistance)
                    {
                        Globals.geonoidList[p].TakeDamage(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].position, i, j);

                        Globals.npcProjectileList[n].active = false;

                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }

        
    }

    /// <summary>
    /// NPC shots within 15000 of a station from stationList are absorbed with a 0 text and the
    /// no-damage sound. The station takes no damage.
    /// </summary>
    public static void CollideNPCProjectilesToStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].stations[b];

                distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.stationList[p].position);
                if (distance < collisionDistance)
                {

                    UIManager.SpawnFloatingTextDamageByOther(0, Globals.npcProjectileList[n].position, i, j);

                    Globals.npcProjectileList[n].active = false;

                    SoundManager.NoDamage(i, j);
                }
            }
        }
    }

    /// <summary>
    /// NPC shots against active, non-landing alien stations within 10000. The station takes the
    /// damage for the shot's owner, and the shot is retired with text.
    /// </summary>
    public static void CollideNPCProjectilesToAlienStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].alienStationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].alienStations[b];

                if (Globals.alienStationList[p].active && !Globals.alienStationList[p].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.alienStationList[p].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].position, i, j);

                        Globals.alienStationList[p].TakeDamage(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].owner);

                        Globals.npcProjectileList[n].active = false;

                        SoundManager.NoDamage(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate-station version of the NPC shot test above, with the same 10000 range and damage
    /// credited to the shot's owner.
    /// </summary>
    public static void CollideNPCProjectilesToPirateStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].npcProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].pirateStationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].npcProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].pirateStations[b];
                if (Globals.pirateStationList[p].active && !Globals.pirateStationList[p].landing)
                {

                    distance = Vector3.Distance(Globals.npcProjectileList[n].position, Globals.pirateStationList[p].position);
                    if (distance < collisionDistance)
                    {
                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].position, i, j);

                        Globals.pirateStationList[p].TakeDamage(Globals.npcProjectileList[n].damage, Globals.npcProjectileList[n].owner);

                        Globals.npcProjectileList[n].active = false;

                        SoundManager.NoDamage(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps every active super elite at least 20000 from every active station by scanning both
    /// whole lists, the same way blobs are kept 25000 away. Example: a station at the origin and a
    /// super elite at (5000, 0, 0) move the elite to (20000, 0, 0). If the elite sits on the
    /// centre, it goes to the station position plus (0, 0, 20000).
    /// </summary>
    public static void CollideAlienSuperElitesToNPCStations()
    {
        float sphereCollisionDistance = 20000;
        Vector3 tempVec;

        #region alien super elite
        foreach (AlienSuperElite g in Globals.alienSuperEliteList)
        {
            if (g.active)
            {
                foreach (Station c2 in Globals.stationList)
                {
                    if (c2.active)
                    {
                        if (Vector3.Distance(g.position, c2.position) < sphereCollisionDistance)
                        {
                            // move away from the station's center
                            tempVec = g.position - c2.position;

                            // avoid a divide by zero with normalizing
                            if (tempVec.Length() < 0.01)
                                tempVec = Vector3.UnitZ;

                            tempVec.Normalize();
                            tempVec *= sphereCollisionDistance;
                            g.position = c2.position + tempVec;
                        }

                    }
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Alien ships that are active and not landing are tested against asteroids with a range of
    /// 2500 plus the asteroid's radius. Both sides take collision damage. The asteroid is pushed to
    /// 1.1 times the range and launched at 1.5 times the alien ship's speed with a new random spin.
    /// Example: radius 1000 gives 3500, so the asteroid is placed 3850 away.
    /// </summary>
    public static void CollideAlienShipsToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].alienShipCount; a++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].alienShips[a];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];
                if (Globals.alienShipList[p].active && !Globals.alienShipList[p].landing)
                {
                    float distance = Vector3.Distance(Globals.alienShipList[p].position, Globals.asteroidList[n].position);

                    float collisionDistance = 2500.0f + Globals.asteroidList[n].collisionRadius;

                    if (distance < collisionDistance && distance > 0.1f)
                    {
                        SoundManager.AsteroidCollide(i, j);

                        Globals.alienShipList[p].TakeDamage(Asteroid.collisionDamage, Globals.asteroidList[n]);
                        Globals.asteroidList[n].TakeDamage(Ship.collisionDamage, Globals.alienShipList[p]);

                        UIManager.SpawnFloatingTextDamageByOther(Ship.collisionDamage, Globals.asteroidList[n].position, i, j);
                        UIManager.SpawnFloatingTextDamageByOther(Asteroid.collisionDamage, Globals.alienShipList[p].position, i, j);

                        // snap to boundary
                        Vector3 tempVec = Globals.asteroidList[n].position - Globals.alienShipList[p].position;
                        tempVec.Normalize();
                        tempVec *= (collisionDistance * 1.1f);
                        Globals.asteroidList[n].position = Globals.alienShipList[p].position + tempVec;


                        // add some velocity
                        tempVec.Normalize();
                        Globals.asteroidList[n].velocity = tempVec * Globals.alienShipList[p].ship.speed * 1.5f;

                        // spin a little
                        Globals.asteroidList[n].rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
                        Globals.asteroidList[n].rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
                        Globals.asteroidList[n].rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Separates alien ships in the cell two at a time, with a &lt; x. A pair is tested when the
    /// earlier ship, at index a, is active and not landing. The later ship is then placed exactly
    /// 5000 from it, and the earlier ship never moves.
    /// </summary>
    public static void CollideAlienShips(int i, int j)
    {
        int a, x, p, z;
        float distance;
        float collisionDistance = 5000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienShipCount - 1; a++)
        {
            for (x = a + 1; x < SpatialHashManager.hashTable[i, j].alienShipCount; x++)
            {
                p = SpatialHashManager.hashTable[i, j].alienShips[a];

                z = SpatialHashManager.hashTable[i, j].alienShips[x];

                if (Globals.alienShipList[p].active && !Globals.alienShipList[p].landing)
                {

                    distance = Vector3.Distance(Globals.alienShipList[p].position, Globals.alienShipList[z].position);
                    if (distance < collisionDistance && distance > 0.1f)
                    {
                        Vector3 tempVec = Globals.alienShipList[z].position - Globals.alienShipList[p].position;
                        tempVec.Normalize();
                        tempVec = tempVec * (collisionDistance);
                        Globals.alienShipList[z].position = Globals.alienShipList[p].position + tempVec;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Alien shots within 3500 of the player in 3D deal their damage, show text, are retired, and
    /// play the sound and impact. There is no lower distance bound and no knock-back, since no
    /// direction is computed.
    /// </summary>
    public static void CollideAlienProjectilesToPlayer(int i, int j)
    {
        int a, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            p = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

            distance = Vector3.Distance(Globals.alienProjectileList[p].position, Globals.player.position);
            if (distance < collisionDistance)
            {
                Globals.player.TakeDamage(Globals.alienProjectileList[p].damage, Globals.alienProjectileList[p].owner);

                // also tell the player he was hit
                UIManager.SpawnFloatingTextDamageToPlayer(Globals.alienProjectileList[p].damage, Globals.alienProjectileList[p].position, i, j);

                Globals.alienProjectileList[p].active = false;

                SoundManager.ShipDamaged(i, j);

                SpawnManager.SpawnProjectileImpact(Globals.alienProjectileList[p].position, Globals.alienProjectileList[p].color, i, j);
            }
        }
    }

    /// <summary>
    /// Alien shots against asteroids, with a range of 1000 plus the asteroid's radius. The asteroid
    /// takes the damage and the shot is retired with text, an impact and the asteroid sound. The
    /// asteroid's velocity is not changed.
    /// </summary>
    public static void CollideAlienProjectilesToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];

                float distance = Vector3.Distance(Globals.alienProjectileList[p].position, Globals.asteroidList[n].position);

                float collisionDistance = 1000 + Globals.asteroidList[n].collisionRadius;

                if (distance < collisionDistance)
                {
                    Globals.asteroidList[n].TakeDamage(Globals.alienProjectileList[p].damage, Globals.alienProjectileList[p].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.alienProjectileList[p].damage, Globals.alienProjectileList[p].position, i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.alienProjectileList[p].position, Globals.alienProjectileList[p].color, i, j);

                    Globals.alienProjectileList[p].active = false;
                    SoundManager.AsteroidDamaged(i, j);

                }
            }
        }
    }

    /// <summary>
    /// Alien shots within 15000 of a station from stationList are absorbed with a 0 text and the
    /// no-damage sound. The station takes no damage.
    /// </summary>
    public static void CollideAlienProjectilesToStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].stations[b];
                distance = Vector3.Distance(Globals.alienProjectileList[n].position, Globals.stationList[p].position);
                if (distance < collisionDistance)
                {

                    UIManager.SpawnFloatingTextDamageByOther(0, Globals.alienProjectileList[n].position, i, j);

                    Globals.alienProjectileList[n].active = false;

                    SoundManager.NoDamage(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Alien shots against active, non-landing pirate stations within 10000. The station takes the
    /// damage for the shot's owner, and the shot is retired with text and the station sound.
    /// </summary>
    public static void CollideAlienProjectilesToPirateStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].pirateStationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].pirateStations[b];
                if (Globals.pirateStationList[p].active && !Globals.pirateStationList[p].landing)
                {

                    distance = Vector3.Distance(Globals.alienProjectileList[n].position, Globals.pirateStationList[p].position);
                    if (distance < collisionDistance)
                    {

                        UIManager.SpawnFloatingTextDamageByOther(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].position, i, j);

                        Globals.pirateStationList[p].TakeDamage(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].owner);

                        Globals.alienProjectileList[n].active = false;

                        SoundManager.StationDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Alien shots against active, non-landing pirate ships within 3500. The pirate takes the
    /// damage for the shot's owner, and the shot is retired with text, an impact and the
    /// ship-damage sound.
    /// </summary>
    public static void CollideAlienProjectilesToPirateShips(int i, int j)
    {

        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].pirateShipCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].pirateShips[b];
                if (Globals.pirateShipList[p].active && !Globals.pirateShipList[p].landing)
                {

                    distance = Vector3.Distance(Globals.alienProjectileList[n].position, Globals.pirateShipList[p].position);
                    if (distance < collisionDistance)
                    {
                        Globals.pirateShipList[p].TakeDamage(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].position, i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.alienProjectileList[n].position, Globals.alienProjectileList[n].color, i, j);

                        Globals.alienProjectileList[n].active = false;
                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Alien shots within 3500 of an NPC ship deal damage to it and are retired with text and a
    /// sound. The NPC ship is not checked for active.
    /// </summary>
    public static void CollideAlienProjectilesToNPCShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].npcShipCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].npcShips[b];
                distance = Vector3.Distance(Globals.alienProjectileList[n].position, Globals.npcShipList[p].position);
                if (distance < collisionDistance)
                {
                    Globals.npcShipList[p].TakeDamage(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].position, i, j);

                    Globals.alienProjectileList[n].active = false;
                    SoundManager.ShipDamaged(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Alien shots within 3500 of another player are retired with text, an impact and a sound. No
    /// damage is applied to the other player here.
    /// </summary>
    public static void CollideAlienProjectilesToOtherPlayers(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].alienProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].alienProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayers[b];
                distance = Vector3.Distance(Globals.alienProjectileList[n].position, Globals.otherPlayerList[p].position);
                if (distance < collisionDistance)
                {
                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.alienProjectileList[n].damage, Globals.alienProjectileList[n].position, i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.alienProjectileList[n].position, Globals.alienProjectileList[n].color, i, j);

                    Globals.alienProjectileList[n].active = false;
                    SoundManager.ShipDamaged(i, j);
                }
            }
        }
    }


    /// <summary>
    /// Separates pirate ships in the cell two at a time, with a &lt; x. A pair is tested when the
    /// later ship, at index x, is active and not landing, and that later ship is placed exactly
    /// 5000 from the earlier one.
    /// </summary>
    public static void CollidePirateShips(int i, int j)
    {
        int a, x, p, z;
        float distance;
        float collisionDistance = 5000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateShipCount - 1; a++)
        {
            for (x = a + 1; x < SpatialHashManager.hashTable[i, j].pirateShipCount; x++)
            {
                p = SpatialHashManager.hashTable[i, j].pirateShips[a];

                z = SpatialHashManager.hashTable[i, j].pirateShips[x];
                if (Globals.pirateShipList[z].active && !Globals.pirateShipList[z].landing)
                {

                    distance = Vector3.Distance(Globals.pirateShipList[p].position, Globals.pirateShipList[z].position);
                    if (distance < collisionDistance && distance > 0.1f)
                    {
                        Vector3 tempVec = Globals.pirateShipList[z].position - Globals.pirateShipList[p].position;
                        tempVec.Normalize();
                        tempVec = tempVec * (collisionDistance);
                        Globals.pirateShipList[z].position = Globals.pirateShipList[p].position + tempVec;

                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate ships that are active and not landing are tested against asteroids with a range of
    /// 2500 plus the asteroid's radius. Both sides take collision damage. The asteroid is pushed to
    /// 1.1 times the range and launched at 1.5 times the pirate ship's speed.
    /// </summary>
    public static void CollidePirateShipsToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].pirateShipCount; a++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].pirateShips[a];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];
                if (Globals.pirateShipList[p].active && !Globals.pirateShipList[p].landing)
                {
                    float distance = Vector3.Distance(Globals.pirateShipList[p].position, Globals.asteroidList[n].position);

                    float collisionDistance = 2500.0f + Globals.asteroidList[n].collisionRadius;

                    if (distance < collisionDistance && distance > 0.1f)
                    {

                        SoundManager.AsteroidCollide(i, j);

                        Globals.pirateShipList[p].TakeDamage(Asteroid.collisionDamage, Globals.asteroidList[n]);
                        Globals.asteroidList[n].TakeDamage(Ship.collisionDamage, Globals.pirateShipList[p]);

                        UIManager.SpawnFloatingTextDamageByOther(Ship.collisionDamage, Globals.asteroidList[n].position, i, j);
                        UIManager.SpawnFloatingTextDamageByOther(Asteroid.collisionDamage, Globals.pirateShipList[p].position, i, j);


                        // snap to boundary
                        Vector3 tempVec = Globals.asteroidList[n].position - Globals.pirateShipList[p].position;
                        tempVec.Normalize();
                        tempVec *= (collisionDistance * 1.1f);
                        Globals.asteroidList[n].position = Globals.pirateShipList[p].position + tempVec;


                        // add some velocity
                        tempVec.Normalize();
                        Globals.asteroidList[n].velocity = tempVec * Globals.pirateShipList[p].ship.speed * 1.5f;

                        // spin a little
                        Globals.asteroidList[n].rotationRateX = RNG.GetRandomFloat(-0.001f, 0.001f);
                        Globals.asteroidList[n].rotationRateY = RNG.GetRandomFloat(-0.001f, 0.001f);
                        Globals.asteroidList[n].rotationRateZ = RNG.GetRandomFloat(-0.001f, 0.001f);
                    }
                }
            }
        }
        
    }

    /// <summary>
    /// Sweeps every bucket rather than a given cell and pushes pirate ships to exactly 9750 from
    /// any station in the same bucket. Neither the pirate nor the station is checked for active.
    /// Example: a station at the origin and a pirate at (0, 0, 4000) move the pirate to (0, 0,
    /// 9750).
    /// </summary>
    public static void CollidePirateShipsToStations()
    {
        int n, a, z;
        float distance;
        float collisionDistance = 9750.0f;
        Vector3 tempVec;

        HashBucket b;
        foreach (HashBucket thing in SpatialHashManager.hashTable)
        {
            b = thing;

            for (n = 0; n < b.pirateShipCount; n++)
            {
                z = b.pirateShips[n];

                for (a = 0; a < b.stationCount; a++)
                {
                    int p = b.stations[a];

                    distance = Vector3.Distance(Globals.pirateShipList[z].position, Globals.stationList[p].position);
                    if (distance < collisionDistance && distance > 0.1f)
                    {
                        tempVec = Globals.pirateShipList[z].position - Globals.stationList[p].position;
                        tempVec.Normalize();
                        tempVec = tempVec * (collisionDistance);
                        Globals.pirateShipList[z].position = Globals.stationList[p].position + tempVec;

                    }

                }
            }
        }
    }

    /// <summary>
    /// Pirate shots against asteroids, with a range of 1000 plus the asteroid's radius. The
    /// asteroid takes the damage and the shot is retired with text, an impact and a sound. No push
    /// is applied.
    /// </summary>
    public static void CollidePirateProjectilesToAsteroids(int i, int j)
    {
        for (int a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            for (int k = 0; k < SpatialHashManager.hashTable[i, j].asteroidCount; k++)
            {
                int p;
                int n;
                p = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

                n = SpatialHashManager.hashTable[i, j].asteroids[k];

                float distance = Vector3.Distance(Globals.pirateProjectileList[p].position, Globals.asteroidList[n].position);

                float collisionDistance = 1000 + Globals.asteroidList[n].collisionRadius;

                if (distance < collisionDistance)
                {
                    Globals.asteroidList[n].TakeDamage(Globals.pirateProjectileList[p].damage, Globals.pirateProjectileList[p].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.pirateProjectileList[p].damage, Globals.pirateProjectileList[p].position, i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.pirateProjectileList[p].position, Globals.pirateProjectileList[p].color, i, j);

                    Globals.pirateProjectileList[p].active = false;
                    SoundManager.AsteroidDamaged(i, j);

                }
            }
        }
    }

    /// <summary>
    /// Pirate shots within 15000 of a station from stationList are absorbed with a 0 text and the
    /// no-damage sound. The station takes no damage.
    /// </summary>
    public static void CollidePirateProjectilesToStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].stations[b];
                distance = Vector3.Distance(Globals.pirateProjectileList[n].position, Globals.stationList[p].position);
                if (distance < collisionDistance)
                {

                    UIManager.SpawnFloatingTextDamageByOther(0, Globals.pirateProjectileList[n].position, i, j);

                    Globals.pirateProjectileList[n].active = false;

                    SoundManager.NoDamage(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Pirate shots against active, non-landing alien stations within 10000. The station takes the
    /// damage for the shot's owner, and the shot is retired with text and the station sound.
    /// </summary>
    public static void CollidePirateProjectilesToAlienStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 10000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].alienStationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].alienStations[b];

                if (Globals.alienStationList[p].active && !Globals.alienStationList[p].landing)
                {

                    distance = Vector3.Distance(Globals.pirateProjectileList[n].position, Globals.alienStationList[p].position);
                    if (distance < collisionDistance)
                    {

                        UIManager.SpawnFloatingTextDamageByOther(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].position, i, j);

                        Globals.alienStationList[p].TakeDamage(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].owner);

                        Globals.pirateProjectileList[n].active = false;

                        SoundManager.StationDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate shots against active, non-landing alien ships within 3500. The alien takes the damage
    /// for the shot's owner, and the shot is retired with text, an impact and a sound.
    /// </summary>
    public static void CollidePirateProjectilesToAlienShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].alienShipCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].alienShips[b];
                if (Globals.alienShipList[p].active && !Globals.alienShipList[p].landing)
                {

                    distance = Vector3.Distance(Globals.pirateProjectileList[n].position, Globals.alienShipList[p].position);
                    if (distance < collisionDistance)
                    {
                        Globals.alienShipList[p].TakeDamage(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].owner);

                        // also tell the player he hit them
                        UIManager.SpawnFloatingTextDamageByOther(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].position, i, j);

                        SpawnManager.SpawnProjectileImpact(Globals.pirateProjectileList[n].position, Globals.pirateProjectileList[n].color, i, j);

                        Globals.pirateProjectileList[n].active = false;
                        SoundManager.ShipDamaged(i, j);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Pirate shots within 3500 of an NPC ship deal their damage to it and are retired with text
    /// and the ship-damage sound.
    /// </summary>
    public static void CollidePirateProjectilesToNPCShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].npcShipCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].npcShips[b];
                distance = Vector3.Distance(Globals.pirateProjectileList[n].position, Globals.npcShipList[p].position);
                if (distance < collisionDistance)
                {
                    Globals.npcShipList[p].TakeDamage(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].position, i, j);

                    Globals.pirateProjectileList[n].active = false;
                    SoundManager.ShipDamaged(i, j);
                    
                }
            }
        }
    }

    /// <summary>
    /// Pirate shots within 3500 of another player are retired with text, an impact and a sound. The
    /// other player takes no damage here.
    /// </summary>
    public static void CollidePirateProjectilesToOtherPlayers(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayers[b];
                distance = Vector3.Distance(Globals.pirateProjectileList[n].position, Globals.otherPlayerList[p].position);
                if (distance < collisionDistance)
                {
                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.pirateProjectileList[n].damage, Globals.pirateProjectileList[n].position, i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.pirateProjectileList[n].position, Globals.pirateProjectileList[n].color, i, j);

                    Globals.pirateProjectileList[n].active = false;
                    SoundManager.ShipDamaged(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Pirate shots within 3500 of the player deal damage credited to the shot's owner, show text,
    /// are retired, and play the sound and impact. Like the alien version, it applies no knock-back
    /// and has no lower distance bound.
    /// </summary>
    public static void CollidePirateProjectilesToPlayer(int i, int j)
    {
        int a, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].pirateProjectileCount; a++)
        {
            p = SpatialHashManager.hashTable[i, j].pirateProjectiles[a];

            distance = Vector3.Distance(Globals.pirateProjectileList[p].position, Globals.player.position);
            if (distance < collisionDistance)
            {
                Globals.player.TakeDamage(Globals.pirateProjectileList[p].damage, Globals.pirateProjectileList[p].owner);

                // also tell the player he was hit
                UIManager.SpawnFloatingTextDamageToPlayer(Globals.pirateProjectileList[p].damage, Globals.pirateProjectileList[p].position, i, j);

                Globals.pirateProjectileList[p].active = false;

                SoundManager.ShipDamaged(i, j);

                SpawnManager.SpawnProjectileImpact(Globals.pirateProjectileList[p].position, Globals.pirateProjectileList[p].color, i, j);
            }
        }
    }

    /// <summary>
    /// Resolves asteroid pairs in the cell, with a &lt; x so each pair is seen once. Contact range
    /// is the sum of the two radii. Both take Asteroid.collisionDamage. The later asteroid is
    /// pushed to 1.1 times the range from the earlier one, the two swap velocities, and both
    /// reverse their spin. Example: radii 1000 and 1500 give 2500, so the second asteroid ends 2750
    /// away.
    /// </summary>
    public static void CollideAsteroids(int i, int j)
    {

        int a, x;
        float distance;
        float collisionDistance;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].asteroidCount - 1; a++)
        {
            for (x = a + 1; x < SpatialHashManager.hashTable[i, j].asteroidCount; x++)
            {
                int p;
                int n;
                n = SpatialHashManager.hashTable[i, j].asteroids[a];

                p = SpatialHashManager.hashTable[i, j].asteroids[x];

                distance = Vector3.Distance(Globals.asteroidList[n].position, Globals.asteroidList[p].position);

                collisionDistance = Globals.asteroidList[n].collisionRadius + Globals.asteroidList[p].collisionRadius;

                if (distance < collisionDistance && distance > 0.1f)
                {

                    SoundManager.AsteroidCollide(i, j);

                    Globals.asteroidList[n].TakeDamage(Asteroid.collisionDamage, Globals.asteroidList[p]);
                    Globals.asteroidList[p].TakeDamage(Asteroid.collisionDamage, Globals.asteroidList[n]);

                    UIManager.SpawnFloatingTextDamageByOther(Asteroid.collisionDamage, Globals.asteroidList[n].position, i, j);
                    UIManager.SpawnFloatingTextDamageByOther(Asteroid.collisionDamage, Globals.asteroidList[p].position, i, j);

                    Vector3 tempVec = Globals.asteroidList[p].position - Globals.asteroidList[n].position;
                    tempVec.Normalize();
                    tempVec *= (collisionDistance * 1.1f);
                    Globals.asteroidList[p].position = Globals.asteroidList[n].position + tempVec;

                    // swap the asteroid velocities
                    tempVec = Globals.asteroidList[n].velocity;
                    Globals.asteroidList[n].velocity = Globals.asteroidList[p].velocity;
                    Globals.asteroidList[p].velocity = tempVec;

                    // reverse the spin
                    Globals.asteroidList[n].rotationRateX *= -1;
                    Globals.asteroidList[n].rotationRateY *= -1;
                    Globals.asteroidList[n].rotationRateZ *= -1;

                    Globals.asteroidList[p].rotationRateX *= -1;
                    Globals.asteroidList[p].rotationRateY *= -1;
                    Globals.asteroidList[p].rotationRateZ *= -1;
                }
            }
        }
    }

    /// <summary>
    /// Asteroids within 20000 of a station from stationList take Station.collisionDamage and are
    /// pushed to 22000, which is 1.1 times the range. Their velocity and spin are reversed, and the
    /// station itself is not damaged or moved. Example: an asteroid at (0, 0, 15000) from a station
    /// at the origin moves to (0, 0, 22000).
    /// </summary>
    public static void CollideAsteroidsToStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 20000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].asteroidCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].asteroids[a];

                p = SpatialHashManager.hashTable[i, j].stations[b];

                distance = Vector3.Distance(Globals.asteroidList[n].position, Globals.stationList[p].position);
                if (distance < collisionDistance && distance > 0.1f)
                {
                    SoundManager.AsteroidCollide(i, j);

                    Globals.asteroidList[n].TakeDamage(Station.collisionDamage, Globals.stationList[p]);

                    UIManager.SpawnFloatingTextDamageByOther(Station.collisionDamage, Globals.asteroidList[n].position, i, j);

                    Vector3 tempVec = Globals.asteroidList[n].position - Globals.stationList[p].position;
                    tempVec.Normalize();

                    // snap to boundary
                    tempVec *= (collisionDistance * 1.1f);
                    Globals.asteroidList[n].position = Globals.stationList[p].position + tempVec;

                    // and just reverse the velocity
                    Globals.asteroidList[n].velocity *= -1;

                    // reverse the spin
                    Globals.asteroidList[n].rotationRateX *= -1;
                    Globals.asteroidList[n].rotationRateY *= -1;
                    Globals.asteroidList[n].rotationRateZ *= -1;
                }
            }
        }
    }

    /// <summary>
    /// Geonoid shots within 3500 of the player deal damage credited to the shot's owner, show text,
    /// are retired, and play the sound and impact. It works like the alien and pirate versions,
    /// with no knock-back.
    /// </summary>
    public static void CollideGeonoidProjectilesToPlayer(int i, int j)
    {
        int a, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].geonoidProjectileCount; a++)
        {
            p = SpatialHashManager.hashTable[i, j].geonoidProjectiles[a];

            distance = Vector3.Distance(Globals.geonoidProjectileList[p].position, Globals.player.position);
            if (distance < collisionDistance)
            {
                Globals.player.TakeDamage(Globals.geonoidProjectileList[p].damage, Globals.geonoidProjectileList[p].owner);

                // also tell the player he was hit
                UIManager.SpawnFloatingTextDamageToPlayer(Globals.geonoidProjectileList[p].damage, Globals.geonoidProjectileList[p].position, i, j);

                Globals.geonoidProjectileList[p].active = false;

                SoundManager.ShipDamaged(i, j);

                SpawnManager.SpawnProjectileImpact(Globals.geonoidProjectileList[p].position, Globals.geonoidProjectileList[p].color, i, j);
            }
        }
    }

    /// <summary>
    /// Geonoid shots within 15000 of a station from stationList are absorbed with a 0 text and the
    /// no-damage sound. The station takes no damage.
    /// </summary>
    public static void CollideGeonoidProjectilesToStations(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 15000.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].geonoidProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].geonoidProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].stations[b];
                distance = Vector3.Distance(Globals.geonoidProjectileList[n].position, Globals.stationList[p].position);
                if (distance < collisionDistance)
                {

                    UIManager.SpawnFloatingTextDamageByOther(0, Globals.geonoidProjectileList[n].position, i, j);

                    Globals.geonoidProjectileList[n].active = false;

                    SoundManager.NoDamage(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Geonoid shots within 3500 of an NPC ship deal their damage to it and are retired with text
    /// and the ship-damage sound.
    /// </summary>
    public static void CollideGeonoidProjectilesToNPCShips(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].geonoidProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].npcShipCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].geonoidProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].npcShips[b];
                distance = Vector3.Distance(Globals.geonoidProjectileList[n].position, Globals.npcShipList[p].position);
                if (distance < collisionDistance)
                {
                    Globals.npcShipList[p].TakeDamage(Globals.geonoidProjectileList[n].damage, Globals.geonoidProjectileList[n].owner);

                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.geonoidProjectileList[n].damage, Globals.geonoidProjectileList[n].position, i, j);

                    Globals.geonoidProjectileList[n].active = false;
                    SoundManager.ShipDamaged(i, j);
                }
            }
        }
    }


    /// <summary>
    /// Pushes geonoids in the cell out to 15001 from any station in the same cell. The extra 1 puts
    /// them just past the strict &lt; 15000 test, so they are not caught again next pass. A geonoid
    /// whose squared distance from the station centre is 0.01 or less is left where it is, since no
    /// direction can be formed.
    /// </summary>
    public static void CollideGeonoidsToStations(int i, int j)
    {
        float collisionDistance = 15000.0f;
        Vector3 tempVec;

        for (int a = 0; a < SpatialHashManager.hashTable[i, j].geonoidCount; a++)
        {
            for (int b = 0; b < SpatialHashManager.hashTable[i, j].stationCount; b++)
            {
                Geonoid g = Globals.geonoidList[SpatialHashManager.hashTable[i, j].geonoids[a]];
                Station s = Globals.stationList[SpatialHashManager.hashTable[i, j].stations[b]];

                float distance = Vector3.Distance(g.position, s.position);
                if (distance < collisionDistance)
                {
                    // snap to boundary
                    tempVec = g.position - s.position;
                    // Comparing the squared length against 0.01 is the same as comparing the
                    // length against 0.1, without a square root.
                    if (tempVec.LengthSquared() > 0.01f)
                    {
                        tempVec.Normalize();
                        tempVec *= (collisionDistance + 1);
                        g.position = s.position + tempVec;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Geonoid shots within 3500 of another player are retired with text, an impact and a sound. No
    /// damage is applied to the other player here.
    /// </summary>
    public static void CollideGeonoidProjectilesToOtherPlayers(int i, int j)
    {
        int a, b, n, p;
        float distance;
        float collisionDistance = 3500.0f;

        for (a = 0; a < SpatialHashManager.hashTable[i, j].geonoidProjectileCount; a++)
        {
            for (b = 0; b < SpatialHashManager.hashTable[i, j].otherPlayerCount; b++)
            {
                n = SpatialHashManager.hashTable[i, j].geonoidProjectiles[a];

                p = SpatialHashManager.hashTable[i, j].otherPlayers[b];
                distance = Vector3.Distance(Globals.geonoidProjectileList[n].position, Globals.otherPlayerList[p].position);
                if (distance < collisionDistance)
                {
                    // also tell the player he hit them
                    UIManager.SpawnFloatingTextDamageByOther(Globals.geonoidProjectileList[n].damage, Globals.geonoidProjectileList[n].position, i, j);

                    SpawnManager.SpawnProjectileImpact(Globals.geonoidProjectileList[n].position, Globals.geonoidProjectileList[n].color, i, j);

                    Globals.geonoidProjectileList[n].active = false;
                    SoundManager.ShipDamaged(i, j);
                }
            }
        }
    }

    /// <summary>
    /// Runs before the grid sweep. Each active nebula wisp reads the bucket for its own sector and
    /// absorbs any active player shot within 4000 in 3D. The absorbed shot is retired with an
    /// ABSORB message, an impact in the shot's colour and a white impact at the wisp. The wisp
    /// itself is not changed. A shot in a neighbouring sector is not tested, even if it is close.
    /// </summary>
    public static void CollideNebulaWispsToPlayerProjectiles()
    {
        int n;
        CPPNProjectile p;
        float distance;
        foreach (NebulaWisp w in Globals.nebulaWispList)
        {
            if (w.active && SpatialHashManager.hashTable[w.sectorX, w.sectorZ].playerProjectileCount > 0)
            {
                for (int a = 0; a < SpatialHashManager.hashTable[w.sectorX, w.sectorZ].playerProjectileCount; a++)
                {
                    n = SpatialHashManager.hashTable[w.sectorX, w.sectorZ].playerProjectiles[a];

                    p = Globals.playerProjectileList[n];
                    if (p.active)
                    {
                        distance = Vector3.Distance(w.position, p.position);
                        if (distance < 4000)
                        {
                            // explode and get absorbed
                            UIManager.SpawnFloatingTextMessage("ABSORB", p.position, p.sectorX, p.sectorZ);
                            SpawnManager.SpawnProjectileImpact(p.position, p.color, p.sectorX, p.sectorZ);
                            SpawnManager.SpawnProjectileImpact(w.position, Color.GhostWhite, w.sectorX, w.sectorZ);
                            // Clearing active here means the later player-projectile tests in the
                            // sweep skip this shot, since each of them checks active.
                            p.active = false;
                        }
                    }
                }
            }
        }
    }
}
