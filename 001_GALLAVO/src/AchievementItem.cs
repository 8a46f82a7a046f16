using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// One row of the achievement list: an icon, a name, a description and a check box that shows only
/// when the row is complete.
/// </summary>
public class AchievementItem
{
    public string name;
    public string description;
    public bool complete;
    public AchievementObjective objective;  //the criteria for this achievement

    private BitMap bitMapComplete;
    private BitMap bitMapIncomplete;
    private BitMap bitMapCheckBox;
    private StringBox sBoxName;
    private StringBox sBoxDescription;

    private static Color textColorComplete = Color.Gainsboro;
    private static Color textColorIncomplete = Color.Gray;

    public AchievementItem(AchievementObjective objective, string name, string description, 
                            string texComplete, string texIncomplete, 
                            float texScale)
    {
        this.objective = objective;
        this.name = name;
        this.description = description;
        this.complete = false;

        // Both icons sit at the same spot, and DrawImages draws only the one that matches the
        // complete flag.
        bitMapComplete = new BitMap(0, 0, texScale, texComplete, UiAlignment.LEFT_TOP);
        bitMapIncomplete = new BitMap(0, 0, texScale, texIncomplete, UiAlignment.LEFT_TOP);
        bitMapCheckBox = new BitMap(0, 0, 0.25f, "icon-complete", UiAlignment.LEFT_TOP);
        sBoxName = new StringBox(0, 0, name, textColorIncomplete, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 24, 0);
        sBoxDescription = new StringBox(0, 0, description, textColorIncomplete, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 32, 0);
    }

    /// <summary>
    /// Only recolours the text. The icon swap happens in DrawImages, which reads the flag on every
    /// draw.
    /// </summary>
    public void SetComplete(bool complete)
    {
        this.complete = complete;

        if (complete == true)
        {
            sBoxName.SetTextColor(textColorComplete);
            sBoxDescription.SetTextColor(textColorComplete);
        }
        else
        {
            sBoxName.SetTextColor(textColorIncomplete);
            sBoxDescription.SetTextColor(textColorIncomplete);
        }
    }

    public void SetPosition(float px, float py)
    {
        bitMapComplete.SetPositionScaled(px, py);
        bitMapIncomplete.SetPositionScaled(px, py);
        // Column offsets from the row origin are icon 0, name 50, description 380 and check box
        // 770, all passed through SetPositionScaled.
        bitMapCheckBox.SetPositionScaled(px + 770, py);
        sBoxName.SetPositionScaled(px + 50, py);
        sBoxDescription.SetPositionScaled(px + 380, py);
    }

    public void DrawText()
    {
        // Text and images have separate draw calls, so a caller must invoke both DrawText and
        // DrawImages to show a full row.
        sBoxName.Draw();
        sBoxDescription.Draw();
    }

    public void DrawImages()
    {
        if (complete == true)
        {
            bitMapComplete.Draw();
            bitMapCheckBox.Draw();
        }
        else
        {
            bitMapIncomplete.Draw();
        }
    }

}
