using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Pop-up next to the mouse for a vendor station. It closes when the mouse leaves its bounds, the
/// player flies beyond maxDistance, or another menu opens.
/// </summary>
public static class StationContextMenu
{
    public static bool active;
    private static UiContainer uiContainer;
    private static BitMap bitMapFocalPoint;
    private static Button buttonBank;
    private static Button buttonBuyShips;
    private static Button buttonMods;
    private static Button buttonRepair;
    private static Button buttonScrapGun;
    private static Button buttonWeaponLab;
    private static Vector2 focalPoint;
    public static Station selectedStation;
    /// <summary>
    /// The same range is checked in Spawn and on every Update, in world units.
    /// </summary>
    public static float maxDistance = 50000;
    private static float top;
    private static float bottom;
    private static float left;
    private static float right;

    public static void Initialize()
    {
        active = false;
        selectedStation = null;
        focalPoint = new Vector2(0, 0);
        uiContainer = new UiContainer();
        // Buttons start at 0,0 because Spawn places them at the click point each time.
        buttonBank = uiContainer.AddButton(new Button(
            0, 0, 1.0f,
            "context-button-bank", "Browse your weapon bank.",
            new ClickEvent(PressBankButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        buttonBuyShips = uiContainer.AddButton(new Button(
            0, 0, 1.0f,
            "context-button-buy-ships", "Browse ships for sale.",
            new ClickEvent(PressBuyShipsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        buttonMods = uiContainer.AddButton(new Button(
            0, 0, 1.0f,
            "context-button-install-mods", "Install ship mods.",
            new ClickEvent(PressInstallModsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        buttonRepair = uiContainer.AddButton(new Button(
            0, 0, 1.0f,
            "context-button-repair-ship", "Repair your ship to full.",
            new ClickEvent(PressRepairShipButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        buttonScrapGun = uiContainer.AddButton(new Button(
            0, 0, 1.0f,
            "context-button-scrap-gun", "Scrap active weapon to gain credits.",
            new ClickEvent(PressScrapGunButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));        
        buttonWeaponLab = uiContainer.AddButton(new Button(
            0, 0, 1.0f,
            "context-button-weapon-lab", "Modify your current weapon.",
            new ClickEvent(PressWeaponLabButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));

        bitMapFocalPoint = uiContainer.AddBitMap(new BitMap(0,0, 1.0f,
                                    "context-focal-point", UiAlignment.LEFT_TOP));             
    }

    /// <summary>
    /// Box spans from the focal bitmap's left edge to the right edge of the button column. Example:
    /// scale 1, focal point (500,300), bitmap width 40, button width 200 gives left 480, right 720,
    /// top 280.
    /// </summary>
    private static void CalculateBounds()
    {
        left = focalPoint.X - (0.5f * bitMapFocalPoint.width);
        right = focalPoint.X + (0.5f * bitMapFocalPoint.width) + buttonBank.width;
        top = focalPoint.Y - (0.5f * bitMapFocalPoint.width);
        // 265 is the offset of the repair button, the lowest in the column.
        bottom = focalPoint.Y + 265 * UIManager.uiScale + buttonBank.height;
    }

    public static void Spawn(Station pickedStation)
    {
        float distance = Vector3.Distance(pickedStation.position, Globals.player.position);
        if (distance > maxDistance)
        {
            MessageQueue.AddPriorityBigMessage("Fly closer to interact with the Station.");
            return;
        }
        if (!pickedStation.isVendor)
        {
            MessageQueue.AddPriorityBigMessage("Interface protocol inactive.");
            SoundManager.UIError();
            // The delivery objective is processed even when the menu refuses to open.
            MissionManager.ProcessObjective(MissionObjective.DELIVERY, ZoneManager.currentZone.zoneID, null);
            
            return;
        }
        active = true;
        selectedStation = pickedStation;
        // Closing other menus first keeps Update's hudMenu check from dismissing this menu on its
        // first frame.
        HUD.CloseCurrentMenu();
        SoundManager.UIMenuPresent();
        focalPoint.X = InputManager.mouseState.X;
        focalPoint.Y = InputManager.mouseState.Y;
        bitMapFocalPoint.SetPositionAbsolute(focalPoint.X - (0.5f * bitMapFocalPoint.width), focalPoint.Y - (0.5f * bitMapFocalPoint.width));
        // Must run after focalPoint is set from the mouse.
        CalculateBounds();
        // Buttons stack 45 scaled units apart, just right of the focal bitmap.
        buttonScrapGun.SetPositionAbsolute(focalPoint.X + (0.5f * bitMapFocalPoint.width), focalPoint.Y + 40 * UIManager.uiScale);
        buttonMods.SetPositionAbsolute(focalPoint.X + (0.5f * bitMapFocalPoint.width), focalPoint.Y + 85 * UIManager.uiScale);
        buttonBuyShips.SetPositionAbsolute(focalPoint.X + (0.5f * bitMapFocalPoint.width), focalPoint.Y + 130 * UIManager.uiScale);
        buttonWeaponLab.SetPositionAbsolute(focalPoint.X + (0.5f * bitMapFocalPoint.width), focalPoint.Y + 175 * UIManager.uiScale);
        buttonBank.SetPositionAbsolute(focalPoint.X + (0.5f * bitMapFocalPoint.width), focalPoint.Y + 220 * UIManager.uiScale);
        buttonRepair.SetPositionAbsolute(focalPoint.X + (0.5f * bitMapFocalPoint.width), focalPoint.Y + 265 * UIManager.uiScale);
        MissionManager.ProcessObjective(MissionObjective.DELIVERY, ZoneManager.currentZone.zoneID, null);
    }

    public static void DeSpawn()
    {
        active = false;
        SoundManager.UIMenuHide();
    }

    public static void PressBankButton()
    {
        HUD.hudMenu = HUDMenu.BANK;
        // DeSpawn does not touch hudMenu, so the chosen screen stays open after the pop-up closes.
        DeSpawn();
        SoundManager.UIMenuPresent();
        MissionManager.ProcessObjective(MissionObjective.SHOW_BANK_SCREEN, ZoneManager.currentZone.zoneID, null);
    }

    public static void PressBuyShipsButton()
    {
        HUD.hudMenu = HUDMenu.STORE;
        // Refreshed before the store is shown, so it lists this station's stock.
        BuyShipScreen.UpdateStationInventory();
        DeSpawn();
        SoundManager.UIMenuPresent();
        MissionManager.ProcessObjective(MissionObjective.BUY_SHIP, ZoneManager.currentZone.zoneID, null);
    }

    public static void PressInstallModsButton()
    {
        HUD.hudMenu = HUDMenu.INSTALL_MODS;
        DeSpawn();
        SoundManager.UIMenuPresent();
        MissionManager.ProcessObjective(MissionObjective.INSTALL_MOD, ZoneManager.currentZone.zoneID, null);
    }

    public static void PressRepairShipButton()
    {
        if (!Globals.player.repairSystemReady)
        {
            // Remaining seconds, truncated. Example: repairSystemTimer 15000 gives (60000 - 15000)
            // * 0.001 = 45.
            int cooldown = (int)((60000f - Globals.player.repairSystemTimer) * 0.001f);
            MessageQueue.AddPriorityBigMessage("Repair systems cooldown complete in " + cooldown + " seconds.");
            SoundManager.UIError();

            DeSpawn();
            return;
        }

        int costToRepair = (Globals.player.ship.maxShield - Globals.player.ship.currentShield +
                        Globals.player.ship.maxArmor - Globals.player.ship.currentArmor +
                        Globals.player.ship.maxHull - Globals.player.ship.currentHull);

        // Integer division: total damage of 0 to 4 gives a cost of 0 and is reported as undamaged.
        // Example: 30 shield + 12 armor missing costs 42 / 5 = 8.
        costToRepair = costToRepair / 5; // Make it cost 1/5 of the damage amount.
        if (costToRepair == 0)
        {
            MessageQueue.AddPriorityBigMessage("Ship is not damaged.");
            SoundManager.UIError();
        }
        else if (Globals.player.credits >= costToRepair)
        {
            Globals.player.ship.RepairFully();
            Globals.player.credits = Globals.player.credits - costToRepair;
            SoundManager.BuyShip();
            MessageQueue.AddPriorityBigMessage("Ship fully repaired for " + costToRepair + " credits.");
            Globals.player.StartRepairSystemCooldown();
        }
        else
        {
            MessageQueue.AddPriorityBigMessage("Not enough credits to repair ship.");
            SoundManager.UIError();
        }
        // Runs on every outcome, including errors and too few credits.
        MissionManager.ProcessObjective(MissionObjective.REPAIR_SHIP, ZoneManager.currentZone.zoneID, null);
        DeSpawn();
    }

    public static void PressScrapGunButton()
    {
        int i = Globals.player.selectedWeaponIndex;
        // Ids 0 to 9 count as starter weapons. Scrapping replaces the weapon with one picked from
        // that same inclusive range.
        if (Globals.player.weaponArray[i].cppn.id > 9)
        {
            // Scrap and load with random starter
            int r = RNG.GetRandomInt(0, 9);
            Globals.player.weaponArray[i].cppn.LoadFromSpawningPool(r);
            // Example: a zone with minLevel 4 pays 200 credits.
            int credits = ZoneManager.currentZone.minLevel * 50;
            Globals.player.GainCredits(credits);
            MessageQueue.AddPriorityBigMessage("Active gun scrapped. Starter gun and " + credits +" credits received.");
            Globals.player.weaponArray[i].angleOffset = 0;
            SoundManager.ScrapWeapon();
            MissionManager.ProcessObjective(MissionObjective.SELL_ISOTOPE, ZoneManager.currentZone.zoneID, null);

            // Only in multiplayer is the replaced weapon sent to the server.
            if (StateManager.gameState == State.inSpaceMP)
            {
                NetworkManager.SendCPPNUpdate(Globals.player.weaponArray[i].cppn, i);
            }
        }
        else
        {
            MessageQueue.AddPriorityBigMessage("Cannot scrap a starter weapon.");
            SoundManager.UIError();
        }
        DeSpawn();
    }

    public static void PressWeaponLabButton()
    {
        HUD.hudMenu = HUDMenu.WEAPON_LAB;
        DeSpawn();
        SoundManager.UIMenuPresent();
    }


    public static bool MouseIsOffMenu()
    {
        // Points exactly on an edge count as inside the menu.
        if (InputManager.mouseState.X < left || InputManager.mouseState.X > right ||
            InputManager.mouseState.Y < top || InputManager.mouseState.Y > bottom)
        {
            return true;
        }
        return false;
    }

    public static void Update()
    {
        if (!active)
        {
            return;
        }
        if (selectedStation == null)
        {
            DeSpawn();
            return;
        }
        // The menu survives only over no menu, the system radar or the scan screen.
        if (HUD.hudMenu != HUDMenu.NONE && HUD.hudMenu != HUDMenu.SYSTEM_RADAR && HUD.hudMenu != HUDMenu.SCAN_SCREEN)
        {
            DeSpawn();
            return;
        }
        float distance = Vector3.Distance(selectedStation.position, Globals.player.position);
        if (distance > maxDistance)
        {
            // Leaving range also closes any HUD menu that is open.
            HUD.hudMenu = HUDMenu.NONE;
            DeSpawn();
            return;
        }
        if (MouseIsOffMenu())
        {
            DeSpawn();
            return;
        }
        // Reached only after every close check has passed, so buttons cannot fire on a frame where
        // the menu closes.
        uiContainer.Update();
    }

    public static void Draw()
    {
        if (!active)
        {
            return;
        }
        uiContainer.Draw();
    }

}
