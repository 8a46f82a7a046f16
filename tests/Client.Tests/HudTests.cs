using GALLAVO;
using GallavoClient1._2;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// The in-space HUD and the screens and context menus it runs, driven the way the game drives
/// them: a left click released over a control, seen by one HUD.Update, then whole frames of the
/// shared running game.
/// </summary>
[Collection("Game")]
public class HudTests
{
    readonly GameFixture game;

    public HudTests(GameFixture game)
    {
        this.game = game;
    }

    static Player P
    {
        get { return Globals.player; }
    }

    void InSpace()
    {
        StateManager.BeginStateInSpaceSP();
        game.Frames(3);
        HUD.CloseCurrentMenu();
        HUD.showHUD = true;
    }

    /// <summary>A layout X or top-anchored Y in screen pixels, 2 pixels inside the control.</summary>
    static int S(float v)
    {
        return (int)(v * UIManager.uiScale) + 2;
    }

    /// <summary>A bottom-anchored layout Y in screen pixels, 2 pixels inside the control.</summary>
    static int B(float v)
    {
        return (int)(Globals.graphicsDevMgr.PreferredBackBufferHeight - v * UIManager.uiScale) + 2;
    }

    static void SetMouse(int x, int y, ButtonState left)
    {
        InputManager.oldMouseState = InputManager.mouseState;
        InputManager.mouseState = new MouseState(x, y, 0, left, ButtonState.Released, ButtonState.Released, ButtonState.Released, ButtonState.Released);
    }

    static void Click(int x, int y)
    {
        SetMouse(x, y, ButtonState.Pressed);
        SetMouse(x, y, ButtonState.Released);
        HUD.Update();
    }

    /// <summary>
    /// Opens a context menu at the mouse, (400, 300), as the right-click pick does, and returns the
    /// X of its button column.
    /// </summary>
    static int OpenAtMouse(System.Action spawn)
    {
        SetMouse(400, 300, ButtonState.Released);
        SetMouse(400, 300, ButtonState.Released);
        spawn();
        return 400 + (int)(TextureMgr.GetTextureByName("context-focal-point").Width * UIManager.uiScale * 0.5f) + 2;
    }

    /// <summary>ItemContextMenu is internal to the client: its Spawn is reached by name.</summary>
    static void SpawnItemMenu(ItemPickup item)
    {
        typeof(HUD).Assembly.GetType("ItemContextMenu").GetMethod("Spawn").Invoke(null, new object[] { item });
    }

    /// <summary>
    /// The weapon, weapon lab and star map graphs and the store's ship views are drawn through the
    /// static camera, which must settle on its fixed target even at a few frames a second.
    /// </summary>
    [Fact]
    public void StaticCameraSettlesAtALowFrameRate()
    {
        ChaseCamera camera = new ChaseCamera(false);
        camera.Initialize();
        Globals.timeElapsed = 250;
        for (int i = 0; i < 100; i++)
        {
            camera.Update();
        }
        Assert.InRange(camera.position.Length(), 29900f, 30100f);
    }

    [Theory]
    [InlineData(104, 206, HUDMenu.PLAYER_STATS, MissionObjective.SHOW_PLAYER_STAT_SCREEN)]
    [InlineData(174, 206, HUDMenu.SHIP_STATS, MissionObjective.SHOW_SHIP_STAT_SCREEN)]
    [InlineData(244, 206, HUDMenu.SHIP_ITEMS, MissionObjective.SHOW_SHIP_ITEM_SCREEN)]
    [InlineData(34, 136, HUDMenu.SHIP_MODS, MissionObjective.SHOW_SHIP_MOD_SCREEN)]
    [InlineData(104, 136, HUDMenu.WEAPONS, MissionObjective.SHOW_WEAPON_SCREEN)]
    [InlineData(174, 136, HUDMenu.STAR_MAP, MissionObjective.SHOW_STAR_MAP)]
    [InlineData(34, 66, HUDMenu.OPTIONS, MissionObjective.SHOW_OPTIONS_SCREEN)]
    [InlineData(244, 136, HUDMenu.ACHIEVEMENTS, null)]
    [InlineData(34, 206, HUDMenu.MISSION, null)]
    public void HudIconOpensItsScreenAndReportsItsObjective(int x, int y, HUDMenu menu, MissionObjective? objective)
    {
        InSpace();
        int missionId = MissionManager.currentMissionId;
        Rank rank = P.rank.currentRank;
        Mission mission = null;
        if (objective != null)
        {
            MissionManager.currentMissionId = MissionManager.missionList.FindIndex(m => m.objectiveType == objective);
            mission = MissionManager.missionList[MissionManager.currentMissionId];
            mission.Reset();
        }

        Click(S(x), B(y));
        Assert.Equal(menu, HUD.hudMenu);
        if (mission != null)
        {
            Assert.Equal(1, mission.completedObjectives);
        }
        // The screen updates and draws while open; the same icon closes it.
        game.Frames(2);
        Assert.Equal(menu, HUD.hudMenu);
        Click(S(x), B(y));
        Assert.Equal(HUDMenu.NONE, HUD.hudMenu);

        MissionManager.missionList.ForEach(m => m.Reset());
        MissionManager.currentMissionId = missionId;
        P.rank.currentRank = rank;
    }

