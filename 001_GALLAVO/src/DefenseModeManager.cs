using System;
using Microsoft.Xna.Framework;

/// <summary>
/// Defense mode: hold Cygnus Omega (zone 28) for 5 minutes against waves of enemies. The zone
/// spawns none of its own, so every enemy comes from here. Player's Score*Kill methods add to
/// score while the state is inSpaceDefense; the best score is kept in Globals.player.highScore.
/// </summary>
public static class DefenseModeManager
{
    public static int score;

    /// <summary>
    /// The 5 minutes that ZoneManager.ZoneEntryMessage and DeadScreen announce, in the
    /// milliseconds of Globals.timeElapsed.
    /// </summary>
    static readonly float defenseTime = 300000;
    static readonly float waveTime = 30000;
    /// <summary>
    /// The first wave comes this long after the round begins.
    /// </summary>
    static readonly float firstWaveTime = 10000;
    /// <summary>
    /// Waves arrive from a ring around the system centre, beyond the four defense stations.
    /// </summary>
    static readonly float minSpawnDistance = 200000;
    static readonly float maxSpawnDistance = 250000;

    static bool gameInProgress = false;
    static float defenseTimer;
    static float waveTimer;
    static int wave;

    /// <summary>
    /// Runs after the jump to zone 28 has placed the player, on the first entry and on each
    /// restart from the death screen.
    /// </summary>
    public static void BeginGame()
    {
        score = 0;
        defenseTimer = 0;
        waveTimer = waveTime - firstWaveTime;
        wave = 0;
        gameInProgress = true;

        // A restart comes straight from the death screen, so the ship is rebuilt here.
        Globals.player.ship.RepairFully();
    }

    /// <summary>
    /// Player.Die calls this on every non-PvP death and BeginStateIsDeadDefense calls it again,
    /// so it acts once, and only on a round in progress in defense mode.
    /// </summary>
    public static void EndGame()
    {
        if (!gameInProgress)
        {
            return;
        }
        gameInProgress = false;

        if (StateManager.gameState != State.inSpaceDefense && StateManager.gameState != State.isDeadDefense)
        {
            // A round left through log off counts for nothing.
            return;
        }

        // The high score is set before the death screen's text reads it.
        if (score > Globals.player.highScore)
        {
            Globals.player.highScore = score;
        }
    }

    public static void Update()
    {
        if (!gameInProgress || StateManager.gameState != State.inSpaceDefense)
        {
            return;
        }

        defenseTimer += Globals.timeElapsed;
        if (defenseTimer >= defenseTime)
        {
            SurviveGame();
            return;
        }

        waveTimer += Globals.timeElapsed;
        if (waveTimer >= waveTime)
        {
            waveTimer = 0;
            SpawnWave();
        }
    }

    /// <summary>
    /// The round ends as on a death, but with the survival text. The ship leaves play, as Die
    /// does, until the next round spawns it.
    /// </summary>
    static void SurviveGame()
    {
        EndGame();
        DeadScreen.UpdateTextSurvivedDefenseMode();

        Globals.player.active = false;
        Globals.selectedObject = null;
        Globals.player.SaveToFileThreaded();
        StateManager.BeginStateIsDeadDefense();
    }

    /// <summary>
    /// Each wave brings more alien and pirate ships at the zone's levels, which follow the
    /// player's own. Every third wave adds geonoids, every fifth a super elite, and the last one
    /// before time runs out a space blob.
    /// </summary>
    static void SpawnWave()
    {
        wave++;
        Zone zone = ZoneManager.currentZone;
        int secondsLeft = (int)((defenseTime - defenseTimer) * 0.001f);
        MessageQueue.AddBigMessage("Wave " + wave + " incoming! Hold out for " + secondsLeft + " more seconds.");

        int ships = 2 + wave;
        for (int i = 0; i < ships; i++)
        {
            SpawnManager.SpawnAlienShip(GetSpawnPosition(), RNG.GetRandomInt(0, Globals.alienShipArchetypesList.Count - 1),
                RNG.GetRandomInt(zone.minLevel, zone.maxLevel), RNG.GetRandomFloat(0f, 100f) < zone.chanceForEliteAlien, null);
            SpawnManager.SpawnPirateShip(GetSpawnPosition(), RNG.GetRandomInt(0, Globals.pirateShipArchetypesList.Count - 1),
                RNG.GetRandomInt(zone.minLevel, zone.maxLevel), RNG.GetRandomFloat(0f, 100f) < zone.chanceForElitePirate, null);
        }

        if (wave % 3 == 0)
        {
            Vector3 position = GetSpawnPosition();
            for (int i = 0; i < RNG.GetRandomInt(3, 5); i++)
            {
                Vector3 geonoidPosition = position;
                geonoidPosition.X += RNG.GetRandomInt(-20000, 20000);
                geonoidPosition.Z += RNG.GetRandomInt(-20000, 20000);
                SpawnManager.SpawnGeonoid(RNG.GetRandomInt(zone.minLevel, zone.maxLevel), geonoidPosition, (GeonoidType)RNG.GetRandomInt(0, 2), RNG.GetRandomInt(0, 1), true);
            }
        }

        if (wave % 5 == 0)
        {
            SpawnManager.SpawnAlienSuperElite(GetSpawnPosition(), zone.maxLevel);
        }

        if (defenseTimer + waveTime >= defenseTime)
        {
            SpawnManager.SpawnSpaceBlob(GetSpawnPosition(), zone.maxLevel, zone);
        }
    }

    static Vector3 GetSpawnPosition()
    {
        float angle = RNG.GetRandomFloat(0, MathHelper.TwoPi);
        float distance = RNG.GetRandomFloat(minSpawnDistance, maxSpawnDistance);
        return new Vector3((float)Math.Cos(angle) * distance, 0, (float)Math.Sin(angle) * distance);
    }
}
