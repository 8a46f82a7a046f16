using System;
using System.Collections.Generic;

//Leader Board - bubble sort because it only works on a small list and is very fast with sorted / mostly sorted order input data
public static class LeaderBoard
{
    /// <summary>
    /// Rebuilt from scratch on every computation, and stays empty when no player is active.
    /// </summary>
    public static List<LeaderBoardEntry> playerList = new List<LeaderBoardEntry>();
    private static float leaderBoardUpdateTimer = 0.0f;
    private static float leaderBoardUpdateTime = 10000.0f;

    public static void Update()
    {
        // Recomputes once the timer passes 10000, then restarts from 0 and drops any overshoot.
        leaderBoardUpdateTimer += TimeMgr.timeElapsed;
        if (leaderBoardUpdateTimer > leaderBoardUpdateTime)
        {
            leaderBoardUpdateTimer = 0.0f;
            ComputeLeaderBoard();
        }
    }

    public static void ComputeLeaderBoard()
    {
        List<int> activePlayers = new List<int>();
        playerList.Clear();

        //compute active player list (players with an in game player object)
        for (int i = 0; i < GALLAVOServer.playerList.Count; i++)
        {
            if (GALLAVOServer.playerList[i].active)
            {
                activePlayers.Add(i);
            }
        }

        //return if no active players
        if (activePlayers.Count < 1)
            return;

        //if one player, return
        if (activePlayers.Count == 1)
        {            
            int id = activePlayers[0];
            playerList.Add(new LeaderBoardEntry(GALLAVOServer.playerList[id]));      
        
            return;
        }

        //if 2 players put the greater one first and return
        if (activePlayers.Count == 2)
        {
            int idHigh = activePlayers[0];
            int idLow = activePlayers[1];
            // Matches the order the sort below would give: a player who is not greater goes
            // second.
            if (GALLAVOServer.playerList[idHigh].IsGreaterThan(GALLAVOServer.playerList[idLow]))
            {
                playerList.Add(new LeaderBoardEntry(GALLAVOServer.playerList[idHigh]));
                playerList.Add(new LeaderBoardEntry(GALLAVOServer.playerList[idLow]));
            }
            else
            {
                playerList.Add(new LeaderBoardEntry(GALLAVOServer.playerList[idLow]));
                playerList.Add(new LeaderBoardEntry(GALLAVOServer.playerList[idHigh]));
            }
            return;
        }

        //bubble sort list of active players from highest to lowest
        int k = 1;
        int k0 = 2;

        while (k < activePlayers.Count)
        {
            if (GALLAVOServer.playerList[activePlayers[k - 1]].IsGreaterThan(GALLAVOServer.playerList[activePlayers[k]]))
            {
                k = k0;
                k0++;
            }
            else
            {
                int t = activePlayers[k - 1];
                activePlayers[k - 1] = activePlayers[k];
                activePlayers[k] = t;
                k = k - 1;
                if (k == 0)
                {
                    k = k0;
                    k0++;
                }
            }
        }

        //append sorted players to leader board
        for (int i = 0; i < activePlayers.Count; i++)
        {
            int id = activePlayers[i];                 
            playerList.Add(new LeaderBoardEntry(GALLAVOServer.playerList[id]));
        }
    }      

    public static string ToStringLeaderBoard()
    {
        string s = "";

        for (int i = 0; i < playerList.Count; i++)
        {
            s += playerList[i].ToString() + Environment.NewLine;
        }

        return s;
    }
}
