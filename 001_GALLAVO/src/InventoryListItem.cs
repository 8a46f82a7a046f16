using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// One inventory row: an icon at px, the name at px+50, the level at px+350 and the value with its
/// unit at px+450. The level column is empty until SetText.
/// </summary>
public class InventoryListItem
{
    BitMap bitMap;

    StringBox sBoxName;
    StringBox sBoxLevel;
    StringBox sBoxValue;

    public InventoryListItem(float px, float py, float scale, string name, string value, string texName)
    {
        this.bitMap = new BitMap(px, py, scale, texName, UiAlignment.LEFT_TOP);
        this.sBoxName = new StringBox(px + 50, py, name, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 25, 0.0f);
        this.sBoxLevel = new StringBox(px + 350, py, "", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 15, 0.0f);
        this.sBoxValue = new StringBox(px + 450, py, value, UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 30, 0.0f);
    }

    /// <summary>
    /// The level reads "Level 5", and the value and unit are joined by one space, e.g. "12 /sec".
    /// </summary>
    public void SetText(string name, string level, string value, string unit)
    {
        this.sBoxName.SetText(name);
        this.sBoxLevel.SetText("Level " + level);
        this.sBoxValue.SetText(value + " " + unit);
    }

    /// <summary>
    /// Text and images are drawn separately so callers can put them in different sprite batches.
    /// </summary>
    public void DrawText()
    {
        this.sBoxName.Draw();
        this.sBoxLevel.Draw();
        this.sBoxValue.Draw();
    }

    public void DrawImages()
    {
        this.bitMap.Draw();
    }
}
