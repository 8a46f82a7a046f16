using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// All achievements, in the order they were added, which is also their id. Shows a window of
/// displayCount rows starting at firstItemIndex; the mouse wheel moves the window one row per
/// frame.
/// </summary>
public class AchievementList
{
    private Vector2 position;   // Location of first row shown.
    private List<AchievementItem> achievementList;
    private int firstItemIndex;

    private int displayCount = 14;

    public AchievementList(int x, int y)
    {
        position.X = x;
        position.Y = y;
        achievementList = new List<AchievementItem>();
    }

    public void Add(AchievementObjective objective, string name, string description,
                    string texComplete, string texIncomplete, float texScale)
    {
        achievementList.Add(new AchievementItem(objective, name, description, texComplete, texIncomplete, texScale));
        UpdateUiPositions();
    }

    public string GetName(int id)
    {
        return achievementList[id].name;
    }

    public bool IsComplete(int id)
    {
        return achievementList[id].complete;
    }

    public void SetComplete(int id)
    {
        achievementList[id].SetComplete(true);
    }

    /// <summary>
    /// Rows are 60 apart before uiScale, as in the other lists; SetPosition applies uiScale.
    /// </summary>
    private void UpdateUiPositions()
    {
        int lastIndex = (int)MathHelper.Min((firstItemIndex + displayCount), achievementList.Count);
        int offSetIndex = 0;

        for (int i = firstItemIndex; i < lastIndex; i++)
        {
            achievementList[i].SetPosition(position.X, position.Y + (offSetIndex * 60));
            offSetIndex++;
        }
    }

    public void Update()
    {
        if (InputManager.mouseState.ScrollWheelValue > InputManager.oldMouseState.ScrollWheelValue)
        {
            if (firstItemIndex > 0)
            {
                firstItemIndex--;
                UpdateUiPositions();
            }
        }
        else if (InputManager.mouseState.ScrollWheelValue < InputManager.oldMouseState.ScrollWheelValue)
        {
            if (firstItemIndex + displayCount < achievementList.Count)
            {
                firstItemIndex++;
                UpdateUiPositions();
            }
        }
    }

    public void Draw()
    {
        int lastIndex = (int)MathHelper.Min((firstItemIndex + displayCount), achievementList.Count);

        // Images are drawn in an additive batch, and text in a separate default batch afterwards.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
        for (int i = firstItemIndex; i < lastIndex; i++)
        {
            achievementList[i].DrawImages();
        }
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin();
        for (int i = firstItemIndex; i < lastIndex; i++)
        {
            achievementList[i].DrawText();
        }
        Globals.spriteBatch.End();
    }
}
