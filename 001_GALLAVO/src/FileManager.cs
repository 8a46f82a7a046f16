/*
 * Fills the shared Globals fields at startup. Most methods preallocate a pool: they make a new
 * list and fill it with a fixed number of default-constructed objects, where the count comes from
 * a Globals max field or a literal. The archetype methods instead build small tables of Ship,
 * Station and CPPNWeapon entries from literal stats. An entry's index in those tables is set by
 * the order of its Add call, so inserting or reordering a line shifts every later entry. Each
 * method assigns new objects, so calling it again drops the references to the earlier ones.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Lidgren.Network;

/// <summary>
/// Keeps no state of its own and returns nothing. Every result is written to a Globals field, so
/// callers read the lists from Globals after the matching Load call has run.
/// </summary>
public static class FileManager
{
    /// <summary>
    /// Unlike most pools here, the grid count is the literal 10, not a Globals max field, so
    /// changing it means editing this loop.
    /// </summary>
    public static void LoadGrids()
    {
        // A fresh list replaces any earlier one, so grids created by an earlier call are no longer
        // reachable through Globals.gridList.
        Globals.gridList = new List<Grid>();
        for (int i = 0; i < 10; i++)
        {
            Grid grid = new Grid();
            Globals.gridList.Add(grid);
        }
    }

    /// <summary>
    /// Each Geonoid gets its loop index as a constructor argument, so the object at list position i
    /// was built with i. For example, with maxGeonoids = 3 the list holds Geonoid(0), Geonoid(1)
    /// and Geonoid(2). A max of zero or less leaves the list empty.
    /// </summary>
    public static void LoadGeonoids()
    {
        Globals.geonoidList = new List<Geonoid>();
        for (int i = 0; i < Globals.maxGeonoids; i++)
        {
            Globals.geonoidList.Add(new Geonoid(i));
        }
    }

    /// <summary>
    /// A single GlowEffect instance, not a pool. A repeat call replaces the instance held in
    /// Globals.glowEffect.
    /// </summary>
    public static void LoadGlowEffect()
    {
        Globals.glowEffect = new GlowEffect();
    }

    /// <summary>
    /// Builds three separate Reticle objects that differ only in the colour passed in: red for the
    /// target reticle, and dark orange and black for the two mouse reticles.
    /// </summary>
    public static void LoadTargetReticles()
    {
        Globals.targetReticle = new Reticle(Color.Red);
        Globals.mouseReticle = new Reticle(Color.DarkOrange);
        Globals.mouseReticle2 = new Reticle(Color.Black);
    }
    /// <summary>
    /// Preallocates Globals.maxJumpGates default JumpGate objects. The count is read once, when the
    /// loop starts.
    /// </summary>
    public static void LoadJumpGates()
    {
        Globals.jumpGateList = new List<JumpGate>();
        for (int i = 0; i < Globals.maxJumpGates; i++)
        {
            JumpGate jumpGate = new JumpGate();
            Globals.jumpGateList.Add(jumpGate);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxWeaponPickups. Each WeaponPickup is built with no
    /// arguments.
    /// </summary>
    public static void LoadWeaponPickups()
    {
        Globals.weaponPickupList = new List<WeaponPickup>();
        for (int i = 0; i < Globals.maxWeaponPickups; i++)
        {
            WeaponPickup weaponPickup = new WeaponPickup();
            Globals.weaponPickupList.Add(weaponPickup);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxItemPickups.
    /// </summary>
    public static void LoadItemPickups()
    {
        Globals.itemPickupList = new List<ItemPickup>();
        for (int i = 0; i < Globals.maxItemPickups; i++)
        {
            ItemPickup itemPickup = new ItemPickup();
            Globals.itemPickupList.Add(itemPickup);
        }
    }

    /// <summary>
    /// Builds a table of six station archetypes. The third argument runs 0 to 5 in the same order
    /// the entries are added, so each entry's number equals its list index as long as the order is
    /// kept.
    /// </summary>
    public static void LoadStationArchetypes()
    {
        Globals.stationArchetypesList = new List<Station>();
        // Every station gets 60f as its fourth argument. Only the species string and the number
        // differ across the first five entries.
        Station station = new Station("Human Station 1", "Human", 0, 60f, true);
        Globals.stationArchetypesList.Add(station);
        station = new Station("Human Station 2", "Human", 1, 60f, true);
        Globals.stationArchetypesList.Add(station);
        station = new Station("Gruba Station 1", "Gruba", 2, 60f, true);
        Globals.stationArchetypesList.Add(station);
        station = new Station("Gruba Station 2", "Gruba", 3, 60f, true);
        Globals.stationArchetypesList.Add(station);
        station = new Station("Vulpan Station 1", "Vulpan", 4, 60f, true);
        Globals.stationArchetypesList.Add(station);
        // The last entry is the only one built with false as its final argument and "Unknown" as
        // its species string.
        station = new Station("Megalith", "Unknown", 5, 60f, false);
        Globals.stationArchetypesList.Add(station);
    }

    /// <summary>
    /// Makes 20 PirateStation objects from a literal count rather than a Globals max field. Each
    /// one gets its loop index 0 to 19.
    /// </summary>
    public static void LoadPirateStations()
    {
        Globals.pirateStationList = new List<PirateStation>();
        for (int i = 0; i < 20; i++)
        {
            PirateStation pirateStation = new PirateStation(i);
            Globals.pirateStationList.Add(pirateStation);
        }
    }

    /// <summary>
    /// Mirrors LoadPirateStations: a literal 20 entries, each built with its index 0 to 19.
    /// </summary>
    public static void LoadAlienStations()
    {
        Globals.alienStationList = new List<AlienStation>();
        for (int i = 0; i < 20; i++)
        {
            AlienStation alienStation = new AlienStation(i);
            Globals.alienStationList.Add(alienStation);
           
        }
    }

    /// <summary>
    /// Uses the one-argument Station constructor with the loop index. These are separate objects
    /// from the six archetypes built by LoadStationArchetypes.
    /// </summary>
    public static void LoadStations()
    {
        Globals.stationList = new List<Station>();
        for (int i = 0; i < Globals.maxStations; i++)
        {
            Station station = new Station( i );
            Globals.stationList.Add(station);
            
        }
    }

    /// <summary>
    /// Three weapon archetypes. The second argument is 1, 2 or 3, matching the barrel count in each
    /// name, and the last argument 0 to 2 equals the list index.
    /// </summary>
    public static void LoadPlayerWeaponArchtypes()
    {
        Globals.PlayerWeaponArchetypeList = new List<CPPNWeapon>();
        // Across the three entries only the second, fourth and last arguments change. The fourth
        // rises 200, 300, 500, while 50 and 10 stay the same.
        CPPNWeapon weapon = new CPPNWeapon("Single Barrel", 1, 50, 200, 10, 0);
        Globals.PlayerWeaponArchetypeList.Add(weapon);
        weapon = new CPPNWeapon("Double Barrel", 2, 50, 300, 10, 1);
        Globals.PlayerWeaponArchetypeList.Add(weapon);
        weapon = new CPPNWeapon("Triple Barrel", 3, 50, 500, 10, 2);
        Globals.PlayerWeaponArchetypeList.Add(weapon);
    }

    /// <summary>
    /// Builds 23 player ship archetypes. In each one the four integer stats are base constants
    /// multiplied by basePower, which is reassigned before each ship and applies to every ship
    /// added until its next change.
    /// </summary>
    public static void LoadPlayerShipArchetypes()
    {
        Globals.playerShipArchetypesList = new List<Ship>();
        Ship ship;
        // k, l, shieldMax and h are kept at 25, 50, 100 and 10, so the first three stats always
        // keep a 1:2:4 ratio whatever basePower is.
        int k = 25;
        int l = 50;
        int shieldMax = 100;
        int h = 10;
        // With the first value of 5, the first ship gets 125, 250, 500 and 50 as its scaled stats.
        int basePower = 5;

        // High-tech Human ships
        // pimped delsota
        ship = new Ship("Delsota Solarstriker I", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 15f, 0.0022f, "player-ship-00",2500);
        // The texture-like string suffixes run 00 to 22 in Add order, so each suffix equals the
        // ship's list index.
        Globals.playerShipArchetypesList.Add(ship);
        // Each Solarstriker and Starcrusher tier raises basePower (5, 10, 25, 50, 75, 100). The
        // seventh float also climbs by one per ship, from 15f to 20f.
        basePower = 10;
        ship = new Ship("Delsota Solarstriker II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 16f, 0.0022f, "player-ship-01", 5000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 25;
        ship = new Ship("Delsota Solarstriker III", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 17f, 0.0022f, "player-ship-02", 10000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 50;
        ship = new Ship("Delsota Starcrusher I", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 18f, 0.0022f, "player-ship-03", 25000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 75;
        ship = new Ship("Delsota Starcrusher II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 19f, 0.0022f, "player-ship-04", 50000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 100;
        ship = new Ship("Delsota Starcrusher III", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-05", 100000);
        Globals.playerShipArchetypesList.Add(ship);


        // Reset to 125 for the next group. For example, 125 gives stats of 3125, 6250, 12500 and
        // 1250, and the final integer jumps to 250000.
        basePower = 125;
        // Vulpan ships
        ship = new Ship("Gerobe Kyomi I", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-06",250000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 150;
        ship = new Ship("Gerobe Kyomi II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-07", 500000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 175;
        ship = new Ship("Gerobe Kyomi III", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-08", 750000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        // From here the value stays at 200 for the last three entries of this group. At 200 the
        // stats are 5000, 10000, 20000 and 2000 with 1000000 as the final integer.
        ship = new Ship("Gerobe Annihilator I", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-09", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        ship = new Ship("Gerobe Annihilator II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-10", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        ship = new Ship("Gerobe Annihilator III", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-11", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        // Gruba
        basePower = 125;
        // This group restarts at 125 and follows the same 125, 150, 175, 200, 200, 200 steps and
        // final integers as the group above.
        ship = new Ship("Tolva Aphid I", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-12", 250000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 150;
        ship = new Ship("Tolva Aphid II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-13", 500000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 175;
        ship = new Ship("Tolva Aphid III", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-14", 750000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        ship = new Ship("Tolva Bluestar I", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-15", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        ship = new Ship("Tolva Bluestar II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-16", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        ship = new Ship("Tolva Bluestar II", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-17", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        //Merc ships
        basePower = 200;
        // In this last group basePower is not in rising order (200, 125, 150, 200, 175), so the
        // scaled stats here do not rise with list position.
        ship = new Ship("X-C Duster", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-18", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 125;
        ship = new Ship("Zarvon Mk III", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-19", 250000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 150;
        ship = new Ship("Zirchon FG", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-20", 500000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 200;
        ship = new Ship("Jendo L9", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-21", 1000000);
        Globals.playerShipArchetypesList.Add(ship);
        basePower = 175;
        ship = new Ship("Fanaba M13", k * basePower, l * basePower, shieldMax * basePower, h * basePower, 2000f, 20f, 0.0022f, "player-ship-22", 750000);
        Globals.playerShipArchetypesList.Add(ship);
    }

    /// <summary>
    /// Ten NPC archetypes with literal stats that are not scaled. All of them share the final
    /// integer 1000000 and 99 as their fourth argument.
    /// </summary>
    public static void LoadNPCShipArchetypes()
    {
        Globals.npcShipArchetypesList = new List<Ship>();
        Ship shipType;

        // High-tech Human ships
        shipType = new Ship("Delsota Solarstriker IX", 100, 200, 400, 99, 2500f, 25f, 0.002f, "npc-ship-human-01",1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        // This entry and "Tolva Bluestar VIII" are the only NPC archetypes with 0.003f as their
        // eighth argument; the rest use 0.002f.
        shipType = new Ship("Delsota Starcrusher XII", 100, 200, 400, 99, 2500f, 25f, 0.003f, "npc-ship-human-02", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        // Vulpan ships
        shipType = new Ship("Gerobe Kyomi VI", 100, 200, 300, 99, 2500f, 25f, 0.002f, "npc-ship-vulpan-01", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        shipType = new Ship("Gerobe Annihilator VII", 100, 200, 300, 99, 2500f, 25f, 0.002f, "npc-ship-vulpan-02", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        // Gruba Ships
        shipType = new Ship("Tolva Aphid VII", 100, 200, 400, 99, 2500f, 25f, 0.002f, "npc-ship-gruba-01", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        shipType = new Ship("Tolva Bluestar VIII", 100, 200, 400, 99, 2500f, 25f, 0.003f, "npc-ship-gruba-02", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        // Merc Ships
        shipType = new Ship("X-B Duster", 100, 200, 400, 99, 2500f, 25f, 0.002f, "npc-ship-merc-01", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);

        shipType = new Ship("Zarvon Mk II", 100, 200, 400, 99, 2500f, 25f, 0.002f, "npc-ship-merc-02", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);



        // Guardian ships
        shipType = new Ship("Unknown", 100, 200, 400, 99, 2500f, 30f, 0.002f, "npc-ship-guardian-01", 1000000);
        // The two final entries share the name "Unknown" and differ only in their texture-like
        // string. They are also the only NPC entries with 30f as their seventh argument instead of
        // 25f.
        Globals.npcShipArchetypesList.Add(shipType);

        shipType = new Ship("Unknown", 100, 200, 400, 99, 2500f, 30f, 0.002f, "npc-ship-guardian-02", 1000000);
        Globals.npcShipArchetypesList.Add(shipType);
    }

    /// <summary>
    /// Preallocates Globals.maxSpaceBlobs SpaceBlob objects with the parameterless constructor.
    /// </summary>
    public static void LoadSpaceBlobs()
    {
        Globals.spaceBlobList = new List<SpaceBlob>();
        for (int i = 0; i < Globals.maxSpaceBlobs; i++)
        {
            SpaceBlob spaceBlob = new SpaceBlob();
            Globals.spaceBlobList.Add(spaceBlob);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxAlienSuperElites.
    /// </summary>
    public static void LoadAlienSuperElites()
    {
        Globals.alienSuperEliteList = new List<AlienSuperElite>();
        for (int i = 0; i < Globals.maxAlienSuperElites; i++)
        {
            AlienSuperElite alienSuperElite = new AlienSuperElite();
            Globals.alienSuperEliteList.Add(alienSuperElite);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxAlienDrones.
    /// </summary>
    public static void LoadAlienDrones()
    {
        Globals.alienDroneList = new List<AlienDrone>();
        for (int i = 0; i < Globals.maxAlienDrones; i++)
        {
            AlienDrone alienDrone = new AlienDrone();
            Globals.alienDroneList.Add(alienDrone);
        }
    }

    /// <summary>
    /// Preallocates Globals.maxNPCShips NPCShip objects. LoadRepairDrones reads the same max field.
    /// </summary>
    public static void LoadNPCShips()
    {
        Globals.npcShipList = new List<NPCShip>();
        for (int i = 0; i < Globals.maxNPCShips; i++)
        {
            NPCShip npcShip = new NPCShip();
            Globals.npcShipList.Add(npcShip);
        }
    }

    /// <summary>
    /// Sized by Globals.maxNPCShips, not a field of its own, so the repair drone list always has
    /// the same length as the NPC ship pool after both have run.
    /// </summary>
    public static void LoadRepairDrones()
    {
        Globals.repairDroneList = new List<RepairDrone>();
        for (int i = 0; i < Globals.maxNPCShips; i++)
        {
            RepairDrone npcShip = new RepairDrone();
            Globals.repairDroneList.Add(npcShip);
        }
    }

    /// <summary>
    /// Each OtherPlayer gets its loop index, so the object at position i was built with i, from 0
    /// to maxOtherPlayers minus one.
    /// </summary>
    public static void LoadOtherPlayers()
    {
        Globals.otherPlayerList = new List<OtherPlayer>();
        for (int i = 0; i < Globals.maxOtherPlayers; i++)
        {
            OtherPlayer otherShip = new OtherPlayer(i);
            Globals.otherPlayerList.Add(otherShip);
        }
    }

    /// <summary>
    /// Preallocates Globals.maxOtherPlayerProjectiles projectile objects.
    /// </summary>
    public static void LoadOtherPlayerProjectiles()
    {
        Globals.otherPlayerProjectileList = new List<OtherPlayerCPPNProjectile>();
        for (int i = 0; i < Globals.maxOtherPlayerProjectiles; i++)
        {
            OtherPlayerCPPNProjectile otherPlayerProjectile = new OtherPlayerCPPNProjectile();
            Globals.otherPlayerProjectileList.Add(otherPlayerProjectile);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxOtherPlayerWarheads.
    /// </summary>
    public static void LoadOtherPlayerWarheads()
    {
        Globals.otherPlayerWarheadList = new List<OtherPlayerWarhead>();
        for (int i = 0; i < Globals.maxOtherPlayerWarheads; i++)
        {
            OtherPlayerWarhead otherPlayerProjectile = new OtherPlayerWarhead();
            Globals.otherPlayerWarheadList.Add(otherPlayerProjectile);
        }
    }

    /// <summary>
    /// Thirty alien archetypes, texture-like strings alien-01 to alien-30, all with 10000 as the
    /// final integer. In every entry the first three stats keep a 1:2:4 ratio, such as 20, 40, 80
    /// or 15, 30, 60.
    /// </summary>
    public static void LoadAlienShipArchetypes()
    {
        Globals.alienShipArchetypesList = new List<Ship>();
        Ship shipType;

        shipType = new Ship("Spyre X3", 20, 40, 80, 99, 2500f, 28f, 0.002f, "alien-01", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("XAN-Wing D", 20, 40, 80, 99, 2500f, 28f, 0.002f, "alien-02", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Xendo 2Td", 20, 40, 80, 99, 2500f, 26f, 0.002f, "alien-03", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        // The lightest stat set (15, 30, 60) is paired here with the highest seventh float, 30f.
        // The heavier sets with 30 or 25 as the first stat get 20f or 22f.
        shipType = new Ship("EX-Alted G9", 15, 30, 60, 99, 2500f, 30f, 0.002f, "alien-04", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Flynch 1a", 30, 60, 120, 99, 2500f, 20f, 0.002f, "alien-05", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Balgoa GRT433", 20, 40, 80, 99, 2500f, 26f, 0.002f, "alien-06", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Stinger VK35", 20, 40, 80, 99, 2500f, 28f, 0.002f, "alien-07", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Stinger HT49", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-08", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Sorhche D1", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-09", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Fizinger KPO-3", 20, 40, 80, 99, 2500f, 24f, 0.002f, "alien-10", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Xingdoa IV", 25, 50, 100, 99, 2500f, 22f, 0.002f, "alien-11", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Nitopin D4", 25, 50, 100, 99, 2500f, 22f, 0.002f, "alien-12", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Yizon LC-MP2", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-13", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Cyssor XV-d", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-14", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Kierco BGT1", 15, 30, 60, 99, 2500f, 28f, 0.002f, "alien-15", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Jilino MTd", 20, 40, 80, 99, 2500f, 24f, 0.002f, "alien-16", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Sklorch 80", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-17", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Gelugon 4p", 20, 40, 80, 99, 2500f, 26f, 0.002f, "alien-18", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Pyre Goda IV", 20, 40, 80, 99, 2500f, 27f, 0.002f, "alien-19", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Rhafe 9-5", 20, 40, 80, 99, 2500f, 23f, 0.002f, "alien-20", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Spyre X4", 20, 40, 80, 99, 2500f, 24f, 0.002f, "alien-21", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("XAN-Wing F", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-22", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Xendo 3Td", 20, 40, 80, 99, 2500f, 26f, 0.002f, "alien-23", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("EX-Alted G10", 30, 60, 120, 99, 2500f, 22f, 0.002f, "alien-24", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Flynch 2a", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-25", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Balgoa GRT460", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-26", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Stinger VK85", 20, 40, 80, 99, 2500f, 25f, 0.002f, "alien-27", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Stinger HT59", 15, 30, 60, 99, 2500f, 30f, 0.002f, "alien-28", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Sorhche D2", 20, 40, 80, 99, 2500f, 27f, 0.002f, "alien-29", 10000);
        Globals.alienShipArchetypesList.Add(shipType);

        shipType = new Ship("Fizinger KPO-5", 20, 40, 80, 99, 2500f, 26f, 0.002f, "alien-30", 10000);
        Globals.alienShipArchetypesList.Add(shipType);
    }
    /// <summary>
    /// Each AlienShip gets its loop index, from 0 to maxAlienShips minus one.
    /// </summary>
    public static void LoadAlienShips()
    {
        Globals.alienShipList = new List<AlienShip>();
        for (int i = 0; i < Globals.maxAlienShips; i++)
        {
            AlienShip alienShip = new AlienShip(i);
            Globals.alienShipList.Add(alienShip);
        }
    }

    /// <summary>
    /// Thirteen pirate archetypes. Some reuse NPC ship names such as "X-B Duster", but they are
    /// separate Ship objects with lower stats and 10000 as the final integer.
    /// </summary>
    public static void LoadPirateShipArchetypes()
    {
        Globals.pirateShipArchetypesList = new List<Ship>();
        Ship shipType;

        shipType = new Ship("X-B Duster", 15, 30, 60, 99, 2500f, 20f, 0.002f, "pirate-ship-01", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Zarvon Mk II", 10, 20, 40, 99, 2500f, 25f, 0.002f, "pirate-ship-02", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Zirchon FD", 10, 20, 40, 99, 2500f, 25f, 0.002f, "pirate-ship-03", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Jendo L3", 20, 40, 80, 99, 2500f, 20f, 0.002f, "pirate-ship-04", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Jendo L5", 25, 50, 100, 99, 2500f, 20f, 0.002f, "pirate-ship-05", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("FlakkSkrymmer", 15, 30, 60, 99, 2500f, 25f, 0.002f, "pirate-ship-06", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Lichen OOT354", 16, 32, 64, 99, 2500f, 20f, 0.002f, "pirate-ship-07", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        // Unlike most pirate entries, this one breaks the 1:2:4 pattern (10, 30, 60). The last two
        // entries below (10, 15, 20) also break it.
        shipType = new Ship("Minedo LP-9", 10, 30, 60, 99, 2500f, 25f, 0.002f, "pirate-ship-08", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Relbe Sirio", 10, 15, 20, 99, 2500f, 25f, 0.002f, "pirate-ship-09", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("T-Bipimir", 10, 15, 20, 99, 2500f, 25f, 0.002f, "pirate-ship-10", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Fanaba M12", 15, 30, 60, 99, 2500f, 20f, 0.002f, "pirate-ship-11", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Chryhmoar E-7", 15, 30, 60, 99, 2500f, 25f, 0.002f, "pirate-ship-12", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);

        shipType = new Ship("Chryhmoar E-9", 16, 32, 64, 99, 2500f, 25f, 0.002f, "pirate-ship-13", 10000);
        Globals.pirateShipArchetypesList.Add(shipType);
    }

    /// <summary>
    /// Each PirateShip gets its loop index, from 0 to maxPirateShips minus one.
    /// </summary>
    public static void LoadPirateShips()
    {
        Globals.pirateShipList = new List<PirateShip>();
        for (int i = 0; i < Globals.maxPirateShips; i++)
        {
            PirateShip pirateShip = new PirateShip(i);
            Globals.pirateShipList.Add(pirateShip);
        }
    }

    /// <summary>
    /// Builds two star field objects rather than a list.
    /// </summary>
    public static void LoadTexturedStarFields()
    {
        // The first field gets half of maxTexturedStars by integer division. For example, a max of
        // 1001 gives 500 stars, so an odd max loses one star here.
        Globals.texturedStarField1 = new TexturedStarfield(Globals.maxTexturedStars / 2, -50000, 1200000f, 1300000f);
        // The second field gets the full maxTexturedStars count and larger numeric arguments than
        // the first. Together they use 1.5 times the max stars.
        Globals.texturedStarField2 = new TexturedStarfield(Globals.maxTexturedStars, -100000, 2000000f, 2100000f);
    }

    /// <summary>
    /// One PointStarField sized by Globals.maxPointStars, with two fixed numeric arguments.
    /// </summary>
    public static void LoadPointStarField()
    {
        Globals.pointStarField = new PointStarField(Globals.maxPointStars, 100000, 1000000f);
    }

    /// <summary>
    /// A single Nebula instance, replaced on each call.
    /// </summary>
    public static void LoadNebula()
    {
        Globals.nebula = new Nebula();
    }

    /// <summary>
    /// A single DeepSpaceFog instance, replaced on each call.
    /// </summary>
    public static void LoadDeepSpaceFog()
    {
        Globals.deepSpaceFog = new DeepSpaceFog();
    }

    /// <summary>
    /// Preallocates Globals.maxPlanets Planet objects with no arguments.
    /// </summary>
    public static void LoadPlanets()
    {
        Globals.planetList = new List<Planet>();
        for (int i = 0; i < Globals.maxPlanets; i++)
        {
            Planet planet = new Planet();
            Globals.planetList.Add(planet);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxCapitalShips.
    /// </summary>
    public static void LoadCapitalShips()
    {
        Globals.capitalShipList = new List<CapitalShip>();
        for (int i = 0; i < Globals.maxCapitalShips; i++)
        {
            CapitalShip capital = new CapitalShip();
            Globals.capitalShipList.Add(capital);
        }
    }

    /// <summary>
    /// Preallocates the asteroid pool, sized by Globals.maxAsteroids. It is separate from the
    /// asteroid field list built next.
    /// </summary>
    public static void LoadAsteroids()
    {
        Globals.asteroidList = new List<Asteroid>();
        for (int i = 0; i < Globals.maxAsteroids; i++)
        {
            Asteroid asteroid = new Asteroid();
            Globals.asteroidList.Add(asteroid);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxAsteroidFields. It holds no references to the
    /// asteroid pool.
    /// </summary>
    public static void LoadAsteroidFields()
    {
        Globals.asteroidFieldList = new List<AsteroidField>();
        for (int i = 0; i < Globals.maxAsteroidFields; i++)
        {
            AsteroidField asteroidField = new AsteroidField();
            Globals.asteroidFieldList.Add(asteroidField);    
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxNebulaWisps.
    /// </summary>
    public static void LoadNebulaWisps()
    {
        Globals.nebulaWispList = new List<NebulaWisp>();
        for (int i = 0; i < Globals.maxNebulaWisps; i++)
        {
            NebulaWisp nebulawisp = new NebulaWisp();
            Globals.nebulaWispList.Add(nebulawisp);
        }
    }

    /// <summary>
    /// Preallocates the player projectile pool, sized by Globals.maxPlayerProjectiles.
    /// </summary>
    public static void LoadPlayerProjectiles()
    {
        Globals.playerProjectileList = new List<CPPNProjectile>();
        for (int i = 0; i < Globals.maxPlayerProjectiles; i++)
        {
            CPPNProjectile projectile = new CPPNProjectile();
            Globals.playerProjectileList.Add(projectile);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxPlayerWarheads.
    /// </summary>
    public static void LoadPlayerWarheads()
    {
        Globals.playerWarheadList = new List<Warhead>();
        for (int i = 0; i < Globals.maxPlayerWarheads; i++)
        {
            Warhead warhead = new Warhead();
            Globals.playerWarheadList.Add(warhead);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxAlienProjectiles.
    /// </summary>
    public static void LoadAlienProjectiles()
    {
        Globals.alienProjectileList = new List<AlienProjectile>();
        for (int i = 0; i < Globals.maxAlienProjectiles; i++)
        {
            AlienProjectile projectile = new AlienProjectile();
            Globals.alienProjectileList.Add(projectile);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxPirateProjectiles.
    /// </summary>
    public static void LoadPirateProjectiles()
    {
        Globals.pirateProjectileList = new List<PirateProjectile>();
        for (int i = 0; i < Globals.maxPirateProjectiles; i++)
        {
            PirateProjectile projectile = new PirateProjectile();
            Globals.pirateProjectileList.Add(projectile);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxNPCProjectiles.
    /// </summary>
    public static void LoadNPCProjectiles()
    {
        Globals.npcProjectileList = new List<NPCProjectile>();
        for (int i = 0; i < Globals.maxNPCProjectiles; i++)
        {
            NPCProjectile projectile = new NPCProjectile();
            Globals.npcProjectileList.Add(projectile);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxSpaceBlobProjectiles.
    /// </summary>
    public static void LoadSpaceBlobProjectiles()
    {
        Globals.spaceBlobProjectileList = new List<SpaceBlobProjectile>();
        for (int i = 0; i < Globals.maxSpaceBlobProjectiles; i++)
        {
            SpaceBlobProjectile projectile = new SpaceBlobProjectile();
            Globals.spaceBlobProjectileList.Add(projectile);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxGeonoidProjectiles.
    /// </summary>
    public static void LoadGeonoidProjectiles()
    {
        Globals.geonoidProjectileList = new List<GeonoidProjectile>();
        for (int i = 0; i < Globals.maxGeonoidProjectiles; i++)
        {
            GeonoidProjectile projectile = new GeonoidProjectile();
            Globals.geonoidProjectileList.Add(projectile);
        }
    }

    /// <summary>
    /// Preallocates the impact pool, sized by Globals.maxImpacts.
    /// </summary>
    public static void LoadProjectileImpacts()
    {
        Globals.impactList = new List<ProjectileImpact>();
        for (int i = 0; i < Globals.maxImpacts; i++)
        {
            ProjectileImpact impact = new ProjectileImpact();
            Globals.impactList.Add(impact);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxExplosions. It is kept apart from the big explosion
    /// pool.
    /// </summary>
    public static void LoadExplosions()
    {
        Globals.explosionList = new List<Explosion>();
        for (int i = 0; i < Globals.maxExplosions; i++)
        {
            Explosion explosion = new Explosion();
            Globals.explosionList.Add(explosion);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxBigExplosions.
    /// </summary>
    public static void LoadBigExplosions()
    {
        Globals.bigExplosionList = new List<BigExplosion>();
        for (int i = 0; i < Globals.maxBigExplosions; i++)
        {
            BigExplosion explosion = new BigExplosion();
            Globals.bigExplosionList.Add(explosion);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxVortex.
    /// </summary>
    public static void LoadVortex()
    {
        Globals.vortexList = new List<Vortex>();
        for (int i = 0; i < Globals.maxVortex; i++)
        {
            Vortex vortex = new Vortex();
            Globals.vortexList.Add(vortex);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxFloatingText.
    /// </summary>
    public static void LoadFloatingText()
    {
        Globals.floatingTextList = new List<FloatingText>();
        for (int i = 0; i < Globals.maxFloatingText; i++)
        {
            FloatingText floater = new FloatingText();
            Globals.floatingTextList.Add(floater);
        }
    }

    /// <summary>
    /// Same pool pattern, sized by Globals.maxChatBubbles. With a max of zero or less the list
    /// stays empty.
    /// </summary>
    public static void LoadChatBubbles()
    {
        Globals.chatBubbleList = new List<ChatBubble>();
        for (int i = 0; i < Globals.maxChatBubbles; i++)
        {
            ChatBubble chatBubble = new ChatBubble();
            Globals.chatBubbleList.Add(chatBubble);
        }
    }

}
