using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Single context menu shown beside a weapon pickup. Only one pickup can be selected at a time, and
/// nothing is drawn or updated unless active is true.
/// </summary>
public static class WeaponContextMenu
{
    public static bool active;

    private static UiContainer uiContainer;

    private static BitMap bitMapFocalPoint;
    private static Button buttonSlot1;
    private static Button buttonSlot2;
    private static Button buttonSlot3;
    private static Button buttonSalvage;

    private static Vector2 focalPoint;

    public static WeaponPickup selectedWeaponPickup;

    /// <summary>
    /// Both Spawn and Update compare the pickup-to-player distance against this value. The menu
    /// refuses to open beyond it and closes once the player drifts past it.
    /// </summary>
    public static float maxDistance = 50000.0f; //50,000 meters

    static float top; //bounds top side
    static float bottom; //bounds bottom side
    static float left; //bounds left side
    static float right; //bounds right side

    public static void Initialize()
    {
        WeaponContextMenu.active = false;

        WeaponContextMenu.selectedWeaponPickup = null;

        WeaponContextMenu.focalPoint = Vector2.Zero;

        WeaponContextMenu.uiContainer = new UiContainer();

        // The click handlers are bound to the Globals.player that exists at this moment, so the
        // player must be created before Initialize runs.
        WeaponContextMenu.buttonSlot1 = WeaponContextMenu.uiContainer.AddButton
            (new Button(0, 0, 1.0f, "context-button-slot-1", "Place in Weapon Slot 1.",
                new ClickEvent(Globals.player.SlotWeapon1), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        WeaponContextMenu.buttonSlot2 = WeaponContextMenu.uiContainer.AddButton
            (new Button(0, 0, 1.0f, "context-button-slot-2", "Place in Weapon Slot 2.",
                new ClickEvent(Globals.player.SlotWeapon2), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        WeaponContextMenu.buttonSlot3 = WeaponContextMenu.uiContainer.AddButton
            (new Button(0, 0, 1.0f, "context-button-slot-3", "Place in Weapon Slot 3.",
                new ClickEvent(Globals.player.SlotWeapon3), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        WeaponContextMenu.buttonSalvage = WeaponContextMenu.uiContainer.AddButton
            (new Button(0, 0, 1.0f, "context-button-salvage", "Salvage for Neuralium.",
                new ClickEvent(Globals.player.SalvageWeapon), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));

        WeaponContextMenu.bitMapFocalPoint = WeaponContextMenu.uiContainer.AddBitMap(new BitMap(0, 0, 1.0f, "context-focal-point", UiAlignment.LEFT_TOP));
    }

    /// <summary>
    /// The bounds are fixed until the next Spawn and do not follow the cursor. With uiScale 1,
    /// focal point (400,300), bitmap width 64 and a 200x40 salvage button, this gives left 368,
    /// right 632, top 268 and bottom 605.
    /// </summary>
    private static void CalculateBounds()
    {
        WeaponContextMenu.left = WeaponContextMenu.focalPoint.X - (WeaponContextMenu.bitMapFocalPoint.width * 0.50f);
        WeaponContextMenu.right = WeaponContextMenu.focalPoint.X + (WeaponContextMenu.bitMapFocalPoint.width * 0.50f) + WeaponContextMenu.buttonSalvage.width;
        // The top edge uses the bitmap's width, which matches the vertical offset used when the
        // focal bitmap is placed in Spawn.
        WeaponContextMenu.top = WeaponContextMenu.focalPoint.Y - (WeaponContextMenu.bitMapFocalPoint.width * 0.50f);
        WeaponContextMenu.bottom = WeaponContextMenu.focalPoint.Y + (265) * UIManager.uiScale + WeaponContextMenu.buttonSalvage.height;
    }

    public static void Spawn(WeaponPickup pickedWeaponPickup)
    {
        float dist = Vector3.Distance(pickedWeaponPickup.position, Globals.player.position);

        if (dist > WeaponContextMenu.maxDistance)
        {
            MessageQueue.AddPriorityBigMessage("Fly closer to interact with that neuralium isotope.");
            return;
        }

        WeaponContextMenu.active = true;

        WeaponContextMenu.selectedWeaponPickup = pickedWeaponPickup;

        // Update despawns this menu whenever a HUD menu other than NONE, SYSTEM_RADAR or
        // SCAN_SCREEN is open.
        HUD.CloseCurrentMenu();

        SoundManager.UIMenuPresent();

        WeaponContextMenu.focalPoint.X = InputManager.mouseState.X;
        WeaponContextMenu.focalPoint.Y = InputManager.mouseState.Y;

        // This centres the focal bitmap on the cursor, using half its width on both axes.
        WeaponContextMenu.bitMapFocalPoint.SetPositionAbsolute
            (WeaponContextMenu.focalPoint.X - WeaponContextMenu.bitMapFocalPoint.width * 0.50f, WeaponContextMenu.focalPoint.Y - WeaponContextMenu.bitMapFocalPoint.width * 0.50f);

        // This must run after focalPoint is set from the mouse, or the bounds would stay around
        // the previous spawn position.
        WeaponContextMenu.CalculateBounds();

        // The buttons sit just right of the focal bitmap, stacked 45 scaled units apart (40, 85,
        // 130, 175). They end inside the 265-unit bottom margin plus the salvage height.
        WeaponContextMenu.buttonSlot1.SetPositionAbsolute
            (WeaponContextMenu.focalPoint.X + (WeaponContextMenu.bitMapFocalPoint.width * 0.50f), WeaponContextMenu.focalPoint.Y + (40 * UIManager.uiScale));
        WeaponContextMenu.buttonSlot2.SetPositionAbsolute
            (WeaponContextMenu.focalPoint.X + (WeaponContextMenu.bitMapFocalPoint.width * 0.50f), WeaponContextMenu.focalPoint.Y + (85 * UIManager.uiScale));
        WeaponContextMenu.buttonSlot3.SetPositionAbsolute
            (WeaponContextMenu.focalPoint.X + (WeaponContextMenu.bitMapFocalPoint.width * 0.50f), WeaponContextMenu.focalPoint.Y + (130 * UIManager.uiScale));
        WeaponContextMenu.buttonSalvage.SetPositionAbsolute
            (WeaponContextMenu.focalPoint.X + (WeaponContextMenu.bitMapFocalPoint.width * 0.50f), WeaponContextMenu.focalPoint.Y + (175 * UIManager.uiScale));
    }

    /// <summary>
    /// Only the active flag is cleared, so selectedWeaponPickup keeps its last value.
    /// </summary>
    public static void DeSpawn()
    {
        WeaponContextMenu.active = false;

        SoundManager.UIMenuHide();
    }

    public static bool MouseIsOffMenu()
    {
        // The comparisons are strict, so a cursor exactly on an edge still counts as on the menu.
        if (InputManager.mouseState.X < WeaponContextMenu.left ||
            InputManager.mouseState.X > WeaponContextMenu.right ||
            InputManager.mouseState.Y < WeaponContextMenu.top ||
            InputManager.mouseState.Y > WeaponContextMenu.bottom)
            return true;

        return false;
    }

    public static void Update()
    {
        // The checks run in order: missing pickup, foreign HUD menu, range, then cursor. Button
        // clicks are processed only when all of them pass.
        if (!WeaponContextMenu.active)
            return;

        //HANDLE invalid context menu
        if (selectedWeaponPickup == null)
        {
            WeaponContextMenu.DeSpawn();
            return;
        }

        if (HUD.hudMenu != HUDMenu.NONE &&
            HUD.hudMenu != HUDMenu.SYSTEM_RADAR &&
            HUD.hudMenu != HUDMenu.SCAN_SCREEN)
        {
            WeaponContextMenu.DeSpawn();
            return;
        }

        float dist = Vector3.Distance(WeaponContextMenu.selectedWeaponPickup.position, Globals.player.position);

        if (dist > WeaponContextMenu.maxDistance)
        {
            // Moving out of range also resets the HUD menu to NONE, which the other close paths do
            // not do.
            HUD.hudMenu = HUDMenu.NONE;

            WeaponContextMenu.DeSpawn();

            return;
        }

        // Moving the cursor outside the bounds is how the menu closes without choosing an option.
        if (WeaponContextMenu.MouseIsOffMenu())
        {
            WeaponContextMenu.DeSpawn();

            return;
        }

        WeaponContextMenu.uiContainer.Update();
    }

    public static void Draw()
    {
        if (!WeaponContextMenu.active)
            return;

        WeaponContextMenu.uiContainer.Draw();
    }
}
