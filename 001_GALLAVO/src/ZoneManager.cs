/*
 * Moves the game between star systems. A jump request checks its target, saves the player and
 * passes a zone index to LoadZoneByID. LoadZoneByID first deactivates every pooled object through
 * UnloadZone, then runs one hard-coded loader that resets the shared currentZone and spawns that
 * system's planets, stations, gates, ships and asteroid field. It then places the player, posts
 * arrival messages, rebuilds collision bounds and the spatial hash, and in multiplayer sends fresh
 * state to the network. The loaders only add objects, so each runs after UnloadZone, and
 * RequiredRank supplies the rank each spawned gate receives.
 */
using Microsoft.Xna.Framework;

public static class ZoneManager
{
    /// <summary>
    /// Forwards to the single shared currentZone. The field is created with the class and only
    /// reset in place by the loaders here, so this call reaches the same object before and after a
    /// jump.
    /// </summary>
    public static void Update()
    {
        currentZone.Update();
    }
    /// <summary>
    /// Jumps through the gate chosen in the jump gate context menu. Every outcome either closes the
    /// menu or loads a new zone, whose loading clears the world anyway. The gate supplies both the
    /// destination zone index and the arrival position.
    /// </summary>
    public static void JumpToNewZone()
    {
        // With no gate selected there is nothing to jump to, so only the menu is removed and no
        // sound, save or message occurs.
        if (JumpGateContextMenu.selectedJumpGate == null)
        {
            JumpGateContextMenu.DeSpawn();
        }
        else
        {
            // Only indices 0 to 27 pass. Gates spawned with destination -1, such as the main menu
            // gate, the central gate in zone 1 and the inner gates of zones 26, 27 and 28, all
            // land here and report as offline. Zone 28 is outside the range, so it cannot be
            // reached through a gate and is entered only through JumpToNewZone(int) or a direct
            // LoadZoneByID call.
            if (JumpGateContextMenu.selectedJumpGate.destinationZoneIndex < 0 || JumpGateContextMenu.selectedJumpGate.destinationZoneIndex > 27)
            {
                SoundManager.UIError();
                JumpGateContextMenu.DeSpawn();
                MessageQueue.AddPriorityBigMessage("Jump Gate is offline.");
            }
            else
            {
                // The feedback, the cooldown, clearing the message queue and starting the save all
                // happen before the old zone is torn down. The save therefore begins while the
                // player is still in the source system.
                SoundManager.JumpGate();
                Globals.player.StartJumpDriveCooldown();
                MessageQueue.Clear();
                Globals.player.SaveToFileThreaded();

                // The gate's destination index and arrival position are copied into locals before
                // LoadZoneByID runs. The call then gets the values as they stood before UnloadZone
                // deactivated the jump gate objects and the new loader spawned fresh ones.
                int destinationZoneIndex = JumpGateContextMenu.selectedJumpGate.destinationZoneIndex;
                Vector3 destinationPosition = JumpGateContextMenu.selectedJumpGate.destinationPosition;
                ZoneManager.LoadZoneByID(destinationZoneIndex, destinationPosition);

                // Runs after the load, so currentZone.zoneID is already the destination's ID. The
                // range check above guarantees LoadZoneByID matched a case and reset currentZone.
                // For example, a gate to index 2 reports zone 2 to the mission system.
                MissionManager.ProcessObjective(MissionObjective.ACTIVATE_JUMP_GATE, currentZone.zoneID);
                // The PvP achievement check runs only in the multiplayer space state and only when
                // the zone just loaded has its pvpZone flag set.
                if (currentZone.pvpZone && StateManager.gameState == State.inSpaceMP)
                {
                    AchievementMgr.CheckPvpZone();

                }
            }
        }

        return;
    }
    /// <summary>
    /// Jumps straight to a zone index without a gate, spawning the player at the origin of the
    /// target system. Unlike the gate version it does no range check, so every index handled by
    /// LoadZoneByID's switch works here, including 28. Any other value goes to that switch's
    /// default branch.
    /// </summary>
    public static void JumpToNewZone(int zoneID)
    {
        // Clears queued messages before the sound and save. UnloadZone clears the queue again
        // inside LoadZoneByID, so any message queued in between is also dropped.
        MessageQueue.Clear();
        SoundManager.JumpGate();
       
        Globals.player.StartJumpDriveCooldown();

        Globals.player.SaveToFileThreaded();

        // Vector3.Zero places the player at the system's origin. Several loaders also spawn a
        // planet, station or asteroid field centred near there.
        LoadZoneByID(zoneID, Vector3.Zero);



        // If zoneID was unknown, LoadZoneByID returned after unloading without resetting
        // currentZone. This objective and the PvP check then read the previous zone's values.
        MissionManager.ProcessObjective(MissionObjective.ACTIVATE_JUMP_GATE, currentZone.zoneID);
        // Unlike the gate path, this check does not test StateManager.gameState, so a pvp zone
        // triggers it in any state.
        if (currentZone.pvpZone)
        {
            AchievementMgr.CheckPvpZone();

        }


    }

