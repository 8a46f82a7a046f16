using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Holds every model loaded at startup and serves them by name. Lookups are linear scans where the
/// first match wins.
/// </summary>
public static class ModelMgr
{
    static List<Model3d> modelList;

    public static void Initialize()
    {
        // Calling Initialize again discards the list and reloads everything. ModelIsLoaded or a
        // lookup before Initialize throws on the null list.
        modelList = new List<Model3d>();

        //Player Ships
        LoadModel("player\\", "player-ship-00");
        LoadModel("player\\", "player-ship-01");
        LoadModel("player\\", "player-ship-02");
        LoadModel("player\\", "player-ship-03");
        LoadModel("player\\", "player-ship-04");
        LoadModel("player\\", "player-ship-05");
        LoadModel("player\\", "player-ship-06");
        LoadModel("player\\", "player-ship-07");
        LoadModel("player\\", "player-ship-08");
        LoadModel("player\\", "player-ship-09");
        LoadModel("player\\", "player-ship-10");
        LoadModel("player\\", "player-ship-11");
        LoadModel("player\\", "player-ship-12");
        LoadModel("player\\", "player-ship-13");
        LoadModel("player\\", "player-ship-14");
        LoadModel("player\\", "player-ship-15");
        LoadModel("player\\", "player-ship-16");
        LoadModel("player\\", "player-ship-17");
        LoadModel("player\\", "player-ship-18");
        LoadModel("player\\", "player-ship-19");
        LoadModel("player\\", "player-ship-20");
        LoadModel("player\\", "player-ship-21");
        LoadModel("player\\", "player-ship-22");

        //Player Weapons
        LoadModel("weapons\\", "weapon-01");

        //Drones
        LoadModel("drones\\", "Drone");
        LoadModel("drones\\", "alien_drone");//upgrade 1
        LoadModel("drones\\", "repair-drone-gruba");
        LoadModel("drones\\", "repair-drone-human");
        LoadModel("drones\\", "repair-drone-vulpan");

        //Stations
        LoadModel("stations\\", "station-human-01");
        LoadModel("stations\\", "station-human-02");
        LoadModel("stations\\", "station-gruba-01");
        LoadModel("stations\\", "station-gruba-02");
        LoadModel("stations\\", "station-vulpan-01");
        LoadModel("stations\\", "megalith"); //for special gruba event

        //NPC's Race
        LoadModel("npc\\", "npc-ship-human-01");
        LoadModel("npc\\", "npc-ship-human-02");
        LoadModel("npc\\", "npc-ship-vulpan-01");
        LoadModel("npc\\", "npc-ship-vulpan-02");
        LoadModel("npc\\", "npc-ship-gruba-01");
        LoadModel("npc\\", "npc-ship-gruba-02");
        LoadModel("npc\\", "npc-ship-merc-01");
        LoadModel("npc\\", "npc-ship-merc-02");
        LoadModel("npc\\", "npc-ship-guardian-01");
        LoadModel("npc\\", "npc-ship-guardian-02");

        //Aliens
        LoadModel("aliens\\", "alien-01");
        LoadModel("aliens\\", "alien-02");
        LoadModel("aliens\\", "alien-03");
        LoadModel("aliens\\", "alien-04");
        LoadModel("aliens\\", "alien-05");
        LoadModel("aliens\\", "alien-06");
        LoadModel("aliens\\", "alien-07");
        LoadModel("aliens\\", "alien-08");
        LoadModel("aliens\\", "alien-09");
        LoadModel("aliens\\", "alien-10");
        LoadModel("aliens\\", "alien-11");
        LoadModel("aliens\\", "alien-12");
        LoadModel("aliens\\", "alien-13");
        LoadModel("aliens\\", "alien-14");
        LoadModel("aliens\\", "alien-15");
        LoadModel("aliens\\", "alien-16");
        LoadModel("aliens\\", "alien-17");
        LoadModel("aliens\\", "alien-18");
        LoadModel("aliens\\", "alien-19");
        LoadModel("aliens\\", "alien-20");
        LoadModel("aliens\\", "alien-21");
        LoadModel("aliens\\", "alien-22");
        LoadModel("aliens\\", "alien-23");
        LoadModel("aliens\\", "alien-24");
        LoadModel("aliens\\", "alien-25");
        LoadModel("aliens\\", "alien-26");
        LoadModel("aliens\\", "alien-27");
        LoadModel("aliens\\", "alien-28");
        LoadModel("aliens\\", "alien-29");
        LoadModel("aliens\\", "alien-30");
        //Aliens Super Elite
        LoadModel("aliens\\", "alienSuperElite-01");
        LoadModel("aliens\\", "alienSuperElite-02");
        LoadModel("aliens\\", "alienSuperElite-03");
        LoadModel("aliens\\", "alienSuperElite-04");
        LoadModel("aliens\\", "alienSuperElite-05");
        LoadModel("aliens\\", "alienSuperElite-06");
        LoadModel("aliens\\", "alienSuperElite-07");

        //Alien Stations
        LoadModel("stations\\", "station-alien-01");
        LoadModel("stations\\", "station-alien-02");

        //Alien Motherships
        LoadModel("motherships\\", "mothership-01");
        LoadModel("motherships\\", "mothership-02");

        //Pirates
        LoadModel("pirates\\", "pirate-ship-01");
        LoadModel("pirates\\", "pirate-ship-02");
        LoadModel("pirates\\", "pirate-ship-03");
        LoadModel("pirates\\", "pirate-ship-04");
        LoadModel("pirates\\", "pirate-ship-05");
        LoadModel("pirates\\", "pirate-ship-06");
        LoadModel("pirates\\", "pirate-ship-07");
        LoadModel("pirates\\", "pirate-ship-08");
        LoadModel("pirates\\", "pirate-ship-09");
        LoadModel("pirates\\", "pirate-ship-10");
        LoadModel("pirates\\", "pirate-ship-11");
        LoadModel("pirates\\", "pirate-ship-12");
        LoadModel("pirates\\", "pirate-ship-13");

        //Pirate Stations
        LoadModel("stations\\", "station-pirate-01");
        LoadModel("stations\\", "station-pirate-02");

        //Asteroids
        LoadModel("asteroids\\", "asteroid_1");
        LoadModel("asteroids\\", "asteroid_2");

        //Jump Gate
        LoadModel("jumpgate\\", "portal-ring");
        LoadModel("jumpgate\\", "portal-cones");

        //Planets Ice
        LoadModel("planets\\", "planet-ice-01");
        LoadModel("planets\\", "planet-ice-02");
        LoadModel("planets\\", "planet-ice-03");
        LoadModel("planets\\", "planet-ice-04");
        LoadModel("planets\\", "planet-ice-05");
        //Planets Moon
        LoadModel("planets\\", "planet-moon-01");
        LoadModel("planets\\", "planet-moon-02");
        LoadModel("planets\\", "planet-moon-03");
        LoadModel("planets\\", "planet-moon-04");
        LoadModel("planets\\", "planet-moon-05");
        //Planets Gas
        LoadModel("planets\\", "planet-gas-01");
        LoadModel("planets\\", "planet-gas-02");
        LoadModel("planets\\", "planet-gas-03");
        LoadModel("planets\\", "planet-gas-04");
        LoadModel("planets\\", "planet-gas-05");
        //Planets Colony
        LoadModel("planets\\", "planet-colony-01");
        LoadModel("planets\\", "planet-colony-02");
        LoadModel("planets\\", "planet-colony-03");
        LoadModel("planets\\", "planet-colony-04");
        LoadModel("planets\\", "planet-colony-05");
        //Planets Rock
        LoadModel("planets\\", "planet-rock-01");
        LoadModel("planets\\", "planet-rock-02");
        LoadModel("planets\\", "planet-rock-03");
        LoadModel("planets\\", "planet-rock-04");
        LoadModel("planets\\", "planet-rock-05");
    }

    /// <summary>
    /// The log joins path and name directly, and every call passes a folder ending in a backslash.
    /// </summary>
    private static void LoadModel(string path, string name)
    {
        // Duplicates are keyed by name alone, so the same name under another folder is skipped and
        // logged, not loaded.
        if (ModelIsLoaded(name))
        {
            Log.WriteToDebugLog("Dupe model load: " + path + name);
            return;
        }
        Model3d holder = new Model3d(path, name);
        // A failed load is dropped without a log entry. Later lookups of that name then fall back
        // to the first model instead of failing.
        if (holder.model != null)
        {
            modelList.Add(holder);
        }
    }

    public static Model GetRefToModelByName(string name)
    {
        foreach (Model3d model3d in modelList)
        {
            if (model3d.name == name)
            {
                return model3d.model;
            }
        }
        // Unknown names get the fallback model, never null. If nothing loaded at all, indexing the
        // empty list throws ArgumentOutOfRangeException.
        return modelList[0].model; //Error Model
    }

    public static bool ModelIsLoaded(string name)
    {
        foreach (Model3d model3d in modelList)
        {
            if (model3d.name == name)
            {
                return true;
            }
        }
        return false;
    }
}
