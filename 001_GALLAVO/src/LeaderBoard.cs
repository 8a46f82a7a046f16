/*
 * Shows up to 32 player rows in pages of 14, reusing a fixed pool of entries built once in the
 * constructor. AddEntry fills the pool in order and Clear only resets the fill count. NextPage and
 * PreviousPage move a page index that Update and both draw passes use to pick the slice of entries
 * to touch. Row positions repeat every 14 entries, so each page lays out in the same screen slots.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class LeaderBoard
{
    // Private Members
    private static readonly int maxEntries = 32;
    private static readonly int entriesPerPage = 14;
    private List<LeaderBoardEntry> playerList;
    private Vector2 position;
    public int entries;
    private static float entryHeight;
    private int currentPage;

    public LeaderBoard(float posX, float posY)
    {
        this.position.X = posX;
        this.position.Y = posY;
        this.entries = 0;
        // entryHeight is static, so each new LeaderBoard sets it for all of them from the current
        // UI scale.
        LeaderBoard.entryHeight = 60f * UIManager.uiScale;
        this.currentPage = 0;

        // Init LeaderBoardEntries
        this.playerList = new List<LeaderBoardEntry>();
        for (int i = 0; i < LeaderBoard.maxEntries; i++ )
        {
            LeaderBoardEntry entry = new LeaderBoardEntry();
            // i % 14 puts entries 0, 14 and 28 on the same row, the first row of their pages.
            entry.SetPosition(this.position.X, this.position.Y + ((i % LeaderBoard.entriesPerPage) * LeaderBoard.entryHeight));
            entry.SetText("Player " + i, "200", "999", "10");

            this.playerList.Add(entry);
        }
    }

    public void Clear()
    {
        this.entries = 0;
    }

    public void NextPage()
    {
        // A next page exists only if it would start before the filled count. With 20 entries, page
        // 1 starts at 14 and is allowed, while page 2 would start at 28 and is refused with the
        // error sound.
        int nextPageStartIndex = (this.currentPage+1) * LeaderBoard.entriesPerPage;
        if(nextPageStartIndex < this.entries)
        {
            this.currentPage++;
            SoundManager.ButtonOnClick();
        }
        else
        {
            SoundManager.UIError();
        }
    }

    public void PreviousPage()
    {
        if (this.currentPage > 0)
        {
            this.currentPage--;
            SoundManager.ButtonOnClick();
        }        
        else
        {
            SoundManager.UIError();
        }
    }

    /// <summary>
    /// Entries past the 32nd are dropped without notice.
    /// </summary>
    public void AddEntry(string name, string level, string kills, string arenaScore)
    {
        if (this.entries < LeaderBoard.maxEntries)
        {
            this.playerList[this.entries].SetText(name, level, kills, arenaScore);
            this.entries++;
        }
    }

    public void Update()
    {
        int startPoint = this.currentPage * LeaderBoard.entriesPerPage;
        // Min clamps the last page, so with 20 entries page 1 updates entries 14 to 19.
        int endPoint = Globals.Min(startPoint + LeaderBoard.entriesPerPage, this.entries);
        for (int i = startPoint; i < endPoint; i++)
        {
            this.playerList[i].Update();
        }
    }

    public void Draw()
    {
        this.DrawText();
        this.DrawButtons();
    }

    private void DrawText()
    {
        Globals.spriteBatch.Begin();

        int startPoint = this.currentPage * LeaderBoard.entriesPerPage;
        int endPoint = Globals.Min(startPoint + LeaderBoard.entriesPerPage, this.entries);
        for (int i = startPoint; i < endPoint; i++)
        {
            this.playerList[i].DrawText();
        }

        Globals.spriteBatch.End();
    }

    private void DrawButtons()
    {
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);

        int startPoint = this.currentPage * LeaderBoard.entriesPerPage;
        int endPoint = Globals.Min(startPoint + LeaderBoard.entriesPerPage, this.entries);
        for (int i = startPoint; i < endPoint; i++)
        {
            this.playerList[i].DrawButton();
        }

        Globals.spriteBatch.End();
    }
}