    /// <summary>
    /// Central load sequence used by both jump methods. It unloads, dispatches to one loader, and
    /// only on success places the player, announces arrival, rebuilds collision and spatial data,
    /// and syncs multiplayer. The order is needed because every step after the switch works on the
    /// objects the loader just spawned.
    /// </summary>
    public static void LoadZoneByID(int zoneID, Vector3 destinationPosition)
    {
        // Unloading always happens first, even when zoneID turns out to be unknown. A bad index
        // therefore leaves the world empty of zone objects.
        UnloadZone();
        switch (zoneID)
        {
            case 0: LoadZone_00(); break;
            case 1: LoadZone_01(); break;
            case 2: LoadZone_02(); break;
            case 3: LoadZone_03(); break;
            case 4: LoadZone_04(); break;
            case 5: LoadZone_05(); break;
            case 6: LoadZone_06(); break;
            case 7: LoadZone_07(); break;
            case 8: LoadZone_08(); break;
            case 9: LoadZone_09(); break;
            case 10: LoadZone_10(); break;
            case 11: LoadZone_11(); break;
            case 12: LoadZone_12(); break;
            case 13: LoadZone_13(); break;
            case 14: LoadZone_14(); break;
            case 15: LoadZone_15(); break;
            case 16: LoadZone_16(); break;
            case 17: LoadZone_17(); break;
            case 18: LoadZone_18(); break;
            case 19: LoadZone_19(); break;
            case 20: LoadZone_20(); break;
            case 21: LoadZone_21(); break;
            case 22: LoadZone_22(); break;
            case 23: LoadZone_23(); break;
            case 24: LoadZone_24(); break;
            case 25: LoadZone_25(); break;
            case 26: LoadZone_26(); break;
            case 27: LoadZone_27(); break;
            case 28: LoadZone_28(); break;

            // Unknown indices, such as -1 or 29, end here. The method returns before the player
            // spawn, music, collision bounds, spatial hashing and network updates, and currentZone
            // is not reset, so it keeps the previous zone's data.
            default:
                SoundManager.UIError();
                MessageQueue.AddPriorityBigMessage("Attempted to jump to unknown system.");
                return;
        }
        // The player is placed only after the loader has spawned the zone, so collision and
        // hashing below include the player along with the new objects. For a gate jump the
        // position comes from the gate; for a direct jump it is the origin.
        SpawnManager.SpawnPlayer(destinationPosition);
        SoundManager.PlayRandomZoneIntroMusic();

        // currentZone.zoneID was just set by the loader's Reset call, whose first argument matches
        // its case. Zone 28 uses a fixed name, and every other zone takes its name from the star
        // map node at the same index.
        if (currentZone.zoneID == 28)
        {
            MessageQueue.AddBigMessage("Arrived at Cygnus Omega.");
        }
        else
        {
            // Indexes the star map nodes by zoneID, so the map needs a node for every index from 0
            // to 27. For example, zoneID 3 uses nodes[3].name.
            MessageQueue.AddBigMessage("Arrived at " + StarMapScreen.starMap.nodes[zoneID].name + ".");
        }
        // Queued after the arrival message, so the level warning, if any, follows it in the queue.
        ZoneEntryMessage();



        // Bounds are rebuilt for everything active only after all spawns and the player placement.
        // The spatial hash was emptied by UnloadZone and is refilled here, after the bounds step.
        CollisionManager.BoundAllObjects();

        SpatialHashManager.HashAllObjects();
        // In multiplayer the other players' representations are deactivated, because UnloadZone
        // does not touch them. Then detailed state, scores and CPPN data are sent so peers learn
        // about the new zone.
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.DeactivateAllOtherPlayers();
            NetworkManager.SendDetailedUpdate();
            NetworkManager.SendScoresUpdate();
            NetworkManager.SendAllCPPNUpdate();
        }
    }
    /// <summary>
    /// Picks at most one entry message by comparing the player's level with currentZone.minLevel
    /// and maxLevel; the first matching test wins. Example with minLevel 100 and maxLevel 150:
    /// level 40 gives 80 &lt; 100, a warning; level 60 gives 120 &gt;= 100 but 60 &lt; 100, a
    /// caution; level 160 gives the below-level notice; level 120 gives nothing.
    /// </summary>
    public static void ZoneEntryMessage()
    {
        // Defense mode replaces all level advice with its own objective message, whatever the
        // zone's level range.
        if (StateManager.gameState == State.inSpaceDefense)
        {
            MessageQueue.AddBigMessage("Defend Cygnus Omega for 5 minutes!");
            return;
        }


        // This doubled test must come before the plain one, because any level that passes it also
        // passes level < minLevel. Swapping them would hide the stronger warning. Level 30 against
        // minLevel 61 gives 60 < 61 and triggers it, while minLevel 60 does not.
        if (Globals.player.level * 2 < currentZone.minLevel)
        {
            MessageQueue.AddBigMessage("Warning: this system is significantly higher than your level.");
            return;
        }
        if (Globals.player.level < currentZone.minLevel)
        {
            MessageQueue.AddBigMessage("Caution: this system is higher than your level.");
            return;
        }
        // Only reached when level >= minLevel. A level equal to maxLevel gets no message, because
        // the comparison is strict.
        if (Globals.player.level > currentZone.maxLevel)
        {
            MessageQueue.AddBigMessage("This system is below your level. You will earn less XP and Credits per kill.");
            return;
        }

        return;
    }

    /// <summary>
    /// Empties the world by setting active to false on every object in each global list, while
    /// leaving the objects in their lists. It also clears the message queue and the spatial hash
    /// table and drops the current selection. LoadZoneByID and LoadMainMenuScene call it before
    /// spawning, so objects from the previous zone do not stay active.
    /// </summary>
    public static void UnloadZone()
    {
        MessageQueue.Clear();
        // The hash table is cleared here and refilled only in LoadZoneByID through HashAllObjects.
        // LoadMainMenuScene does not call HashAllObjects, so after it the table is only cleared.
        SpatialHashManager.ClearTableAllObjects();




        // Scenery and stations are deactivated by type, one loop per global list. A new list of
        // spawnable objects would need its own loop here to be removed on a zone change.
        foreach (Asteroid asteroid in Globals.asteroidList)
        {
            asteroid.active = false;
        }
        foreach (AsteroidField asteroidField in Globals.asteroidFieldList)
        {
            asteroidField.active = false;
        }
        foreach (Station station in Globals.stationList)
        {
            station.active = false;
        }
        foreach (AlienStation alienStation in Globals.alienStationList)
        {
            alienStation.active = false;
        }
        foreach (PirateStation pirateStation in Globals.pirateStationList)
        {
            pirateStation.active = false;
        }
        foreach (SpaceBlob spaceBlob in Globals.spaceBlobList)
        {
            spaceBlob.active = false;
        }
        foreach (AlienSuperElite nebulaRider in Globals.alienSuperEliteList)
        {
            nebulaRider.active = false;
        }
        foreach (NebulaWisp nebulaWisp in Globals.nebulaWispList)
        {
            nebulaWisp.active = false;
        }
        foreach (Planet planet in Globals.planetList)
        {
            planet.active = false;
        }
        foreach (CapitalShip capitalShip in Globals.capitalShipList)
        {
            capitalShip.active = false;
        }
        // The two textured star fields are respawned rather than deactivated, so a background
        // stays in place for the next zone.
        Globals.texturedStarField1.ReSpawn();
        Globals.texturedStarField2.ReSpawn();
        foreach (Vortex vortex in Globals.vortexList)
        {
            vortex.active = false;
        }

        //Projectiles
        foreach (CPPNProjectile projectile in Globals.playerProjectileList)
        {
            projectile.active = false;
        }
        foreach (NPCProjectile npcProjectile in Globals.npcProjectileList)
        {
            npcProjectile.active = false;
        }
        foreach (AlienProjectile npcProjectile in Globals.alienProjectileList)
        {
            npcProjectile.active = false;
        }
        foreach (PirateProjectile npcProjectile in Globals.pirateProjectileList)
        {
            npcProjectile.active = false;
        }
        foreach (SpaceBlobProjectile npcProjectile in Globals.spaceBlobProjectileList)
        {
            npcProjectile.active = false;
        }
        foreach (OtherPlayerCPPNProjectile otherPlayerProjectile in Globals.otherPlayerProjectileList)
        {
            otherPlayerProjectile.active = false;
        }
        foreach (GeonoidProjectile geonoidProjectile in Globals.geonoidProjectileList)
        {
            geonoidProjectile.active = false;
        }
        foreach (ProjectileImpact impact in Globals.impactList)
        {
            impact.active = false;
        }
        foreach (Explosion explosion in Globals.explosionList)
        {
            explosion.active = false;
        }
        foreach (BigExplosion bigExplosion in Globals.bigExplosionList)
        {
            bigExplosion.active = false;
        }
        foreach (FloatingText floatingText in Globals.floatingTextList)
        {
            floatingText.active = false;
        }
        // Ships and drones of every faction are deactivated, including capital ships above. The
        // local player and other network players are not in these loops.
        foreach (NPCShip npcShip in Globals.npcShipList)
        {
            npcShip.active = false;
        }
        foreach (AlienShip alienShip in Globals.alienShipList)
        {
            alienShip.active = false;
        }
        foreach (PirateShip alienShip in Globals.pirateShipList)
        {
            alienShip.active = false;
        }
        foreach (AlienDrone npcShip in Globals.alienDroneList)
        {
            npcShip.active = false;
        }
        foreach (RepairDrone npcShip in Globals.repairDroneList)
        {
            npcShip.active = false;
        }
        foreach (Geonoid gatherNPCShip in Globals.geonoidList)
        {
            gatherNPCShip.active = false;
        }
        // Jump gates are deactivated with the rest. JumpToNewZone() copies the selected gate's
        // values into locals before this runs during a jump.
        foreach (JumpGate jumpGate in Globals.jumpGateList)
        {
            jumpGate.active = false;
        }
        foreach (WeaponPickup weaponPickup in Globals.weaponPickupList)
        {
            weaponPickup.active = false;
        }
        foreach (ItemPickup itemPickup in Globals.itemPickupList)
        {
            itemPickup.active = false;
        }

        // Clears the selection because the selected object may be one just deactivated. Without
        // this, UI or targeting code could keep pointing at an object from the previous zone.
        Globals.selectedObject = null;
    
        return;
    }
    /// <summary>
    /// Builds the background scene for the main menu from a fixed set of spawns: one station, one
    /// gate, an asteroid field and a ringed planet around the player at the origin. It does not
    /// rebuild collision bounds or the spatial hash as LoadZoneByID does.
    /// </summary>
    public static void LoadMainMenuScene()
    {
        UnloadZone();
        // Resets the shared zone with ID 0, the same ID as the first star system. Code that tests
        // currentZone.zoneID sees the menu and zone 0 alike.
        currentZone.Reset(0, "Main Menu", "Main Menu Scene", 5, 10, 0, 0, 0, 0, 0, 0, false, 0);

        SpawnManager.SpawnPlayer(new Vector3(0, 0, 0));

        SpawnManager.SpawnStation(new Vector3(25000, 0, 10000), 1, "Station II", 0, 12, 13, true);

        // Destination -1 makes this gate offline if it is used through JumpToNewZone(), which
        // rejects indices below 0.
        SpawnManager.SpawnJumpGate(new Vector3(40000, -10000, -40000), -1, Vector3.Zero, Rank.Recruit, false);

        SpawnManager.SpawnAsteroidField(new Vector3(0, 0, 0), 100000, 100);





        SpawnManager.SpawnPlanet(new Vector3(-30000, -10000, 20000), "planet-colony-01", 2000, 0.00005f, "Planet", "Main Menu Planet", true, PlanetRingType.Thin);
    }
    /// <summary>
    /// Each loader follows one pattern: Reset the shared zone with its ID, names and numeric
    /// settings, then spawn objects. Planets mostly sit at y -50000, most gates at y -10000, and
    /// stations and ships at y 0. A gate's arguments are its position, destination zone index,
    /// arrival position in that zone and the rank from RequiredRank for the destination.
    /// </summary>
    public static void LoadZone_00()
    {
        // The first argument must equal the loader's case number, because LoadZoneByID and
        // JumpToNewZone read currentZone.zoneID after loading. The fourth and fifth arguments sit
        // where LoadZone_28 passes the values it names lowLevel and highLevel.
        currentZone.Reset(0, "Cygnus Alpha", "Human Home System", 1, 5, 5, 5, 0, 0, 0, 0, false, 0);

        //Planets
        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 350000), "planet-colony-01", 4000, 0.0001f, "Cygnus Alpha 1", "Colony World", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(170000, -50000, 340000), "planet-moon-01", 2000, 0.0001f, "CA1 Moon 1", "Mining Colony", false, PlanetRingType.Wide);
        // The arrival position is the origin of zone 25, not the location of that zone's return
        // gate, which sits at (200000, -10000, 200000).
        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, 300000), 25, new Vector3(0, 0, 0), RequiredRank(25), false);

        //Stations
        SpawnManager.SpawnStation(new Vector3(-50000, 0, 250000), 0, "Station III", 0, 0, 1, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 250000), 1, "Station IV", 0, 0, 1, true);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 280000), "Admiral Furor", 0, 200, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 280000), "Cmdr. Zhen", 1, 192, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, 320000), "Cmdr. Ethan", 0, 200, AIFaction.Human);

        SpawnManager.SpawnStation(new Vector3(0, 0, -320000), 0, "Station VI", 0, 0, 1, true);
        // The arrival (280000, 0, -80000) has the same x and z as zone 1's gate back here at
        // (280000, -10000, -80000). The player appears 10000 units higher on y than the return
        // gate. Most gate pairs in these loaders follow this rule.
        SpawnManager.SpawnJumpGate(new Vector3(-50000, -10000, -300000), 1, new Vector3(280000, 0, -80000), RequiredRank(1), false);
        SpawnManager.SpawnJumpGate(new Vector3(50000, -10000, -300000), 5, new Vector3(280000, 0, 100000), RequiredRank(5), false);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, -0), "planet-gas-04", 5000, 0.0001f, "Cygnus Alpha 3", "Gas World", true, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-150000, -50000, -250000), "planet-moon-01", 1200, 0.0001f, "CA3 Moon 1", "Mining Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnNPCShip(new Vector3(-15000, 0, -290000), "Sgt. James", 0, 76, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(15000, 0, -290000), "Cmdr. Brock", 1, 200, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, -270000), "Cmdr. Tuco", 0, 176, AIFaction.Human);

        // The asteroid field is centred on the origin with arguments 400000 and 200. Nearly every
        // star system loader uses these values, while the menu scene and zone 28 pass smaller
        // first values.
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
    }
    /// <summary>
    /// Links to zone 0 on the positive x side and zone 2 on the negative side. Both gates' arrival
    /// points match the return gates' x and z in those zones.
    /// </summary>
    public static void LoadZone_01()
    {
        currentZone.Reset(1, "Cygnus Beta", "Human System", 5, 10, 6, 6, 0, 1, 0, 0, false, 1);

        //Planets
        SpawnManager.SpawnPlanet(new Vector3(100000, -50000, 100000), "planet-rock-02", 2000, 0.0001f, "Cygnus Beta 1", "Mining Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-100000, -50000, 0), "planet-rock-03", 1500, 0.0001f, "Cygnus Beta 2", "Mining Colony", false, PlanetRingType.Wide);

        SpawnManager.SpawnStation(new Vector3(250000, 0, 0), 0, "Station I", 0, 1, 2, true);
        SpawnManager.SpawnStation(new Vector3(-250000, 0, 0), 1, "Station II", 0, 1, 2, true);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnJumpGate(new Vector3(280000, -10000, -80000), 0, new Vector3(-50000, 0, -300000), RequiredRank(0), false);
        SpawnManager.SpawnJumpGate(new Vector3(-280000, -10000, 80000), 2, new Vector3(150000, 0, 150000), RequiredRank(2), false);

        //Security Forces
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, 20000), "Sgt. Quineloe", 0, 86, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-260000, 0, 40000), "Sgt. Wolfen", 1, 80, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-240000, 0, 40000), "Cmdr. Draegen", 0, 184, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -20000), "Sgt. Brekk", 1, 82, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(260000, 0, -40000), "Sgt. Chuk", 0, 89, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(240000, 0, -40000), "Cmdr. Requiem", 1, 185, AIFaction.Human);

        // A central gate with destination -1, which JumpToNewZone() reports as offline. It is
        // still given RequiredRank(1), because RequiredRank depends only on the number passed in.
        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, 0), -1 ,Vector3.Zero, RequiredRank(1), true);
    }
    /// <summary>
    /// Two gate groups in opposite corners, each with a station and three ships around it. Gate to
    /// 1 arrives at (-280000, 0, 80000), under zone 1's return gate; gate to 3 arrives at (300000,
    /// 0, -200000), under zone 3's.
    /// </summary>
    public static void LoadZone_02()
    {
        currentZone.Reset(2, "Cygnus Gamma", "Human System", 10, 20, 7, 7, 1, 1, 0, 0, false, 1);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnJumpGate(new Vector3(150000, -10000, 150000), 1, new Vector3(-280000, 0, 80000), RequiredRank(1), false);
        SpawnManager.SpawnStation(new Vector3(120000, 0, 120000), 0, "Station I", 0, 2, 3, true);
        SpawnManager.SpawnNPCShip(new Vector3(150000, 0, 130000), "Cmdr. Tyen", 0, 100, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(130000, 0, 170000), "Sgt. Aladain", 1, 85, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(170000, 0, 170000), "Sgt. Ham", 0, 80, AIFaction.Human);

        // Zone 3's gate back here stands at (-150000, -10000, -150000), the same x and z as this
        // gate. The two gates therefore form a matched pair across the systems.
        SpawnManager.SpawnJumpGate(new Vector3(-150000, -10000, -150000), 3, new Vector3(300000, 0, -200000), RequiredRank(3), false);

        SpawnManager.SpawnStation(new Vector3(-120000, 0, -120000), 1, "Station II", 0, 2, 3, true);
        SpawnManager.SpawnNPCShip(new Vector3(-150000, 0, -130000), "Cmdr. Sean", 1, 100, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-130000, 0, -170000), "Sgt. Arbitrary", 0, 85, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-170000, 0, -170000), "Sgt. Cad", 1, 85, AIFaction.Human);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-colony-01", 3000, 0.0001f, "Cygnus Gamma 1", "Colony World", true, PlanetRingType.Thin);


        SpawnManager.SpawnPlanet(new Vector3(-250000, -50000, 150000), "planet-moon-01", 1500, 0.0001f, "CG1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(100000, -50000, 100000), "planet-moon-02", 1000, 0.0001f, "CG1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-150000, -50000, -200000), "planet-ice-04", 1500, 0.0001f, "CG1 Moon 3", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, -350000), "planet-ice-05", 1000, 0.0001f, "CG1 Moon 4", "Barren Moon", false, PlanetRingType.Wide);

    }
    /// <summary>
    /// Each gate has a station and three ships close by. The arrival points pair with zone 2's gate
    /// at (300000, -10000, -200000) and zone 4's gate at (200000, -10000, 0).
    /// </summary>
    public static void LoadZone_03()
    {
        currentZone.Reset(3, "Cygnus Epsilon", "Human System", 20, 30, 8, 8, 1, 1, 1, 0, false, 3);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, -200000), 2, new Vector3(-150000, 0, -150000), RequiredRank(2), false);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -280000), 0, "Station I", 0, 3, 4, true);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -220000), "Cmdr. Keg", 0, 185, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, -220000), "Sgt. Tenks", 1, 76, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(300000, 0, -180000), "Sgt. Phoenix", 0, 72, AIFaction.Human);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-rock-01", 3000, 0.0001f, "Cygnus Epsilon 1", "Mining Outpost", true, PlanetRingType.Medium);
        SpawnManager.SpawnPlanet(new Vector3(-250000, -50000, 250000), "planet-moon-01", 1500, 0.0001f, "CE1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(300000, -50000, 350000), "planet-moon-02", 1000, 0.0001f, "CE1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-150000, -50000, -150000), "planet-moon-03", 1500, 0.0001f, "CE1 Moon 3", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, -250000), "planet-moon-04", 1000, 0.0001f, "CE1 Moon 4", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnStation(new Vector3(-300000, 0, 280000), 1, "Station II", 0, 3, 4, true);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, 200000), 4, new Vector3(200000, 0, 0), RequiredRank(4), false);
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, 220000), "Cmdr. Zarcath", 0, 88, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-320000, 0, 220000), "Sgt. Duppin", 1, 87, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-300000, 0, 180000), "Sgt. Genjiro", 0, 83, AIFaction.Human);
    }
    /// <summary>
    /// Besides the return to zone 3, this zone's second gate leads to zone 18. Its arrival (350000,
    /// 0, 350000) sits under zone 18's gate back to 4.
    /// </summary>
    public static void LoadZone_04()
    {
        currentZone.Reset(4, "Cygnus Zeta", "Human Controlled System", 30, 40, 9, 9, 1, 1, 1, 0, false, 4);

        SpawnManager.SpawnJumpGate(new Vector3(200000, -10000, 0), 3, new Vector3(-300000, 0, 200000), RequiredRank(3), false);
        SpawnManager.SpawnJumpGate(new Vector3(-200000, -10000, 0), 18, new Vector3(350000, 0, 350000), RequiredRank(18), false);
        SpawnManager.SpawnNPCShip(new Vector3(180000, 0, 20000), "Cmdr. Araysar", 0, 90, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(160000, 0, 40000), "Sgt. Sharmai", 1, 85, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(180000, 0, -20000), "Sgt. Moontayle", 0, 80, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-180000, 0, 20000), "Cmdr. Erronius", 1, 90, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-180000, 0, -20000), "Sgt. Zhaun", 0, 70, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(-160000, 0, -40000), "Sgt. Etoille", 1, 80, AIFaction.Human);
        SpawnManager.SpawnStation(new Vector3(-220000, 0, 30000), 0, "Perimeter Station II", 0, 4, 5, true);
        SpawnManager.SpawnStation(new Vector3(220000, 0, -30000), 1, "Perimeter Station III", 0, 4, 5, true);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-colony-01", 3000, 0.0001f, "Cygnus Zeta 1", "Colony World", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-250000, -50000, 150000), "planet-moon-01", 1500, 0.0001f, "CG1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, 150000), "planet-moon-02", 1000, 0.0001f, "CG1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
    }
    /// <summary>
    /// Unlike zones 0 to 4, the Vulpan systems pass Globals.maxGeonoids as the twelfth Reset
    /// argument, and zones 26 and 27 do the same. This zone links to zones 25, 0, 10 and 6.
    /// </summary>
    public static void LoadZone_05()
    {
        currentZone.Reset(5, "Volantis Alpha", "Vulpan Home System", 850, 1000, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 0);

        SpawnManager.SpawnPlanet(new Vector3(230000, -50000, 0), "planet-colony-02", 4000, 0.00005f, "Volantis Alpha 1", "Colony World", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(250000, -50000, -190000), "planet-moon-03", 1000, 0.0001f, "VA1 Moon 1", "Mining Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(270000, -50000, 250000), "planet-moon-04", 1500, 0.0001f, "VA1 Moon 2", "Mining Moon", false, PlanetRingType.Wide);
        // The fourth station argument takes float values here, 1.5f and 0 to 3. LoadZone_08 passes
        // MathHelper.PiOver2 in the same place, a quarter turn in radians.
        SpawnManager.SpawnStation(new Vector3(230000, 0, 40000), 4, "Outpost 1", 1.5f, 10, 11, true);
        SpawnManager.SpawnStation(new Vector3(230000, 0, -40000), 4, "Outpost 2", 0, 10, 11, true);
        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, 0), 25, new Vector3(-200000, 0, 0), RequiredRank(25), false);
        SpawnManager.SpawnJumpGate(new Vector3(280000, -10000, 100000), 0, new Vector3(50000, 0, -300000), RequiredRank(0), false);
        // Arrives at the origin of zone 10, not under that zone's return gate, which sits at
        // (300000, -10000, -50000).
        SpawnManager.SpawnJumpGate(new Vector3(280000, -10000, -100000), 10, Vector3.Zero, RequiredRank(10), false);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, 50000), "Guard Edko", 2, 1186, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -50000), "Guard Soriak", 3, 1077, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, -50000), "Guard Sutekh", 2, 1169, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, 50000), "Guard Szlia", 3, 1088, AIFaction.Vulpan);

        SpawnManager.SpawnPlanet(new Vector3(-230000, -50000, 0), "planet-ice-02", 4000, 0.0001f, "Volantis Alpha 2", "Ice World", true, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, 180000), "planet-moon-05", 1500, 0.0001f, "VA2 Moon 1", "Mining Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnStation(new Vector3(-230000, 0, -50000), 4, "Outpost 3", 3, 10, 11, true);
        SpawnManager.SpawnStation(new Vector3(-230000, 0, 50000), 4, "Outpost 4", 2, 10, 11, true);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, 0), 6, new Vector3(50000, 0, -50000), RequiredRank(6), false);
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, 20000), "Guard Araxen", 2, 1085, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, -20000), "Guard Soygen", 3, 1183, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-320000, 0, 20000), "Guard Cybsled", 2, 1187, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-320000, 0, -20000), "Guard Grimlokk", 3, 1081, AIFaction.Vulpan);


        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// Two gates and two stations placed point-symmetrically about the origin, with three ships
    /// near each gate. Gate to 5 arrives under zone 5's return gate at (-300000, -10000, 0).
    /// </summary>
    public static void LoadZone_06()
    {
        currentZone.Reset(6, "Volantis Beta", "Vulpan System", 700, 850, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 1);



        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnJumpGate(new Vector3(50000, -10000, -50000), 5, new Vector3(-300000, 0, 0), RequiredRank(5), false);
        SpawnManager.SpawnJumpGate(new Vector3(-50000, -10000, 50000), 7, new Vector3(150000, 0, 200000), RequiredRank(7), false);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 50000), 4, "Ore Processing Platform", 2, 10, 11, true);
        SpawnManager.SpawnStation(new Vector3(-50000, 0, -50000), 4, "Ore Processing Platform", 1, 10, 11, true);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-rock-03", 4500, 0.0001f, "Volantis Beta 1", "Mining Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, 200000), "planet-rock-04", 1500, 0.0001f, "VB1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(250000, -50000, 300000), "planet-rock-05", 1500, 0.0001f, "VB1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);



        SpawnManager.SpawnNPCShip(new Vector3(70000, 0, -70000), "Guard Alcestis", 2, 885, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(70000, 0, -40000), "Guard Adebisi", 3, 896, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(40000, 0, -70000), "Guard Zeste", 2, 878, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-70000, 0, 70000), "Guard Ronne", 3, 892, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-70000, 0, 40000), "Guard Homsar", 2, 859, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-40000, 0, 70000), "Guard Mkopec", 3, 867, AIFaction.Vulpan);

        
        
        

    }
    /// <summary>
    /// The two gates sit far apart, each ringed by four ships. Four type-4 stations are spread
    /// between them; one passes 9 and 9 as its last numbers, where the others pass 9 and 10.
    /// </summary>
    public static void LoadZone_07()
    {
        currentZone.Reset(7, "Volantis Gamma", "Vulpan System", 500, 700, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 3);


        SpawnManager.SpawnJumpGate(new Vector3(150000, -10000, 200000), 6, new Vector3(-50000, 0, 50000), RequiredRank(6), false);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-03", 5000, 0.0001f, "Volantis Gamma 1", "Ice World", true, PlanetRingType.Thin);
        SpawnManager.SpawnPlanet(new Vector3(-250000, -50000, -200000), "planet-ice-04", 2000, 0.0001f, "VG1 Moon 1", "Ice Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(300000, -50000, 300000), "planet-ice-05", 3000, 0.0001f, "VG1 Moon 2", "Ice Moon", false, PlanetRingType.Wide);

        SpawnManager.SpawnNPCShip(new Vector3(140000, 0, 180000), "Guard Tarrant", 2, 785, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(140000, 0, 220000), "Guard Chanur", 3, 796, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(160000, 0, 180000), "Guard Vinen", 2, 778, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(160000, 0, 220000), "Guard Dak", 3, 767, AIFaction.Vulpan);


        SpawnManager.SpawnJumpGate(new Vector3(-200000, -10000, -200000), 8, new Vector3(250000, 0, 100000), RequiredRank(8), false);
        SpawnManager.SpawnNPCShip(new Vector3(-180000, 0, -180000), "Guard Kuriin", 2, 792, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-180000, 0, -220000), "Guard Tolanin", 3, 759, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-220000, 0, -180000), "Guard Fammaden", 3, 767, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-220000, 0, -220000), "Guard Kolle", 2, 767, AIFaction.Vulpan);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnStation(new Vector3(250000, 0, 200000), 4, "Outpost 1", 0, 9, 10, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 200000), 4, "Outpost 2", 0, 9, 9, true);
        SpawnManager.SpawnStation(new Vector3(-300000, 0, -200000), 4, "Outpost 3", 0, 9, 10, true);
        SpawnManager.SpawnStation(new Vector3(-100000, 0, -200000), 4, "Outpost 4", 0, 9, 10, true);

    }
    /// <summary>
    /// Gates to 7 and 9 sit on opposite sides, each with four ships. The arrival points match zone
    /// 7's gate at (-200000, -10000, -200000) and zone 9's at (100000, -10000, -50000).
    /// </summary>
    public static void LoadZone_08()
    {
        currentZone.Reset(8, "Volantis Epsilon", "Vulpan System", 250, 500, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 0);


        SpawnManager.SpawnJumpGate(new Vector3(250000, -10000, 100000), 7, new Vector3(-200000, 0, -200000), RequiredRank(7), false);
        SpawnManager.SpawnNPCShip(new Vector3(230000, 0, 80000), "Guard Azrayne", 2, 580, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(230000, 0, 120000), "Guard Fedor", 3, 588, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(270000, 0, 80000), "Guard Frax", 2, 689, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(270000, 0, 120000), "Guard Disp", 3, 581, AIFaction.Vulpan);

        SpawnManager.SpawnJumpGate(new Vector3(-250000, -10000, -100000), 9, new Vector3(100000, 0, -50000), RequiredRank(9), false);
        SpawnManager.SpawnNPCShip(new Vector3(-230000, 0, -80000), "Guard Zaphid", 2, 586, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-230000, 0, -120000), "Guard Khorum", 3, 570, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-270000, 0, -80000), "Guard Suineg", 2, 567, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-270000, 0, -120000), "Guard Akileese", 3, 685, AIFaction.Vulpan);


        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 5000), "planet-ice-01", 4500, 0.0001f, "Volantis Epsilon 1", "Ice World", true, PlanetRingType.Medium);
        SpawnManager.SpawnPlanet(new Vector3(100000, -50000, 200000), "planet-moon-02", 1000, 0.0001f, "VE1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, -250000), "planet-moon-03", 1500, 0.0001f, "VE1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(250000, -50000, 300000), "planet-moon-04", 2000, 0.0001f, "VE1 Moon 3", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-300000, -50000, -350000), "planet-moon-05", 1000, 0.0001f, "VE1 Moon 4", "Barren Moon", false, PlanetRingType.Wide);

        // All four outposts pass MathHelper.PiOver2 in the angle-like fourth argument, in place of
        // the small integers used by other loaders.
        SpawnManager.SpawnStation(new Vector3(250000, 0, 30000), 4, "Outpost 1", MathHelper.PiOver2, 8, 9, true);
        SpawnManager.SpawnStation(new Vector3(250000, 0, 170000), 4, "Outpost 2", MathHelper.PiOver2, 8, 9, true);
        SpawnManager.SpawnStation(new Vector3(-250000, 0, -30000), 4, "Outpost 3", MathHelper.PiOver2, 8, 9, true);
        SpawnManager.SpawnStation(new Vector3(-250000, 0, -170000), 4, "Outpost 4", MathHelper.PiOver2, 8, 9, true);

    }
    /// <summary>
    /// Links back to zone 8 and on to zone 18. The arrival (350000, 0, -350000) lies under zone
    /// 18's gate to this zone.
    /// </summary>
    public static void LoadZone_09()
    {
        currentZone.Reset(9, "Volantis Zeta", "Vulpan System", 100, 250, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 4);


        SpawnManager.SpawnJumpGate(new Vector3(100000, -10000, -50000), 8, new Vector3(-250000, 0, -100000), RequiredRank(8), false);
        SpawnManager.SpawnNPCShip(new Vector3(80000, 0, -70000), "Guard Jozu", 3, 280, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(120000, 0, -70000), "Guard Zerai", 2, 388, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(80000, 0, -30000), "Guard Spronk", 3, 289, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(120000, 0, -30000), "Guard Findar", 2, 281, AIFaction.Vulpan);


        SpawnManager.SpawnJumpGate(new Vector3(-100000, -10000, 50000), 18, new Vector3(350000, 0, -350000), RequiredRank(18), false);
        SpawnManager.SpawnNPCShip(new Vector3(-80000, 0, 70000), "Guard Sithro", 3, 286, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-120000, 0, 70000), "Guard Jait", 2, 270, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-80000, 0, 30000), "Guard Rythonn", 3, 367, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(-120000, 0, 30000), "Guard Lyenae", 2, 285, AIFaction.Vulpan);



        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 5000), "planet-colony-05", 4000, 0.0001f, "Volantis Zeta 1", "Vulpan Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, 200000), "planet-moon-05", 2000, 0.0001f, "VZ1 Moon 1", "Mining Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-300000, -50000, -300000), "planet-gas-01", 2000, 0.0001f, "VZ1 Moon 2", "Mining Colony", false, PlanetRingType.Wide);

        SpawnManager.SpawnStation(new Vector3(0, 0, 0), 4, "Outpost 1", 1, 7, 8, true);
        SpawnManager.SpawnStation(new Vector3(90000, 0, 90000), 4, "Outpost 2", 2, 7, 8, true);
        SpawnManager.SpawnStation(new Vector3(-90000, 0, -90000), 4, "Outpost 3", 3, 7, 8, true);


    }
    /// <summary>
    /// Three gate groups, each with three ships. Gate to 11 arrives under that zone's gate at (0,
    /// -10000, -200000). Gate to 25 arrives under zone 25's gate at (200000, -10000, -200000). Gate
    /// to 5 arrives at (300000, 0, -50000), which is not where zone 5's gate back here stands.
    /// </summary>
    public static void LoadZone_10()
    {
        currentZone.Reset(10, "Corvus Alpha", "Gruba Home System", 850, 1000, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 1);

        SpawnManager.SpawnPlanet(new Vector3(250000, -50000, 0), "planet-colony-02", 4000, 0.00005f, "Planet Ypsilon", "Gruba Home World", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, -90000), "planet-moon-03", 1000, 0.0001f, "CA1 Moon 1", "Mining Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnStation(new Vector3(250000, 0, 0), 2, "Terminal 1", 0, 15, 16, true);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -100000), 3, "Terminal 2", 0, 15, 16, true);
        SpawnManager.SpawnStation(new Vector3(350000, 0, 0), 2, "Terminal 2", 0, 15, 16, true);

        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, -50000), 5, new Vector3(300000, 0, -50000), RequiredRank(5), false);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -30000), "Watcher Agraza", 4, 1120, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -70000), "Watcher Caliane", 5, 1084, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, -50000), "Watcher Fadaar", 4, 1136, AIFaction.Gruba);

        SpawnManager.SpawnPlanet(new Vector3(-230000, -50000, 0), "planet-ice-02", 4000, 0.0001f, "Corvus Alpha 2", "Ice World", true, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, 80000), "planet-moon-05", 2000, 0.0001f, "CA2 Moon 1", "Mining Moon", false, PlanetRingType.Wide);

        SpawnManager.SpawnStation(new Vector3(-250000, 0, 0), 3, "Terminal 10", 3, 15, 16, true);
        SpawnManager.SpawnStation(new Vector3(-300000, 0, 100000), 2, "Terminal 12", 2, 15, 16, true);
        SpawnManager.SpawnStation(new Vector3(-350000, 0, 0), 3, "Terminal 13", 2, 15, 16, true);

        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, 50000), 11, new Vector3(0, 0, -200000), RequiredRank(11), false);
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, 30000), "Watcher Occido", 4, 1095, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, 70000), "Watcher Zinke", 5, 1122, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-320000, 0, 50000), "Watcher Camerous", 4, 1045, AIFaction.Gruba);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, 200000), 25, new Vector3(200000, 0, -200000), RequiredRank(25), false);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, 180000), "Watcher Faille", 4, 1125, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-30000, 0, 220000), "Watcher Vatoreus", 5, 1056, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(30000, 0, 220000), "Watcher Elurin", 4, 1042, AIFaction.Gruba);

    }
    /// <summary>
    /// Two mirrored groups along the z axis, each made of three stations, a gate and three ships.
    /// The gates lead to 10 and 12, and both arrival points match the return gates there.
    /// </summary>
    public static void LoadZone_11()
    {
        currentZone.Reset(11, "Corvus Beta", "Gruba System", 700, 850, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 0);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-gas-05", 4000, 0.00005f, "Corvus Beta 1", "Gas World", true, PlanetRingType.Thin);
        SpawnManager.SpawnPlanet(new Vector3(-300000, -50000, -90000), "planet-moon-04", 1000, 0.0001f, "CB1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, 50000), "planet-moon-05", 1000, 0.0001f, "CB1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnStation(new Vector3(-50000, 0, -150000), 2, "Terminal 1", 0, 14, 15, true);
        SpawnManager.SpawnStation(new Vector3(0, 0, -250000), 3, "Terminal 2", 0, 14, 15, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, -150000), 2, "Terminal 3", 0, 14, 15, true);

        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, -200000), 10, new Vector3(-300000, 0, 50000), RequiredRank(10), false);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, -220000), "Watcher Jerle", 4, 890, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, -180000), "Watcher Cathan", 5, 912, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, -220000), "Watcher Lowk", 4, 956, AIFaction.Gruba);

        SpawnManager.SpawnStation(new Vector3(-50000, 0, 150000), 3, "Terminal 3", 3, 14, 15, true);
        SpawnManager.SpawnStation(new Vector3(0, 0, 250000), 2, "Terminal 4", 2, 14, 15, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 150000), 3, "Terminal 4", 2, 14, 15, true);
        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, 200000), 12, new Vector3(300000, 0, -300000), RequiredRank(12), false);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 220000), "Watcher Elerion", 4, 852, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, 180000), "Watcher Bralkan", 5, 954, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 220000), "Watcher Vehn", 4, 978, AIFaction.Gruba);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// Two gate groups in opposite corners, plus a central ring of three stations and three ships.
    /// Gate to 13 arrives at (150000, 0, 0), under zone 13's gate back to 12.
    /// </summary>
    public static void LoadZone_12()
    {
        currentZone.Reset(12, "Corvus Gamma", "Gruba System", 500, 700, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 3);


        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, -300000), 11, new Vector3(0, 0, 200000), RequiredRank(11), false);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -280000), "Watcher Zuuljin", 4, 781, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(300000, 0, -320000), "Watcher Burkex", 5, 712, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, -280000), "Watcher Algol", 4, 746, AIFaction.Gruba);

        SpawnManager.SpawnStation(new Vector3(250000, 0, -350000), 2, "Terminal 3", 3, 13, 14, true);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -250000), 3, "Terminal 4", 2, 13, 14, true);
        SpawnManager.SpawnStation(new Vector3(350000, 0, -350000), 2, "Terminal 5", 2, 13, 14, true);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-gas-05", 4000, 0.00005f, "Corvus Gamma 1", "Gruba Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, -190000), "planet-moon-02", 1500, 0.0001f, "CG1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(250000, -50000, 100000), "planet-moon-03", 1500, 0.0001f, "CG1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);

        SpawnManager.SpawnStation(new Vector3(-50000, 0, 50000), 2, "Terminal 1", 0, 13, 14, true);
        SpawnManager.SpawnStation(new Vector3(0, 0, -50000), 3, "Terminal 2", 0, 13, 14, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 50000), 2, "Terminal 3", 0, 13, 14, true);

        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 20000), "Watcher Frott", 4, 791, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, -20000), "Watcher Jooka", 5, 726, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 20000), "Watcher Lefazz", 4, 846, AIFaction.Gruba);

        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, 300000), 13, new Vector3(150000, 0, 0), RequiredRank(13), false);


        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnNPCShip(new Vector3(-280000, 0, 280000), "Watcher Asmadai", 4, 746, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-300000, 0, 320000), "Watcher Vagoo", 5, 911, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-320000, 0, 280000), "Watcher Lenas", 4, 741, AIFaction.Gruba);
        SpawnManager.SpawnStation(new Vector3(-250000, 0, 350000), 2, "Terminal 3", 3, 13, 14, true);
        SpawnManager.SpawnStation(new Vector3(-300000, 0, 250000), 3, "Terminal 4", 2, 13, 14, true);
        SpawnManager.SpawnStation(new Vector3(-350000, 0, 350000), 2, "Terminal 5", 2, 13, 14, true);
    }
    /// <summary>
    /// Gates to 12 and 14 on either side of a central station group, each with three ships. The
    /// arrival points match zone 12's gate at (-300000, -10000, 300000) and zone 14's at (150000,
    /// -10000, -50000).
    /// </summary>
    public static void LoadZone_13()
    {
        currentZone.Reset(13, "Corvus Epsilon", "Gruba System", 250, 500, 0, 0, 1, 5, 5, Globals.maxGeonoids, false, 1);

        SpawnManager.SpawnJumpGate(new Vector3(150000, -10000, 0), 12, new Vector3(-300000, 0, 300000), RequiredRank(12), false);
        SpawnManager.SpawnNPCShip(new Vector3(130000, 0, 20000), "Watcher Lendarios", 4, 512, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(150000, 0, -20000), "Watcher Mist", 5, 555, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(170000, 0, 20000), "Watcher Lejina", 4, 613, AIFaction.Gruba);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-gas-05", 4000, 0.00005f, "Corvus Epsilon 1", "Gruba Colony", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, -10000), "planet-moon-02", 1500, 0.0001f, "CE1 Moon 1", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-250000, -50000, 100000), "planet-moon-03", 1500, 0.0001f, "CE1 Moon 2", "Barren Moon", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(200000, -50000, -100000), "planet-moon-04", 1500, 0.0001f, "CE1 Moon 3", "Barren Moon", false, PlanetRingType.Wide);


        SpawnManager.SpawnStation(new Vector3(-50000, 0, 50000), 2, "Terminal 1", 0, 12, 13, true);
        SpawnManager.SpawnStation(new Vector3(0, 0, -50000), 3, "Terminal 2", 0, 12, 13, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 50000), 2, "Terminal 3", 0, 12, 13, true);

        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, -20000), "Watcher Kaige", 4, 648, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, 20000), "Watcher Surlok", 5, 712, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, -20000), "Watcher Warrik", 4, 514, AIFaction.Gruba);

        SpawnManager.SpawnJumpGate(new Vector3(-150000, -10000, 0), 14, new Vector3(150000, 0, -50000), RequiredRank(14), false);
        SpawnManager.SpawnNPCShip(new Vector3(-170000, 0, 20000), "Watcher Darus", 4, 545, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-150000, 0, -20000), "Watcher Kodylan", 5, 563, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-130000, 0, 20000), "Watcher Soldaris", 4, 528, AIFaction.Gruba);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// The ninth Reset argument is 3 here, where the other Gruba loaders pass 5. Gate to 16 arrives
    /// at (350000, 0, 0), under zone 16's return gate.
    /// </summary>
    public static void LoadZone_14()
    {
        currentZone.Reset(14, "Corvus Zeta", "Gruba System", 100, 250, 0, 0, 1, 3, 5, Globals.maxGeonoids, false, 4);

        SpawnManager.SpawnJumpGate(new Vector3(150000, -10000, -50000), 13, new Vector3(-150000, 0, 0), RequiredRank(13), false);
        SpawnManager.SpawnNPCShip(new Vector3(130000, 0, -30000), "Watcher Hachima", 5, 285, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(150000, 0, -70000), "Watcher Zanoan", 4, 276, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(170000, 0, -30000), "Watcher Qhue", 5, 380, AIFaction.Gruba);

        SpawnManager.SpawnStation(new Vector3(-50000, 0, -150000), 2, "Terminal 1", 0, 12, 13, true);
        SpawnManager.SpawnStation(new Vector3(0, 0, -50000), 3, "Terminal 2", 0, 12, 13, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, -150000), 2, "Terminal 3", 0, 12, 13, true);

        SpawnManager.SpawnStation(new Vector3(-50000, 0, 150000), 3, "Terminal 4", 0, 12, 13, true);
        SpawnManager.SpawnStation(new Vector3(0, 0, 50000), 2, "Terminal 5", 0, 12, 13, true);
        SpawnManager.SpawnStation(new Vector3(50000, 0, 150000), 3, "Terminal 6", 0, 12, 13, true);


        SpawnManager.SpawnJumpGate(new Vector3(-150000, -10000, 50000), 16, new Vector3(350000, 0, 0), RequiredRank(16), false);

        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, -80000), "Watcher Palum", 5, 288, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, -120000), "Watcher Hathe", 4, 287, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, -80000), "Watcher Kaosu", 5, 390, AIFaction.Gruba);

        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 80000), "Watcher Xequecal", 5, 277, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(0, 0, 120000), "Watcher Blide", 4, 389, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 80000), "Watcher Havelock", 5, 276, AIFaction.Gruba);

        SpawnManager.SpawnNPCShip(new Vector3(-170000, 0, 70000), "Watcher Simas", 5, 291, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-150000, 0, 30000), "Watcher Kaxmax", 4, 295, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(-130000, 0, 70000), "Watcher Korioni", 5, 388, AIFaction.Gruba);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// From here to zone 27 the boolean Reset argument is true; zones 0 to 14 and zone 28 pass
    /// false. The two gates lead to 16 and 17, and both match the return gates there.
    /// </summary>
    public static void LoadZone_15()
    {
        currentZone.Reset(15, "Hydrus Alpha", "Contested System", 100, 150, 10, 10, 1, 5, 5, 0, true, 2);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-gas-01", 4000, 0.0001f, "Hydrus Alpha 1", "Gas World", true, PlanetRingType.Medium);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, 100000), "planet-ice-02", 1500, 0.0001f, "HA1 Moon 1", "Ice World", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(-300000, -50000, -2000000), "planet-ice-01", 2000, 0.0001f, "HA1 Moon 2", "Ice World", false, PlanetRingType.Wide);

        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, -300000), 16, new Vector3(-350000, 0, -350000), RequiredRank(16), false);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, 300000), 17, new Vector3(350000, 0, -350000), RequiredRank(17), false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

        SpawnManager.SpawnStation(new Vector3(250000, 0, -250000), 0, "Mercenary Station", 1, 19, 20, true);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -225000), 1, "Mercenary Station", 2, 20, 22, true);
        SpawnManager.SpawnStation(new Vector3(350000, 0, -250000), 0, "Mercenary Station", 2, 19, 22, true);

        SpawnManager.SpawnNPCShip(new Vector3(250000, 0, -280000), "Mercenary Mippo", 6, 200, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(275000, 0, -280000), "Mercenary Searyx", 7, 191, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(250000, 0, -320000), "Mercenary Kreugen", 6, 192, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(275000, 0, -320000), "Mercenary Makata", 7, 198, AIFaction.Mercenary);
    }
    /// <summary>
    /// A hub linking zones 14, 15 and 18. Every arrival point here lies under the corresponding
    /// return gate, for example (-350000, 0, 350000) for the gate to 18, whose return gate in zone
    /// 18 shares that x and z.
    /// </summary>
    public static void LoadZone_16()
    {
        currentZone.Reset(16, "Hydrus Beta", "Contested System", 50, 100, 10, 10, 1, 5, 4, 0, true, 5);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-gas-02", 5000, 0.0001f, "Hydrus Beta 1", "Gas World", true, PlanetRingType.Thin);
        SpawnManager.SpawnPlanet(new Vector3(-200000, -50000, 100000), "planet-ice-02", 2000, 0.0001f, "HB1 Moon 1", "Ice World", false, PlanetRingType.Wide);
        SpawnManager.SpawnPlanet(new Vector3(300000, -50000, -2000000), "planet-ice-01", 2000, 0.0001f, "HB1 Moon 2", "Ice World", false, PlanetRingType.Wide);

        SpawnManager.SpawnJumpGate(new Vector3(350000, -10000, 0), 14, new Vector3(-150000, 0, 50000), RequiredRank(14), false);
        SpawnManager.SpawnNPCShip(new Vector3(350000, 0, -20000), "Watcher Vorph", 5, 191, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(350000, 0, -40000), "Watcher Cadrid", 4, 187, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(330000, 0, 20000), "Watcher Kilivek", 5, 179, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, 40000), "Watcher Aamina", 5, 185, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(360000, 0, 20000), "Watcher Yermum", 4, 192, AIFaction.Gruba);
        SpawnManager.SpawnNPCShip(new Vector3(370000, 0, 40000), "Watcher Murr", 5, 194, AIFaction.Gruba);

        SpawnManager.SpawnStation(new Vector3(350000, 0, 50000), 2, "Terminal 3", 0, 12, 13, true);
   

        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, -350000), 15, new Vector3(300000, 0, -300000), RequiredRank(15), false);
        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, 350000), 18, new Vector3(-350000, 0, -350000), RequiredRank(18), false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }

    /// <summary>
    /// Three gates, to 15, 19 and 20, and a capital ship spawned near the gate to 20. The gates'
    /// arrival points match the return gates in those zones.
    /// </summary>
    public static void LoadZone_17()
    {
        currentZone.Reset(17, "Hydrus Gamma", "Contested System", 150, 200, 10, 10, 1, 5, 5, 0, true, 5);


        SpawnManager.SpawnJumpGate(new Vector3(350000, -10000, -350000), 15, new Vector3(-300000, 0, 300000), RequiredRank(15), false);
        SpawnManager.SpawnJumpGate(new Vector3(350000, -10000, 350000), 19, new Vector3(-350000, 0, 0), RequiredRank(19), false);
        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, 0), 20, new Vector3(300000, 0, -300000), RequiredRank(20), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(-350000, -50000, 0), 10000);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);



        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-01", 5000, 0.0001f, "Hydrus Gamma 1", "Ice World", true, PlanetRingType.Wide);
        SpawnManager.SpawnStation(new Vector3(250000, 0, -325000), 0, "Mercenary Station", 1, 18, 21, true);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -375000), 0, "Mercenary Station", 2, 18, 21, true);

        SpawnManager.SpawnNPCShip(new Vector3(300000, 0, -325000), "Mercenary Aychamo", 6, 193, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(325000, 0, -325000), "Mercenary Tad", 7, 198, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(300000, 0, -300000), "Mercenary Amadeus", 6, 200, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(325000, 0, -300000), "Mercenary Millie", 7, 210, AIFaction.Mercenary);
    }
    /// <summary>
    /// Gate groups in three corners. The human stations and ships sit near the gate to 4, and the
    /// Vulpan outposts and guards sit near the gate to 9. The fourth gate leads to 16, and the
    /// other gate on the negative x side leads to 19.
    /// </summary>
    public static void LoadZone_18()
    {
        currentZone.Reset(18, "Hydrus Epsilon", "Contested System", 40, 60, 10, 10, 1, 5, 3, 0, true, 2);

        SpawnManager.SpawnJumpGate(new Vector3(350000, -10000, 350000), 4, new Vector3(-200000, 0, 0), RequiredRank(4), false);
        SpawnManager.SpawnNPCShip(new Vector3(330000, 0, 330000), "Sgt. Foler", 0, 186, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(370000, 0, 330000), "Sgt. Rinthea", 1, 184, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(330000, 0, 370000), "Sgt. Arrakis", 0, 186, AIFaction.Human);
        SpawnManager.SpawnNPCShip(new Vector3(370000, 0, 370000), "Cmdr. Wodin", 1, 197, AIFaction.Human);
        
        SpawnManager.SpawnStation(new Vector3(300000,0,400000), 0, "Station 12", 0, 4, 5, true);
        SpawnManager.SpawnStation(new Vector3(400000, 0, 300000), 1, "Station 13", 0, 4, 5, true);
        SpawnManager.SpawnStation(new Vector3(400000, 0, 400000), 0, "Station 14", 0, 4, 5, true);

        SpawnManager.SpawnJumpGate(new Vector3(350000, -10000, -350000), 9, new Vector3(-100000, 0, 50000), RequiredRank(9), false);
        SpawnManager.SpawnStation(new Vector3(400000, 0, -300000), 4, "Outpost 67", 1, 6, 7, true);
        SpawnManager.SpawnStation(new Vector3(400000, 0, -400000), 4, "Outpost 68", 2, 6, 7, true);

        SpawnManager.SpawnNPCShip(new Vector3(340000, 0, -310000), "Guard Usha", 3, 180, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(360000, 0, -310000), "Guard Brikker", 2, 192, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(340000, 0, -390000), "Guard Neric", 3, 176, AIFaction.Vulpan);
        SpawnManager.SpawnNPCShip(new Vector3(360000, 0, -390000), "Guard Galiem", 2, 145, AIFaction.Vulpan);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-gas-03", 5000, 0.0001f, "Hydrus Epsilon 1", "Gas World", true, PlanetRingType.Thin);

        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, -350000), 16, new Vector3(-350000, 0, 350000), RequiredRank(16), false);
        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, 350000), 19, new Vector3(350000, 0, 0), RequiredRank(19), false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// Two gates at opposite ends of the x axis. The gate to 18 arrives at (-350000, 0, 350000) and
    /// the gate to 17 at (350000, 0, 350000), each under the matching return gate.
    /// </summary>
    public static void LoadZone_19()
    {
        currentZone.Reset(19, "Hydrus Zeta", "Contested System", 50, 100, 10, 10, 1, 5, 4, 0, true, 5);

        SpawnManager.SpawnJumpGate(new Vector3(350000, -10000, 000), 18, new Vector3(-350000, 0, 350000), RequiredRank(18), false);
        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, 000), 17, new Vector3(350000, 0, 350000), RequiredRank(17), false);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-01", 5000, 0.0001f, "Hydrus Zeta 1", "Ice World", true, PlanetRingType.Medium);
        SpawnManager.SpawnStation(new Vector3(300000, 0, 50000), 0, "Mercenary Station", 1, 19, 20, true);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -50000), 0, "Mercenary Station", 2, 20, 22, true);

       

        SpawnManager.SpawnNPCShip(new Vector3(360000, 0, -20000), "Mercenary Darph", 6, 199, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(340000, 0, -20000), "Mercenary Goliath", 7, 191, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(360000, 0, 20000), "Mercenary Dumar", 6, 196, AIFaction.Mercenary);
        SpawnManager.SpawnNPCShip(new Vector3(340000, 0, 20000), "Mercenary Possible", 7, 200, AIFaction.Mercenary);

    }
    /// <summary>
    /// Zones 20 to 24 share the same three middle Reset values, 10, 0 and 1. Here two capital ships
    /// sit near the gates, and a station spawned with type 5 and false as its last argument is
    /// guarded by four ships.
    /// </summary>
    public static void LoadZone_20()
    {
        currentZone.Reset(20, "Serpens Zeta", "Xindo System", 200, 250, 10, 0, 1, 5, 5, 0, true, 6);

        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, -300000), 17, new Vector3(-350000, 0, 0), RequiredRank(17), false);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, 300000), 21, new Vector3(300000, 0, 300000), RequiredRank(21), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(-300000, -50000, 300000), 10000);
        SpawnManager.SpawnStation(new Vector3(300000, 0, -350000), 5, "Megalith", 0, 0, 0, false);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -330000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(280000, 0, -370000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, -370000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(320000, 0, -330000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);



        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-01", 5000, 0.0001f, "Serpens Zeta", "Infested World", true, PlanetRingType.Thin);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(300000, -50000, -300000), 10000);


        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// Each gate has a capital ship placed with it, and the station guarded by four ships sits at
    /// the origin. The gates lead to 20 and 22, and both arrivals match the return gates.
    /// </summary>
    public static void LoadZone_21()
    {
        currentZone.Reset(21, "Serpens Epsilon", "Xindo System", 250, 300, 10, 0, 1, 5, 5, 0, true, 4);

        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, 300000), 20, new Vector3(-300000, 0, 300000), RequiredRank(20), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(300000, -50000, 300000), 10000);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, -300000), 22, new Vector3(0, 0, 300000), RequiredRank(22), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(-300000, -50000, -300000), 10000);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-02", 5000, 0.0001f, "Serpens Epsilon", "Destroyed Planet", false, PlanetRingType.Thin);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
        SpawnManager.SpawnStation(new Vector3(0, 0, 0), 5, "Megalith", 0, 0, 0, false);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 20000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 20000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, -20000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, -20000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);

    }
    /// <summary>
    /// Only gates, capital ships, a planet and the asteroid field are spawned, with no stations or
    /// NPC ships. The gates lead to 21 and 23.
    /// </summary>
    public static void LoadZone_22()
    {
        currentZone.Reset(22, "Serpens Gamma", "Xindo System", 300, 500, 10, 0, 1, 5, 5, 0, true, 6);

        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, 300000), 21, new Vector3(-300000, 0, -300000), RequiredRank(21), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(0, -50000, 350000), 10000);
        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, -300000), 23, new Vector3(300000, 0, 300000), RequiredRank(23), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(0, -50000, -350000), 10000);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-03", 5000, 0.0001f, "Serpens Gamma", "Xindo Outpost", true, PlanetRingType.Wide);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// Same layout as zone 22, with gates to 22 and 24 in opposite corners, each next to a capital
    /// ship.
    /// </summary>
    public static void LoadZone_23()
    {
        currentZone.Reset(23, "Serpens Beta", "Xindo System", 500, 750, 10, 0, 1, 5, 5, 0, true, 4);

        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, 300000), 22, new Vector3(0, 0, -300000), RequiredRank(22), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(350000, -50000, 350000), 10000);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, -300000), 24, new Vector3(0, 0, 300000), RequiredRank(24), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(-350000, -50000, -350000), 10000);


        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-04", 5000, 0.0001f, "Serpens Beta", "Xindo Colony", false, PlanetRingType.Thin);
        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);


    }
    /// <summary>
    /// The gates lead to 23, 26 and 27, each with a capital ship nearby. The gates to 26 and 27
    /// both arrive at (-350000, 0, 0), and each of those zones has its return gate at that x and z.
    /// </summary>
    public static void LoadZone_24()
    {
        currentZone.Reset(24, "Serpens Alpha", "Xindo System", 750, 1000, 10, 0, 1, 5, 5, 0, true, 6);


        SpawnManager.SpawnJumpGate(new Vector3(0, -10000, 300000), 23, new Vector3(-300000, 0, -300000), RequiredRank(23), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(0, -50000, 350000), 10000);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-ice-05", 5000, 0.0001f, "Serpens Alpha 1", "Xindo Colony", false, PlanetRingType.Thin);
        SpawnManager.SpawnJumpGate(new Vector3(-300000, -10000, -300000), 26, new Vector3(-350000, 0, 0), RequiredRank(26), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(-350000, -50000, -350000), 10000);
        SpawnManager.SpawnJumpGate(new Vector3(300000, -10000, -300000), 27, new Vector3(-350000, 0, 0), RequiredRank(27), false);
        SpawnManager.SpawnAlienCapitalShip("Xindo Mothership", new Vector3(350000, -50000, -350000), 10000);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);


    }
    /// <summary>
    /// Spawns no NPC ships, only a planet, three gates and three groups of three stations, each
    /// group spawned with false as the last argument. Gate to 5 arrives under zone 5's gate at
    /// (300000, -10000, 0); gate to 0 arrives at the origin.
    /// </summary>
    public static void LoadZone_25()
    {
        currentZone.Reset(25, "The Arena", "Contested System", 100, 200, 0, 0, 1, 5, 5, 0, true, 6);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-colony-01", 4000, 0.0001f, "Oikumene", "Contested World", true, PlanetRingType.Thin);

        SpawnManager.SpawnJumpGate(new Vector3(200000, -10000, 200000), 0, new Vector3(0, 0, 0), RequiredRank(0), false);
        SpawnManager.SpawnStation(new Vector3(250000, 0, 250000), 0, "Human Observation Station", 0, 0, 1, false);
        SpawnManager.SpawnStation(new Vector3(250000, 0, 150000), 0, "Human Observation Station", 0, 0, 1, false);
        SpawnManager.SpawnStation(new Vector3(150000, 0, 250000), 0, "Human Observation Station", 0, 0, 1, false);
        SpawnManager.SpawnJumpGate(new Vector3(-200000, -10000, 0), 5, new Vector3(300000, 0, 0), RequiredRank(5), false);
        SpawnManager.SpawnStation(new Vector3(-275000, 0, 0), 4, "Vulpan Observation Outpost", 0, 10, 11, false);
        SpawnManager.SpawnStation(new Vector3(-200000, 0, -75000), 4, "Vulpan Observation Outpost", 0, 10, 11, false);
        SpawnManager.SpawnStation(new Vector3(-200000, 0, 75000), 4, "Vulpan Observation Outpost", 0, 10, 11, false);
        SpawnManager.SpawnJumpGate(new Vector3(200000, -10000, -200000), 10, new Vector3(0, 0, 200000), RequiredRank(10), false);
        SpawnManager.SpawnStation(new Vector3(150000, 0, -250000), 2, "Gruba Observation Terminal", 0, 15, 16, false);
        SpawnManager.SpawnStation(new Vector3(250000, 0, -250000), 2, "Gruba Observation Terminal", 0, 15, 16, false);
        SpawnManager.SpawnStation(new Vector3(250000, 0, -150000), 2, "Gruba Observation Terminal", 0, 15, 16, false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);
    }
    /// <summary>
    /// Reuses the guarded station pattern of zones 20 and 21 at the origin. The only working gate
    /// leads back to 24 and arrives under that zone's gate at (-300000, -10000, -300000).
    /// </summary>
    public static void LoadZone_26()
    {
        currentZone.Reset(26, "Delta Draconis", "Unknown System", 750, 1000, 0, 0, 1, 5, 5, Globals.maxGeonoids, true, 6);




        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, 0), 24, new Vector3(-300000, -0, -300000), RequiredRank(24), false);

        SpawnManager.SpawnStation(new Vector3(0, 0, 0), 5, "Megalith", 0, 0, 0, false);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 20000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 20000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, -20000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, -20000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);


        // These inner gates have destination -1, so JumpToNewZone() reports them as offline. They
        // take RequiredRank(24), which returns Captain.
        SpawnManager.SpawnJumpGate(new Vector3(-100000, 0, 100000), -1, Vector3.Zero, RequiredRank(24), false);
        SpawnManager.SpawnJumpGate(new Vector3(100000, 0, -100000), -1, Vector3.Zero, RequiredRank(24), false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// Same structure as zone 26, with one working gate back to 24, the guarded station at the
    /// origin and three inner gates with destination -1.
    /// </summary>
    public static void LoadZone_27()
    {
        currentZone.Reset(27, "Zeta Draconis", "Unknown System", 750, 1000, 0, 0, 1, 5, 5, Globals.maxGeonoids, true, 6);

        SpawnManager.SpawnJumpGate(new Vector3(-350000, -10000, 0), 24, new Vector3(300000, 0, -300000), RequiredRank(24), false);

        SpawnManager.SpawnStation(new Vector3(0, 0, 0), 5, "Megalith", 0, 0, 0, false);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, 20000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, 20000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(20000, 0, -20000), "Megalith Guardian", 8, 1000, AIFaction.Guardian);
        SpawnManager.SpawnNPCShip(new Vector3(-20000, 0, -20000), "Megalith Guardian", 9, 1000, AIFaction.Guardian);

        SpawnManager.SpawnJumpGate(new Vector3(-100000, 0, -100000), -1, Vector3.Zero, RequiredRank(24), false);
        SpawnManager.SpawnJumpGate(new Vector3(-100000, 0, 100000), -1, Vector3.Zero, RequiredRank(24), false);
        SpawnManager.SpawnJumpGate(new Vector3(120000, 0, 0), -1, Vector3.Zero, RequiredRank(24), false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 400000, 200);

    }
    /// <summary>
    /// The only loader whose level range depends on the player: it uses the player's current level.
    /// It is reachable only through JumpToNewZone(int) or LoadZoneByID(28), because the gate path
    /// rejects index 28.
    /// </summary>
    public static void LoadZone_28()
    {
        // Integer division rounds down before the +1. Level 30 gives 16, level 31 also gives 16,
        // and level 1 gives 1 for both bounds. At level 0 the first value is 1 and the second is
        // 0.
        int lowLevel = Globals.player.level / 2 + 1;
        int highLevel = Globals.player.level;
        currentZone.Reset(28, "Cygnus Omega", "Contested System", lowLevel, highLevel, 0, 0, 0, 0, 0, 0, false, 0);

        SpawnManager.SpawnPlanet(new Vector3(0, -50000, 0), "planet-colony-01", 4000, 0.0001f, "Cygnus Omega 1", "Colony World", true, PlanetRingType.Thin);

        SpawnManager.SpawnStation(new Vector3(100000, 0, 100000), 0, "Defense Station I", 0, 0, 1, false);
        SpawnManager.SpawnStation(new Vector3(100000, 0, -100000), 1, "Defense Station II", 0, 0, 1, false);
        SpawnManager.SpawnStation(new Vector3(-100000, 0, 100000), 0, "Defense Station III", 0, 0, 1, false);
        SpawnManager.SpawnStation(new Vector3(-100000, 0, -100000), 0, "Defense Station IV", 0, 0, 1, false);


        // Both gates have destination -1, so using one through JumpToNewZone() reports it as
        // offline.
        SpawnManager.SpawnJumpGate(new Vector3(-50000, -10000, -0), -1, Vector3.Zero, RequiredRank(20), false);
        SpawnManager.SpawnJumpGate(new Vector3(50000, -10000,  -0), -1, Vector3.Zero, RequiredRank(20), false);

        SpawnManager.SpawnAsteroidField(Vector3.Zero, 250000, 200);


    }
    /// <summary>
    /// Maps a destination zone index to the rank a gate to that zone is spawned with. Several zones
    /// share a rank, for example 5, 6, 10, 11, 23, 24, 26 and 27 all give Captain. Callers mostly
    /// pass the gate's own destination; the inner gates of zones 26 to 28 pass 24 or 20 instead.
    /// </summary>
    public static Rank RequiredRank(int targetZone)
    {
        switch (targetZone)
        {
            case 0:
                return Rank.Recruit;
            case 1:
                return Rank.Apprentice;
            case 2:
                return Rank.Cadet;
            case 3:
                return Rank.Private;
            case 4:
                return Rank.Corporal;
            case 5:
                return Rank.Captain;
            case 6:
                return Rank.Captain;
            case 7:
                return Rank.Colonel;
            case 8:
                return Rank.Lieutenant;
            case 9:
                return Rank.TechnicalSergeant;
            case 10:
                return Rank.Captain;
            case 11:
                return Rank.Captain;
            case 12:
                return Rank.Commander;
            case 13:
                return Rank.Marshal;
            case 14:
                return Rank.MasterSergeant;
            case 15:
                return Rank.FirstSergeant;
            case 16:
                return Rank.StaffSergeant;
            case 17:
                return Rank.Chief;
            case 18:
                return Rank.Specialist;
            case 19:
                return Rank.Sergeant;
            case 20:
                return Rank.MasterChief;
            case 21:
                return Rank.WarrantOfficer;
            case 22:
                return Rank.Major;
            case 23:
                return Rank.Captain;
            case 24:
                return Rank.Captain;
            case 25:
                return Rank.Recruit;
            case 26:
                return Rank.Captain;
            case 27:
                return Rank.Captain;
        }

        // Any index without a case, including -1 and 28, falls through to Recruit, the same rank
        // as zones 0 and 25.
        return Rank.Recruit;
    }
    



    /// <summary>
    /// The single zone object shared by the whole class. Each loader calls Reset on it in place
    /// rather than creating a new Zone, so other code holding a reference to it always sees the
    /// currently loaded zone.
    /// </summary>
    public static Zone currentZone = new Zone();




}
