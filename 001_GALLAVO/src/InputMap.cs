/*
 * A key binding that links one keyboard key to down and up callbacks, and shows itself as an
 * editable row in a settings list: a name label, a key label and an edit button. Update compares
 * InputManager's current and previous keyboard states every frame and fires the callbacks
 * according to keyPressType. Clicking the edit button runs BeginEdit, which flags the row as
 * editing and hands it to its InputMapSet. SetKey stores a new key and refreshes the label, and
 * EndEdit clears the flag. Button and text are drawn by separate methods, so they can be drawn in
 * different passes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

public class InputMap {

    public string name;

    public Keys key;

    public EventDelegate onDownEvent;
    public EventDelegate onUpEvent;

    public KeyPressType keyPressType;

    public InputAction inputAction;

    public Button buttonEdit;

    public StringBox stringBoxName;
    public StringBox stringBoxKey;

    bool editing;

    InputMapSet inputMapSet;

    public InputMap(string name, InputAction inputAction, Keys key, EventDelegate onDownEvent, EventDelegate onUpEvent, KeyPressType keyPressType, InputMapSet inputMapSet, string editButtonTextureName, float px, float pY) {

        this.name = name;
        this.inputAction = inputAction;
        this.key = key;
        this.onDownEvent = onDownEvent;
        this.onUpEvent = onUpEvent;
        this.keyPressType = keyPressType;

        this.editing = false;

        this.inputMapSet = inputMapSet;

        // The button's second handler plays the UI error sound. All three widgets start at the
        // same point until SetPosition lays them out.
        buttonEdit = new Button(px, pY, 1.0f, editButtonTextureName, null, new ClickEvent(BeginEdit), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false);
        stringBoxKey = new StringBox(px, pY, key.ToString(), UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0.0f);
        stringBoxName = new StringBox(px, pY, name + ":", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0.0f);
    }

    public void SetKey(Keys key) {

        // Escape is rejected, so the old key stays bound and no typing sound plays.
        if (key == Keys.Escape)
            return;

        this.key = key;
        stringBoxKey.SetText(key.ToString());
        SoundManager.TypeCharacter();
    }

    public void SetPosition(float px, float py) {

        // Fixed column offsets from px: the name at 0, the key text at +125 and the edit button at
        // +220.
        buttonEdit.SetPositionAbsolute(px + 220.0f, py);
        stringBoxKey.SetPositionAbsolute(px + 125.0f, py);
        stringBoxName.SetPositionAbsolute(px, py);
    }

    public void BeginEdit() {

        editing = true;
        inputMapSet.BeginEditingInputMap(this);
    }

    public void EndEdit() {

        editing = false;
    }

    public void Update() {

        // DOWN checks only the previous frame's state, so it fires on every frame after a frame
        // where the key was held. UP fires once, on the frame the key is released: up now and down
        // last frame.
        if (keyPressType == KeyPressType.DOWN) {
            if (InputManager.oldKeyboardState.IsKeyDown(key)) {
                onDownEvent.Invoke();
            }
        }
        else if (keyPressType == KeyPressType.UP) {
            if (InputManager.keyboardState.IsKeyUp(key) && InputManager.oldKeyboardState.IsKeyDown(key)) {
                onUpEvent.Invoke();
            }
        }
        else {
            // Any other press type fires onDownEvent on every held frame and onUpEvent once on
            // release.
            if (InputManager.keyboardState.IsKeyDown(key)) {
                onDownEvent.Invoke();
            }
            else if (InputManager.keyboardState.IsKeyUp(key) && InputManager.oldKeyboardState.IsKeyDown(key)) {
                onUpEvent.Invoke();
            }
        }
    }

    public void DrawButton() {

        buttonEdit.Draw();
    }

    public void DrawText() {

        // While editing, the key label is drawn with "_" passed in. The name label is drawn either
        // way.
        if (editing)
            stringBoxKey.Draw("_");
        else
            stringBoxKey.Draw();

        stringBoxName.Draw();
    }
}
