/*
 * Shows queued text lines that rise one after another from a start height to an end height, fading
 * in and out near each end. Update starts at most one waiting line per interval and moves every
 * active line up, Draw renders active lines in its own batch, and Reset rewinds everything for a
 * replay.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class ScrollingTextList
{
    private float pX;
    private float startScrollY;
    private float endScrollY;
    private List<ScrollingText> scrollingTextList;
    private int nextScrollItem;
    private float scrollSpeed = 0.02f;
    private float scrollInterval = 3000;
    private float scrollTimer;
    private Color color;
    private SpriteFont font;
    private bool paused;

    public ScrollingTextList(float pX, float startScrollY, float endScrollY, Color color, SpriteFont font)
    {
        // Positions are scaled by UIManager.uiScale and truncated to whole pixels, so every line
        // starts and stops on scaled coordinates.
        this.pX = (int) (pX * UIManager.uiScale);
        this.startScrollY = (int) (startScrollY * UIManager.uiScale);
        this.endScrollY = (int) (endScrollY * UIManager.uiScale);
        this.color = color;
        this.font = font;
        scrollingTextList = new List<ScrollingText>();
        Reset();
    }

    public void AddText(string text)
    {
        scrollingTextList.Add(new ScrollingText(text, this.pX, this.startScrollY));
    }

    public void Reset()
    {
        paused = false;
        // Starting the timer full makes the first unpaused Update begin the first line at once
        // rather than after a whole interval.
        scrollTimer = scrollInterval;
        nextScrollItem = 0;
        foreach (ScrollingText i in scrollingTextList)
        {
            i.position.Y = (int) startScrollY;
            i.active = false;
        }
    }

    public void TogglePause()
    {
        paused = !paused;
    }

    public void Update()
    {
        UpdateTimer();
        UpdateText();
    }

    private void UpdateTimer()
    {
        if (paused || nextScrollItem >= scrollingTextList.Count)
        {
            return;
        }
        else
        {
            scrollTimer += Globals.timeElapsed;

            if (scrollTimer >= scrollInterval)
            {
                // The remainder keeps the overshoot: 2990 plus 20 elapsed gives 3010, so the next
                // count starts at 10. Only one line starts per call, even if several intervals
                // passed.
                scrollTimer %= scrollInterval;
                scrollingTextList[nextScrollItem].BeginScroll();
                nextScrollItem++;
            }
        }
    }

    private void UpdateText()
    {
        if (paused)
        {
            return;
        }

        foreach (ScrollingText i in scrollingTextList)
        {
            if (i.active)
            {
                // Truncating to int floors the height, so any positive step moves at least one
                // unit: 500 minus 0.32 becomes 499.
                i.position.Y = (int) (i.position.Y - scrollSpeed * Globals.timeElapsed);

                if (i.position.Y <= endScrollY)
                {
                    i.EndScroll();
                }
                else
                {
                    // Alpha ramps over the 100 units next to each end: with start 500, end 100 and
                    // Y 450, fromTop is 100 and fromBottom 50, giving 0.5.
                    float fromTop = MathHelper.Clamp(i.position.Y - endScrollY, 0, 100);
                    float fromBottom = MathHelper.Clamp(startScrollY - i.position.Y, 0, 100);
                    float opacityPercent = MathHelper.Min(fromTop, fromBottom);
                    float opacity = opacityPercent * 0.01f;

                    i.color = new Color(0.86f, 0.86f, 0.86f, opacity);
                }
            }
        }
    }

    public void Draw()
    {
        // NonPremultiplied blending lets the alpha set in UpdateText fade the text; the shared
        // batch must not already be begun.
        Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);
        foreach (ScrollingText i in scrollingTextList)
        {
            if (i.active)
            {
                Globals.spriteBatch.DrawString(font, i.text, i.position, i.color);
            }
        }
        Globals.spriteBatch.End();
    }
}
