/*
 * A hotbar button that reflects an ability's cooldown. UpdateCooldown stores the timer, the
 * cooldown and the installed flag and rewrites the tooltip and countdown text. DrawIcon dims the
 * icon while it is cooling, uninstalled or hovered, and DrawText shows the seconds left only while
 * cooling.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public class HotBarItem : Button
{
    private string name;

    private float timer;
    private float cooldown;

    private StringBox sBoxCooldown;

    private bool available;

    public HotBarItem(float pX, float pY, float scale, string name, string textureName,
        ClickEvent onLeftClickEvent, ClickEvent onRightClickEvent, UiAlignment alignment)
    {
        this.position.X = pX;
        this.position.Y = pY;
        this.name = name;
        this.scale = scale;
        this.toolTip = toolTip;
        this.onLeftClickEvent = onLeftClickEvent;
        this.onRightClickEvent = onRightClickEvent;
        this.alignment = alignment;

        // The countdown box sits 8 pixels left of and 4 pixels above the icon position; its
        // initial name text is replaced once UpdateCooldown sees the item installed.
        sBoxCooldown = new StringBox(pX - 8, pY - 4, name, Color.Red, FontMgr.font14, alignment, false, false, 4, 0);

        InitTexture(textureName);

        Align();
    }

    public void UpdateCooldown(float timer, float cooldown, bool available)
    {
        this.available = available;

        // When the item is not installed, the method returns before storing timer and cooldown, so
        // those keep the values from the last installed call.
        if (available == false)
        {
            this.toolTip = name + " [Not Installed]";
            return;
        }

        this.timer = timer;
        this.cooldown = cooldown;

        // Milliseconds left are truncated to whole seconds: cooldown 5000 and timer 1200 leave
        // 3800 ms, shown as 3, so the last second before ready shows 0.
        int secondsLeft = (int)((cooldown - timer) * 0.001f);

        if (timer < cooldown)
        {
            this.toolTip = name + " [Not Ready]";
            sBoxCooldown.SetText(secondsLeft.ToString());
        }
        else
        {
            this.toolTip = name + " [Ready]";
            sBoxCooldown.SetText("0");
        }

    }

    public void DrawIcon()
    {
        if ((timer < cooldown) || (available == false))
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.DimGray, 0.0f, origin, UIManager.uiScale * scale,
                SpriteEffects.None, 0.0f);
        }
        else
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.White, 0.0f, origin, UIManager.uiScale * scale,
               SpriteEffects.None, 0.0f);
        }

        // Hovering draws a second dim copy over the icon, which darkens it further.
        if (mouseIsOver == true)
        {
            Globals.spriteBatch.Draw(texture, position, null, Color.DimGray, 0.0f, origin, UIManager.uiScale * scale,
               SpriteEffects.None, 0.0f);
        }
    }

    public void DrawText()
    {
        if (timer < cooldown)
        {
            sBoxCooldown.Draw();
        }
    }
}
