/*
 * Keeps a vertical list of inventory entries, and each AddItem places its entry one row below the
 * last. Draw renders all images in one additive sprite batch, then all text in a second, default
 * batch.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class InventoryList
{
    Vector2 position;   // Location of first item on list.
    List<InventoryListItem> inventoryList;

    public InventoryList(float px, float py)
    {
        position.X = px;
        position.Y = py;
        inventoryList = new List<InventoryListItem>();
    }

    public InventoryListItem AddItem(float scale, string name, string value, string texName)
    {
        //Y position based on number of items in list.
        float YPosition = inventoryList.Count * 60 * UIManager.uiScale;
        inventoryList.Add(new InventoryListItem(position.X, position.Y + YPosition, scale, name, value, texName));

        return inventoryList[inventoryList.Count - 1];
    }

    public void Update()
    {
        
    }

    public void Draw()
    {
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
        foreach (InventoryListItem item in inventoryList)
        {
            item.DrawImages();
        }
        Globals.spriteBatch.End();

        Globals.spriteBatch.Begin();
        foreach (InventoryListItem item in inventoryList)
        {
            item.DrawText();
        }
        Globals.spriteBatch.End();
    }

}