    [Fact]
    public void EscapeOpensLogOffWhichSavesAndCountsFiveSecondsToTheMainMenu()
    {
        InSpace();
        P.xp = 4321;
        HUD.PressLogoffButton();
        Assert.Equal(HUDMenu.LOGOFF, HUD.hudMenu);

        Click(S(16), S(18));
        Assert.Contains("xp 4321\n", SteamManager.GetFileOnRemoteStorage("SPSave.txt"));

        Globals.timeElapsed = 1000;
        for (int second = 0; second < 5; second++)
        {
            HUD.Update();
            Assert.Equal(State.inSpaceSP, StateManager.gameState);
        }
        HUD.Update();
        Assert.Equal(State.atMainMenu, StateManager.gameState);
        // The menu's own scene replaces the zone that was left.
        Assert.Equal("Main Menu", ZoneManager.currentZone.name);
        P.xp = 0;
    }

    [Fact]
    public void StationMenuOpensBankStoreModsAndWeaponLab()
    {
        InSpace();
        Station station = Globals.stationList.Find(s => s.active && s.isVendor);
        P.position = station.position + new Vector3(0, 0, 20000);
        Globals.selectedObject = station;
        int bankMission = MissionManager.missionList.FindIndex(m => m.objectiveType == MissionObjective.SHOW_BANK_SCREEN);
        int missionId = MissionManager.currentMissionId;
        MissionManager.currentMissionId = bankMission;

        // The buttons stack 45 layout units apart: mods, buy ships, weapon lab, bank.
        int[] offsets = { 85, 130, 175, 220 };
        HUDMenu[] screens = { HUDMenu.INSTALL_MODS, HUDMenu.STORE, HUDMenu.WEAPON_LAB, HUDMenu.BANK };
        for (int i = 0; i < screens.Length; i++)
        {
            int column = OpenAtMouse(() => StationContextMenu.Spawn(station));
            Assert.True(StationContextMenu.active);
            Click(column, 300 + S(offsets[i]));
            Assert.Equal(screens[i], HUD.hudMenu);
            Assert.False(StationContextMenu.active);
            game.Frames(2);
            Assert.Equal(screens[i], HUD.hudMenu);
        }
        // The bank reported SHOW_BANK_SCREEN, which finished that mission.
        Assert.Equal(bankMission + 1, MissionManager.currentMissionId);

        MissionManager.missionList[bankMission].Reset();
        MissionManager.currentMissionId = missionId;
    }

