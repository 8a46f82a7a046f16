/*
 * Holds the three hot bar icons for the teleporter, warhead launcher and drone, and forwards
 * update and draw calls to them. Initialize must run before Update or Draw, since it creates the
 * list and the item references those use. Update passes each icon its cooldown and availability
 * from the player, and Draw renders icons and text in two batches. Left clicks only show messages;
 * every right click plays the UI error sound.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

public static class HotBar
{
    static List<HotBarItem> items;
    static HotBarItem hotBarItemWarhead;
    static HotBarItem hotBarItemTeleport;	
    static HotBarItem hotBarItemDrone;

    public static void Initialize()
    {
        items = new List<HotBarItem>();
        // Icons sit 91 apart on X at the same Y, laid out from the right-bottom anchor.
        hotBarItemTeleport = AddItem(751, 86, 1, "Teleporter", "hotbar-icon-teleport", new ClickEvent(PressTeleportIcon), new ClickEvent(SoundManager.UIError), UiAlignment.RIGHT_BOTTOM);
        hotBarItemWarhead = AddItem(660, 86, 1, "Warhead Launcher", "hotbar-icon-warhead", new ClickEvent(PressWarheadIcon), new ClickEvent(SoundManager.UIError), UiAlignment.RIGHT_BOTTOM);
        hotBarItemDrone = AddItem(569, 86, 1, "Drone", "hotbar-icon-drone", new ClickEvent(PressDroneIcon), new ClickEvent(SoundManager.UIError), UiAlignment.RIGHT_BOTTOM);
    }

    static void PressWarheadIcon()
    {
        if (!Globals.player.warheadLauncher.purchased)
            MessageQueue.AddPriorityBigMessage("Warhead launcher not installed!");
        else
            MessageQueue.AddPriorityBigMessage("Fire warhead bound to: " + InputManager.inputMapSet.GetKeyName(InputAction.WARHEAD) + ".");

        SoundManager.UIError();
    }

    static void PressTeleportIcon()
    {
        SoundManager.UIError();
        MessageQueue.AddPriorityBigMessage("Teleport charge bound to: " + InputManager.inputMapSet.GetKeyName(InputAction.TELEPORT) + ".");
    }

    static void PressDroneIcon()
    {
        if (Globals.player.drone.purchased == false)
        {
            MessageQueue.AddPriorityBigMessage("You do not own a drone!");
        }
        else if (Globals.selectedObject == null)
        {
            MessageQueue.AddPriorityBigMessage("Target something for your drone to follow.");
        }
        else
        {
            // Clearing the selection is what recalls the drone: Drone.MoveAttack returns to Idle
            // once Globals.selectedObject is null.
            Globals.selectedObject = null;
            MessageQueue.AddPriorityBigMessage("Drone returning.");
        }
        SoundManager.UIError();
    }

    // This function adds an item to the list that is passed the correct parameters and initialized with them
    public static HotBarItem AddItem(float pX, float pY, float scale, string name, string textureName, ClickEvent onLeftClickEvent, ClickEvent onRightClickEvent, UiAlignment alignment)
    {
        items.Add(new HotBarItem(pX, pY, scale, name, textureName, onLeftClickEvent, onRightClickEvent, alignment));
        // The new item is the last one in the list, so the caller gets back the item it just
        // added.
        return items[items.Count - 1];
    }

    public static void Update()
    {
        hotBarItemWarhead.UpdateCooldown(Globals.player.warheadLauncher.cooldownTimer, WarheadLauncher.cooldown, Globals.player.warheadLauncher.purchased);
        hotBarItemTeleport.UpdateCooldown(Globals.player.teleportTimer, Globals.player.teleportCoolDown, true);
        // The timer and cooldown are passed as equal values, so only the purchased flag changes
        // this icon's state.
        hotBarItemDrone.UpdateCooldown(1.0f, 1.0f, Globals.player.drone.purchased);

        foreach (HotBarItem item in items)
        {
            item.Update();
        }
    }

    public static void Draw()
    {
        // first render the icons
        Globals.spriteBatch.Begin(sortMode: SpriteSortMode.BackToFront, blendState: BlendState.Additive);
        foreach (HotBarItem item in items)
        {
            item.DrawIcon();
        }
        Globals.spriteBatch.End();

        //then render the text
        Globals.spriteBatch.Begin();
        foreach (HotBarItem item in items)
        {
            item.DrawText();
        }
        Globals.spriteBatch.End();
    }

}
