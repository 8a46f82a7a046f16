    /// <summary>
    /// Holds a snapshot of one player's name, level, player kills, deaths and arena score for a
    /// leaderboard. The Player constructor copies those values once, so later changes to that
    /// Player are not reflected. The default constructor gives "null" and zeros, and ToString
    /// formats one display line.
    /// </summary>
    public class LeaderBoardEntry
    {
        public string name;
        public int level;
        public int kills;
        public int deaths;
        public int arenaScore;

        public LeaderBoardEntry()
        {
            name = "null";
            level = 0;
            kills = 0;
            deaths = 0;
            arenaScore = 0;
        }

        public LeaderBoardEntry(Player p)
        {
            name = p.name;
            level = p.level;
            kills = p.playerKills;
            deaths = p.deaths;
            arenaScore = p.arenaScore;
        }

        public override string ToString()
        {
            string str = "";
            str += name + " level: " + level.ToString();
            str += " K/D: " + kills.ToString() + " " + deaths.ToString() + "  ";
            str += " ArenaScore: "+ arenaScore.ToString();
            return str;
        }

    }
