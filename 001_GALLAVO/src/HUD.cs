using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// The in-space interface: status bars, menu icons, radar, hot bar, weapon bank, the open HUD menu
/// screen, the context menus and the message queue. Update runs in every space state, alive or
/// dead; Draw only while alive. Initialize must run before either; it needs only TextureMgr and
/// UIManager.uiScale.
/// </summary>
public static class HUD
{
    /// <summary>
    /// The one HUD menu open at a time. NONE, SYSTEM_RADAR and SCAN_SCREEN leave the view on the
    /// ship; every other value is a full screen menu.
    /// </summary>
    public static HUDMenu hudMenu;
    /// <summary>
    /// Toggled by the ToggleHUD key. Hides the bars, icons, radar, hot bar, weapon bank and FPS
    /// readout; an open menu, the squadron panel, the context menus and the messages are still
    /// drawn.
    /// </summary>
    public static bool showHUD = true;
    /// <summary>
    /// The help screen has no HUDMenu value; it shows over the view while no menu is open.
    /// </summary>
    static bool showHelp = false;

    static UiContainer uiContainer;

    static StatusBar statusBarShield;
    static StatusBar statusBarArmor;
    static StatusBar statusBarHull;
    static StatusBar statusBarXp;

    public static void Initialize()
    {
        hudMenu = HUDMenu.NONE;
        showHelp = false;

        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(0, 256, 1.0f, "decor-hud-left", UiAlignment.LEFT_BOTTOM));
        uiContainer.AddBitMap(new BitMap(800, 256, 1.0f, "decor-hud-right", UiAlignment.RIGHT_BOTTOM));

