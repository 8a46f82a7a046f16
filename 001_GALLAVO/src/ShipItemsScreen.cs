/*
 * Shows the player's ship equipment on one static screen. Initialize builds a container holding a
 * decor bitmap and an average-item-level label, plus an inventory list with seven rows whose
 * initial value text is "100". Each Update call rewrites the label and every row from
 * Globals.player, then updates the container and the list. Draw renders the container first and
 * the list second. Initialize must run before Update or Draw, because every field starts null.
 */
using Microsoft.Xna.Framework.Graphics;

public static class ShipItemsScreen
{
    static UiContainer uiContainer;
    static InventoryList inventoryList;

    static StringBox sBoxAvgItemLvl;

    static InventoryListItem buttonArmorItem;
    static InventoryListItem buttonArmorRepairItem;
    static InventoryListItem buttonHullItem;
    static InventoryListItem buttonHullRepairItem;
    static InventoryListItem buttonShieldItem;
    static InventoryListItem buttonShieldRechargeItem;
    static InventoryListItem buttonWeaponItem;

    public static void Initialize()
    {
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(455, 50, 1, "decor-ship-items-center", UiAlignment.LEFT_TOP));
        // The prefix passed here is repeated in Update, which replaces the label's whole text with
        // the prefix plus the current average.
        sBoxAvgItemLvl = uiContainer.AddStringBox(new StringBox(800, 72, "Average Item Level: ", UIManager.dialogueTextColor, FontMgr.font12));

        inventoryList = new InventoryList(490, 150);
        // Each row is created with its own name and icon, and these references are kept so Update
        // can change each row's text later.
        buttonArmorItem = inventoryList.AddItem(.25f, "Armor Plating", "100", "icon-armor");
        buttonArmorRepairItem = inventoryList.AddItem(.25f, "Armor Repair System", "100", "icon-armor");
        buttonHullItem = inventoryList.AddItem(.25f, "Hull Plating", "100", "icon-hull");
        buttonHullRepairItem = inventoryList.AddItem(.25f, "Hull Repair System", "100", "icon-hull");
        buttonShieldItem = inventoryList.AddItem(.25f, "Shield Capacitor", "100", "icon-shield");
        buttonShieldRechargeItem = inventoryList.AddItem(.25f, "Shield Recharger", "100", "icon-shield");
        buttonWeaponItem = inventoryList.AddItem(.25f, "Weapon Reactor", "100", "icon-neuralium");
    }

    public static void Update()
    {
        sBoxAvgItemLvl.SetText("Average Item Level: " + Globals.player.GetAvgItemLvl());

        // Each row shows the item level and one stat with its unit word. The two repair rows and
        // the recharger row show a rate followed by "/sec".
        buttonArmorItem.SetText("Armor Plating", Globals.player.armorPlating.level.ToString(), Globals.player.armorPlating.capacity.ToString(), "armor");
        buttonArmorRepairItem.SetText("Armor Repair System", Globals.player.armorRepairSystem.level.ToString(), Globals.player.armorRepairSystem.repairRate.ToString(), "/sec");
        buttonHullItem.SetText("Hull Plating", Globals.player.hullPlating.level.ToString(), Globals.player.hullPlating.capacity.ToString(), "hull");
        buttonHullRepairItem.SetText("Hull Repair System", Globals.player.hullRepairSystem.level.ToString(), Globals.player.hullRepairSystem.repairRate.ToString(), "/sec");
        buttonShieldItem.SetText("Shield Capacitor", Globals.player.shieldCapacitor.level.ToString(), Globals.player.shieldCapacitor.capacity.ToString(), "shield");
        buttonShieldRechargeItem.SetText("Shield Recharger", Globals.player.shieldRecharger.level.ToString(), Globals.player.shieldRecharger.rechargeRate.ToString(), "/sec");
        buttonWeaponItem.SetText("Weapon Reactor", Globals.player.weaponReactor.level.ToString(), Globals.player.weaponReactor.damage.ToString(), "damage");


        uiContainer.Update();
        inventoryList.Update();
    }

    public static void Draw()
    {
        // The container is drawn before the list, so the list rows are drawn after the decor
        // bitmap.
        uiContainer.Draw();
        inventoryList.Draw();
    }
}
