/*
 * A vertical list of stat rows anchored at a screen point. Rows update and draw in insertion
 * order: images first in an additive back-to-front batch, then all text in a default batch, so the
 * text sits above every image.
 */
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class StatList
{
  Vector2 position;

  List<StatListItem> list;

  public StatList(float px, float py)
  {
    position.X = px;
    position.Y = py;

    list = new List<StatListItem>();
  }

  public StatListItem AddItem(float scale, string name, string value, string texName, ClickEvent clickEvent = null, string toolTip = null)
  {
    // Rows are 60 pixels apart times uiScale; e.g. the third row at uiScale 1 sits 120 pixels
    // below the anchor.
    float offset = list.Count * 60 * UIManager.uiScale;
    list.Add(new StatListItem(position.X, position.Y + offset, scale, name, value, texName, clickEvent, toolTip));
    return list[list.Count - 1];
  }

  public void Update()
  {
    foreach (StatListItem item in list)
    {
      item.Update();
    }
  }

  public void Draw()
  {
    Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
    foreach (StatListItem item in list)
    {
      item.DrawImages();
    }
    Globals.spriteBatch.End();

    Globals.spriteBatch.Begin();
    foreach (StatListItem item in list)
    {
      item.DrawText();
    }
    Globals.spriteBatch.End();
  }
}
