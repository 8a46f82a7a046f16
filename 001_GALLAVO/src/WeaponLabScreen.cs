/*
 * Runs the weapon lab panel at a station, where the player spends neuralium to mutate the CPPN of
 * the selected weapon and can undo the last mutation. It keeps one backup CPPN and one restore
 * flag per weapon slot, indexed by selectedWeaponIndex. MutateWeapon copies the live CPPN into the
 * backup before evolving it, and Restore copies the backup back and clears the flag. Update closes
 * the panel when no station is selected or the player moves out of range, refreshes the weapon
 * text and advances the rotation DrawIsotope uses to draw the CPPN graph in front of the static
 * camera.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

public static class WeaponLabScreen
{
    static UiContainer uiContainer;

    static StringBox sBoxWeaponName;
    static StringBox sBoxWeaponStats;
    static Vector3 drawOffset;

    static Vector3 playerToCameraVec;
    /// <summary>
    /// Distance from the camera, along its line towards the origin, at which the graph is drawn.
    /// </summary>
    static float distanceFromCamera = 9000;
    static float cppnRotation = 0;
    /// <summary>
    /// Radians per unit of elapsed time, applied only while rotate is true.
    /// </summary>
    static float cppnRotationRate = 0.0002f;

    /// <summary>
    /// Three backup slots, one per weapon index; selectedWeaponIndex must stay below 3 to index
    /// them.
    /// </summary>
    static List<CPPN> cppnList;
    static List<bool> canRestoreList;
    
    static bool rotate = true;
    
    public static void Initialize()
    {
        uiContainer = new UiContainer();

        uiContainer.AddBitMap(new BitMap(455, 50, 1, "decor-weapon-lab-center", UiAlignment.LEFT_TOP));

        //Controls
        uiContainer.AddButton(new Button(16, 138, 1, "button-pause", "Pause isotope rotation.", new ClickEvent(ToggleRotation), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        // Stacked 130 pixels apart below the pause button on the left edge.
        uiContainer.AddButton(new Button(16, 268, 1, "button-mutate", "Mutate selected weapon.", new ClickEvent(MutateWeapon), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(16, 398, 1, "button-restore", "Undo the last mutation.", new ClickEvent(Restore), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        
        //Output text
        sBoxWeaponName = uiContainer.AddStringBox(new StringBox(480, 150, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
        sBoxWeaponStats= uiContainer.AddStringBox(new StringBox(480, 190, "Weapon: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));

        cppnList = new List<CPPN>();
        canRestoreList = new List<bool>();
        // Backups start as empty CPPNs with restore off, so Restore refuses until a mutation
        // happens.
        for (int i = 0; i < 3; i++)
        {
            cppnList.Add(new CPPN());
            canRestoreList.Add(false);
        }
    }

    public static void ToggleRotation()
    {
        //Toggle the value
        rotate = !rotate;
    }

    static void MutateWeapon()
    {
        // Each mutation costs one neuralium; with none, the player gets a message and an error
        // sound and nothing changes.
        if (Globals.player.neuralium < 1)
        {
            MessageQueue.AddPrioritySmallMessage("You don't have enough neuralium!");
            SoundManager.UIError();
            return;
        }

        int weaponIndex = Globals.player.selectedWeaponIndex;
        
        //Copy CPPN
        CPPN targetCopy = cppnList[weaponIndex];
        CPPN target = Globals.player.weaponArray[weaponIndex].cppn;
        // The backup object is reused, so copying into it replaces the previous backup and only
        // the state before the latest mutation can be restored.
        targetCopy.CopyTargetCPPNWithFitness(target, cgNEATManager.biasNode, cgNEATManager.biasValue);

        //Evo weapon
        target.Evolve();
        Globals.player.neuralium--;

        //Remember a restore is possible
        canRestoreList[weaponIndex] = true;

        //MissionManager Event
        MissionManager.ProcessObjective(MissionObjective.WEAPON_LAB, ZoneManager.currentZone.zoneID, null);
    }

    static void Restore()
    {
        int weaponIndex = Globals.player.selectedWeaponIndex;

        // The flag is cleared after a restore, so undo works at most once per mutation; after two
        // mutations it returns to the once-mutated weapon, not the original.
        if (!canRestoreList[weaponIndex])
        {
            MessageQueue.AddPrioritySmallMessage("No mutations to restore!");
            SoundManager.UIError();
            return;
        }

        CPPN sourceCpy = cppnList[weaponIndex];
        CPPN targetCPPN = Globals.player.weaponArray[weaponIndex].cppn;
        
        //Copy CPPN back to selected weapon
        targetCPPN.CopyTargetCPPNWithFitness(sourceCpy, cgNEATManager.biasNode, cgNEATManager.biasValue);

        //Don't allow restore after a restore for now
        canRestoreList[weaponIndex] = false;
    }

    public static void Update()
    {
        //Safety
        if (StationContextMenu.selectedStation == null)
        { HUD.hudMenu = HUDMenu.NONE; return; }

        //Check distance
        float distance = Vector3.Distance(StationContextMenu.selectedStation.position, Globals.player.position);
        // Moving beyond the station's interaction range closes the lab with the menu-hide sound,
        // before any button handling runs.
        if (distance > StationContextMenu.maxDistance)
        {
            HUD.hudMenu = HUDMenu.NONE;
            SoundManager.UIMenuHide();
            return;
        }

        // Button clicks are processed here, so a mutation or restore takes effect before the text
        // below is refreshed.
        uiContainer.Update();

        //Update output strings
        sBoxWeaponName.SetText(Globals.player.GetSelectedWeaponName());
        sBoxWeaponStats.SetText(Globals.player.GetSelectedWeaponStats());

        //Auto-rotate
        if (rotate)
        {
            cppnRotation += cppnRotationRate * Globals.timeElapsed;
            // Wraps at a full turn to keep the angle small.
            cppnRotation %= MathHelper.TwoPi;
        }

    }

    public static void Draw()
    {
        uiContainer.Draw();

        //Draw cgNEAT
        DrawIsotope();
    }

    //UTILITY
    static void DrawIsotope()
    {
        //Get vector from camera to the center of the scene
        playerToCameraVec = Vector3.Zero - Globals.staticCamera.position;
        // The graph sits distanceFromCamera units from the camera on the line towards the world
        // origin, however far the camera is from it.
        playerToCameraVec.Normalize();
        playerToCameraVec *= distanceFromCamera;
        //Now add the camera's position to get the drawn position
        drawOffset = Globals.staticCamera.position + playerToCameraVec;

        float aspectRatio = (float)Globals.graphicsDevMgr.PreferredBackBufferWidth /
            (float)Globals.graphicsDevMgr.PreferredBackBufferHeight;
        // Narrower screens push the graph further right: 5:4 (1.25) adds 3000, 4:3 (1.33) and
        // 16:10 (1.6) add 2000, and 16:9 (1.78) adds nothing.
        if (aspectRatio < 1.3f) { drawOffset.X += 3000; }
        else if (aspectRatio < 1.7f) { drawOffset.X += 2000; }

        int weaponIndex = Globals.player.selectedWeaponIndex;

        // Always draws the live CPPN of the selected weapon, so mutations and restores show at
        // once.
        Globals.player.weaponArray[weaponIndex].cppn.graph.Draw(drawOffset, cppnRotation, -1);

    }
}
