/// <summary>
/// Shows three banked weapon slots, each with a stats text box and an equip button. Initialize must
/// run before Update, Draw or any swap, because it creates the container, the text boxes and the
/// scratch CPPN they rely on. Update closes the menu when no station is selected or the player has
/// moved beyond StationContextMenu.maxDistance; otherwise it refreshes the three stat texts and the
/// container. Each equip button swaps that bank slot's CPPN with the ship weapon the player has
/// selected, using tempCPPN as the holding buffer. In the multiplayer states it then sends the ship
/// slot's new CPPN over the network.
/// </summary>
public static class BankScreen
{
    public static void Initialize()
    {
        BankScreen.uiContainer = new UiContainer();
        BankScreen.uiContainer.AddBitMap(new BitMap(455, 50, 1.0f, "decor-bank-center", UiAlignment.LEFT_TOP));
        // The three equip buttons sit at Y 395, 698 and 997, one per bank slot. The second
        // delegate is SoundManager.UIError rather than an equip action.
        BankScreen.uiContainer.AddButton(new Button(677, 395, 1.0f, "button-equip", "Equip to active weapon slot.", new ClickEvent(BankScreen.EquipBankSlot0), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        BankScreen.uiContainer.AddButton(new Button(677, 698, 1.0f, "button-equip", "Equip to active weapon slot.", new ClickEvent(BankScreen.EquipBankSlot1), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        BankScreen.uiContainer.AddButton(new Button(677, 997, 1.0f, "button-equip", "Equip to active weapon slot.", new ClickEvent(BankScreen.EquipBankSlot2), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        // "Weapon: " is only a placeholder, because Update overwrites all three texts with
        // GetBankWeaponStats every frame while the menu is open.
        BankScreen.sBoxBankWeapon1 = BankScreen.uiContainer.AddStringBox(new StringBox(480, 140, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0.0f));
        BankScreen.sBoxBankWeapon2 = BankScreen.uiContainer.AddStringBox(new StringBox(480, 460, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0.0f));
        BankScreen.sBoxBankWeapon3 = BankScreen.uiContainer.AddStringBox(new StringBox(480, 760, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0.0f));
        // One scratch CPPN is reused by every swap, so SwapWeapon needs Initialize to have run
        // first.
        BankScreen.tempCPPN = new CPPN();
    }

    /// <summary>
    /// Bank slot 0 always swaps with whichever ship weapon is selected at click time, not with a
    /// fixed ship slot.
    /// </summary>
    private static void EquipBankSlot0()
    {
        BankScreen.SwapWeapon(0, Globals.player.selectedWeaponIndex);
    }

    private static void EquipBankSlot1()
    {
        BankScreen.SwapWeapon(1, Globals.player.selectedWeaponIndex);
    }

    private static void EquipBankSlot2()
    {
        BankScreen.SwapWeapon(2, Globals.player.selectedWeaponIndex);
    }

    /// <summary>
    /// The three copies form a swap through tempCPPN, and their order matters: copying the ship gun
    /// into the bank slot first would destroy the bank weapon before it was saved. For example,
    /// with bankSlot 1 and shipSlot 2, bank[1] goes to temp, ship[2] goes to bank[1], then temp
    /// goes to ship[2].
    /// </summary>
    public static void SwapWeapon(int bankSlot, int shipSlot)
    {
        //Copy bankSlot weapon to temp cppn.
        BankScreen.tempCPPN.CopyTargetCPPNWithFitness(Globals.player.bankWeaponArray[bankSlot].cppn, cgNEATManager.biasNode, cgNEATManager.biasValue);

        // Copy ship gun into bankSlot gun.
        Globals.player.bankWeaponArray[bankSlot].cppn.CopyTargetCPPNWithFitness(Globals.player.weaponArray[shipSlot].cppn, cgNEATManager.biasNode, cgNEATManager.biasValue);

        // Copy bankSlot gun into ship gun.
        Globals.player.weaponArray[shipSlot].cppn.CopyTargetCPPNWithFitness(BankScreen.tempCPPN, cgNEATManager.biasNode, cgNEATManager.biasValue);
        SoundManager.BuyShip();
        // The slot is shown one-based, so shipSlot 0 is reported as "slot 1".
        MessageQueue.AddPrioritySmallMessage("Isotope transferred to ship weapon slot " + (shipSlot + 1));

        // Only the ship weapon's angleOffset is reset; the weapon moved into the bank keeps its
        // value.
        Globals.player.weaponArray[shipSlot].angleOffset = 0.0f;

        // Only the ship slot's CPPN is sent, and only in the two multiplayer states; the bank copy
        // stays local.
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            NetworkManager.SendCPPNUpdate(Globals.player.weaponArray[shipSlot].cppn, shipSlot);
        }
    }

    public static void Update()
    {
        if (StationContextMenu.selectedStation == null)
        {
            // With no station selected the menu closes silently, while the out-of-range case below
            // also plays the hide sound.
            HUD.hudMenu = HUDMenu.NONE;
        }
        else
        {
            float distanceToStation = Microsoft.Xna.Framework.Vector3.Distance(StationContextMenu.selectedStation.position, Globals.player.position);
            // The comparison is strict, so a player at exactly maxDistance keeps the menu open.
            if (distanceToStation > StationContextMenu.maxDistance)
            {
                HUD.hudMenu = HUDMenu.NONE;
                SoundManager.UIMenuHide();
            }
            else
            {
                // Update bank slots.
                BankScreen.sBoxBankWeapon1.SetText(Globals.player.GetBankWeaponStats(0));
                BankScreen.sBoxBankWeapon2.SetText(Globals.player.GetBankWeaponStats(1));
                BankScreen.sBoxBankWeapon3.SetText(Globals.player.GetBankWeaponStats(2));
                // The container and its buttons only update while in range, so equip clicks cannot
                // fire after the menu has closed.
                BankScreen.uiContainer.Update();
            }
        }
    }

    public static void Draw()
    {
        BankScreen.uiContainer.Draw();
    }

    private static UiContainer uiContainer;
    private static StringBox sBoxBankWeapon1;
    private static StringBox sBoxBankWeapon2;
    private static StringBox sBoxBankWeapon3;
    private static CPPN tempCPPN;
}
