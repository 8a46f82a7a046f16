/*
 * Shows a scrolling window of at most 14 server entries from a list of any length. firstItemIndex
 * marks the first visible entry. Scrolling moves it by one and re-lays out only the visible
 * entries, and Update and Draw likewise touch only that window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

public class ServerList
{
    //properties---------------------------
    private Vector2 position;
    private List<ServerListItem> serverList;
    private int firstItemIndex;

    private int displayCount = 14;

    //constructors--------------------------
    public ServerList(float px, float py)
    {
        position.X = px;
        position.Y = py;
        serverList = new List<ServerListItem>();

        UpdateUiPositions();
    }

    //methods-------------------------------
    public void InitDummyList()
    {
        // Fills 40 entries named Server 0 to Server 39 with fixed details and the running game
        // version.
        for (int i = 0; i < 40; i++)
        {
            Add("Server " + i.ToString(), "000.000.000.000", "16", "32", Globals.version.ToString());
        }
    }

    public void Add(string name, string ip, string players, string slots, string version)
    {
        serverList.Add(new ServerListItem(name, ip, players, slots, version));
        // Re-lays out after every addition, so a newly visible entry gets a position.
        UpdateUiPositions();
    }

    public void UpdateUiPositions()
    {
        float ySpacing = 60 * UIManager.uiScale;
        // Example: with 40 entries and firstItemIndex 30, entries 30 to 39 are placed, stacked
        // downward from position at 60 scaled pixels apart.
        int lastIndex = (int)MathHelper.Min((firstItemIndex + displayCount), serverList.Count);
        int offSetIndex = 0;

        for (int i = firstItemIndex; i < lastIndex; i++)
        {
            serverList[i].SetPosition(position.X, position.Y + (offSetIndex * ySpacing));
            offSetIndex++;
        }
    }

    public void IncrementDisplay()
    {
        // Scrolling stops once the last entry is visible, so the window never runs past the end of
        // the list.
        if (firstItemIndex + displayCount >= serverList.Count)
        {
            SoundManager.UIError();  //nothing to increment
        }
        else
        {
            firstItemIndex++;
            UpdateUiPositions();
        }
    }

    public void DecrementDisplay()
    {
        if (firstItemIndex == 0)
        {
            SoundManager.UIError();  //nothing to decrement
        }
        else
        {
            firstItemIndex--;
            UpdateUiPositions();
        }
    }

    public void Clear()
    {
        // Resetting the index keeps the window from starting beyond the end of a list that later
        // refills shorter.
        firstItemIndex = 0;
        serverList.Clear();
    }

    public void Update()
    {
        int lastIndex = (int)MathHelper.Min((firstItemIndex + displayCount), serverList.Count);

        for (int i = firstItemIndex; i < lastIndex; i++)
        {
            serverList[i].Update();
        }
    }

    public void Draw()
    {
        int lastIndex = (int)MathHelper.Min((firstItemIndex + displayCount), serverList.Count);

        for (int i = firstItemIndex; i < lastIndex; i++)
        {
            serverList[i].Draw();
        }
    }



}
