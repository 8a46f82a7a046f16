/*
 * A static ship modifications screen that shows the player's mod levels and the bonus each gives.
 * Initialize must run before Update or Draw: it builds a container with a decorative bitmap and a
 * mod points label, and a StatList of eleven rows created with the placeholder "100". Update
 * rewrites the mod points label and every row from Globals.player and then updates the widgets.
 * Draw draws the container first and the list after it.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class ShipModsScreen {

    private static UiContainer uiContainer;

    private static StatList modList;

    private static StringBox sBoxModPoints;

    private static StatListItem modsArmor;
    private static StatListItem modsArmorRepair;

    private static StatListItem modWeaponDamage;
    private static StatListItem modWeaponCooldownMods;
    private static StatListItem modCriticalDamageMods;

    private static StatListItem modHullMods;
    private static StatListItem modHullRepairMods;

    private static StatListItem modShieldMods;
    private static StatListItem modShieldRepairMods;

    private static StatListItem modTeleportDistanceMods;
    private static StatListItem modTeleportCooldownMods;

    public static void Initialize() {

        uiContainer = new UiContainer();

        uiContainer.AddBitMap(new BitMap(455.0f, 50.0f, 1.0f, "decor-ship-mods-center", UiAlignment.LEFT_TOP));

        // The label is kept so Update can rewrite its text.
        sBoxModPoints = uiContainer.AddStringBox(new StringBox(800.0f, 72.0f, "Mod Points Available: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0.0f));

        modList = new StatList(490.0f, 150.0f);

        // The order of these calls sets the display order of the rows. The "100" values are
        // placeholders that the first Update overwrites.
        modsArmor = modList.AddItem(0.25f, "Armor Bonus", "100", "icon-armor", null, null);
        modsArmorRepair = modList.AddItem(0.25f, "Armor Repair Rate", "100", "icon-armor", null, null);

        modHullMods = modList.AddItem(0.25f, "Hull Bonus", "100", "icon-hull", null, null);
        modHullRepairMods = modList.AddItem(0.25f, "Hull Repair Rate", "100", "icon-hull", null, null);

        modShieldMods = modList.AddItem(0.25f, "Shield Bonus", "100", "icon-shield", null, null);
        modShieldRepairMods = modList.AddItem(0.25f, "Shield Recharge Rate", "100", "icon-shield", null, null);

        modWeaponDamage = modList.AddItem(0.25f, "Weapon Damage", "100", "icon-weapon", null, null);
        modWeaponCooldownMods = modList.AddItem(0.25f, "Weapon Cooldown", "100", "icon-weapon", null, null);
        modCriticalDamageMods = modList.AddItem(0.25f, "Critical Chance", "100", "icon-weapon", null, null);

        modTeleportDistanceMods = modList.AddItem(0.25f, "Teleport Range", "100", "icon-teleport", null, null);
        modTeleportCooldownMods = modList.AddItem(0.25f, "Teleport Cooldown", "100", "icon-teleport", null, null);
    }

    public static void Update() {

        // The text is rebuilt on every Update, so changes to modPoints show on the next frame.
        sBoxModPoints.SetText("Mod Points Available: " + Globals.player.modPoints.ToString());

        // Each row shows the level, "/ max", and its effect. Most rows give 5% per point; for
        // example, modArmor 4 shows "4 / max [+20 %]".
        modsArmor.SetValue(Globals.player.modArmor.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modArmor * 5).ToString() + " %]");
        modsArmorRepair.SetValue(Globals.player.modArmorRepair.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modArmorRepair * 5).ToString() + " %]");

        modWeaponDamage.SetValue(Globals.player.modGuns.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modGuns * 5).ToString() + " %]");
        // Weapon cooldown is shown as a reduction of 5 ms per point; for example, 3 points shows
        // "[-15 ms]".
        modWeaponCooldownMods.SetValue(Globals.player.modGunCooldown.ToString(), " / " + Globals.maxModValue.ToString() + "  [-" + (Globals.player.modGunCooldown * 5).ToString() + " ms]");
        // Critical chance is shown as 1% per point, with the level itself used as the percentage.
        modCriticalDamageMods.SetValue(Globals.player.modGunCritical.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + Globals.player.modGunCritical.ToString() + " %]");

        modHullMods.SetValue(Globals.player.modHull.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modHull * 5).ToString() + " %]");
        modHullRepairMods.SetValue(Globals.player.modHullRepair.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modHullRepair * 5).ToString() + " %]");

        modShieldMods.SetValue(Globals.player.modShields.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modShields * 5).ToString() + " %]");
        modShieldRepairMods.SetValue(Globals.player.modShieldRecharge.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modShieldRecharge * 5).ToString() + " %]");

        // Teleport range gives 10% per point. Teleport cooldown gives 1400 ms per point; for
        // example, 3 points shows "[-4200 ms]".
        modTeleportDistanceMods.SetValue(Globals.player.modTeleportRange.ToString(), " / " + Globals.maxModValue.ToString() + "  [+" + (Globals.player.modTeleportRange * 10).ToString() + " %]");
        modTeleportCooldownMods.SetValue(Globals.player.modTeleportCooldown.ToString(), " / " + Globals.maxModValue.ToString() + "  [-" + (Globals.player.modTeleportCooldown * 1400).ToString() + " ms]");

        // The widgets are updated after their text has been refreshed in this call.
        uiContainer.Update();

        modList.Update();
    }

    public static void Draw() {

        // The container is drawn before the list, so the list rows draw after the decorative
        // bitmap.
        uiContainer.Draw();

        modList.Draw();
    }
}