        // Icons sit in a 4 by 3 grid at the bottom left, 70 units apart. The mission icon is at
        // (34, 206), under MissionManager's new mission blink.
        uiContainer.AddButton(new Button(34, 206, 0.25f, "icon-mission", "Missions.", new ClickEvent(PressMissionButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(104, 206, 0.25f, "icon-stats", "Player stats.", new ClickEvent(PressPlayerStatsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(174, 206, 0.25f, "icon-hull", "Ship stats.", new ClickEvent(PressShipStatsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(244, 206, 0.25f, "icon-items", "Ship items.", new ClickEvent(PressShipItemsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(34, 136, 0.25f, "icon-mods", "Ship mods.", new ClickEvent(PressShipModsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(104, 136, 0.25f, "icon-weapon", "Selected weapon.", new ClickEvent(PressWeaponButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(174, 136, 0.25f, "icon-map", "Galaxy map.", new ClickEvent(PressStarMapButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(244, 136, 0.25f, "icon-achievements", "Achievements.", new ClickEvent(PressAchievementsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(34, 66, 0.25f, "icon-options", "Options and key binds.", new ClickEvent(PressOptionsButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(104, 66, 0.25f, "icon-help", "Help.", new ClickEvent(PressHelpButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(174, 66, 0.25f, "icon-music", "Music on/off.", new ClickEvent(SoundManager.ToggleBackgroundMusic), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
        uiContainer.AddButton(new Button(244, 66, 0.25f, "icon-close", "Close menu.", new ClickEvent(PressCloseButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));

        // The bars are 300 by 20 units, 30 apart, with the log off icon under them.
        statusBarShield = new StatusBar("Shield", 330, 206, 300, 20, "status-bar-block-shield", UiAlignment.LEFT_BOTTOM);
        statusBarArmor = new StatusBar("Armor", 330, 176, 300, 20, "status-bar-block-armor", UiAlignment.LEFT_BOTTOM);
        statusBarHull = new StatusBar("Hull", 330, 146, 300, 20, "status-bar-block-hull", UiAlignment.LEFT_BOTTOM);
        statusBarXp = new StatusBar("XP", 330, 116, 300, 20, "status-bar-block-xp", UiAlignment.LEFT_BOTTOM);
        uiContainer.AddButton(new Button(330, 66, 0.25f, "icon-logoff", "Log off.", new ClickEvent(PressLogoffButton), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_BOTTOM, false));
    }

    #region Buttons
    /// <summary>
    /// Opens a full screen menu, or closes it when it is the one already open. Returns true when
    /// it opened, so the caller reports the screen's mission objective only then.
    /// </summary>
    static bool OpenMenu(HUDMenu menu)
    {
        if (hudMenu == menu)
        {
            CloseCurrentMenu();
            SoundManager.UIMenuHide();
            return false;
        }

        hudMenu = menu;
        showHelp = false;
        SoundManager.UIMenuPresent();
        return true;
    }

    static void PressMissionButton()
    {
        if (OpenMenu(HUDMenu.MISSION))
        {
            // Seeing the mission screen stops the new mission blink.
            MissionManager.NewMissionReviewed();
        }
    }

    static void PressPlayerStatsButton()
    {
        if (OpenMenu(HUDMenu.PLAYER_STATS))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_PLAYER_STAT_SCREEN, ZoneManager.currentZone.zoneID, null);
        }
    }

    static void PressShipStatsButton()
    {
        if (OpenMenu(HUDMenu.SHIP_STATS))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_SHIP_STAT_SCREEN, ZoneManager.currentZone.zoneID, null);
        }
    }

    static void PressShipItemsButton()
    {
        if (OpenMenu(HUDMenu.SHIP_ITEMS))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_SHIP_ITEM_SCREEN, ZoneManager.currentZone.zoneID, null);
        }
    }

    static void PressShipModsButton()
    {
        if (OpenMenu(HUDMenu.SHIP_MODS))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_SHIP_MOD_SCREEN, ZoneManager.currentZone.zoneID, null);
        }
    }

    static void PressWeaponButton()
    {
        if (OpenMenu(HUDMenu.WEAPONS))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_WEAPON_SCREEN, ZoneManager.currentZone.zoneID, null);
        }
    }

    static void PressStarMapButton()
    {
        if (OpenMenu(HUDMenu.STAR_MAP))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_STAR_MAP, ZoneManager.currentZone.zoneID, null);
            if (StateManager.gameState == State.inSpaceMP) NetworkManager.SendPlayersInEachZoneRequest();
        }
    }

    static void PressAchievementsButton()
    {
        OpenMenu(HUDMenu.ACHIEVEMENTS);
    }

    static void PressOptionsButton()
    {
        if (OpenMenu(HUDMenu.OPTIONS))
        {
            MissionManager.ProcessObjective(MissionObjective.SHOW_OPTIONS_SCREEN, ZoneManager.currentZone.zoneID, null);
        }
    }

    static void PressHelpButton()
    {
        if (showHelp)
        {
            showHelp = false;
            SoundManager.UIMenuHide();
        }
        else
        {
            // Help takes the place of any open menu.
            hudMenu = HUDMenu.NONE;
            showHelp = true;
            SoundManager.UIMenuPresent();
        }
    }

    static void PressCloseButton()
    {
        CloseCurrentMenu();
        SoundManager.UIMenuHide();
    }

    /// <summary>
    /// The radar button toggles the big system radar.
    /// </summary>
    public static void PressRadarButton()
    {
        if (hudMenu == HUDMenu.SYSTEM_RADAR)
        {
            hudMenu = HUDMenu.NONE;
            SoundManager.UIMenuHide();
        }
        else
        {
            hudMenu = HUDMenu.SYSTEM_RADAR;
            showHelp = false;
            SoundManager.UIMenuPresent();
            MissionManager.ProcessObjective(MissionObjective.SHOW_SYSTEM_RADAR, ZoneManager.currentZone.zoneID, null);
        }
    }

    /// <summary>
    /// Called by the scanner once a scan starts, so a target is selected. ScanScreen.Scan records
    /// the menu open before the scan, which it returns to when the scan drops.
    /// </summary>
    public static void PressScanButton()
    {
        ScanScreen.Scan();
        hudMenu = HUDMenu.SCAN_SCREEN;
        MissionManager.ProcessObjective(MissionObjective.SCAN_OBJECT, ZoneManager.currentZone.zoneID, Globals.selectedObject.name);
    }

    /// <summary>
    /// The log off icon and the Escape key. A full screen menu or help is closed first ("The ESC
    /// key will exit any menu"); otherwise the log off screen opens.
    /// </summary>
    public static void PressLogoffButton()
    {
        if (showHelp || (hudMenu != HUDMenu.NONE && hudMenu != HUDMenu.SYSTEM_RADAR && hudMenu != HUDMenu.SCAN_SCREEN))
        {
            CloseCurrentMenu();
            SoundManager.UIMenuHide();
            return;
        }

        hudMenu = HUDMenu.LOGOFF;
        if (StateManager.gameState == State.inSpaceMP) NetworkManager.SendLeaderBoardRequest();
        SoundManager.UIMenuPresent();
    }

    /// <summary>
    /// Closes the open menu, radar or scan screen and the help screen, without a sound, so a
    /// context menu that calls this as it opens is not closed by its own menu check.
    /// </summary>
    public static void CloseCurrentMenu()
    {
        hudMenu = HUDMenu.NONE;
        showHelp = false;
    }

    public static void ToggleDisplay()
    {
        showHUD = !showHUD;
    }
    #endregion

    #region Update
    public static void Update()
    {
        // Timers and queues run in every space state, dead ones included.
        MessageQueue.Update();
        MissionManager.Update();
        LogOffTimer.Update();
        ChatLog.Update();

        // A hovered control sets the tooltip every frame. One hidden since then (a closed menu,
        // the HUD toggled off) is not hover-tested any more, so its tooltip is dropped first.
        ToolTip.SetToolTipObject(null);

        // While dead the HUD is not drawn, so none of its controls may take the mouse.
        if (StateManager.gameState == State.isDeadSP ||
            StateManager.gameState == State.isDeadMP ||
            StateManager.gameState == State.isDeadDefense)
        {
            return;
        }

        if (showHUD)
        {
            uiContainer.Update();

            statusBarShield.Update(Globals.player.ship.currentShield, Globals.player.ship.maxShield);
            statusBarArmor.Update(Globals.player.ship.currentArmor, Globals.player.ship.maxArmor);
            statusBarHull.Update(Globals.player.ship.currentHull, Globals.player.ship.maxHull);
            statusBarXp.Update(Globals.player.xp, Globals.player.GetXpToNextLevel());

            // A full screen menu lies over the radar, hot bar and weapon bank, so a click on it is
            // the menu's alone. The icons stay live: they switch and close the menus.
            if (hudMenu == HUDMenu.NONE || hudMenu == HUDMenu.SYSTEM_RADAR || hudMenu == HUDMenu.SCAN_SCREEN)
            {
                Radar.Update();
                HotBar.Update();
                WeaponBank.Update();
            }
        }

        SquadronManager.Update();

        UpdateMenu();
        if (showHelp)
        {
            HelpScreen.Update();
        }

        ItemContextMenu.Update();
        WeaponContextMenu.Update();
        JumpGateContextMenu.Update();
        StationContextMenu.Update();

        // Last, after every control has had its hover test this frame.
        ToolTip.Update();
    }

    /// <summary>
    /// Screens without a back button of their own get HudBackScreen's. The star map and log off
    /// screens bring their own left-hand column.
    /// </summary>
    static void UpdateMenu()
    {
        switch (hudMenu)
        {
            case HUDMenu.SCAN_SCREEN:
                ScanScreen.Update();
                break;
            case HUDMenu.PLAYER_STATS:
                HudBackScreen.Update();
                PlayerStatsScreen.Update();
                break;
            case HUDMenu.SHIP_STATS:
                HudBackScreen.Update();
                ShipStatsScreen.Update();
                break;
            case HUDMenu.SHIP_MODS:
                HudBackScreen.Update();
                ShipModsScreen.Update();
                break;
            case HUDMenu.SHIP_ITEMS:
                HudBackScreen.Update();
                ShipItemsScreen.Update();
                break;
            case HUDMenu.WEAPONS:
                HudBackScreen.Update();
                WeaponScreen.Update();
                break;
            case HUDMenu.STAR_MAP:
                StarMapScreen.Update();
                break;
            case HUDMenu.OPTIONS:
                HudBackScreen.Update();
                InGameOptionsScreen.Update();
                break;
            case HUDMenu.LOGOFF:
                LogOffScreen.Update();
                break;
            case HUDMenu.MISSION:
                HudBackScreen.Update();
                MissionManager.UpdateUi();
                break;
            case HUDMenu.STORE:
                HudBackScreen.Update();
                BuyShipScreen.Update();
                break;
            case HUDMenu.INSTALL_MODS:
                HudBackScreen.Update();
                InstallModsScreen.Update();
                break;
            case HUDMenu.WEAPON_LAB:
                HudBackScreen.Update();
                WeaponLabScreen.Update();
                break;
            case HUDMenu.BANK:
                HudBackScreen.Update();
                BankScreen.Update();
                break;
            case HUDMenu.ACHIEVEMENTS:
                HudBackScreen.Update();
                AchievementsScreen.Update();
                break;
        }
    }
    #endregion

    #region Draw
    public static void Draw()
    {
        if (showHUD)
        {
            if (hudMenu == HUDMenu.SYSTEM_RADAR)
            {
                Radar.DrawBig();
            }
            else
            {
                Radar.DrawSmall();
            }
            HotBar.Draw();
            WeaponBank.Draw();

            // StatusBar.Draw only draws blocks, so the bars share one batch here.
            Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
            statusBarShield.Draw();
            statusBarArmor.Draw();
            statusBarHull.Draw();
            statusBarXp.Draw();
            Globals.spriteBatch.End();

            uiContainer.Draw();
            MissionManager.DrawNewMissionNotification();
            FPSCounter.Draw();
        }

        // A squadron invite waits for an answer, so it shows with the HUD hidden too.
        SquadronManager.Draw();

        DrawMenu();
        if (showHelp)
        {
            HelpScreen.Draw();
        }

        ItemContextMenu.Draw();
        WeaponContextMenu.Draw();
        JumpGateContextMenu.Draw();
        StationContextMenu.Draw();

        MessageQueue.Draw();
    }

    static void DrawMenu()
    {
        switch (hudMenu)
        {
            case HUDMenu.SCAN_SCREEN:
                ScanScreen.Draw();
                break;
            case HUDMenu.PLAYER_STATS:
                HudBackScreen.Draw();
                PlayerStatsScreen.Draw();
                break;
            case HUDMenu.SHIP_STATS:
                HudBackScreen.Draw();
                ShipStatsScreen.Draw();
                break;
            case HUDMenu.SHIP_MODS:
                HudBackScreen.Draw();
                ShipModsScreen.Draw();
                break;
            case HUDMenu.SHIP_ITEMS:
                HudBackScreen.Draw();
                ShipItemsScreen.Draw();
                break;
            case HUDMenu.WEAPONS:
                HudBackScreen.Draw();
                WeaponScreen.Draw();
                break;
            case HUDMenu.STAR_MAP:
                StarMapScreen.Draw();
                break;
            case HUDMenu.OPTIONS:
                HudBackScreen.Draw();
                InGameOptionsScreen.Draw();
                break;
            case HUDMenu.LOGOFF:
                LogOffScreen.Draw();
                break;
            case HUDMenu.MISSION:
                HudBackScreen.Draw();
                MissionManager.Draw();
                break;
            case HUDMenu.STORE:
                HudBackScreen.Draw();
                BuyShipScreen.Draw();
                break;
            case HUDMenu.INSTALL_MODS:
                HudBackScreen.Draw();
                InstallModsScreen.Draw();
                break;
            case HUDMenu.WEAPON_LAB:
                HudBackScreen.Draw();
                WeaponLabScreen.Draw();
                break;
            case HUDMenu.BANK:
                HudBackScreen.Draw();
                BankScreen.Draw();
                break;
            case HUDMenu.ACHIEVEMENTS:
                HudBackScreen.Draw();
                AchievementsScreen.Draw();
                break;
        }
    }
    #endregion
}
