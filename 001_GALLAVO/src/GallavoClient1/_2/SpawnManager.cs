/*
 * Brings game objects into play from fixed pools. Most methods scan a preallocated list in Globals
 * for the first entry whose active flag is false, call that entry's Spawn with the given
 * parameters, sometimes register it with CollisionManager, and stop. When every entry in a pool is
 * active, the request is dropped silently, so pool sizes cap how many of each kind can exist at
 * once. Effects and chat bubbles are also skipped when they lie outside the player's sensor
 * radius. The MP-prefixed methods instead address one entry directly by the index the server sent,
 * after a bounds check.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GallavoClient1._2
{
    /// <summary>
    /// The class holds no fields of its own. All state lives in the Globals lists it draws from, so
    /// its methods can be called from anywhere.
    /// </summary>
    public static class SpawnManager
    {
        //public management routines
        public static void SpawnPlayer(Vector3 position)
        {
            //if position field contains Vector3.Zero use the position of the first Active JumpGate in list
            if (position == Vector3.Zero)
            {
                // Vector3.Zero works as a "no position given" marker, so an explicit request for
                // the origin also triggers this lookup. The first active gate in list order wins,
                // and Y is flattened to 0. If no gate is active, the player spawns at the origin.
                foreach (JumpGate jump in Globals.jumpGateList)
                {
                    if (jump.active == true)
                    {
                        position.X = jump.position.X;
                        position.Y = 0;
                        position.Z = jump.position.Z;
                        break;
                    }
                }
            }
            Globals.player.Spawn(position);
        }

        public static void SpawnLoot(Vector3 position)
        {
            // The roll decides the loot type. Values under 40 give an item pickup in any game
            // state, and only the remaining rolls reach the weapon branches below.
            int rand = RNG.GetRandomInt(0, 100);
            if (rand < 40)
            {
                SpawnItemPickup(position);
                return;
            }
            //60% chance to spawn a weapon
            if (StateManager.gameState == State.inSpaceMP)
            {
                //send weapon drop request to server
                NetworkManager.SendWeaponDropRequest((int)position.X, (int)position.Z);
                // The server chooses the weapon, so nothing spawns locally here. The position is
                // sent as integers truncated toward zero, so X 12.7 becomes 12 and -3.9 becomes
                // -3.
                return;
            }
            // Weapons are built locally only in single-player and defense states. In any other
            // state apart from multiplayer, a weapon roll spawns nothing.
            if(StateManager.gameState == State.inSpaceSP || StateManager.gameState == State.inSpaceDefense)
            {
                SpawnWeaponPickup(position);
            }
        }

        public static void SpawnWeaponPickupFromSpawningPool(Vector3 position)
        {
            foreach (WeaponPickup p in Globals.weaponPickupList)
            {
                if (p.active == false)
                {
                    // Spawn receives the player's first weapon CPPN, then p.cppn is loaded from a
                    // random spawning-pool index drawn from 10 up to
                    // cgNEATManager.maxSpawningPoolID. Unlike SpawnWeaponPickup, this variant
                    // neither counts toward totalWeaponsFound nor registers the pickup with
                    // CollisionManager.
                    p.Spawn(position, Globals.player.weaponArray[0].cppn);
                    int cppnIndex = RNG.GetRandomInt(10, cgNEATManager.maxSpawningPoolID);
                    p.cppn.LoadFromSpawningPool(cppnIndex);
                    break;
                }
            }
        }

        public static void SpawnWeaponPickup(Vector3 position)
        {
            foreach (WeaponPickup p in Globals.weaponPickupList)
            {
                if (p.active == false)    //look for an inactive weapon pickup
                {
                    // The find is counted only once a free pickup slot exists, so drops lost to a
                    // full pool are not counted.
                    Globals.player.totalWeaponsFound++;   //add to player's weapons found on this game
                    // ChooseParent picks the source of the new network. A result of -1 loads from
                    // the spawning pool, 0 to 2 copies that player weapon slot, and any other
                    // value resets a copy of slot 0.
                    int choice = cgNEATManager.ChooseParent();
                    if (choice == -1)    
                    {
                        p.Spawn(position, Globals.player.weaponArray[0].cppn);   //spawn it with a copy of the player's default weapon
                        int cppnIndex = RNG.GetRandomInt(10, cgNEATManager.maxSpawningPoolID);
                        p.cppn.LoadFromSpawningPool(cppnIndex);     //load CPPN from spawning pool
                    }
                    else if (choice >= 0 && choice <= 2)
                    {
                        //make sure the parent isn't a spawning pool member here
                        if(Globals.player.weaponArray[choice].cppn.id > 9)
                        {
                            p.Spawn(position, Globals.player.weaponArray[choice].cppn);
                            choice++;
                        }
                        else  //its spawning pool save generation, so just load it from spawning pool
                        {
                            p.Spawn(position, Globals.player.weaponArray[choice].cppn);
                            int cppnIndex = RNG.GetRandomInt(10, cgNEATManager.maxSpawningPoolID);
                            p.cppn.LoadFromSpawningPool(cppnIndex);     //load CPPN from spawning pool
                        }
                    }
                    else
                    {
                        p.Spawn(position, Globals.player.weaponArray[0].cppn);   //spawn it with a copy of the player's default weapon
                        // Reset is applied to the pickup's copy of slot 0's network, with the
                        // arguments 4 and 5 and the manager's bias node and bias value.
                        p.cppn.Reset(4, 5, cgNEATManager.biasNode, cgNEATManager.biasValue);
                    }
                    // Registration happens after Spawn, so CollisionManager's within-the-cube test
                    // sees the pickup's new position.
                    CollisionManager.BoundObject(p);  //add to the collision manager if within the cube
                    break;
                }
            }
        }

        public static void SpawnWeaponPickup(Vector3 position, CPPN c)
        {
            foreach (WeaponPickup p in Globals.weaponPickupList)
            {
                if (p.active == false)    //look for an inactive weapon pickup
                {
                    // Multiplayer path for a CPPN already decided by the caller. Unlike
                    // SpawnWeaponPickupMP below, it leaves totalWeaponsFound unchanged.
                    p.SpawnMP(position, c);   //spawn it
                    CollisionManager.BoundObject(p);  //add to the collision manager if within the cube
                    break;
                }
            }
        }

        public static void SpawnWeaponPickupMP(int px, int pz, CPPN c)
        {
            foreach (WeaponPickup w in Globals.weaponPickupList)
            {
                if (w.active == false)
                {
                    Globals.player.totalWeaponsFound++;
                    // The server sends integer X and Z, and Y stays 0 from Vector3.Zero.
                    Vector3 pos = Vector3.Zero;
                    pos.X = px;
                    pos.Z = pz;
                    w.SpawnMP(pos, c);
                    //inform CollisionManager of spawning
                    CollisionManager.BoundObject(w);
                    break;
                }
            }
        }

        public static void SpawnItemPickup(Vector3 position)
        {
            foreach (ItemPickup i in Globals.itemPickupList)
            {
                if (i.active == false)
                {
                    // Item levels come from the current zone's range. The overload below lets the
                    // caller pass the range directly instead.
                    i.Spawn(ZoneManager.currentZone.minLevel, ZoneManager.currentZone.maxLevel, position);
                    break;
                }
            }
        }
        public static void SpawnItemPickup(int minLevel, int maxLevel, Vector3 position)
        {
            foreach (ItemPickup i in Globals.itemPickupList)
            {
                if (i.active == false)
                {
                    i.Spawn(minLevel, maxLevel, position);
                    break;
                }
            }
        }
        
        public static void SpawnAlienStation(Vector3 position, int level, Zone owner, int maxSpawns)
        {
            foreach (AlienStation a in Globals.alienStationList)
            {
                if (a.active == false)
                {
                    a.Spawn(position, level, owner, maxSpawns);
                    // Registration follows Spawn, so the station is bounded at its new position.
                    // The pirate station method below does the same.
                    CollisionManager.BoundObject(a);    //inform CollisionManager of new spawn
                    break;
                }
            }
        }

        public static void SpawnPirateStation(Vector3 position, int level, Zone owner, int maxSpawns)
        {
            foreach (PirateStation p in Globals.pirateStationList)
            {
                if (p.active == false)
                {
                    p.Spawn(position, level, owner, maxSpawns);
                    CollisionManager.BoundObject(p);    //inform CollisionManager of new spawn
                    break;
                }
            }
        }

        public static void SpawnGrid(Vector3 position)
        {
            foreach (Grid g in Globals.gridList)
            {
                if (g.active == false)
                {
                    g.Spawn(position);
                    break;
                }
            }
        }

        public static void SpawnProjectileImpact(Vector3 position, Color color, int sectorX, int sectorZ)
        {
            int sectorDistanceX = Math.Abs(sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(sectorZ - Globals.player.sectorZ);
            // Effects are culled per axis, and both sector differences must be below
            // playerSensorRadius. With a radius of 3 and the player in sector (5,5), an impact in
            // sector (7,4) spawns (differences 2 and 1). One in sector (8,5) is skipped, because 3
            // is not below 3.
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                foreach (ProjectileImpact p in Globals.impactList)
                {
                    if (p.active == false)
                    {
                        p.Spawn(position, color);
                        CollisionManager.BoundObject(p);
                        break;
                    }
                }
            }
        }

        public static void SpawnSmallExplosion(Vector3 position, int sectorX, int sectorZ)
        {
            int sectorDistanceX = Math.Abs(sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(sectorZ - Globals.player.sectorZ);
            // Same sensor-radius cull as projectile impacts. An explosion the player could not see
            // uses no pool slot.
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                foreach (Explosion e in Globals.explosionList)
                {
                    if (e.active == false)
                    {
                        e.SpawnSmall(position);
                        // Small explosions are registered through BoundObject, while the other
                        // explosion methods here use BoundEffect.
                        CollisionManager.BoundObject(e);
                        break;
                    }
                }
            }
        }

        public static void SpawnExplosion(Vector3 position, int sectorX, int sectorZ)
        {
            int sectorDistanceX = Math.Abs(sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(sectorZ - Globals.player.sectorZ);
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                foreach (Explosion e in Globals.explosionList)
                {
                    if (e.active == false)
                    {
                        e.Spawn(position);
                        CollisionManager.BoundEffect(e);
                        break;
                    }
                }
            }
        }

        public static void SpawnBigExplosion(Vector3 position, int sectorX, int sectorZ)
        {
            int sectorDistanceX = Math.Abs(sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(sectorZ - Globals.player.sectorZ);
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                // Big explosions come from their own bigExplosionList pool, separate from the
                // ordinary explosion pool used above.
                foreach (BigExplosion e in Globals.bigExplosionList)
                {
                    if (e.active == false)
                    {
                        e.Spawn(position);
                        CollisionManager.BoundEffect(e);
                        break;
                    }
                }
            }
        }

        public static void SpawnWarheadExplosion(Vector3 position, int sectorX, int sectorZ)
        {
            int sectorDistanceX = Math.Abs(sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(sectorZ - Globals.player.sectorZ);
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                // Warhead blasts draw from the same bigExplosionList pool as SpawnBigExplosion, so
                // the two share its capacity.
                foreach (BigExplosion e in Globals.bigExplosionList)
                {
                    if (e.active == false)
                    {
                        e.SpawnWarheadBlast(position);
                        CollisionManager.BoundEffect(e);
                        break;
                    }
                }
            }
        }

        public static void SpawnStation(Vector3 position, int stationType, string name, float yaw, int shipForSale1, int shipForSale2, bool isVendor)
        {
            foreach (Station s in Globals.stationList)
            {
                if (s.active == false)
                {
                    s.Spawn(position, stationType, name, yaw, shipForSale1, shipForSale2, isVendor);
                    CollisionManager.BoundObject(s);   //bound in CollisionManager
                    break;
                }
            }
        }

        public static void SpawnJumpGate(Vector3 position, int destinationZoneIndex, Vector3 destinationPosition, Rank minRankToActivate, bool broken)
        {
            foreach (JumpGate j in Globals.jumpGateList)
            {
                if (j.active == false)
                {
                    // Jump gates are not registered with CollisionManager here. SpawnPlayer later
                    // scans this list for the first active gate.
                    j.Spawn(position, destinationZoneIndex, destinationPosition, minRankToActivate, broken);
                    break;
                }
            }
        }

        public static void SpawnPlanet(Vector3 position, string modelName, float scale, float rotationRate, string name, string description, bool hasRing, PlanetRingType ringType)
        {
            foreach (Planet p in Globals.planetList)
            {
                if (p.active == false)
                {
                    p.Spawn(position, modelName, scale, rotationRate, name, description, hasRing, ringType);
                    break;
                }
            }
        }

        public static void SpawnAsteroidField(Vector3 position, float radius, int maxAsteroids)
        {
            foreach (AsteroidField a in Globals.asteroidFieldList)
            {
                if (a.active == false)
                {
                    a.Spawn(position, radius, maxAsteroids);
                    break;
                }
            }
        }

        public static void SpawnAsteroid(AsteroidField owner)
        {
            foreach (Asteroid a in Globals.asteroidList)
            {
                if (a.active == false)
                {
                    // Each asteroid is given its owning field. When the asteroid pool is full, the
                    // field gets no asteroid and is not told.
                    a.Spawn(owner);
                    break;
                }
            }
        }

        //wisps in nebula zones
        public static void SpawnNebulaWisps()
        {
            // This loop has no break, so every inactive wisp is spawned in one call and the whole
            // wisp pool ends up active.
            foreach (NebulaWisp w in Globals.nebulaWispList)
            {
                if (w.active == false)
                {
                    w.Spawn();
                }
            }
        }

        public static void SpawnNPCShip(Vector3 position, string name, int shipIndex, int level, AIFaction faction)
        {
            foreach (NPCShip n in Globals.npcShipList)
            {
                if (n.active == false)
                {
                    n.Spawn(position, name, shipIndex, level, faction);
                    break;
                }
            }
        }

        public static void SpawnRepairDrone(NPCShip npcShip)
        {
            foreach (RepairDrone r in Globals.repairDroneList)
            {
                if (r.active == false)
                {
                    r.Spawn(npcShip);
                    break;
                }
            }
        }
        
        public static void SpawnAlienShip(Vector3 position, int shipIndex, int level, bool isElite, AlienStation owner)
        {
            foreach (AlienShip a in Globals.alienShipList)
            {
                if (a.active == false)
                {
                    // Ship spawns in this class do not call CollisionManager, unlike stations,
                    // pickups and effects.
                    a.Spawn(position, shipIndex, level, isElite, owner);
                    break;
                }
            }
        }

        public static void SpawnAlienSuperElite(Vector3 position, int level)
        {
            foreach (AlienSuperElite a in Globals.alienSuperEliteList)
            {
                if (a.active == false)
                {
                    a.Spawn(position, level);
                    break;
                }
            }
        }

        public static void SpawnAlienDrone(AlienSuperElite owner)
        {
            foreach (AlienDrone a in Globals.alienDroneList)
            {
                if (a.active == false)
                {
                    // Each drone is handed its super elite owner. If the drone pool is full, the
                    // owner gets no drone.
                    a.Spawn(owner);
                    break;
                }
            }
        }

        public static void SpawnAlienCapitalShip(string name, Vector3 position, float scale)
        {
            foreach (CapitalShip c in Globals.capitalShipList)
            {
                if (c.active == false)
                {
                    c.Spawn(name, position, scale);
                    break;
                }
            }
        }

        public static void SpawnPirateShip(Vector3 position, int shipIndex, int level, bool isElite, PirateStation owner)
        {
            foreach (PirateShip p in Globals.pirateShipList)
            {
                if (p.active == false)
                {
                    p.Spawn(position, shipIndex, level, isElite, owner);
                    break;
                }
            }
        }

        //spawn a space blob from a specific zone
        public static void SpawnSpaceBlob(Vector3 position, int level, Zone owner)
        {
            foreach (SpaceBlob s in Globals.spaceBlobList)
            {
                if (s.active == false)
                {
                    s.Spawn(position, level, owner);
                    break;
                }
            }
        }

        /// <summary>
        /// Projectiles for the local player take a yaw, a muzzle offset and a weapon slot index
        /// instead of a velocity. The alien, pirate and NPC methods below pass a velocity vector.
        /// </summary>
        public static void SpawnPlayerProjectile(Vector3 position, float weaponYaw, Vector3 muzzleOffset, int damage, Player owner, int playerWeaponIndex)
        {
            foreach (CPPNProjectile p in Globals.playerProjectileList)
            {
                if (p.active == false)
                {
                    p.Spawn(position, weaponYaw, muzzleOffset, damage, owner, playerWeaponIndex);
                    break;
                }
            }
        }

        public static void SpawnPlayerWarhead(Vector3 position, Vector3 target)
        {
            foreach (Warhead w in Globals.playerWarheadList)
            {
                if (w.active == false)
                {
                    w.Spawn(position, target);
                    break;
                }
            }
        }

        /// <summary>
        /// Remote warheads arrive as integer start (px, pz) and target (tx, tz) coordinates, plus
        /// the firing player's id and level.
        /// </summary>
        public static void SpawnOtherPlayerWarhead(int pid, int level, int px, int pz, int tx, int tz)
        {
            foreach (OtherPlayerWarhead w in Globals.otherPlayerWarheadList)
            {
                if (w.active == false)
                {
                    w.Spawn(pid, level, px, pz, tx, tz);
                    // This returns instead of breaking. The result is the same, because nothing
                    // follows the loop.
                    return;  //done
                }
            }
        }

        public static void SpawnOtherPlayerProjectile(int playerID, Vector3 position, float weaponYaw, Vector3 muzzleOffset, int damage, int playerWeaponIndex)
        {
            foreach (OtherPlayerCPPNProjectile p in Globals.otherPlayerProjectileList)
            {
                if (p.active == false)
                {
                    p.Spawn(playerID, position, weaponYaw, muzzleOffset, damage, playerWeaponIndex);
                    break;
                }
            }
        }
        //alien ship spawning
        public static void SpawnAlienProjectile(Vector3 position, Vector3 velocity, int damage, GameObject owner)
        {
            foreach (AlienProjectile a in Globals.alienProjectileList)
            {
                if (a.active == false)
                {
                    a.Spawn(position, velocity, damage, owner);
                    break;
                }
            }
        }

        //elite alien ships spawn registered CPPN projectiles, which require additional spawn parameters for managing their muzzle offsets
        //and chosen CPPN instance
        public static void SpawnAlienEliteProjectile(Vector3 position, Vector3 velocity, int damage, GameObject owner,
            float weaponYaw, Vector3 muzzleOffset, int cppnIndex)
        {
            foreach (AlienProjectile a in Globals.alienProjectileList)
            {
                if (a.active == false)
                {
                    // Shares alienProjectileList with SpawnAlienProjectile, so elite and regular
                    // alien shots compete for the same slots.
                    a.SpawnElite(position, velocity, damage, owner, weaponYaw, muzzleOffset, cppnIndex);
                    break;
                }
            }
        }

        //npc spawning
        public static void SpawnNPCProjectile(Vector3 position, Vector3 velocity, int damage, NPCShip owner, Color color)
        {
            foreach (NPCProjectile a in Globals.npcProjectileList)
            {
                if (a.active == false)
                {
                    // NPC shots carry a colour passed in by the caller, which the alien and pirate
                    // shot methods do not take.
                    a.Spawn(position, velocity, damage, owner, color);
                    break;
                }
            }
        }

        //pirate spawning
        public static void SpawnPirateProjectile(Vector3 position, Vector3 velocity, int damage, GameObject owner)
        {
            foreach (PirateProjectile a in Globals.pirateProjectileList)
            {
                if (a.active == false)
                {
                    a.Spawn(position, velocity, damage, owner);
                    break;
                }
            }
        }

        public static void SpawnGeonoidProjectile(Vector3 position, GameObject target, Color color, int damage, GameObject owner)
        {
            foreach (GeonoidProjectile a in Globals.geonoidProjectileList)
            {
                if (a.active == false)
                {
                    // Geonoid shots take a target object rather than a velocity.
                    a.Spawn(position, target, color, damage, owner);
                    break;
                }
            }
        }

        //elite pirate ships spawn registered CPPN projectiles, which require additional spawn parameters for managing their muzzle offsets
        //and chosen CPPN instance
        public static void SpawnPirateEliteProjectile(Vector3 position, Vector3 velocity, int damage, GameObject owner,
            float weaponYaw, Vector3 muzzleOffset, int cppnIndex)
        {
            foreach (PirateProjectile p in Globals.pirateProjectileList)
            {
                if (p.active == false)
                {
                    // Draws from pirateProjectileList, like SpawnPirateProjectile.
                    // PirateWeapon.Fire calls this three times per elite shot, so one elite volley
                    // uses three free slots, and with fewer free slots some barrels fire nothing.
                    p.SpawnElite(position, velocity, damage, owner, weaponYaw, muzzleOffset, cppnIndex);
                    break;
                }
            }
        }

        public static void SpawnBlobProjectile(Vector3 position, Vector3 velocity, int damage, SpaceBlob owner)
        {
            foreach (SpaceBlobProjectile p in Globals.spaceBlobProjectileList)
            {
                if (p.active == false)
                {
                    p.Spawn(position, velocity, damage, owner);
                    break;
                }
            }
        }


        public static void SpawnVortex(Vector3 position, int level, Zone owner)
        {
            foreach (Vortex v in Globals.vortexList)
            {
                if (v.active == false)
                {
                    // The local vortex is tied to a level and an owning zone. MPSpawnVortex below
                    // takes a colour code and a time to live instead.
                    v.Spawn(position, level, owner);
                    break;
                }
            }
        }

        public static void SpawnChatBubble(GameObject gameObject, string text, float ttl)
        {
            //don't spawn if distant
            int sectorDistanceX = Math.Abs(gameObject.sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(gameObject.sectorZ - Globals.player.sectorZ);
            // Uses the same sensor-radius cull as effects, so bubbles for distant objects are
            // never created.
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                foreach (ChatBubble b in Globals.chatBubbleList)
                {
                    if (b.active == false)
                    {
                        b.Spawn(gameObject, text, ttl);
                        break;
                    }
                }
            }
        }

        public static void SpawnOtherPlayerChatBubble(OtherPlayer p, string text)
        {
            //don't spawn if distant
            int sectorDistanceX = Math.Abs(p.sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(p.sectorZ - Globals.player.sectorZ);
            if (sectorDistanceX < SpatialHashManager.playerSensorRadius && sectorDistanceZ < SpatialHashManager.playerSensorRadius)
            {
                foreach (ChatBubble b in Globals.chatBubbleList)
                {
                    if (b.active == false)
                    {
                        // StartChatting is called only after a free bubble is found. A full pool
                        // or a distant player leaves the OtherPlayer's state unchanged.
                        b.Spawn(p, text, OtherPlayer.chatBubbleTtl);  //call this overload, which takes an OtherPlayer instead of a GameObject
                        p.StartChatting();   //tell the OtherPlayer that it's spawning a chat bubble
                        break;
                    }
                }
            }
        }

        public static void MPSpawnVortex(Vector3 position, int color, float ttl)
        {
            foreach (Vortex v in Globals.vortexList)
            {
                if (v.active == false)
                {
                    v.SpawnMP(position, color, ttl);
                    break;
                }
            }
        }

        public static void MPSpawnAlienStation(int stationID, int stationLevel, int px, int pz, bool isLanding)
        {
            //sanity check on list bounds
            if (stationID < 0 || stationID >= Globals.alienStationList.Count)
            {
                // The index comes from the network, so it is checked against the list before use.
                // A bad index is reported on screen and otherwise ignored.
                MessageQueue.AddBigMessage("Received invalid ID in Alien Station spawn message.");
                return;
            }
            //explode the object if this is a landing, not an expiration
            if (isLanding == true && Globals.alienStationList[stationID].active == true)
            {
                //explosion
                SpawnBigExplosion(Globals.alienStationList[stationID].position, Globals.alienStationList[stationID].sectorX, Globals.alienStationList[stationID].sectorZ);
            }
            //set position
            Vector3 pos = new Vector3((float)px, 0, (float)pz);
            // SpawnMP is called on the entry at stationID whether or not it is active. A landing
            // on an active station first plays a big explosion at its old position, read before
            // SpawnMP moves the station to (px, 0, pz).
            Globals.alienStationList[stationID].SpawnMP(pos, stationLevel, isLanding);
        }

        public static void MPSpawnPirateStation(int stationID, int stationLevel, int px, int pz, bool isLanding)
        {
            //sanity check on list bounds
            if (stationID < 0 || stationID >= Globals.pirateStationList.Count)
            {
                MessageQueue.AddBigMessage("Received invalid ID in Pirate Station spawn message.");
                return;
            }
            //explode the object if this is a landing, not an expiration
            if (isLanding == true && Globals.pirateStationList[stationID].active == true)
            {
                //explosion
                SpawnBigExplosion(Globals.pirateStationList[stationID].position, Globals.pirateStationList[stationID].sectorX, Globals.pirateStationList[stationID].sectorZ);
            }
            //set position
            Vector3 pos = new Vector3((float)px, 0, (float)pz);
            // Same order as the alien station method: the explosion reads the old position, then
            // SpawnMP relocates the station.
            Globals.pirateStationList[stationID].SpawnMP(pos, stationLevel, isLanding);
        }

        public static void MPSpawnPirate(int id, int level, int shipIndex, bool isElite, AICombatType aiCombatType, int orbitalDirection, int orbitalDistance, int cppnID, 
            int px, int pz, bool isLanding, bool destroyed)
        {
            //sanity check on list bounds
            if (id < 0 || id >= Globals.pirateShipList.Count)
            {
                MessageQueue.AddBigMessage("Received invalid ID in Pirate spawn message.");
                return;
            }
            //explode the object if it was destroyed
            if (destroyed == true && Globals.pirateShipList[id].active == true)
            {
                //explosion
                SpawnExplosion(Globals.pirateShipList[id].position, Globals.pirateShipList[id].sectorX, Globals.pirateShipList[id].sectorZ);
            }
            //set position
            Vector3 pos = new Vector3((float)px, 0, (float)pz);
            // For ships, destroyed rather than isLanding decides the explosion. An ordinary
            // SpawnExplosion plays at the old position before SpawnMP relocates the ship to (px,
            // 0, pz) with all the server-sent AI settings.
            Globals.pirateShipList[id].SpawnMP(level, shipIndex, isElite, aiCombatType, orbitalDirection, orbitalDistance, cppnID,pos, isLanding);
        }

        public static void MPSpawnAlien(int id, int level, int shipIndex, bool isElite, AICombatType aiCombatType, int orbitalDirection, int orbitalDistance, int cppnID, 
            int px, int pz, bool isLanding, bool destroyed)
        {
            //sanity check on list bounds
            if (id < 0 || id >= Globals.alienShipList.Count)
            {
                MessageQueue.AddBigMessage("Received invalid ID in Alien spawn message.");
                return;
            }
            //explode the object if it was destroyed
            if (destroyed == true && Globals.alienShipList[id].active == true)
            {
                //explosion
                SpawnExplosion(Globals.alienShipList[id].position, Globals.alienShipList[id].sectorX, Globals.alienShipList[id].sectorZ);
            }
            //set position
            Vector3 pos = new Vector3((float)px, 0, (float)pz);
            // Mirrors MPSpawnPirate for alienShipList, with the same bounds check,
            // explosion-before-move order and SpawnMP arguments.
            Globals.alienShipList[id].SpawnMP(level, shipIndex, isElite, aiCombatType, orbitalDirection, orbitalDistance, cppnID, pos, isLanding);
        }

        public static void SpawnGeonoid(int level, Vector3 position, GeonoidType type, int patrolDirection, bool isLanding)
        {
            foreach (Geonoid g in Globals.geonoidList)
            {
                if (g.active == false)
                {
                    // Local spawn. It takes the first inactive geonoid, so the index a given
                    // geonoid gets is not chosen by the caller.
                    g.Spawn(level, position, type, patrolDirection, isLanding);
                    break;
                }
            }
        }

        /// <summary>
        /// Unlike SpawnGeonoid, this reuses the entry at id directly and calls its regular Spawn
        /// whether or not it is active. It also takes a full position rather than integer X and Z.
        /// </summary>
        public static void MpSpawnGeonoid(int id, int level, Vector3 position, GeonoidType type, int patrolDirection, bool isLanding)
        {
            //sanity check on list bounds
            if (id < 0 || id >= Globals.geonoidList.Count)
            {
                MessageQueue.AddBigMessage("Received invalid ID in Geonoid spawn message.");
                return;
            }
            //set position
            Globals.geonoidList[id].Spawn(level, position, type, patrolDirection, isLanding);
        }
    }
}
