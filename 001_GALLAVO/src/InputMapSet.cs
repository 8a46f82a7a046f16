/*
 * Owns the list of key bindings shown on the controls screen, one InputMap row per action, each
 * with an edit button. Bindings are loaded from "Keys.txt" in Steam remote storage, or built from
 * defaults and saved when the file is missing. Defaults are also used when the file cannot be
 * parsed. Rebinding is a small state machine: BeginEditingInputMap marks one row,
 * UpdateInputMapping waits until all keys are released, takes the first key held the frame before,
 * then ends editing and saves. The screen positions and the key snapshots are static, so all
 * instances share them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

public class InputMapSet
{
    // Primary Methods.
    #region Primary Methods
    public InputMapSet(float px, float py)
    {
        // basePosition is static, so constructing another InputMapSet moves the rows of every
        // instance. The values are truncated to whole pixels.
        InputMapSet.basePosition.X = (int)px;
        InputMapSet.basePosition.Y = (int)py;

        this.inputMapList = new List<InputMap>(); // List is initialized empty, then loaded from file.
        // Loading comes before layout, because InitUiPositions positions whatever rows are in the
        // list.
        this.InitFromFile();
        this.InitUiPositions();
    }

    public void InitDefaultKeys()
    {
        // The active edit is ended before the list is replaced, so no stale row stays in edit
        // mode.
        this.EndEditingInputMap();

        this.inputMapList = new List<InputMap>(); // List is initialized empty, then loaded with default Keys.
        // Every row is created at the same point; only InitUiPositions spreads them into rows. The
        // add order is both the on-screen order and the line order that SaveToFile writes and
        // LoadFromFile reads by index. The delegates bind to Globals.player now, so the player and
        // its scanner and warhead launcher must already exist.
        this.inputMapList.Add(new InputMap("StrafeLeft", InputAction.STRAFE_LEFT, Keys.A, new EventDelegate(Globals.player.StrafeLeft), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("StrafeRight", InputAction.STRAFE_RIGHT, Keys.D, new EventDelegate(Globals.player.StrafeRight), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("MoveFwd", InputAction.MOVE_FORWARD, Keys.W, new EventDelegate(Globals.player.MoveForward), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("MoveBack", InputAction.MOVE_BACK, Keys.S, new EventDelegate(Globals.player.MoveBack), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("RotateLeft", InputAction.ROTATE_LEFT, Keys.Q, new EventDelegate(Globals.player.TurnLeft), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("RotateRight", InputAction.ROTATE_RIGHT, Keys.E, new EventDelegate(Globals.player.TurnRight), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        // Teleport is the only DOWN_UP binding. It charges up on press and teleports on release;
        // the other rows fire on press only or on release only.
        this.inputMapList.Add(new InputMap("Teleport", InputAction.TELEPORT, Keys.Space, new EventDelegate(Globals.player.TeleportChargeUp), new EventDelegate(Globals.player.Teleport), KeyPressType.DOWN_UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("Warhead", InputAction.WARHEAD, Keys.F, null, new EventDelegate(Globals.player.warheadLauncher.Fire), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("Weapon1", InputAction.WEAPON_1, Keys.D1, null, new EventDelegate(Globals.player.SelectWeapon1), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("Weapon2", InputAction.WEAPON_2, Keys.D2, null, new EventDelegate(Globals.player.SelectWeapon2), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("Weapon3", InputAction.WEAPON_3, Keys.D3, null, new EventDelegate(Globals.player.SelectWeapon3), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("ToggleGrid", InputAction.TOGGLE_GRID, Keys.G, null, new EventDelegate(SpatialHashManager.ToggleGrid), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("ToggleHUD", InputAction.TOGGLE_HUD, Keys.Z, null, new EventDelegate(HUD.ToggleDisplay), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("AutoPilot", InputAction.AUTO_PILOT, Keys.NumLock, null, new EventDelegate(Globals.player.EngageAutoPilot), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
        this.inputMapList.Add(new InputMap("ScanTarget", InputAction.SCAN_TARGET, Keys.X, null, new EventDelegate(Globals.player.scanner.Scan), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
    }

    public void InitFromFile()
    {
        this.EndEditingInputMap();

        this.LoadFromFile();
    }

    public void InitUiPositions()
    {
        // Scales the base position by uiScale. For example, base (100, 200) at scale 1.5 gives
        // (150, 300), with rows 75 pixels apart.
        InputMapSet.position.X = (int)(InputMapSet.basePosition.X * UIManager.uiScale);
        InputMapSet.position.Y = (int)(InputMapSet.basePosition.Y * UIManager.uiScale);

        float rowHeight = 50 * UIManager.uiScale;
        for (int i = 0; i < this.inputMapList.Count; i++)
        {
            this.inputMapList[i].SetPosition(InputMapSet.position.X, InputMapSet.position.Y + i * rowHeight);
        }
    }

    public void BeginEditingInputMap(InputMap inputMapBeingEdited)
    {
        // Only one row edits at a time: every other row is told to end its edit.
        this.inputMapBeingEdited = inputMapBeingEdited;
        this.editingInputMap = true;
        foreach (InputMap inputMap in this.inputMapList)
        {
            if (inputMap != inputMapBeingEdited) // Only one button editing simultaneously.
            {
                inputMap.EndEdit(); 
            }
        }
    }

    public void EndEditingInputMap()
    {
        // The flag is cleared even when no row is being edited.
        this.editingInputMap = false;

        if (this.inputMapBeingEdited != null)
        {
            this.inputMapBeingEdited.EndEdit();
            this.inputMapBeingEdited = null;
        }
    }

    public void Update()
    {
        foreach (InputMap inputMap in this.inputMapList)
        {
            inputMap.Update();
        }
    }

    public void UpdateInputMapping()
    {
        if (this.editingInputMap)
        {
            // Snapshots are taken only while editing, so pressedKeysOld holds the previous edit
            // frame's keys.
            InputMapSet.pressedKeysOld = InputMapSet.pressedKeys;
            InputMapSet.pressedKeys = InputManager.keyboardState.GetPressedKeys();

            // A key is committed only on release, when nothing is held now but something was held
            // last frame. The first entry of last frame's array becomes the new key, the edit
            // ends, and the bindings are saved at once.
            if (InputMapSet.pressedKeys.Length == 0 && InputMapSet.pressedKeysOld.Length > 0)
            {
                this.inputMapBeingEdited.SetKey(InputMapSet.pressedKeysOld[0]);
                this.EndEditingInputMap();
                this.SaveToFile();
            }
        }
    }

    public void UpdateEditButtons()
    {
        foreach (InputMap inputMap in this.inputMapList)
        {
            // Updates only the edit buttons, not the bindings themselves.
            inputMap.buttonEdit.Update();
        }
    }

    public void Draw()
    {
        // Buttons are drawn in an additive back-to-front batch and the text in a second default
        // batch started afterward, so text always lands on top.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
        // Draw buttons (BEHIND).
        foreach (InputMap inputMap in this.inputMapList)
        {
            inputMap.DrawButton();
        }
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin();
        // Draw text (in FRONT).
        foreach (InputMap inputMap in this.inputMapList)
        {
            inputMap.DrawText();
        }
        Globals.spriteBatch.End();
    }
    #endregion

    // Secondary Methods.
    #region Secondary Methods
    public void SaveToFile()
    {
        try
        {
            // Each row becomes a "name key" line. Fifteen rows give 30 whitespace-separated
            // tokens, which is the layout LoadFromFile expects.
            string fileString = "";
            foreach (InputMap inputMap in this.inputMapList)
            {
                fileString += inputMap.name + " " + inputMap.key.ToString() + "\n";
            }

            // A failed cloud save gets a small message, while an exception gets a priority big
            // message.
            if (SteamManager.SaveFileOnRemoteStorage("Keys.txt", fileString) == false)
            {
                MessageQueue.AddSmallMessage("Error saving key config to Steam Cloud.");
            }
        }
        catch
        {
            MessageQueue.AddPriorityBigMessage("Error saving key config!");
        }
    }

    public void LoadFromFile()
    {
        if (SteamManager.FileExists("Keys.txt") == true)
        {
            try
            {
                // The list is replaced before parsing. If any parse or index step throws, the
                // catch rebuilds defaults, so a partly filled list is never kept.
                this.inputMapList = new List<InputMap>(); // List is initialized empty, then loaded with values from file.
                String fileString = SteamManager.GetFileOnRemoteStorage("Keys.txt");
                // Split() with no arguments splits on all whitespace, including newlines, so names
                // sit at even indices and keys at odd ones. Row n reads token 2n+1, so bindings
                // depend on line order and the stored names are ignored. A file with too few
                // tokens throws and falls back to defaults.
                string[] keyArray = fileString.Split();

                this.inputMapList.Add(new InputMap("StrafeLeft", InputAction.STRAFE_LEFT, this.ParseKeyFromString(keyArray[1]), new EventDelegate(Globals.player.StrafeLeft), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("StrafeRight", InputAction.STRAFE_RIGHT, this.ParseKeyFromString(keyArray[3]), new EventDelegate(Globals.player.StrafeRight), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("MoveFwd", InputAction.MOVE_FORWARD, this.ParseKeyFromString(keyArray[5]), new EventDelegate(Globals.player.MoveForward), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("MoveBack", InputAction.MOVE_BACK, this.ParseKeyFromString(keyArray[7]), new EventDelegate(Globals.player.MoveBack), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("RotateLeft", InputAction.ROTATE_LEFT, this.ParseKeyFromString(keyArray[9]), new EventDelegate(Globals.player.TurnLeft), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("RotateRight", InputAction.ROTATE_RIGHT, this.ParseKeyFromString(keyArray[11]), new EventDelegate(Globals.player.TurnRight), null, KeyPressType.DOWN, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("Teleport", InputAction.TELEPORT, this.ParseKeyFromString(keyArray[13]), new EventDelegate(Globals.player.TeleportChargeUp), new EventDelegate(Globals.player.Teleport), KeyPressType.DOWN_UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("Warhead", InputAction.WARHEAD, this.ParseKeyFromString(keyArray[15]), null, new EventDelegate(Globals.player.warheadLauncher.Fire), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("Weapon1", InputAction.WEAPON_1, this.ParseKeyFromString(keyArray[17]), null, new EventDelegate(Globals.player.SelectWeapon1), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("Weapon2", InputAction.WEAPON_2, this.ParseKeyFromString(keyArray[19]), null, new EventDelegate(Globals.player.SelectWeapon2), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("Weapon3", InputAction.WEAPON_3, this.ParseKeyFromString(keyArray[21]), null, new EventDelegate(Globals.player.SelectWeapon3), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("ToggleGrid", InputAction.TOGGLE_GRID, this.ParseKeyFromString(keyArray[23]), null, new EventDelegate(SpatialHashManager.ToggleGrid), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("ToggleHUD", InputAction.TOGGLE_HUD, this.ParseKeyFromString(keyArray[25]), null, new EventDelegate(HUD.ToggleDisplay), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("AutoPilot", InputAction.AUTO_PILOT, this.ParseKeyFromString(keyArray[27]), null, new EventDelegate(Globals.player.EngageAutoPilot), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
                this.inputMapList.Add(new InputMap("ScanTarget", InputAction.SCAN_TARGET, this.ParseKeyFromString(keyArray[29]), null, new EventDelegate(Globals.player.scanner.Scan), KeyPressType.UP, this, "button-edit", InputMapSet.position.X, InputMapSet.position.Y));
            }
            catch
            {
                // After a bad file, defaults are built but not saved, so the bad file stays until
                // the next save.
                this.InitDefaultKeys();
            }
        }
        else
        {
            this.InitDefaultKeys();
            // Saving right away means later runs find the file.
            this.SaveToFile(); // Create initial keys file.
        }
    }

    public Keys ParseKeyFromString(String s)
    {
        // Enum.Parse is case-sensitive and throws on an unknown name, and LoadFromFile's catch
        // handles that.
        Keys key = (Keys)Enum.Parse(typeof(Keys), s);
        return key;
    }

    public string GetKeyName(InputAction inputAction)
    {
        // Returns the first row bound to the action, or "NOT BOUND" if no row matches.
        foreach (InputMap iMap in this.inputMapList)
        {
            if (iMap.inputAction == inputAction)
            {
                return iMap.key.ToString();
            }
        }

        return "NOT BOUND";
    }
    #endregion

    // Data.
    #region Data
    private List<InputMap> inputMapList;
    private static Vector2 basePosition;
    public static Vector2 position;
    public bool editingInputMap;
    private InputMap inputMapBeingEdited;
    /// <summary>
    /// Both snapshots are filled with the keys held when the type is first initialized.
    /// </summary>
    private static Keys[] pressedKeysOld = Keyboard.GetState().GetPressedKeys();
    private static Keys[] pressedKeys = Keyboard.GetState().GetPressedKeys();
    #endregion
}
