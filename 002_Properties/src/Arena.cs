/*
 * Runs a repeating two-phase arena cycle on the server: a five-minute intermission, then a
 * fifteen-minute match, advanced by calling Update once per tick. Both phase updaters subtract
 * TimeMgr.timeElapsed from the shared timer and broadcast a countdown message when the timer
 * crosses a fixed threshold. Kills count toward arenaScore only during a match and only for
 * players in zone 25. When the match timer runs out, the top active scorer is announced and all
 * scores are zeroed before the next intermission. The timer is kept in milliseconds, while
 * SendArenaUpdate is given seconds.
 */
using System;

public enum ArenaPhase
{
    intermission = 0,
        inProgress = 1
}
/// <summary>
/// Manages arena mode code.
/// </summary>
public static class Arena
{
    /// <summary>
    /// Millisecond durations; for example, 900000 ms is 15 minutes, which matches the 900 seconds
    /// sent when a match begins.
    /// </summary>
    private static readonly float fifteenMinutes = 900000.0f;
    private static readonly float fiveMinutes = 300000.0f;
    private static readonly float oneMinute = 60000.0f;
    private static readonly float thirtySeconds = 30000.0f;
    private static readonly float tenSeconds = 10000.0f;
    private static readonly float fiveSeconds = 5000.0f;
    public static float timer = 0;
    public static ArenaPhase arenaPhase = ArenaPhase.intermission;

    // Used to update timer.
    private static float previousTime; // Elapsed Milliseconds

    public static void Initialize()
    {
        BeginIntermissionPhase();
        // Zeroes the same field as ResetArenaScores but does not recompute the leaderboard.
        ResetPlayerScores();
    }
    public static void ResetPlayerScores()
    {
        foreach (Player n in GALLAVOServer.playerList)
        {
            n.arenaScore = 0;
        }
    }
    // If an arena is in progress and the player is in the arena zone, raise the player's arena score by 1.
    public static void ProcessPlayerKill(int pid)
    {
        // pid is used directly as an index into playerList, so an out-of-range id is ignored
        // without any message.
        if (pid >= 0 && pid < GALLAVOServer.playerList.Count)
        {
            if (arenaPhase == ArenaPhase.inProgress &&
                GALLAVOServer.playerList[pid].zoneID == 25)
            {
                GALLAVOServer.playerList[pid].arenaScore++;
            }
        }
    }

    public static void Update()
    {
        if (arenaPhase == ArenaPhase.intermission)
        {
            UpdateIntermission();
        }
        else
        {
            UpdateInProgress();
        }
    }
    // Called at server startup and when state reaches end of in progress phase.
    public static void BeginIntermissionPhase()
    {
        timer = fiveMinutes;
        arenaPhase = ArenaPhase.intermission;
        GALLAVOServer.SendArenaUpdate(300);
        Globals.refToMain.WriteToEventLog("Arena intermission 5 minutes.");
    }
    // Called when state is in intermission phase (arena hasn't started)
    public static void UpdateIntermission()
    {
        // Keeping the value from before the subtraction lets each check below catch a threshold
        // crossed anywhere within a tick of any size; for example, going from 61000 to 59500 sends
        // 60 exactly once. Because the checks are chained with else-if, a single tick sends at
        // most one message.
        previousTime = timer;
        timer -= TimeMgr.timeElapsed;
        if (timer <= 0)
        {
            BeginInProgressPhase();
        }
        else
        {
            // hack for dt delta
            if (previousTime >= oneMinute && timer < oneMinute)
            {
                GALLAVOServer.SendArenaUpdate(60);
            }
            else if (previousTime >= thirtySeconds && timer < thirtySeconds)
            {
                GALLAVOServer.SendArenaUpdate(30);
            }
            else if (previousTime >= tenSeconds && timer < tenSeconds)
            {
                GALLAVOServer.SendArenaUpdate(10);
            }
            else if (previousTime >= fiveSeconds && timer < fiveSeconds)
            {
                GALLAVOServer.SendArenaUpdate(5);
            }
        }
    }
    // Called when the intermission phase ends.
    public static void BeginInProgressPhase()
    {
        timer = fifteenMinutes;
        arenaPhase = ArenaPhase.inProgress;
        GALLAVOServer.SendArenaUpdate(900);
        Globals.refToMain.WriteToEventLog("Arena begins!");
        ResetArenaScores();
    }
    // Called when the state is in the in progress code (arena is combat state)
    public static void UpdateInProgress()
    {
        previousTime = timer;
        timer -= TimeMgr.timeElapsed;
        // BeginIntermissionPhase sets the timer back to 300000, so none of the threshold checks
        // below fire on the tick that ends the match.
        if (timer < 0)
        {
            CalculateWinner();
            BeginIntermissionPhase();
        }
        // hack for dt delta
        if (previousTime >= fiveMinutes && timer < fiveMinutes)
        {
            GALLAVOServer.SendArenaUpdate(300);
        }
        else if (previousTime >= oneMinute && timer < oneMinute)
        {
            GALLAVOServer.SendArenaUpdate(60);
        }
        else if (previousTime >= thirtySeconds && timer < thirtySeconds)
        {
            GALLAVOServer.SendArenaUpdate(30);
        }
        else if (previousTime >= tenSeconds && timer < tenSeconds)
        {
            GALLAVOServer.SendArenaUpdate(10);
        }
        else if (previousTime >= fiveSeconds && timer < fiveSeconds)
        {
            GALLAVOServer.SendArenaUpdate(5);
        }
    }
    // Finds the topScoring player.
    public static void CalculateWinner()
    {
        // Because the search starts at -1 with a score of 0, a player needs at least one point to
        // be chosen. The strict comparison keeps the first player found at a given score.
        int winnerID = -1;
        int topScore = 0;
        for (int i = 0; i < GALLAVOServer.playerList.Count; i++)
        {
            if (GALLAVOServer.playerList[i].active == true)
            {
                if (GALLAVOServer.playerList[i].arenaScore > topScore)
                {
                    winnerID = GALLAVOServer.playerList[i].id;
                    topScore = GALLAVOServer.playerList[i].arenaScore;
                }
            }
        }
        // The tie count includes every listed player, active or not; two players both on 3 points
        // send -1 as the winner.
        if (winnerID == -1 || topScore == 0 || IsDraw(topScore))
        {
            Globals.refToMain.WriteToEventLog("Arena ended in a draw.");
            GALLAVOServer.SendArenaWinnerMsg(-1);
        }
        else
        {
            Globals.refToMain.WriteToEventLog("Arena won by: " + GALLAVOServer.playerList[winnerID].name);
            GALLAVOServer.SendArenaWinnerMsg(winnerID);
        }
        ResetArenaScores();
    }
    // True when more than one player holds the top score.
    private static bool IsDraw(int topScore)
    {
        int TiedScores = 0;
        for (int i = 0; i < GALLAVOServer.playerList.Count; i++)
        {
            if (GALLAVOServer.playerList[i].arenaScore == topScore)
            {
                TiedScores++;
            }
        }
        if (TiedScores > 1)
        {
            return true;
        }
        return false;
    }
    // Simple reset.
    public static void ResetArenaScores()
    {
        for (int i = 0; i < GALLAVOServer.playerList.Count; i++)
        {
            GALLAVOServer.playerList[i].arenaScore = 0;
        }
        // The leaderboard is recomputed after the zeroing, so it shows the cleared scores.
        LeaderBoard.ComputeLeaderBoard();
    }
}
