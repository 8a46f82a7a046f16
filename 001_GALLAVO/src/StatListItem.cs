using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// One stat row: an optional icon or button at px, the name at px+50 and the value at px+350.
/// </summary>
public class StatListItem
{
    Button button;
    BitMap bitMap;

    StringBox sBoxName;
    StringBox sBoxValue;

    public StatListItem(float px, float py, float scale, string name, string value, string texName, ClickEvent clickEvent, string toolTip)
    {
        this.sBoxName = new StringBox(px + 50, py, name, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 25, 0.0f);
        this.sBoxValue = new StringBox(px + 350, py, value, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 30, 0.0f);

        // A texture with a click event makes a button, and a texture alone makes a bitmap. Without
        // a texture the row is text only, and any click event is ignored.
        if (texName != null && clickEvent != null)
            this.InitButton(px, py, scale, texName, clickEvent, toolTip);
        else if (texName != null)
            this.InitBitMap(scale, px, py, texName);
    }

    //this function sets the location of the bitmap object - it is called when we want to display an image
    private void InitBitMap(float scale, float px, float py, string texName)
    {
        // The parameter order here is scale, px, py, unlike InitButton.
        this.bitMap = new BitMap(px, py, scale, texName, UiAlignment.LEFT_TOP);
    }

    private void InitButton(float px, float py, float scale, string texName, ClickEvent clickEvent, string toolTip)
    {
        this.button = new Button(px, py, scale, texName, toolTip, clickEvent, new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false);
    }

    public void SetName(string newName)
    {
        this.sBoxName.SetText(newName);
    }

    public void SetValue(string newValue)
    {
        this.sBoxValue.SetText(newValue);
    }

    public void SetValue(string newValue, string modifier)
    {
        // The value and modifier are joined by one space, so "12" and "%" become "12 %".
        this.sBoxValue.SetText(newValue + " " + modifier);
    }


    public void Update()
    {
        // Only a button needs per-frame input handling.
        if (this.button != null)
            this.button.Update();
    }

    /// <summary>
    /// Text and images are drawn separately so callers can put them in different sprite batches.
    /// </summary>
    public void DrawText()
    {
        this.sBoxName.Draw();
        this.sBoxValue.Draw();
    }

    public void DrawImages()
    {
        if (this.bitMap != null)
            this.bitMap.Draw();

        if (this.button != null)
            this.button.Draw();
    }
}
