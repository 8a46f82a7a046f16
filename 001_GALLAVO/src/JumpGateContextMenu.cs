using Microsoft.Xna.Framework;

/// <summary>
/// Context menu opened at the mouse when a jump gate is picked. It closes when the gate is beyond
/// maxDistance, another HUD menu opens, or the mouse leaves its bounds.
/// </summary>
public static class JumpGateContextMenu
{
    public static bool active;
    static UiContainer uiContainer;
    static BitMap bitMapFocalPoint;
    static Button buttonEnterGate;
    static Button buttonStayHere;
    static Button buttonCygnusAlpha;
    static Button buttonCygnusZeta;
    static Vector2 focalPoint;
    public static JumpGate selectedJumpGate;
    static float top;
    static float bottom;
    static float left;
    static float right;
    public static float maxDistance = 50000;

    public static void Initialize()
    {
        active = false;
        selectedJumpGate = null;
        focalPoint = Vector2.Zero;

        uiContainer = new UiContainer();
        buttonEnterGate = uiContainer.AddButton(new Button(0, 0, 1, "context-button-enter-gate", "Use jump gate.", ActivateJumpGate, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        buttonStayHere = uiContainer.AddButton(new Button(0, 0, 1, "context-button-stay-here", "Do not use jump gate.", DeSpawn, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        buttonCygnusAlpha = uiContainer.AddButton(new Button(0, 0, 1, "context-button-cygnus-alpha", "Jump directly to Cygnus Alpha.", JumpToCygnusAlpha, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        buttonCygnusZeta = uiContainer.AddButton(new Button(0, 0, 1, "context-button-cygnus-zeta", "Jump directly to Cygnus Zeta.", JumpToCygnusZeta, SoundManager.UIError, UiAlignment.LEFT_TOP, false));
        bitMapFocalPoint = uiContainer.AddBitMap(new BitMap(0, 0, 1, "context-focal-point", UiAlignment.LEFT_TOP));
    }

    public static void ActivateJumpGate()
    {
        // Rank is checked before the drive. An under-ranked player gets the denial and the menu
        // closes even when the drive is ready.
        if (Globals.player.rank.currentRank < selectedJumpGate.minRankToActivate)
        {
            SoundManager.UIError();
            MessageQueue.AddBigMessage("Jump gate clearance denied. Insufficient rank!");
            DeSpawn(); //Clicked on button, but deactivated
            return;
        }
        if (Globals.player.jumpDriveReady)
        {
            ZoneManager.JumpToNewZone(); //Uses the pickedJumpGate selected index
            DeSpawn(); //Clicked on button, but deactivated
        }
        else
        {
            // Seconds left, truncated: a timer of 3500 gives (10000 - 3500) * 0.001 = 6.5, shown
            // as 6, and the last second shows 0. On this path the menu stays open.
            int timeLeft = (int)((10000f - Globals.player.jumpDriveTimer) * 0.001f);
            MessageQueue.AddPriorityBigMessage("Jump Drive cooldown complete in " + timeLeft.ToString() + " seconds.");
            SoundManager.UIError();
        }

    }

    /// <summary>
    /// An offline gate (negative destination) also blocks direct jumps. Unlike ActivateJumpGate,
    /// this closes the menu on every outcome and has no rank check for zone 0.
    /// </summary>
    public static void JumpToCygnusAlpha()
    {
        if(selectedJumpGate.destinationZoneIndex < 0)
        {
            MessageQueue.AddPriorityBigMessage("Jump Gate is offline.");
            SoundManager.UIError();
        }
        else if(ZoneManager.currentZone.zoneID == 0)
        {
            MessageQueue.AddPriorityBigMessage("You are in Cygnus Alpha.");
            SoundManager.UIError();
        }
        else
        {
            if (Globals.player.jumpDriveReady)
            {
                ZoneManager.JumpToNewZone(0);
            }
            else
            {
                int timeLeft = (int)((10000f - Globals.player.jumpDriveTimer) * 0.001f);
                MessageQueue.AddPriorityBigMessage("Jump Drive cooldown complete in " + timeLeft.ToString() + " seconds.");
                SoundManager.UIError();
            }
        }
        DeSpawn();
    }

    public static void JumpToCygnusZeta()
    {
        if (selectedJumpGate.destinationZoneIndex < 0)
        {
            MessageQueue.AddPriorityBigMessage("Jump Gate is offline.");
            SoundManager.UIError();
        }
        else if (ZoneManager.currentZone.zoneID == 4)
        {
            MessageQueue.AddPriorityBigMessage("You are in Cygnus Zeta.");
            SoundManager.UIError();
        }
        else
        {
            if (Globals.player.jumpDriveReady)
            {
                // Rank for zone 4 is checked only after the drive is ready, so a cooling drive
                // reports the timer first.
                if(Globals.player.rank.currentRank >= ZoneManager.RequiredRank(4))
                {
                    ZoneManager.JumpToNewZone(4);
                }
                else
                {
                    MessageQueue.AddBigMessage("Jump clearance to Cygnus Zeta denied. Insufficient rank!");
                    SoundManager.UIError();
                }
            }
            else
            {
                int timeLeft = (int)((10000f - Globals.player.jumpDriveTimer) * 0.001f);
                MessageQueue.AddPriorityBigMessage("Jump Drive cooldown complete in " + timeLeft.ToString() + " seconds.");
                SoundManager.UIError();
            }
        }
        DeSpawn();
    }

    /// <summary>
    /// Bounds cover the focal bitmap and the button column; with uiScale 1, bottom is 265 below the
    /// cursor plus one button height. The top edge is also offset by the bitmap width.
    /// </summary>
    static void CalculateBounds()
    {
        //Horisontal
        left = focalPoint.X - bitMapFocalPoint.width * 0.5f;
        right = focalPoint.X + bitMapFocalPoint.width * 0.5f + buttonEnterGate.width;
        //Vertical
        top = focalPoint.Y - bitMapFocalPoint.width * 0.5f;
        bottom = focalPoint.Y + UIManager.uiScale * (195 + 70) + buttonEnterGate.height;
    }

    public static void Spawn(JumpGate pickedJumpGate)
    {
        var dist = Vector3.Distance(pickedJumpGate.position, Globals.player.position);
        // When too far, only the message shows and the menu state and selected gate stay as they
        // were.
        if(dist > maxDistance)
        {
            MessageQueue.AddPriorityBigMessage("Fly closer to use the Jump Gate.");
            return;
        }

        active = true;
        selectedJumpGate = pickedJumpGate;
        HUD.CloseCurrentMenu();
        SoundManager.UIMenuPresent();
        //Where is the mouse cursor
        focalPoint.X = InputManager.mouseState.X;
        focalPoint.Y = InputManager.mouseState.Y;
        //Move focal point
        bitMapFocalPoint.SetPositionAbsolute(focalPoint.X - bitMapFocalPoint.width * 0.5f, focalPoint.Y - bitMapFocalPoint.width * 0.5f);
        //Calculate right edge
        CalculateBounds();
        //Move Buttons to edge
        buttonEnterGate.SetPositionAbsolute(focalPoint.X + bitMapFocalPoint.width * 0.5f, focalPoint.Y + UIManager.uiScale * 40);
        // Buttons sit 45 scaled pixels apart, starting 40 below the cursor. The lowest is at 175,
        // which CalculateBounds covers with 195 + 70, so change both together.
        buttonStayHere.SetPositionAbsolute(focalPoint.X + bitMapFocalPoint.width * 0.5f, focalPoint.Y + UIManager.uiScale * (40 + 45));
        buttonCygnusAlpha.SetPositionAbsolute(focalPoint.X + bitMapFocalPoint.width * 0.5f, focalPoint.Y + UIManager.uiScale * (40 + 90));
        buttonCygnusZeta.SetPositionAbsolute(focalPoint.X + bitMapFocalPoint.width * 0.5f, focalPoint.Y + UIManager.uiScale * (40 + 135));

        // The scan objective fires every time the menu opens on a broken gate, whatever the
        // player's rank.
        if (selectedJumpGate.isBroken)
        {
            MissionManager.ProcessObjective(MissionObjective.SCAN_BROKEN_JUMP_GATE, ZoneManager.currentZone.zoneID, null);
        }
    }

    public static void DeSpawn()
    {
        active = false;
        SoundManager.UIMenuHide();
    }

    public static bool MouseIsOffMenu()
    {
        // Comparisons are strict, so the edge itself counts as on the menu.
        if (InputManager.mouseState.X < left || InputManager.mouseState.X > right || InputManager.mouseState.Y < top || InputManager.mouseState.Y > bottom)
        {
            return true;
        }
        return false;
    }

    public static void Update()
    {
        if (!active)
        {
            return;
        }

        if(selectedJumpGate == null)
        {
            DeSpawn();
            return;
        }

        // Only NONE, SYSTEM_RADAR and SCAN_SCREEN may be open beside this menu; any other HUD menu
        // closes it.
        if(HUD.hudMenu != HUDMenu.NONE && HUD.hudMenu != HUDMenu.SYSTEM_RADAR && HUD.hudMenu != HUDMenu.SCAN_SCREEN)
        {
            DeSpawn();
            return;
        }

        //Before we process ui clicks, always check distance to gate and chickenout if too far
        //This uses slightly different math, but allows us to reopen the menu at the jumpgate, instead of menu always being active
        var dist = Vector3.Distance(selectedJumpGate.position, Globals.player.position);
        // All closing checks run before uiContainer.Update, so a click is never processed on a
        // menu that should already be closed. Leaving range also resets hudMenu.
        if(dist > maxDistance)
        {
            HUD.hudMenu = HUDMenu.NONE;
            DeSpawn();
            return;
        }
        else
        {
            if (MouseIsOffMenu())//Mouse off your menu
            {
                DeSpawn();
                return;
            }
        }

        uiContainer.Update();
    }
    
    public static void Draw()
    {
        if (active)
        {
            uiContainer.Draw();
        }
    }
}
