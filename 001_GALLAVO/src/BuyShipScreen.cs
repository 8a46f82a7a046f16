/*
 * Runs the station shop screen, where the player trades their current ship for one of the two
 * ships a station sells, or buys a drone or a warhead launcher. Initialize must run before the
 * rest: it builds the static UI container with its buy buttons and text boxes, and it sets up
 * three 3D viewports. UpdateStationInventory fills in the ship stat texts, and Update refreshes
 * the station name, faction and credits on each call. Both Update and Draw set HUD.hudMenu to NONE
 * and stop when no station is selected. Draw spins the current ship and both ships for sale in
 * their viewports, then draws the UI over them. All state is static and shared by the whole
 * screen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public static class BuyShipScreen
{
    /// <summary>
    /// Set only by UpdateStationInventory and used only to build the stat texts. Draw reads the
    /// station's sale indices directly instead.
    /// </summary>
    static Ship shipForSale1;
    static Ship shipForSale2;
    static Ship shipPlayer;

    static UiContainer uiContainer;
    static StringBox sBoxStationName;
    static StringBox sBoxStationFaction;
    static StringBox sBoxCurrentShipName;
    static StringBox sBoxAvailableItems;
    static StringBox sBoxAvailableShipName1;
    static StringBox sBoxAvailableShipName2;

    /// <summary>
    /// Pixel rectangles for the 3D previews. Draw renders the current ship in viewPort1, sale ship
    /// 1 in viewPort2 and sale ship 2 in viewPort3.
    /// </summary>
    static Viewport viewPort1;
    static Viewport viewPort2;
    static Viewport viewPort3;
    /// <summary>
    /// One spin angle in radians shared by all three previews. Each DrawShip call advances it, so
    /// it moves three times per Draw.
    /// </summary>
    static float shipRotation = 0f;

    static Model weaponModel;

    /// <summary>
    /// Offsets from the player position for the three weapon models. DrawWeapon applies them before
    /// the Y rotation, so X sets how far each model swings out and Y keeps it 5600 units below.
    /// </summary>
    static Vector3 TBdrawOffset1 = new Vector3(-6000f, -5600f, 0f);
    static Vector3 TBdrawOffset2 = new Vector3(0f, -5600f, 0f);
    static Vector3 TBdrawOffset3 = new Vector3(6000f, -5600f, 0f);

    public static void Initialize()
    {
        uiContainer = new UiContainer();

        uiContainer.AddBitMap(new BitMap(455f, 50f, 1f, "decor-buy-ships-center", UiAlignment.LEFT_TOP));

        // The two small buy buttons sit at the same heights (200 and 400) as the item description
        // boxes added below them. Each one calls BuyWarheadLauncher or BuyDrone.
        uiContainer.AddButton(new Button(910f ,200f, 0.25f, "icon-buy", null, BuyWarheadLauncher, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(910f, 400f, 0.25f, "icon-buy", null, BuyDrone, SoundManager.UIError, UiAlignment.LEFT_TOP, false));

        uiContainer.AddButton(new Button(460f, 968f, 1f, "button-buy-1", "Purchase ship.", BuyShip1, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(1116f, 968f, 1f, "button-buy-2", "Purchase ship.", BuyShip2, SoundManager.UIError, UiAlignment.LEFT_TOP, false));

        uiContainer.AddStringBox(new StringBox(960f, 200f, "Purchase Warhead Launcher" + Environment.NewLine + "- 50,000 credits" + Environment.NewLine + "- requires level 50" + Environment.NewLine + "- consumes neuralium", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));
        uiContainer.AddStringBox(new StringBox(960f, 400f, "Purchase autonomous Drone" + Environment.NewLine + "- 100,000 credits" + Environment.NewLine + "- requires level 100", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));

        // These boxes are kept in fields so that UpdateStationInventory and Update can rewrite
        // their text later. The static description boxes above are not kept.
        sBoxStationName  = uiContainer.AddStringBox(new StringBox(800, 65, "Station: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));
        sBoxStationFaction = uiContainer.AddStringBox(new StringBox(800, 90, "Faction: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));
        sBoxCurrentShipName = uiContainer.AddStringBox(new StringBox(470, 130, "Current Ship: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));
        sBoxAvailableItems = uiContainer.AddStringBox(new StringBox(910, 130, "Available Items:", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));

        sBoxAvailableShipName1 = uiContainer.AddStringBox(new StringBox(470, 595, "Available Ship:", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));
        sBoxAvailableShipName2 = uiContainer.AddStringBox(new StringBox(910, 595, "Available Ship:", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false));

        viewPort1 = new Viewport();
        // Layout coordinates are multiplied by uiScale because Viewport fields are in pixels. Each
        // viewport's corner matches the text box it sits under, and each side is 400 layout units.
        viewPort1.Width = (int)(400f * UIManager.uiScale);
        viewPort1.Height = (int)(400f * UIManager.uiScale);
        viewPort1.X = (int)(470f * UIManager.uiScale);
        viewPort1.Y = (int)(130 * UIManager.uiScale);
        
        viewPort2 = new Viewport();
        viewPort2.Width = (int)(400f * UIManager.uiScale);
        viewPort2.Height = (int)(400f * UIManager.uiScale);
        viewPort2.X = (int)(470 * UIManager.uiScale);
        viewPort2.Y = (int)(595f * UIManager.uiScale);

        viewPort3 = new Viewport();
        viewPort3.Width = (int)(400 * UIManager.uiScale);
        viewPort3.Height = (int)(400 * UIManager.uiScale);
        viewPort3.X = (int)(910 * UIManager.uiScale);
        viewPort3.Y = (int)(595f * UIManager.uiScale);

        InitWeaponModel();
    }

    /// <summary>
    /// Looks up the weapon model only while the field is still null, so calling Initialize again
    /// keeps the same reference.
    /// </summary>
    private static void InitWeaponModel()
    {
        if (weaponModel == null)
        {
            weaponModel = ModelMgr.GetRefToModelByName("weapon-01");
        }
    }

    /// <summary>
    /// Reads the station from Globals.selectedObject. It does nothing when that object is not a
    /// Station, and the texts then keep their previous values. The sale texts pass true to
    /// ToStringStoreStats, and the current-ship text uses that method's default.
    /// </summary>
    public static void UpdateStationInventory()
    {
        Station station = Globals.selectedObject as Station;
        if (station != null)
        {
            shipForSale1 = Globals.playerShipArchetypesList[station.shipForSale1];
            shipForSale2 = Globals.playerShipArchetypesList[station.shipForSale2];
            shipPlayer = Globals.playerShipArchetypesList[Globals.player.shipIndex];

            sBoxAvailableShipName1.SetText(shipForSale1.ToStringStoreStats(true));
            sBoxAvailableShipName2.SetText(shipForSale2.ToStringStoreStats(true));
            sBoxCurrentShipName.SetText(shipPlayer.ToStringStoreStats());
        }
    }

    /// <summary>
    /// Trades the current ship for the station's first sale ship. The trade-in is half the current
    /// ship's price, truncated to an int. Example: new ship 100,000 and current ship 30,000 give a
    /// trade-in of 15,000 and a cost of 85,000. A new ship at 20,000 against a current ship at
    /// 60,000 gives -10,000, which is clamped to 0, so the player pays nothing and gets nothing
    /// back.
    /// </summary>
    public static void BuyShip1()
    {
        int shipIndex = StationContextMenu.selectedStation.shipForSale1;
        int cost = Globals.playerShipArchetypesList[shipIndex].price;

        // Runs before any credits change, so picking the ship you already fly costs nothing.
        if (shipIndex == Globals.player.shipIndex)
        {
            MessageQueue.AddPrioritySmallMessage("You currently own that ship!");
            SoundManager.UIError();
            return;
        }

        int oldShipIndex = Globals.player.shipIndex;
        int oldShipValue = (int)((float)Globals.playerShipArchetypesList[oldShipIndex].price * 0.5f);

        cost -= oldShipValue;

        if (cost < 0) { cost = 0; }

        // The test uses >=, so holding exactly the cost is enough.
        if (Globals.player.credits >= cost)
        {
            Globals.player.credits -= cost;
            Globals.player.ChangeShip(shipIndex);

            SoundManager.BuyShip();

            // In multiplayer the new ship and credit total are sent out right after the change.
            if (StateManager.gameState == State.inSpaceMP)
            {
                NetworkManager.SendDetailedUpdate();
            }
        }
        else
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("Insufficient funds!!!");
        }
    }

    /// <summary>
    /// Does the same as BuyShip1 for the station's second sale ship. A pricing change has to be
    /// made in both methods.
    /// </summary>
    public static void BuyShip2()
    {
        int shipIndex = StationContextMenu.selectedStation.shipForSale2;
        int cost = Globals.playerShipArchetypesList[shipIndex].price;

        if (shipIndex == Globals.player.shipIndex)
        {
            MessageQueue.AddPrioritySmallMessage("You currently own that ship!");
            SoundManager.UIError();
            return;
        }

        int oldShipIndex = Globals.player.shipIndex;
        int oldShipValue = (int)((float)Globals.playerShipArchetypesList[oldShipIndex].price * 0.5f);

        cost -= oldShipValue;

        if (cost < 0) { cost = 0; }

        if (Globals.player.credits >= cost)
        {
            Globals.player.credits -= cost;
            Globals.player.ChangeShip(shipIndex);

            SoundManager.BuyShip();

            if (StateManager.gameState == State.inSpaceMP)
            {
                NetworkManager.SendDetailedUpdate();
            }
        }
        else
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("Insufficient funds!!!");
        }
    }

    /// <summary>
    /// The checks run in order: already owned, then level 100, then credits. Each failure plays the
    /// error sound, shows a message and leaves credits untouched.
    /// </summary>
    public static void BuyDrone()
    {
        if (Globals.player.drone.purchased)
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("You already own a Drone!");
            return;
        }

        if (Globals.player.level < 100)
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("Level 100 required to purchase a Drone!");
            return;
        }

        // Drone.price is static, so every drone costs the same.
        if (Globals.player.credits >= Drone.price)
        {
            Globals.player.credits -= Drone.price;
            Globals.player.drone.Purchase();

            if (StateManager.gameState == State.inSpaceMP)
            {
                NetworkManager.SendDetailedUpdate();
            }

        }
        else
        {
            SoundManager.UIError();
            MessageQueue.AddPrioritySmallMessage("Insufficient funds!!!");
        }
    }

    /// <summary>
    /// Passes the whole purchase to the launcher's own Purchase method.
    /// </summary>
    public static void BuyWarheadLauncher()
    {
        Globals.player.warheadLauncher.Purchase();
    }

    /// <summary>
    /// The null check has to come first because the lines below dereference selectedStation.
    /// Leaving maxDistance also plays the hide sound before closing the menu.
    /// </summary>
    public static void Update()
    {
        if (StationContextMenu.selectedStation == null)
        {
            HUD.hudMenu = HUDMenu.NONE;
            return;
        }

        float distance = Vector3.Distance(StationContextMenu.selectedStation.position, Globals.player.position);
        if (distance > StationContextMenu.maxDistance)
        {
            HUD.hudMenu = HUDMenu.NONE;
            SoundManager.UIMenuHide();
            return;
        }

        sBoxStationName.SetText("Location: " + StationContextMenu.selectedStation.name + " [" + ZoneManager.currentZone.name + "]");
        // The player's credit total is shown on the faction line and refreshed on each call.
        sBoxStationFaction.SetText("Faction: " + StationContextMenu.selectedStation.faction.ToString() + "  Credits: " + Globals.player.credits.ToString());

        uiContainer.Update();
    }

    /// <summary>
    /// Draws the given model at the player's position, using the chase camera's view and
    /// projection, into the given viewport. It draws the three weapon models first.
    /// </summary>
    static void DrawShip(Viewport viewPort, Model shipModel)
    {
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = viewPort;        

        Vector3 pos = Globals.player.position;

        shipRotation += Globals.timeElapsed * 0.0002f;
        // Wraps the angle at one full turn (2π radians). With timeElapsed at 16 the angle grows by
        // 0.0032 per call.
        shipRotation %= 6.28318548f;        

        DrawWeapon(TBdrawOffset1);
        DrawWeapon(TBdrawOffset2);
        DrawWeapon(TBdrawOffset3);
        
        foreach (ModelMesh mesh in shipModel.Meshes)
        {
            foreach (Effect effect in mesh.Effects)
            {
                BasicEffect be = effect as BasicEffect;

                // EnableDefaultLighting turns on three directional lights. Switching off lights 1
                // and 2 leaves only light 0.
                be.EnableDefaultLighting();
                be.PreferPerPixelLighting = true;
                be.DirectionalLight1.Enabled = false;
                be.DirectionalLight2.Enabled = false;

                be.Projection = Globals.chaseCamera.projectionMatrix;
                be.View = Globals.chaseCamera.viewMatrix;
                // Scales by 50, spins about Y, then moves to the player position, so the model
                // turns in place.
                be.World = Matrix.CreateScale(50f) * Matrix.CreateRotationY(shipRotation) * Matrix.CreateTranslation(pos);
            }

            mesh.Draw();
        }
    }

    /// <summary>
    /// Translates by the offset before rotating, so the model circles the player. For example,
    /// TBdrawOffset1 traces a circle of radius 6000 in XZ at 5600 below, while TBdrawOffset2 only
    /// spins in place.
    /// </summary>
    static void DrawWeapon(Vector3 offset)
    {
        foreach (ModelMesh mesh in weaponModel.Meshes)
        {
            foreach (Effect effect in mesh.Effects)
            {
                BasicEffect be = effect as BasicEffect;

                be.EnableDefaultLighting();
                be.PreferPerPixelLighting = true;
                be.DirectionalLight1.Enabled = false;
                be.DirectionalLight2.Enabled = false;

                be.Projection = Globals.chaseCamera.projectionMatrix;
                be.View = Globals.chaseCamera.viewMatrix;
                be.World = Matrix.CreateScale(150f) * Matrix.CreateTranslation(offset) * Matrix.CreateRotationY(shipRotation) * Matrix.CreateTranslation(Globals.player.position);
            }

            mesh.Draw();
        }
    }

    public static void Draw()
    {
        if (StationContextMenu.selectedStation == null)
        {
            HUD.hudMenu = HUDMenu.NONE;
            return;
        }

        int shipForSaleIndex1 = StationContextMenu.selectedStation.shipForSale1;
        int shipForSaleIndex2 = StationContextMenu.selectedStation.shipForSale2;

        // Saves the full-screen viewport so it can be restored before the 2D UI is drawn.
        Viewport defaultViewPort = Globals.graphicsDevMgr.GraphicsDevice.Viewport;
        // Opaque blending and default depth testing are set so the 3D models draw with correct
        // occlusion.
        Globals.graphicsDevMgr.GraphicsDevice.BlendState = BlendState.Opaque;
        Globals.graphicsDevMgr.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        
        DrawShip(viewPort1, Globals.player.ship.model);
        DrawShip(viewPort2, Globals.playerShipArchetypesList[shipForSaleIndex1].model);
        DrawShip(viewPort3, Globals.playerShipArchetypesList[shipForSaleIndex2].model);
         
        // Restores the viewport before the UI is drawn so the UI is not clipped to the last
        // preview rectangle.
        Globals.graphicsDevMgr.GraphicsDevice.Viewport = defaultViewPort;
        uiContainer.Draw();
    }
}
