using System;

/// <summary>
/// Counts matching events up to totalObjectives and pays its rewards once, on the event that
/// reaches that total.
/// </summary>
public class Mission
{
    /// <summary>
    /// Mission name
    /// </summary>
    public string name;

    /// <summary>
    /// The objective shown in the mission log
    /// </summary>
    public string objective;

    /// <summary>
    /// The text of the mission
    /// </summary>
    public string text;

    /// <summary>
    /// The optional zone ID for which the objective is assigned to.
    /// </summary>
    public int objectiveZoneID;

    /// <summary>
    /// Amount of xp reward for the mission
    /// </summary>
    public int xpReward;

    /// <summary>
    /// Amount of Credits reward for the mission.
    /// </summary>
    public int creditsReward;

    /// <summary>
    /// The rank awarded for mission completion.
    /// </summary>
    public Rank rankReward;

    /// <summary>
    /// The number of objectives completed.
    /// </summary>
    public int completedObjectives;

    // X to be completed for the mission.
    public int totalObjectives;

    /// <summary>
    /// The type of objective for the mission.
    /// </summary>
    public MissionObjective objectiveType;

    /// <summary>
    /// The object name used to help determine if the objective is met or not.
    /// </summary>
    private string objectiveName;

    /// <summary>
    /// An objectiveZoneID of -1 accepts events from any zone, and a null objectiveName accepts any
    /// object name; completedObjectives starts at 0.
    /// </summary>
    public Mission(string name, string objective, string text, int objectiveZoneID,
        int xpReward, int creditsReward, Rank rankReward, int totalObjectives, 
        MissionObjective objectiveType, string objectiveName = null)
    {
        this.name = name;
        this.objective = objective;
        this.text = text;
        this.objectiveZoneID = objectiveZoneID;
        this.xpReward = xpReward;
        this.creditsReward = creditsReward;
        this.rankReward = rankReward;
        this.totalObjectives = totalObjectives;
        this.objectiveType = objectiveType;
        this.objectiveName = objectiveName;
    }

    /// <summary>
    /// Check the event for mission objective updates     
    /// Example Usages:
    /// - Killed by any enemies.
    /// - Killed a capturable of species or class or name X
    /// - Reconned X number of zones.
    /// - Mission trigger for a byzantine object
    /// </summary>    
    public void ProcessObjective(MissionObjective obj, int objectiveZoneID, string objectName)
    {
        // Process the objective if the objectType matches this mission 
        // and the completed objectives have not been fulfilled.
        if ((completedObjectives < totalObjectives)
            && (obj == this.objectiveType))
        {
            // Check if the zone ID matches the objective zone ID. If -1 was set in mission, always update the objective.
            if ((this.objectiveZoneID == -1) || (this.objectiveZoneID == objectiveZoneID))
            {
                // Check if the object name of the tool used to activate the objective matches this objectiveName. 
                // If the check is null on this.objectiveName then the name of the object does not matter.
                if ((objectiveName == null)
                    || (objectiveName == objectName))
                {
                    // Add 1 to completed
                    completedObjectives++;
                    // The log is refreshed on every counted event, including the one that
                    // completes the mission.
                    MissionManager.UpdateMissionText();

                    // ProcessObjective pays out only here, on the event that first brings the
                    // count to the total; later events fail the count guard above, so this path
                    // cannot pay twice.
                    if (this.Complete())
                    {
                        this.OnObjectivesComplete();
                    }
                    else
                    {
                        // For example, the 2nd of 5 kills shows "Mission objectives completed: 2 /
                        // 5."
                        MessageQueue.AddBigMessage("Mission objectives completed: " + completedObjectives.ToString() + " / " + totalObjectives.ToString() + ".");
                    }              
                }
            }
        }
    }
    
    /// <summary>
    /// Grants credits, experience and rank without checking Complete(), so each call pays in full;
    /// callers must invoke it once per completion.
    /// </summary>
    public void OnObjectivesComplete()
    {
        // Turn in for credits and xp.
        Globals.player.GainCredits(this.creditsReward);
        Globals.player.GainExperience(this.xpReward, Globals.player.level);
        Globals.player.SetRank(rankReward);

        MessageQueue.AddBigMessage("Mission Complete. Earned " + this.creditsReward.ToString() + " Credits and " + this.xpReward.ToString() + "XP.");
        SoundManager.MissionComplete();

        // Scores are sent only while the game state is inSpaceMP.
        if (StateManager.gameState == State.inSpaceMP)
        {            
            NetworkManager.SendScoresUpdate();
        }
    }

    public bool Complete()
    {
        // With >=, a totalObjectives of 0 or less counts as complete at once, and ProcessObjective
        // then never counts or pays for that mission.
        if (this.completedObjectives >= this.totalObjectives)
        {
            return true;
        }
        return false;
    }

    public void Reset()
    {
        // Clears progress only; rewards already granted stay with the player.
        this.completedObjectives = 0;
    }

    public override string ToString()
    {
        return this.name + Environment.NewLine + Environment.NewLine + this.text + Environment.NewLine + Environment.NewLine + "Credits: " + this.creditsReward.ToString() + Environment.NewLine + "XP: " + this.xpReward.ToString() + Environment.NewLine + "Rank: " + PlayerRank.GetRankTitle(this.rankReward) + Environment.NewLine + Environment.NewLine + "Objectives Completed: " + this.completedObjectives.ToString() + " of " + this.totalObjectives.ToString();
    }
}
