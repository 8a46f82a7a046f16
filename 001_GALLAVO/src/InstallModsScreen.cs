/*
 * Builds and runs the screen where the player spends mod points on ship upgrades. Initialize
 * creates a UI container (decoration image, mod-points text, respec button) and a separate stat
 * list with one row per mod type, each wired to a training method on Globals.player. Update
 * rewrites every row's text from the player's current values and then updates the container and
 * list. Draw renders them in the same order. Initialize must run before Update or Draw, and only
 * after Globals.player exists.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

static public class InstallModsScreen
{
    #region Class Variables
    /// <summary>
    /// All of these are assigned only in Initialize and stay null before it runs.
    /// </summary>
    static private UiContainer uiContainer;
    static private StatList          modList;
    static private StringBox         sBoxModPoints;

    static private StatListItem      modsArmor;
    static private StatListItem      modsArmorRepair;
    static private StatListItem      modWeaponDamage;
    static private StatListItem      modWeaponCooldownMods;
    static private StatListItem      modCriticalDamageMods;
    static private StatListItem      modHullMods;
    static private StatListItem      modHullRepairMods;
    static private StatListItem      modShieldMods;
    static private StatListItem      modShieldRepairMods;
    static private StatListItem      modTeleportDistanceMods;
    static private StatListItem      modTeleportCooldownMods;
    #endregion    

    #region Initialization
    /// <summary>
    /// Each ClickEvent binds to the Player instance held in Globals.player when this runs. If that
    /// field is later replaced, the buttons keep calling the old instance until Initialize runs
    /// again. Calling Initialize again discards the previous container and list and builds new
    /// ones.
    /// </summary>
    static public void Initialize()
    {
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(455, 50, 1f, "decor-install-mods-center", UiAlignment.LEFT_TOP));
        // The text given here is a placeholder; Update overwrites it on every call with the mod
        // points and credits.
        sBoxModPoints = uiContainer.AddStringBox(new StringBox(800, 72, "Mod Points: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0f));

        // The respec button is given two handlers: the player's TrainModRespec and
        // SoundManager.UIError.
        uiContainer.AddButton(new Button(675, 998, 1f, "button-respec", "Reset all ship mods.", new ClickEvent(Globals.player.TrainModRespec), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));

        // The stat list is built apart from uiContainer, so Update and Draw must handle it
        // separately.
        modList = new StatList(490, 150);
        // Each AddItem returns its row, which is kept in a field so Update can rewrite it. The
        // "100" passed in is placeholder text until the first Update.
        modsArmor               = modList.AddItem(0.25f, "Armor Bonus",         "100",  "icon-armor",  new ClickEvent(Globals.player.TrainModArmorCapacity),            "Increase Max Armor.");
        modsArmorRepair         = modList.AddItem(0.25f, "Armor Repair Rate",   "100",  "icon-armor",  new ClickEvent(Globals.player.TrainModArmorRepair),              "Increase Armor Repair.");
        modHullMods             = modList.AddItem(0.25f, "Hull Bonus",          "100",  "icon-hull",   new ClickEvent(Globals.player.TrainModHullCapacity),             "Increase Max Hull.");
        modHullRepairMods       = modList.AddItem(0.25f, "Hull Repair Rate",    "100",  "icon-hull",   new ClickEvent(Globals.player.TrainModHullRepair),               "Increase Hull Repair.");
        modShieldMods           = modList.AddItem(0.25f, "Shield Bonus",        "100",  "icon-shield", new ClickEvent(Globals.player.TrainModShieldCapacity),           "Increase Max Shield.");
        modShieldRepairMods     = modList.AddItem(0.25f, "Shield Recharge Rate","100",  "icon-shield", new ClickEvent(Globals.player.TrainModShieldRecharge),           "Increase Shield Repair.");
        modWeaponDamage         = modList.AddItem(0.25f, "Weapon Damage",       "100",  "icon-weapon", new ClickEvent(Globals.player.TrainModWeaponDamage),             "Increase Weapon Damage.");
        modWeaponCooldownMods   = modList.AddItem(0.25f, "Weapon Cooldown",     "100",  "icon-weapon", new ClickEvent(Globals.player.TrainModWeaponCooldown),           "Decrease Weapon Cooldown.");
        modCriticalDamageMods   = modList.AddItem(0.25f, "Critical Chance",     "100",  "icon-weapon", new ClickEvent(Globals.player.TrainModCriticalDamage),           "Increase Critical Chance.");
        modTeleportDistanceMods = modList.AddItem(0.25f, "Teleport Range",      "100",  "icon-teleport", new ClickEvent(Globals.player.TrainModTeleportRange),           "Increase Teleport Range.");
        modTeleportCooldownMods = modList.AddItem(0.25f, "Teleport Cooldown",   "100",  "icon-teleport", new ClickEvent(Globals.player.TrainModTeleportCooldown),        "Decrease Teleport Cooldown."); 
    }
    #endregion    

    #region Update
    static public void Update()
    {
        // Every call rebuilds all row strings from the player's current values, so the screen
        // tracks changes made by the click handlers without any extra signal.
        sBoxModPoints.SetText("Mod Points: " + Globals.player.modPoints + "  Credits: " + Globals.player.credits); 
        // Most bonuses show 5% per point: modArmor 3 shows "3 / 25  [+15 %]".
        modsArmor.SetValue(       Globals.player.modArmor.ToString(),               " / " + Globals.maxModValue + "  [+" + Globals.player.modArmor * 5 + " %]");
        modsArmorRepair.SetValue(       Globals.player.modArmorRepair.ToString(),   " / " + Globals.maxModValue + "  [+" + Globals.player.modArmorRepair * 5 + " %]");
        modWeaponDamage.SetValue(       Globals.player.modGuns.ToString(),          " / " + Globals.maxModValue + "  [+" + Globals.player.modGuns * 5 + " %]");
        // Weapon cooldown shows 5 ms per point as a reduction, so 25 points reads "[-125 ms]".
        modWeaponCooldownMods.SetValue( Globals.player.modGunCooldown.ToString(),   " / " + Globals.maxModValue + "  [-" + Globals.player.modGunCooldown * 5 + " ms]");    
        // Critical chance shows the raw point count as the percentage, 1% per point, with no
        // multiplier.
        modCriticalDamageMods.SetValue( Globals.player.modGunCritical.ToString(),   " / " + Globals.maxModValue + "  [+" + Globals.player.modGunCritical.ToString() + " %]");    
        modHullMods.SetValue(           Globals.player.modHull.ToString(),          " / " + Globals.maxModValue + "  [+" + Globals.player.modHull * 5 + " %]");
        modHullRepairMods.SetValue(     Globals.player.modHullRepair.ToString(),    " / " + Globals.maxModValue + "  [+" + Globals.player.modHullRepair * 5 + " %]");
        modShieldMods.SetValue(         Globals.player.modShields.ToString(),       " / " + Globals.maxModValue + "  [+" + Globals.player.modShields * 5 + " %]");
        modShieldRepairMods.SetValue(   Globals.player.modShieldRecharge.ToString(), " / " + Globals.maxModValue + "  [+" + Globals.player.modShieldRecharge * 5 + " %]");
        // Teleport range shows 10% per point, so 4 points reads "[+40 %]".
        modTeleportDistanceMods.SetValue( Globals.player.modTeleportRange.ToString(), " / " + Globals.maxModValue + "  [+" + Globals.player.modTeleportRange * 10 + " %]");
        // Teleport cooldown shows 1400 ms per point, so 25 points reads "[-35000 ms]".
        modTeleportCooldownMods.SetValue( Globals.player.modTeleportCooldown.ToString(), " / " + Globals.maxModValue + "  [-" + Globals.player.modTeleportCooldown * 1400 + " ms]"); 
        // Text is set before the container and list update, so each update sees the fresh values.
        uiContainer.Update();
        modList.Update();        
    }
    #endregion

    #region Draw
    static public void Draw()
    {
        // The container is drawn first and the stat list second, so the list is rendered over the
        // decoration image.
        uiContainer.Draw();
        modList.Draw();       
    }
    #endregion     
}