    [Fact]
    public void StationScreenButtonsDoWhatTheirHandlersSay()
    {
        InSpace();
        Station station = Globals.stationList.Find(s => s.active && s.isVendor);
        P.position = station.position + new Vector3(0, 0, 20000);
        Globals.selectedObject = station;
        StationContextMenu.selectedStation = station;
        int slot = P.selectedWeaponIndex;

        // Bank: the first Equip swaps bank slot 1 with the selected weapon.
        HUD.hudMenu = HUDMenu.BANK;
        int shipId = P.weaponArray[slot].cppn.id;
        int bankId = P.bankWeaponArray[0].cppn.id;
        Click(S(677), S(395));
        Assert.Equal(bankId, P.weaponArray[slot].cppn.id);
        Assert.Equal(shipId, P.bankWeaponArray[0].cppn.id);

        // Store: the second Buy takes the station's second ship for its price less half the old one's.
        HUD.hudMenu = HUDMenu.STORE;
        BuyShipScreen.UpdateStationInventory();
        int oldShip = P.shipIndex;
        P.credits = 100000;
        // Clicked where the button lies over the second weapon's offset button, which is not
        // changed.
        float offset = P.weaponArray[1].angleOffset;
        Click(Globals.graphicsDevMgr.PreferredBackBufferWidth - (int)(242 * UIManager.uiScale) + 2, B(78));
        Assert.Equal(station.shipForSale2, P.shipIndex);
        Assert.Equal(offset, P.weaponArray[1].angleOffset);
        Assert.Equal(100000 - Globals.playerShipArchetypesList[station.shipForSale2].price + Globals.playerShipArchetypesList[oldShip].price / 2, P.credits);
        P.ChangeShip(oldShip);

        // Install mods: Respec refunds every mod point.
        HUD.hudMenu = HUDMenu.INSTALL_MODS;
        P.modArmor = 3;
        P.modPoints = 0;
        Click(S(675), S(998));
        Assert.Equal(0, P.modArmor);
        Assert.Equal(P.level, P.modPoints);

        // Weapon lab: Mutate evolves the selected weapon for 1 neuralium, Restore undoes it.
        HUD.hudMenu = HUDMenu.WEAPON_LAB;
        P.neuralium = 1;
        int generation = P.weaponArray[slot].cppn.generation;
        Click(S(16), S(268));
        Assert.Equal(generation + 1, P.weaponArray[slot].cppn.generation);
        Assert.Equal(0, P.neuralium);
        Click(S(16), S(398));
        Assert.Equal(generation, P.weaponArray[slot].cppn.generation);
        Click(S(16), S(268));
        Assert.Equal(generation, P.weaponArray[slot].cppn.generation);
        HUD.CloseCurrentMenu();
    }

    [Fact]
    public void ItemPickupMenuInstallsAnUpgradeAndSalvagesForCredits()
    {
        InSpace();
        Globals.itemPickupList.ForEach(p => p.active = false);
        SpawnManager.SpawnItemPickup(P.position + new Vector3(5000, 0, 0));
        ItemPickup item = Globals.itemPickupList.Find(p => p.active);
        item.pickupType = ItemPickupType.armorPlating;
        item.level = P.armorPlating.level + 1;

        int column = OpenAtMouse(() => SpawnItemMenu(item));
        Click(column, 300 + S(85));
        Assert.Equal(item.level, P.armorPlating.level);
        Assert.False(item.active);

        SpawnManager.SpawnItemPickup(P.position + new Vector3(5000, 0, 0));
        item = Globals.itemPickupList.Find(p => p.active);
        int credits = P.credits;
        column = OpenAtMouse(() => SpawnItemMenu(item));
        Click(column, 300 + S(130));
        Assert.Equal(credits + item.level * 10, P.credits);
        Assert.False(item.active);
    }

    [Fact]
    public void WeaponPickupMenuSlotsTheIsotopeAndSalvagesForNeuralium()
    {
        InSpace();
        Globals.weaponPickupList.ForEach(p => p.active = false);
        SpawnManager.SpawnWeaponPickup(P.position + new Vector3(5000, 0, 0));
        WeaponPickup pickup = Globals.weaponPickupList.Find(p => p.active);
        int id = pickup.cppn.id;

        int column = OpenAtMouse(() => WeaponContextMenu.Spawn(pickup));
        Click(column, 300 + S(85));
        Assert.Equal(id, P.weaponArray[1].cppn.id);
        Assert.False(pickup.active);

        // Slotting dropped the old isotope as a pickup of its own.
        Globals.weaponPickupList.ForEach(p => p.active = false);
        SpawnManager.SpawnWeaponPickup(P.position + new Vector3(5000, 0, 0));
        pickup = Globals.weaponPickupList.Find(p => p.active);
        int neuralium = P.neuralium;
        column = OpenAtMouse(() => WeaponContextMenu.Spawn(pickup));
        Click(column, 300 + S(175));
        Assert.Equal(neuralium + pickup.cppn.nodes.Count, P.neuralium);
        Assert.False(pickup.active);
    }
}
