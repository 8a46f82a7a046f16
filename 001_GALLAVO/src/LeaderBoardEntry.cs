/// <summary>
/// One leaderboard row: an invite button followed by level, name, kills and arena score texts, each
/// placed at a fixed offset from the row origin.
/// </summary>
public class LeaderBoardEntry
{
    private StringBox sBoxName;
    private StringBox sBoxLevel;
    private StringBox sBoxKills;
    private StringBox sBoxArenaScore;

    private Button buttonInvite;

    /// <summary>
    /// Constructor.
    /// </summary>
    public LeaderBoardEntry()
    {
        //Text Fields
        sBoxName = new StringBox(0, 0, "01234567890123456789", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 20, 0f);
        sBoxLevel = new StringBox(0, 0, "[200]", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 6, 0f);
        sBoxKills = new StringBox(0, 0, "Pks:9999", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 8, 0f);
        sBoxArenaScore = new StringBox(0, 0, "ArenaScore:999", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 14, 0f);

        buttonInvite = new Button(0, 0, .25f, "icon-squadron-invite", "Squadron Invite", SendSquadronInvite, SoundManager.UIError, UiAlignment.LEFT_TOP, false);
    }

    /// <summary>
    /// Sets the position of the Entry.
    /// </summary>
    /// <param name="px"></param>
    /// <param name="py"></param>
    public void SetPosition(float px, float py)
    {
        // Offsets from (px, py): level at +40, name at +100, kills at +360, score at +460. For
        // example, a row at px = 20 puts the name at 120.
        buttonInvite.SetPositionScaled(px, py);
        sBoxLevel.SetPositionScaled(px + 40, py);
        sBoxName.SetPositionScaled(px + 100, py);
        sBoxKills.SetPositionScaled(px + 360, py);
        sBoxArenaScore.SetPositionScaled(px + 460, py);
    }

    /// <summary>
    /// Sets the text of the entry.
    /// </summary>
    /// <param name="name"></param>
    /// <param name="level"></param>
    /// <param name="kills"></param>
    public void SetText(string name, string level, string kills, string arenaScore)
    {
        sBoxName.SetText(name);
        // A level of "12" shows as "[12]". Level, kills and arenaScore must not be null, or
        // ToString throws here.
        sBoxLevel.SetText("[" + level.ToString() + "]");
        sBoxKills.SetText("PKs:" + kills.ToString());
        sBoxArenaScore.SetText("ArenaScore:" + arenaScore.ToString());
    }

    /// <summary>
    /// Sends a squadron invite to this player.
    /// </summary>
    public void SendSquadronInvite()
    {
        // Rows with a null or empty name send no invite.
        if (sBoxName.text != null && sBoxName.text != "")
        {
            // The invite uses the name text set by SetText.
            SquadronManager.InvitePlayer(sBoxName.text);
        }
    }

    /// <summary>
    /// Draws the text. Used to prevent images-over-text.
    /// </summary>
    public void DrawText()
    {
        sBoxName.Draw();
        sBoxLevel.Draw();
        sBoxKills.Draw();
        sBoxArenaScore.Draw();
    }

    /// <summary>
    /// Draws everything else.
    /// </summary>
    public void DrawButton()
    {
        buttonInvite.Draw();
    }

    /// <summary>
    /// Updates stuff.
    /// </summary>
    public void Update()
    {
        // This is rebuilt on every update so the tooltip follows the latest name from SetText.
        buttonInvite.toolTip = "Invite " + sBoxName.text + " to your squadron.";
        buttonInvite.Update();
    }
}
