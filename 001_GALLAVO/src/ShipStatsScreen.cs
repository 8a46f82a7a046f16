using Microsoft.Xna.Framework;
using System.Globalization;

/// <summary>
/// Static screen listing the player's ship stats. Initialize must run before Update or Draw,
/// because both use the fields it creates.
/// </summary>
public static class ShipStatsScreen
{
    static UiContainer uiContainer;
    static StatList shipStatList;
    static StatListItem statWeaponCd;
    static StatListItem statWeaponDamage;
    static StatListItem statCrit;
    static StatListItem statTeleportRange;
    static StatListItem statTeleportCd;
    static StatListItem statWarheadDamage;
    static StatListItem statWarheadCd;
    static StatListItem statArmor;
    static StatListItem statArmorRepair;
    static StatListItem statHull;
    static StatListItem statHullRepair;
    static StatListItem statShield;
    static StatListItem statShieldRecharge;

    public static void Initialize()
    {
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(455, 50, 1.0f, "decor-ship-stats-center", UiAlignment.LEFT_TOP));

        shipStatList = new StatList(490, 150);
        // These starting values show only until the first Update, which rewrites every row.
        statWeaponCd = shipStatList.AddItem(0.25f, "Weapon Cooldown", "200 ms", "icon-weapon");
        statWeaponDamage = shipStatList.AddItem(0.25f, "Weapon Damage", "1000", "icon-weapon");
        statCrit = shipStatList.AddItem(0.25f, "Weapon Critical", "10%", "icon-weapon");
        statTeleportRange = shipStatList.AddItem(0.25f, "Teleport Range", "10000", "icon-teleport");
        statTeleportCd = shipStatList.AddItem(0.25f, "Teleport Cooldown", "45 sec", "icon-teleport");
        statWarheadDamage = shipStatList.AddItem(0.25f, "Warhead Damage", "20000", "icon-neuralium");
        statWarheadCd = shipStatList.AddItem(0.25f, "Warhead Cooldown", "30 sec", "icon-neuralium");
        statArmor = shipStatList.AddItem(0.25f, "Armor Plating", "100", "icon-armor");
        statArmorRepair = shipStatList.AddItem(0.25f, "Armor Repair Rate", "100", "icon-armor");
        statHull = shipStatList.AddItem(0.25f, "Hull Plating", "100", "icon-hull");
        statHullRepair = shipStatList.AddItem(0.25f, "Hull Repair Rate", "100", "icon-hull");
        statShield = shipStatList.AddItem(0.25f, "Shield Capacity", "100", "icon-shield");
        statShieldRecharge = shipStatList.AddItem(0.25f, "Shield Recharge Rate", "100", "icon-shield");
    }

    public static void Update()
    {
        // Every value is re-read from the player each frame, so the rows follow upgrades without
        // any other notification. Only the first entry of weaponArray is shown.
        statWeaponCd.SetValue((Globals.player.weaponArray[0].cooldown).ToString(CultureInfo.InvariantCulture), " ms");
        statWeaponDamage.SetValue((Globals.player.weaponArray[0].damage).ToString(), "");
        statCrit.SetValue((Globals.player.modGunCritical).ToString(), "");
        // Teleport distance and cooldown are cast to int, which truncates them before formatting.
        statTeleportRange.SetValue(((int)Globals.player.maxTeleportDistance).ToString(CultureInfo.InvariantCulture), "meters");
        statTeleportCd.SetValue(((int)Globals.player.teleportCoolDown).ToString(CultureInfo.InvariantCulture), "ms");
        // Uses the same formula as Warhead.Spawn, level times 100, e.g. level 12 shows 1200.
        statWarheadDamage.SetValue((Globals.player.level * 100).ToString(), "");
        statWarheadCd.SetValue(WarheadLauncher.cooldown.ToString(CultureInfo.InvariantCulture), "ms");
        statArmor.SetValue(Globals.player.ship.maxArmor.ToString(), "");
        statArmorRepair.SetValue(Globals.player.ship.armorRepairAmount.ToString(), "/sec");
        // The hull and shield rows use the SetValue call without a suffix argument.
        statHull.SetValue(Globals.player.ship.maxHull.ToString());
        statHullRepair.SetValue(Globals.player.ship.hullRepairAmount.ToString(), "/sec");
        statShield.SetValue(Globals.player.ship.maxShield.ToString() ?? "");
        statShieldRecharge.SetValue(Globals.player.ship.shieldRechargeAmount.ToString(), "/sec");

        uiContainer.Update();
        shipStatList.Update();
    }

    public static void Draw()
    {
        uiContainer.Draw();
        shipStatList.Draw();
    }
}
