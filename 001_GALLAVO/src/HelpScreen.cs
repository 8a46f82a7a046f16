/*
 * Builds the help lines once, then on each Update rewrites the ones that name keys from the
 * current input map before updating the container. Draw only draws the container. Initialize must
 * run first, since it creates the container and the StringBox fields that Update writes to.
 */
using Microsoft.Xna.Framework;

/// <summary>
/// Lists the controls, with the keys as currently bound. HUD shows it from the help icon.
/// Initialize must run before Update or Draw.
/// </summary>
public static class HelpScreen
{
    /// <summary>
    /// Holds every help line, fixed and key-dependent alike. The sBox fields keep what AddLine
    /// returned for the lines Update rewrites.
    /// </summary>
    static UiContainer uiContainer;

    /// <summary>
    /// These ten lines are created with empty text, so a Draw before the first Update shows them
    /// blank.
    /// </summary>
    static StringBox sBoxMove;
    static StringBox sBoxStrafe;
    static StringBox sBoxRotate;
    static StringBox sBoxWeapons;
    static StringBox sBoxTeleport;
    static StringBox sBoxWarhead;
    static StringBox sBoxScan;
    static StringBox sBoxAutoPilot;
    static StringBox sBoxToggleHud;
    static StringBox sBoxToggleGrid;

    public static void Initialize()
    {
        uiContainer = new UiContainer();

        // Rows are 30 units apart. The bound keys are filled in by Update, since they can be
        // rebound on the options screen.
        sBoxMove = AddLine(150, "");
        sBoxStrafe = AddLine(180, "");
        sBoxRotate = AddLine(210, "");
        // Fixed lines keep this text for good, so their return value is dropped.
        AddLine(240, "Fire weapon: hold the left mouse button.");
        sBoxWeapons = AddLine(270, "");
        sBoxTeleport = AddLine(300, "");
        sBoxWarhead = AddLine(330, "");
        AddLine(360, "Select, then interact: right-click a ship, station, jump gate or pickup.");
        sBoxScan = AddLine(390, "");
        sBoxAutoPilot = AddLine(420, "");
        sBoxToggleHud = AddLine(450, "");
        sBoxToggleGrid = AddLine(480, "");
        AddLine(510, "Chat (multiplayer): Enter.");
        AddLine(540, "Close a menu, or log off: Esc.");
        AddLine(570, "Change key binds with the options (gear) icon.");
    }

    /// <summary>
    /// Every line is placed at x 490, left-top aligned, in font12, so only y differs: the move line
    /// sits at y 150 and the last line at y 570.
    /// </summary>
    static StringBox AddLine(float y, string text)
    {
        return uiContainer.AddStringBox(new StringBox(490, y, text, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
    }

    /// <summary>
    /// Asks the input map for the name of the key currently bound to the action, so a rebind shows
    /// up on the next Update.
    /// </summary>
    static string Key(InputAction inputAction)
    {
        return InputManager.inputMapSet.GetKeyName(inputAction);
    }

    /// <summary>
    /// HUD calls this only while help is shown. Every key-dependent string is rebuilt on each call;
    /// for example, the weapons line joins three key names with " / ".
    /// </summary>
    public static void Update()
    {
        sBoxMove.SetText("Move forward / back: " + Key(InputAction.MOVE_FORWARD) + " / " + Key(InputAction.MOVE_BACK) + ".");
        sBoxStrafe.SetText("Strafe left / right: " + Key(InputAction.STRAFE_LEFT) + " / " + Key(InputAction.STRAFE_RIGHT) + ".");
        sBoxRotate.SetText("Turn left / right: " + Key(InputAction.ROTATE_LEFT) + " / " + Key(InputAction.ROTATE_RIGHT) + ".");
        sBoxWeapons.SetText("Select weapon 1 / 2 / 3: " + Key(InputAction.WEAPON_1) + " / " + Key(InputAction.WEAPON_2) + " / " + Key(InputAction.WEAPON_3) + ", or the mouse wheel.");
        sBoxTeleport.SetText("Teleport: hold " + Key(InputAction.TELEPORT) + " to charge, release to jump.");
        sBoxWarhead.SetText("Fire warhead: " + Key(InputAction.WARHEAD) + ".");
        sBoxScan.SetText("Scan the selected object: " + Key(InputAction.SCAN_TARGET) + ".");
        sBoxAutoPilot.SetText("Auto pilot: " + Key(InputAction.AUTO_PILOT) + ".");
        sBoxToggleHud.SetText("Show / hide HUD: " + Key(InputAction.TOGGLE_HUD) + ".");
        sBoxToggleGrid.SetText("Show / hide grid: " + Key(InputAction.TOGGLE_GRID) + ".");

        uiContainer.Update();
    }

    /// <summary>
    /// Draws the lines as Update last set them and changes no text.
    /// </summary>
    public static void Draw()
    {
        uiContainer.Draw();
    }
}
