/*
 * Holds the game's achievement table and decides when each entry is earned. Initialize fills the
 * shared static list and then asks Steam to load saved progress, so it must run before any other
 * method here; achievementList stays null until then. The Check methods read counters from
 * Globals.player or the game state. When a threshold is met and the entry is not yet complete,
 * they call Complete, which marks it locally, shows an on-screen message and reports it to Steam.
 * Complete casts each integer id to AchievementObjective, so every id hard-coded in a Check method
 * must equal the value of the objective it refers to.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;

public static class AchievementMgr
{	
    /// <summary>
    /// Shared by every method in the class; it is null until Initialize assigns it.
    /// </summary>
    public static AchievementList achievementList;
    public static void Initialize()
    {
        achievementList = new AchievementList(490, 150);
        // After the objective, each Add call takes the displayed title, the description, two more
        // strings and a float, all handed straight to AchievementList.
        achievementList.Add(AchievementObjective.ten_piratekills, "Found and Destroyed", "Kill 10 Pirates.", "Pirate_10", "Pirate_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_piratekills, "Defender", "Kill 100 Pirates.", "Pirate_100", "Pirate_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_piratekills, "p_Irate", "Kill 1,000 Pirates.", "Pirate_1000", "Pirate_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_thousand_piratekills, "Pirate Vendetta", "Kill 10,000 Pirates.", "Pirate_10000", "Pirate_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_alienkills, "First Encounter", "Kill 10 Xindo.", "Alien_10", "Alien_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_alienkills, "Prejudice in Defense", "Kill 100 Xindo.", "Alien_100", "Alien_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_alienkills, "Colony Destroyer", "Kill 1,000 Xindo.", "Alien_1000", "Alien_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_thousand_alienkills, "Alien Vendetta", "Kill 10,000 Xindo.", "Alien_10000", "Alien_Null", 0.6f);
        achievementList.Add(AchievementObjective.one_geonoidkills, "Geonoid Kill", "Kill 1 Geonoid.", "Geonoid_1", "Geonoid_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_geonoidkills, "Geonoid Destruction", "Kill 10 Geonoids.", "Geonoid_10","Geonoid_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_geonoidkills, "Geonoid Annihilation", "Kill 100 Geonoids.", "Geonoid_100", "Geonoid_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_geonoidkills, "Geonoid Genocide", "Kill 1,000 Geonoids.", "Geonoid_1000", "Geonoid_Null", 0.6f);
        achievementList.Add(AchievementObjective.one_blobkills, "What Was That Thing?", "Kill 1 Blob.", "Blob_1", "Blob_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_blobkills, "Avoid and Destroy", "Kill 10 Blobs.", "Blob_10", "Blob_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_blobkills, "Blob Hunter", "Kill 100 Blobs.", "Blob_100", "Blob_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_blobkills, "Blob Master", "Kill 1,000 Blobs.", "Blob_1000", "Blob_Null", 0.6f);
        achievementList.Add(AchievementObjective.one_playerkills, "Player Down", "Kill 1 player.", "Player_1", "Player_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_playerkills, "Player Killer", "Kill 10 players.", "Player_10", "Player_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_playerkills, "PvP High", "Kill 100 players.", "Player_100", "Player_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_playerkills, "Player Vendetta", "Kill 1,000 players.", "Player_1000", "Player_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_shoot, "Pretty Particles!", "Fire 1,000 shots.", "Shots_1000", "Shots_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_thousand_shoot, "Shoot or Die", "Fire 10,000 shots.", "Shots_10000", "Shots_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_thousand_shoot, "Shoot to Kill", "Fire 100,000 shots.", "Shots_10000", "Shots_Null", 0.6f);
        achievementList.Add(AchievementObjective.million_shoot, "How To Stop Shooting?", "Fire 1,000,000 shots.", "Shots_100000", "Shots_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_collect, "Isotope Explorer", "Collect 10 isotopes.", "Weapons_10", "Weapons_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_collect, "Certified Researcher", "Collect 100 isotopes.", "Weapons_100", "Weapons_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_thousand_passup, "Dignified Collector", "Collect 1,000 isotopes.", "Weapons_1000", "Weapons_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_passup, "Floating image", "Salvage 100 isotopes.", "Pass_100", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_passup, "No Thank You", "Salvage 1,000 isotopes.", "Pass_1000", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_thousand_passup, "Passerby", "Salvage 10,000 isotopes.", "Pass_10000", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_thousand_credits, "I Can Haz Drone!", "Collect 100,000 Credits", "Credits_100k", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.million_credits, "Money Bags", "Collect 1,000,000 Credits", "Credits_1000k", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_million_credits, "Price On My head", "Collect 10,000,000 Credits", "Credits_10000k", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_million_credits, "$5 Million Credit Bounty", "Collect 100,000,000 Credits", "Credits_100000k", "Pass_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_deaths, "Insurance Is Great!", "Die 10 Times", "Deaths_10", "Deaths_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_deaths, "Welcome to Dying", "Die 100 Times", "Deaths_100", "Deaths_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_deaths, "War Veteran", "Die 1,000 Times", "Deaths_1000", "Deaths_Null", 0.6f);
        achievementList.Add(AchievementObjective.one_superelite, "I'm Elite Too", "Destroy 1 Super Elite.", "Elite_1", "Elite_Null", 0.6f);
        achievementList.Add(AchievementObjective.ten_superelite, "Elite Killer", "Destroy 10 Super Elites.", "Elite_10", "Elite_Null", 0.6f);
        achievementList.Add(AchievementObjective.hundred_superelite, "Found and Destroyed", "Destroy 100 Super Elites.", "Elite_100", "Elite_Null", 0.6f);
        achievementList.Add(AchievementObjective.thousand_superelite, "Elite Master", "Destroy 1000 Super Elites.", "Elite_1000", "Elite_Null", 0.6f);
        achievementList.Add(AchievementObjective.peskykiller, "Target Neutralized", "Destroy lvl 200 player in squad.", "Pesky", "Pesky_Null", 0.6f);
        achievementList.Add(AchievementObjective.halfmaxlevel, "Halfway There", "Obtain level 100.", "Half_Max_Level", "Half_Max_Level_Null", 0.6f);
        achievementList.Add(AchievementObjective.level1000kill, "Tough Kill", "Kill a level 1,000 enemy.", "Level_1000_Kill", "Level_1000_Kill_Null", 0.6f);
        achievementList.Add(AchievementObjective.doublexp, "No Trouble For Double", "Get double XP from a kill.", "Double", "Double_Null", 0.6f);
        achievementList.Add(AchievementObjective.denyxp, "Denied", "Get no XP from a trivial kill.", "Denied", "Denied_Null", 0.6f);
        achievementList.Add(AchievementObjective.maxlevel, "Galaxy Defender", "Obtain level 200.", "Max_Level", "Max_Level_Null", 0.6f);
        achievementList.Add(AchievementObjective.thevirus, "Infected", "Die to an infected player.", "Virus", "Virus_Null", 0.6f);
        achievementList.Add(AchievementObjective.modifyweapon, "Scientist", "Use the weapons lab.", "Scientist", "Scientist_Null", 0.6f);
        achievementList.Add(AchievementObjective.obtaindrone, "Little Buddy", "Obtain an autonomous drone.", "Buddy", "Buddy_null", 0.6f);
        achievementList.Add(AchievementObjective.enterpvp, "Take The First Step", "Enter a PvP zone.", "Enter_Pvp", "Enter_Pvp_Null", 0.6f);
        achievementList.Add(AchievementObjective.maxrank, "Chain of Command", "Achieve max rank.", "Max_Rank", "Max_Rank_Null", 0.6f);
        achievementList.Add(AchievementObjective.fitness1000, "I LOVE THIS GUN!!1", "Achieve max weapon fitness.", "Fitness", "Fitness_Null", 0.6f);
        achievementList.Add(AchievementObjective.fillsquad, "Party On The Go", "Fill a squad with four players.", "Fillsquad", "Fillsquad_Null", 0.6f);
        achievementList.Add(AchievementObjective.arenaWin, "Victorious", "Win an Arena match.", "Arenawin", "Arenawin_Null", 0.6f);
        achievementList.Add(AchievementObjective.killWhileDead, "Ghost Killer", "Destroy player while dead.", "Ghost", "Ghost_Null", 0.6f);
        achievementList.Add(AchievementObjective.dps100K, "Highest Raid DPS", "Achieve 100k DPS.", "100k_DPS", "100k_DPS_Null", 0.6f);
        achievementList.Add(AchievementObjective.gank, "Don't Gank Me, Bro", "Kill a player 1/2 your level.", "Gank", "Gank_Null", 0.6f);
        achievementList.Add(AchievementObjective.bumpercar, "Bumper Cars", "2-player full-speed collision.", "Bumper", "Bumper_Null", 0.6f);
        achievementList.Add(AchievementObjective.spaceinvasion, "Personal Space Invasion", "Spawn on another player.", "Invasion", "Invasion_Null", 0.6f);

        // Loading runs only after every entry has been registered. A failure is only logged, so
        // play continues with the list as built above.
        bool success = SteamManager.LoadAllAchievements();
        if (!success)
        {
            Log.WriteToDebugLog("Failed to load achievements from Steam Cloud!");
        }
    }

    /// <summary>
    /// Marks an achievement done and announces it. Complete does not check IsComplete itself, so
    /// every caller tests that first; a second call for the same id would show the message and
    /// contact Steam again.
    /// </summary>
    public static void Complete(int id)
    {
        achievementList.SetComplete(id);

        // The title shown comes from the local list, looked up by the same id.
        MessageQueue.AddBigMessage("Achievement complete: " + achievementList.GetName(id));

        // The Steam identifier is the enum member's name, so renaming an AchievementObjective
        // member changes which Steam achievement gets set.
        AchievementObjective objective = (AchievementObjective)id;
        string achievementName = objective.ToString();
        
        //attempt to set it in Steam
        bool result = SteamManager.SetAchievement(achievementName);
        // A Steam failure only produces a message, and the local completion set above stays in
        // place.
        if (!result)
        {
            MessageQueue.AddBigMessage("Failed to send Steam achievement: " + achievementList.GetName(id));
        }
    }

    /// <summary>
    /// The else-if chain completes at most one tier per call, and it moves past a tier only once
    /// that tier is complete. With 150 kills and nothing earned, the first call completes id 0 and
    /// the next call completes id 1.
    /// </summary>
    public static void CheckPirateKills()
    {
        int amt = Globals.player.pirateKills;

        if (amt >= 10 && !achievementList.IsComplete(0))
        {
            Complete(0);
        }
        else if (amt >= 100 && !achievementList.IsComplete(1))
        {
            Complete(1);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(2))
        {
            Complete(2);
        }
        else if (amt >= 10000 && !achievementList.IsComplete(3))
        {
            Complete(3);
        }
    }

    /// <summary>
    /// Same one-tier-per-call pattern as the pirate check, using ids 4 to 7.
    /// </summary>
    public static void CheckAlienKills()
    {
        int amt = Globals.player.alienKills;

        if (amt >= 10 && !achievementList.IsComplete(4))
        {
            Complete(4);
        }
        else if (amt >= 100 && !achievementList.IsComplete(5))
        {
            Complete(5);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(6))
        {
            Complete(6);
        }
        else if (amt >= 10000 && !achievementList.IsComplete(7))
        {
            Complete(7);
        }
    }

    /// <summary>
    /// Starts at a single kill rather than ten, with ids 8 to 11.
    /// </summary>
    public static void CheckGeonoidKills()
    {
        int amt = Globals.player.geonoidKills;

        if (amt >= 1 && !achievementList.IsComplete(8))
        {
            Complete(8);
        }
        else if (amt >= 10 && !achievementList.IsComplete(9))
        {
            Complete(9);
        }
        else if (amt >= 100 && !achievementList.IsComplete(10))
        {
            Complete(10);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(11))
        {
            Complete(11);
        }
    }

    /// <summary>
    /// One, ten, a hundred and a thousand kills map to ids 12 to 15, again one tier per call.
    /// </summary>
    public static void CheckBlobKills()
    {
        int amt = Globals.player.blobKills;

        if (amt >= 1 && !achievementList.IsComplete(12))
        {
            Complete(12);
        }
        else if (amt >= 10 && !achievementList.IsComplete(13))
        {
            Complete(13);
        }
        else if (amt >= 100 && !achievementList.IsComplete(14))
        {
            Complete(14);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(15))
        {
            Complete(15);
        }
    }

    /// <summary>
    /// These ids, 37 to 40, come after the deaths entries in the Add order, not after the blob
    /// entries.
    /// </summary>
    public static void CheckSuperEliteKills()
    {
        int amt = Globals.player.superEliteKills;

        if (amt >= 1 && !achievementList.IsComplete(37))
        {
            Complete(37);
        }
        else if (amt >= 10 && !achievementList.IsComplete(38))
        {
            Complete(38);
        }
        else if (amt >= 100 && !achievementList.IsComplete(39))
        {
            Complete(39);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(40))
        {
            Complete(40);
        }
    }

    /// <summary>
    /// Player-kill tiers use ids 16 to 19 and start at one kill.
    /// </summary>
    public static void CheckPlayerKills()
    {
        int amt = Globals.player.playerKills;

        if (amt >= 1 && !achievementList.IsComplete(16))
        {
            Complete(16);
        }
        else if (amt >= 10 && !achievementList.IsComplete(17))
        {
            Complete(17);
        }
        else if (amt >= 100 && !achievementList.IsComplete(18))
        {
            Complete(18);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(19))
        {
            Complete(19);
        }
    }

    public static void CheckShots()
    {
        // The shot counter is cast to int before comparing. The thresholds run from 1,000 to
        // 1,000,000 shots on ids 20 to 23.
        int amt = (int)Globals.player.totalShotsFired;

        if (amt >= 1000 && !achievementList.IsComplete(20))
        {
            Complete(20);
        }
        else if (amt >= 10000 && !achievementList.IsComplete(21))
        {
            Complete(21);
        }
        else if (amt >= 100000 && !achievementList.IsComplete(22))
        {
            Complete(22);
        }
        else if (amt >= 1000000 && !achievementList.IsComplete(23))
        {
            Complete(23);
        }
    }

    public static void MaxFitness()
    {
        // Takes the highest fitness of the first three weapons, so weaponArray needs at least
        // three entries. Only an exact 1000 counts: fitnesses of 400, 1000 and 720 give a maximum
        // of 1000, and id 52 completes.
        int maxWeaponFitness = System.Math.Max(Globals.player.weaponArray[0].cppn.fitness, System.Math.Max(Globals.player.weaponArray[1].cppn.fitness, Globals.player.weaponArray[2].cppn.fitness));
        if (maxWeaponFitness == 1000 && !achievementList.IsComplete(52))
        {
            Complete(52);
        }
    }
        
    public static void CheckCollectWeapons()
    {
        // Pickup tiers of 10, 100 and 1,000 use ids 24 to 26.
        int amt = (int)Globals.player.totalWeaponsPickedUp;

        if (amt >= 10 && !achievementList.IsComplete(24))
        {
            Complete(24);
        }
        else if (amt >= 100 && !achievementList.IsComplete(25))
        {
            Complete(25);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(26))
        {
            Complete(26);
        }
    }

    public static void CheckPassedUpWeapons()
    {
        // The passed-up count is weapons found minus weapons picked up. For example, 1,250 found
        // and 150 picked up gives 1,100, which meets both the 100 and 1,000 tiers; one tier
        // completes per call.
        int amt = (int)(Globals.player.totalWeaponsFound - Globals.player.totalWeaponsPickedUp);

        if (amt >= 100 && !achievementList.IsComplete(27))
        {
            Complete(27);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(28))
        {
            Complete(28);
        }
        else if (amt >= 10000 && !achievementList.IsComplete(29))
        {
            Complete(29);
        }
    }

    public static void CheckDeaths()
    {
        // Death tiers of 10, 100 and 1,000 use ids 34 to 36.
        int amt = Globals.player.deaths;

        if (amt >= 10 && !achievementList.IsComplete(34))
        {
            Complete(34);
        }
        else if (amt >= 100 && !achievementList.IsComplete(35))
        {
            Complete(35);
        }
        else if (amt >= 1000 && !achievementList.IsComplete(36))
        {
            Complete(36);
        }
    }

    public static void CheckCredits()
    {
        // Reads Globals.player.credits as it stands at the moment of the call. The thresholds from
        // 100,000 to 100,000,000 map to ids 30 to 33.
        int amt = Globals.player.credits;

        if (amt >= 100000 && !achievementList.IsComplete(30))
        {
            Complete(30);
        }
        else if (amt >= 1000000 && !achievementList.IsComplete(31))
        {
            Complete(31);
        }
        else if (amt >= 10000000 && !achievementList.IsComplete(32))
        {
            Complete(32);
        }
        else if (amt >= 100000000 && !achievementList.IsComplete(33))
        {
            Complete(33);
        }
    }

    public static void CheckLevel()
    {
        int amt = Globals.player.level;

        // Any level of 100 or more completes id 42 first. Id 46 needs exactly level 200 and is
        // reached only once 42 is complete, so a player at level 200 with neither earned needs two
        // calls.
        if (amt >= 100 && !achievementList.IsComplete(42))
        {
            Complete(42);
        }
        else if (amt == 200 && !achievementList.IsComplete(46))
        {
            Complete(46);
        }
    }

    public static void CheckMaxRank()
    {
        // The rank value is cast to int and compared with PlayerRank.maxRank; only an exact match
        // completes id 51.
        if ((int)Globals.player.rank.currentRank == PlayerRank.maxRank && !achievementList.IsComplete(51))
        {
            Complete(51);
        }
    }

    public static void CheckPvpZone()
    {
        // The completion test comes first, so once id 50 is earned the state and zone are no
        // longer read. Otherwise it needs the multiplayer space state and a current zone flagged
        // as PvP.
        if (!achievementList.IsComplete(50) && StateManager.gameState == State.inSpaceMP && ZoneManager.currentZone.pvpZone)
        {
            Complete(50);
        }
    }

    /// <summary>
    /// This check and the event checks below test nothing but completion. The caller decides that
    /// the event happened, so calling the method is itself the trigger.
    /// </summary>
    public static void CheckDoubleXP()
    {
        if (!achievementList.IsComplete(44))
        {
            Complete(44);
        }
    }

    public static void CheckDenyXP()
    {
        if (!achievementList.IsComplete(45))
        {
            Complete(45);
        }
    }

    public static void CheckLevel1000Kill()
    {
        if (!achievementList.IsComplete(43))
        {
            Complete(43);
        }
    }

    public static void CheckPeskyKiller()
    {
        if (!achievementList.IsComplete(41))
        {
            Complete(41);
        }
    }
    
    /// <summary>
    /// Unlike the bare event checks, this one also requires the player's drone to be marked as
    /// purchased.
    /// </summary>
    public static void CheckDrone()
    {
        if (Globals.player.drone.purchased && !achievementList.IsComplete(49))
        {
            Complete(49);
        }
    }

    public static void CheckFillSquad()
    {
        if (!achievementList.IsComplete(53))
        {
            Complete(53);
        }
    }

    /// <summary>
    /// Completes id 48, the same entry that CheckModifyWeapon completes.
    /// </summary>
    public static void CheckModifiedWeapon()
    {
        if (!achievementList.IsComplete(48))
        {
            Complete(48);
        }
    }

    public static void CheckVirus()
    {
        if (!achievementList.IsComplete(47))
        {
            Complete(47);
        }
    }

    public static void CheckModifyWeapon()
    {
        if (!achievementList.IsComplete(48))
        {
            Complete(48);
        }
    }

    public static void CheckArenaWin()
    {
        if (!achievementList.IsComplete(54))
        {
            Complete(54);
        }
    }

    public static void CheckKillWhileDead()
    {
        if (!achievementList.IsComplete(55))
        {
            Complete(55);
        }
    }

    /// <summary>
    /// Gank uses id 57 while the DPS check below uses 56, which matches their order in Initialize
    /// rather than their order in this file.
    /// </summary>
    public static void CheckGank()
    {
        if (!achievementList.IsComplete(57))
        {
            Complete(57);
        }
    }

    public static void CheckDPS100K()
    {
        if (!achievementList.IsComplete(56))
        {
            Complete(56);
        }
    }

    public static void CheckBumperCar()
    {
        if (!achievementList.IsComplete(58))
        {
            Complete(58);
        }
    }

    public static void CheckSpaceInvasion()
    {
        if (!achievementList.IsComplete(59))
        {
            Complete(59);
        }
    }
}
