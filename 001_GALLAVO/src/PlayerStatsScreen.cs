/*
 * Shows the player's statistics panel. Initialize builds a decorated container and a list of
 * thirteen labelled rows with icons. Update rewrites every row's value from Globals.player and
 * then updates the container. Draw renders the container first and the row list over it.
 * Initialize must run before Update or Draw, since the rows start null;
 * UIManager.CalculateUIPositions calls it again whenever positions are recalculated, which
 * rebuilds the rows.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

public static class PlayerStatsScreen
{
    static UiContainer uiContainer;
    static StatList statList;
    static StatListItem
        statItemLevel,
        statItemXp,
        statRank,
        statShotsFired,
        statItemPlayerKills,
        statItemAlienKills,
        statItemPirateKills,
        statItemGeonoidKills,
        statItemSuperEliteKills,
        statItemBlobKills,
        statItemDeaths,
        statItemCredits,
        statItemNeuralium;

    public static void Initialize()
    {
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(455, 50, 1, "decor-player-stats-center", UiAlignment.LEFT_TOP));

        // The list is anchored at 490,150, and rows appear in the order AddItem is called, not the
        // order the fields are declared.
        statList = new StatList(
            490,
            150);
        // The value text passed here shows only until the first Update overwrites it; each
        // returned row is kept so Update can set its value.
        statItemLevel = statList.AddItem(0.25f, "Level", "100", "icon-level", null, null);
        statItemXp = statList.AddItem(0.25f, "XP", "5000", "icon-xp", null, null);
        statRank = statList.AddItem(0.25f, "Rank", "Cmdr", "icon-rank", null, null);
        statItemCredits = statList.AddItem(0.25f, "Credits", "100000", "icon-buy", null, null);
        statItemNeuralium = statList.AddItem(0.25f, "Neuralium", "10000", "icon-neuralium", null, null);
        statShotsFired = statList.AddItem(0.25f, "Shots Fired", "100000", "icon-weapon", null, null);
        statItemPlayerKills = statList.AddItem(0.25f, "Player Kills", "100", "icon-player-kills", null, null);
        statItemAlienKills = statList.AddItem(0.25f, "Xindo Kills", "100", "icon-xindo-kills", null, null);
        statItemPirateKills = statList.AddItem(0.25f, "Pirate Kills", "100", "icon-pirate-kills", null, null);
        statItemGeonoidKills = statList.AddItem(0.25f, "Geonoid Kills", "100", "icon-geonoid-kills", null, null);
        statItemSuperEliteKills = statList.AddItem(0.25f, "Super Elite Kills", "100", "icon-elite-kills", null, null);
        statItemBlobKills = statList.AddItem(0.25f, "Space Blob Kills", "100", "icon-blob-kills", null, null);
        statItemDeaths = statList.AddItem(0.25f, "Deaths", "100", "icon-deaths", null, null);
    }

    public static void Update()
    {
        // Values are rebuilt as strings on every call, so the panel follows the current player
        // state; Globals.player must be set.
        statItemLevel.SetValue(Globals.player.level.ToString());
        statItemXp.SetValue(Globals.player.xp.ToString());
        statRank.SetValue(Globals.player.rank.ToString());
        statItemCredits.SetValue(Globals.player.credits.ToString());
        statItemNeuralium.SetValue(Globals.player.neuralium.ToString());

        statShotsFired.SetValue(Globals.player.totalShotsFired.ToString());

        statItemPlayerKills.SetValue(Globals.player.playerKills.ToString());
        statItemAlienKills.SetValue(Globals.player.alienKills.ToString());
        statItemPirateKills.SetValue(Globals.player.pirateKills.ToString());
        statItemGeonoidKills.SetValue(Globals.player.geonoidKills.ToString());
        statItemSuperEliteKills.SetValue(Globals.player.superEliteKills.ToString());
        statItemBlobKills.SetValue(Globals.player.blobKills.ToString());
        statItemDeaths.SetValue(Globals.player.deaths.ToString());

        uiContainer.Update();
    }

    public static void Draw()
    {
        // The container is drawn first so the decor bitmap sits under the stat rows.
        uiContainer.Draw();
        statList.Draw();
    }
}
