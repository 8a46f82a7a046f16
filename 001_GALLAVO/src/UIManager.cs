/*
 * Holds the shared UI colours and scale, and rebuilds every screen's layout. CalculateUIPositions
 * derives uiScale from the back buffer height against a 1080-line base, then reinitializes input
 * positions and each screen in an order some of them depend on. The floating text helpers show a
 * number or message at a world position only when its sector is near the player's, taking the
 * first free entry of the shared floatingTextList pool. Update carries the mouse-over flag from
 * one frame to the next.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class UIManager
{
    public static Color friendlyUnitFontColor = Color.CornflowerBlue;
    public static Color hostileUnitFontColor = Color.Red;
    public static Color neutralUnitFontColor = Color.DarkOrange;
    public static Color otherPlayerFontColor = Color.GreenYellow;
    public static Color dialogueTextColor = Color.LightGray;
	
    /// <summary>
    /// Multiplier applied to layout values designed for 1080 lines; it stays 1 until
    /// CalculateUiScale runs.
    /// </summary>
    public static float uiScale = 1;
    static readonly float uiBaseHeight = 1080;

    public static bool mouseIsOverUiElementLastFrame;
    public static bool mouseIsOverUiElement;

    //GENERAL:
    public static void Initialize()
    {
        // Both flags start false, then the layout is computed for the current resolution.
        mouseIsOverUiElementLastFrame = false;
        mouseIsOverUiElement = false;

        //Calculate ui positions based on graphics resolution
        CalculateUIPositions();
    }

    public static void CalculateUiScale()
    {        
        // At 720 lines the scale is 0.667 and at 1440 it is 1.333; width plays no part, so screens
        // of equal height get the same scale.
        uiScale = (float)Globals.graphicsDevMgr.PreferredBackBufferHeight / (float)uiBaseHeight;
    }

    public static void CalculateUIPositions()
    {
        // The scale must be computed before the screens initialize, since their layout reads
        // uiScale; MessageQueue, for one, scales its positions by it.
        CalculateUiScale();

        //Have to set inpute positions first as other UIs may depend on them
        if (InputManager.inputMapSet != null)
        { InputManager.inputMapSet.InitUiPositions(); }

        // Running this again reinitializes each screen listed, so state they hold, such as queued
        // messages, is rebuilt from scratch.
        MainMenuScreen.Initialize();
        CreditsScreen.Initialize();
        IntroductionScreen.Initialize();
        OptionsScreen.Initialize();
        MpMenuScreen.Initialize();
        FPSCounter.Initialize();
        ToolTip.Initialize(); 
        HUD.Initialize();
        HotBar.Initialize();
        WeaponBank.Initialize();
        AchievementMgr.Initialize();
        AchievementsScreen.Initialize(); //Must go after AchievementMgr
        DataMgmtScreen.Initialize();
        HelpScreen.Initialize();
        PlayerStatsScreen.Initialize();
        ShipStatsScreen.Initialize();
        ShipModsScreen.Initialize();
        ShipItemsScreen.Initialize();
        InGameOptionsScreen.Initialize();
        LogOffScreen.Initialize();
        HudBackScreen.Initialize();
        InstallModsScreen.Initialize();
        BuyShipScreen.Initialize();
        Radar.Initialize();
        ScanScreen.Initialize();
        ItemContextMenu.Initialize();
        WeaponContextMenu.Initialize();
        JumpGateContextMenu.Initialize(); //Must go before PlayerContextMenu (references it)
        StationContextMenu.Initialize();
        MessageQueue.Initialize();
        DeadScreen.Initialize();
        ChatLog.Initialize();
        SquadronManager.Initialize();
        StarMapScreen.Initialize();
        WeaponScreen.Initialize();
        MissionManager.Initialize();
        BankScreen.Initialize();
        WeaponLabScreen.Initialize();
    }

    public static void SpawnFloatingTextDamageByPlayer(int damage, Vector3 position, int sectorX, int sectorZ)
    {
        //If player is within distance, spawns a line of floating text
        int sectorXdiff = Math.Abs(sectorX - Globals.player.sectorX);
        int sectorZdiff = Math.Abs(sectorZ - Globals.player.sectorZ);
        // Both axis differences must be strictly below playerSensorRadius: with a radius of 2,
        // differences of 0 and 1 show text and 2 does not.
        if (sectorXdiff < SpatialHashManager.playerSensorRadius && sectorZdiff < SpatialHashManager.playerSensorRadius)
        {
            // Uses the first inactive pooled entry; if every entry is active, the text is simply
            // not shown.
            foreach (FloatingText ft in Globals.floatingTextList)
            {
                if (!ft.active)
                {
                    ft.Spawn(damage.ToString(), position, Color.DarkOrange);
                    break;
                }
            }
        }
    }
    public static void SpawnFloatingTextDamageToPlayer(int damage, Vector3 position, int sectorX, int sectorZ)
    {
        //If player is within distance, spawns a line of floating text
        int sectorXdiff = Math.Abs(sectorX - Globals.player.sectorX);
        int sectorZdiff = Math.Abs(sectorZ - Globals.player.sectorZ);
        if (sectorXdiff < SpatialHashManager.playerSensorRadius && sectorZdiff < SpatialHashManager.playerSensorRadius)
        {
            foreach (FloatingText ft in Globals.floatingTextList)
            {
                if (!ft.active)
                {
                    // Same range check and pooling as above; red marks damage the player takes.
                    ft.Spawn(damage.ToString(), position, Color.Red);
                    break;
                }
            }
        }
    }
    public static void SpawnFloatingTextDamageByOther(int damage, Vector3 position, int sectorX, int sectorZ)
    {
        //If player is within distance, spawns a line of floating text
        int sectorXdiff = Math.Abs(sectorX - Globals.player.sectorX);
        int sectorZdiff = Math.Abs(sectorZ - Globals.player.sectorZ);
        if (sectorXdiff < SpatialHashManager.playerSensorRadius && sectorZdiff < SpatialHashManager.playerSensorRadius)
        {
            foreach (FloatingText ft in Globals.floatingTextList)
            {
                if (!ft.active)
                {
                    // Blue marks damage dealt by anything other than the player.
                    ft.Spawn(damage.ToString(), position, Color.Blue);
                    break;
                }
            }
        }
    }
    
    public static void SpawnFloatingTextMessage(string message, Vector3 position, int sectorX, int sectorZ)
    {
        //If player is within distance, spawns a line of floating text
        int sectorXdiff = Math.Abs(sectorX - Globals.player.sectorX);
        int sectorZdiff = Math.Abs(sectorZ - Globals.player.sectorZ);
        if (sectorXdiff < SpatialHashManager.playerSensorRadius && sectorZdiff < SpatialHashManager.playerSensorRadius)
        {
            foreach (FloatingText ft in Globals.floatingTextList)
            {
                if (!ft.active)
                {
                    // Free-form text in a neutral colour, with the same range check and pooling.
                    ft.Spawn(message, position, Color.Gainsboro);
                    break;
                }
            }
        }
    }


    public static void Update()
    {
        // The previous value stays readable after this reset; anything that wants the flag true
        // for this frame must set it again after Update runs.
        mouseIsOverUiElementLastFrame = mouseIsOverUiElement;
        mouseIsOverUiElement = false;
    }
}
