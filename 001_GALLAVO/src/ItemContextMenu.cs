using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


/// <summary>
/// Static menu that opens at the mouse over a clicked item pickup, with Install and Salvage
/// buttons. It stays open only while the cursor is inside its bounds, the player is within
/// maxDistance, and the HUD shows no menu, the system radar or the scan screen.
/// </summary>
class ItemContextMenu
{
    public static bool active;
    private static UiContainer uiContainer;
    private static BitMap bitMapFocalPoint;
    private static Button buttonEquip;
    private static Button buttonSalvage;
    private static Vector2 focalPoint;
    public static ItemPickup selectedItemPickup;
    /// <summary>
    /// Compared with Vector3.Distance between the pickup and the player, both when the menu opens
    /// and on every Update.
    /// </summary>
    public static float maxDistance = 50000;

    //Calculate the bounds by predefining the width and height with a focal point
    private static float top;
    private static float bottom;
    private static float left;
    private static float right;

    public static void Initialize()
    {

        active = false;
        selectedItemPickup = null;
        focalPoint = Vector2.Zero;

        uiContainer = new UiContainer();
        buttonEquip = uiContainer.AddButton(new Button(0, 0, 1.0f, "context-button-install", "Install this item.", new ClickEvent(InstallItem), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        buttonSalvage = uiContainer.AddButton(new Button(0, 0, 1.0f, "context-button-salvage", "Salvage item for credits.", new ClickEvent(SalvageItem), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        bitMapFocalPoint = uiContainer.AddBitMap(new BitMap(0, 0, 1.0f, "context-focal-point", UiAlignment.LEFT_TOP));
    }

    private static void CalculateBounds()
    {
        // The hit area for MouseIsOffMenu runs from half the focal icon's width left of and above
        // the mouse, to the right edge of the buttons and the bottom of the salvage button. The
        // icon width is also used vertically. Example: a 64 px icon with the mouse at (500,300)
        // gives left 468 and top 268.
        left = focalPoint.X - (bitMapFocalPoint.width * 0.5f);
        right = focalPoint.X + bitMapFocalPoint.width * 0.5f + buttonSalvage.width;

        top = focalPoint.Y - (bitMapFocalPoint.width * 0.5f);
        bottom = focalPoint.Y + (265.0f * UIManager.uiScale) + buttonSalvage.height;
    }

    public static void Spawn(ItemPickup pickedItemPickup)
    {
        //See if it's close enough, if so, do the context menu. If not display a small message.
        float distance = Vector3.Distance(pickedItemPickup.position, Globals.player.position);
        // When too far away, only the message is shown and the menu state is left unchanged.
        if (distance > maxDistance)
        {
            MessageQueue.AddPriorityBigMessage("Fly closer to pick up that item.");
            return;
        }

        active = true;
        selectedItemPickup = pickedItemPickup;
        HUD.CloseCurrentMenu();//this will displace the current invQuickRef menu.
        SoundManager.UIMenuPresent();
        focalPoint.X = InputManager.mouseState.X;
        focalPoint.Y = InputManager.mouseState.Y;
        // Centres the focal icon on the mouse.
        bitMapFocalPoint.SetPositionAbsolute(focalPoint.X - (bitMapFocalPoint.width * 0.5f), focalPoint.Y - (bitMapFocalPoint.width * 0.5f));

        // Must come after focalPoint is taken from the mouse, because the bounds are measured from
        // it.
        CalculateBounds();

        // The buttons sit right of the focal icon, 85 and 130 scaled units below the mouse.
        buttonEquip.SetPositionAbsolute(focalPoint.X + (bitMapFocalPoint.width * 0.5f), focalPoint.Y + (85.0f * UIManager.uiScale));
        buttonSalvage.SetPositionAbsolute(focalPoint.X + (bitMapFocalPoint.width * 0.5f), focalPoint.Y + (130.0f * UIManager.uiScale));
    }

    public static void DeSpawn()
    {
        active = false;
        SoundManager.UIMenuHide();
    }

    public static bool MouseIsOffMenu()
    {
        if ((InputManager.mouseState.X < left)
            || (InputManager.mouseState.X > right)
            || (InputManager.mouseState.Y < top)
            || (InputManager.mouseState.Y > bottom))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public static void Update()
    {
        // Checked in order: no selection, another HUD menu open, player too far, cursor outside
        // the bounds. The first that applies closes the menu and skips button handling.
        if (active == false) return;

        //If no item selected, return
        if (selectedItemPickup == null)
        {
            DeSpawn();
            return;
        }

        if ((HUD.hudMenu != HUDMenu.NONE) && (HUD.hudMenu != HUDMenu.SYSTEM_RADAR) && (HUD.hudMenu != HUDMenu.SCAN_SCREEN))
        {
            DeSpawn();
            return;
        }

        //If too far from item, return
        float distance = Vector3.Distance(selectedItemPickup.position, Globals.player.position);
        if (distance > maxDistance)
        {
            HUD.hudMenu = HUDMenu.NONE; //Make sure drone menu switches to none
            DeSpawn();
            return;
        }

        //If the cursor is outside of a clickable area, close the window
        //remember that the window floats around the mouse...
        if (MouseIsOffMenu() == true)
        {
            // The bounds are fixed where the menu opened, so moving the cursor away from the
            // buttons closes it before any click.
            DeSpawn();
            return;
        }

        uiContainer.Update();
    }

    /// <summary>
    /// Installs only when the pickup's level is above the level of the installed system of the same
    /// kind; an equal level counts as a downgrade. The menu always closes at the end.
    /// </summary>
    private static void InstallItem()
    {
        //Be sure valid, I know it is valid, it was clicked,
        if (selectedItemPickup != null && selectedItemPickup != null)
        {
            ItemPickup currentItem = selectedItemPickup;
            bool install = false;
            //install, if higher level than what they have.

            switch (currentItem.pickupType)
            {
                case ItemPickupType.armorPlating:
                    if (currentItem.level > Globals.player.armorPlating.level)
                    {
                        Globals.player.armorPlating.Install(currentItem.level);
                        install = true;
                    }
                    break;
                case ItemPickupType.armorRepair:
                    if (currentItem.level > Globals.player.armorRepairSystem.level)
                    {
                        Globals.player.armorRepairSystem.Install(currentItem.level);
                        install = true;
                    }
                    break;
                case ItemPickupType.hullPlating:
                    if (currentItem.level > Globals.player.hullPlating.level)
                    {
                        Globals.player.hullPlating.Install(currentItem.level);
                        install = true;
                    }
                    break;
                case ItemPickupType.hullRepair:
                    if (currentItem.level > Globals.player.hullRepairSystem.level)
                    {
                        Globals.player.hullRepairSystem.Install(currentItem.level);
                        install = true;
                    }
                    break;
                case ItemPickupType.shieldGenerator:
                    if (currentItem.level > Globals.player.shieldCapacitor.level)
                    {
                        Globals.player.shieldCapacitor.Install(currentItem.level);
                        install = true;
                    }
                    break;
                case ItemPickupType.shieldRepair:
                    if (currentItem.level > Globals.player.shieldRecharger.level)
                    {
                        Globals.player.shieldRecharger.Install(currentItem.level);
                        install = true;
                    }
                    break;
                case ItemPickupType.weaponReactor:
                    if (currentItem.level > Globals.player.weaponReactor.level)
                    {
                        Globals.player.weaponReactor.Install(currentItem.level);
                        install = true;
                    }
                    break;
                default:
                    // An unknown type closes the menu here. Because install stays false, the
                    // downgrade message and error sound still follow.
                    DeSpawn();
                    break;
            }
            //then scale Ship
            if (install == true)
            {
                // Ship stats are rescaled from the new system levels and the pickup is
                // deactivated. In multiplayer the new loadout is also sent to other players.
                Globals.player.ScaleShipToLevel();
                SoundManager.BuyShip();
                MessageQueue.AddPrioritySmallMessage(currentItem.name + " installed. " + currentItem.upgradeEffectStr);
                currentItem.active = false;

                //Send mods to other players
                if (StateManager.gameState == State.inSpaceMP)
                {
                    NetworkManager.SendModsAndItemsUpdate();
                }
            }
            else
            {
                MessageQueue.AddPrioritySmallMessage("That item is a downgrade. Salvage it for credits.");
                SoundManager.UIError();
            }
        }

        DeSpawn();
    }


    private static void SalvageItem()
    {

        //Be sure valid, I know it is valid, it was clicked
        if (selectedItemPickup != null && selectedItemPickup != null)
        {
            ItemPickup currentItem = selectedItemPickup;
            // Salvage pays 10 credits per level, e.g. a level 7 item gives 70.
            int value = currentItem.level * 10;
            MessageQueue.AddPrioritySmallMessage("Item salvaged for " + value.ToString() + " credits.");
            Globals.player.GainCredits(value);
            currentItem.active = false;
            SoundManager.ScrapWeapon();
        }

        DeSpawn();
    }

    public static void Draw()
    {
        if (active == true)
        {
            uiContainer.Draw();
        }
    }

}
