/*
 * Keeps a fixed, ordered chain of missions, sends gameplay objective events to the one in
 * progress, and renders a mission screen plus a blinking "new mission" icon. Initialize builds the
 * screen widgets and the mission catalogue and must run before any other member, because every
 * other method dereferences the fields it fills. Each frame, Update advances the blink timer and
 * checks whether the current mission reports completion; on completion the chain moves to the next
 * index, the display follows it, and the text boxes are refreshed. ProcessObjective feeds events
 * only to missionList[currentMissionId], while the previous/next buttons move displayMissionId
 * between 0 and currentMissionId for browsing. Drawing is split between Draw for the screen and
 * DrawNewMissionNotification for the icon.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// All state is static, so there is one mission chain per process, and every caller shares the
/// screen and the progress it shows.
/// </summary>
public static class MissionManager
{
    /// <summary>
    /// Holds the decor image, the two browse buttons and every text box, so UpdateUi and Draw drive
    /// all of them with one call each; the blink icon is kept outside it.
    /// </summary>
    private static UiContainer uiContainer;

    /// <summary>
    /// Filled only by UpdateMissionText; they start empty and stay that way until it first runs,
    /// since Initialize never calls it.
    /// </summary>
    private static StringBox sBoxMissionName;
    private static StringBox sBoxMissionObjective;
    private static StringBox sBoxMissionReward;
    private static StringBox sBoxMissionObjectivesComplete;
    private static StringBox sBoxMissionText;
    /// <summary>
    /// Shows overall chain progress rather than the browsed mission; Initialize seeds it with a
    /// bare label that UpdateMissionText later overwrites.
    /// </summary>
    private static StringBox sBoxMissionProgress;

    /// <summary>
    /// Ordered catalogue: a mission's index here is the id stored in currentMissionId and
    /// displayMissionId, and index + 1 is the number shown on screen.
    /// </summary>
    public static List<Mission> missionList;
    /// <summary>
    /// Gates the blink timer: while true, UpdateBlinkTimer keeps toggling blinkOn; while false, the
    /// timer is frozen.
    /// </summary>
    public static bool newMissionAvailable;

    /// <summary>
    /// Drawn only by DrawNewMissionNotification, not through uiContainer, and anchored bottom-left
    /// where the screen widgets use top-left.
    /// </summary>
    private static BitMap bitMapMissionBlink;
    private static bool blinkOn;
    /// <summary>
    /// blinkTime is the interval, in Globals.timeElapsed units, between visibility toggles;
    /// blinkTimer accumulates elapsed time toward it.
    /// </summary>
    private static float blinkTime;
    private static float blinkTimer;

    /// <summary>
    /// currentMissionId is the mission in progress and the only one that receives objective events;
    /// displayMissionId is the one shown on screen. The browse buttons keep displayMissionId within
    /// 0..currentMissionId, and completion snaps it back to currentMissionId. Initialize never
    /// resets either; only these initializers set them to 0.
    /// </summary>
    public static int currentMissionId = 0;
    public static int displayMissionId = 0;

    public static void Initialize()
    {
        // Calling Initialize again replaces the container and string boxes with new instances and
        // rebuilds the list, but leaves currentMissionId and displayMissionId as they were.
        uiContainer = new UiContainer();
        uiContainer.AddBitMap(new BitMap(455, 50, 1, "decor-mission-center", UiAlignment.LEFT_TOP));

        // Previous and next buttons route their clicks to DecrementDisplay and IncrementDisplay,
        // which clamp the browsed index and play SoundManager.UIError themselves at either end.
        uiContainer.AddButton(new Button(460, 968, 1, "button-leaderboard-previous", null, new ClickEvent(DecrementDisplay), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));
        uiContainer.AddButton(new Button(1116, 968, 1, "button-leaderboard-next", null, new ClickEvent(IncrementDisplay), new ClickEvent(SoundManager.UIError), UiAlignment.LEFT_TOP, false));

        bitMapMissionBlink = new BitMap(34, 206, 0.25f, "icon-mission-available", UiAlignment.LEFT_BOTTOM);

        // AddStringBox returns the box it adds, so each field keeps a handle for SetText while the
        // container owns drawing. The rows share x 490 and step down the screen: name at 150,
        // objective 180, reward 240, objective counts 270, long briefing 330.
        sBoxMissionName = uiContainer.AddStringBox(new StringBox(490, 150, "", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
        sBoxMissionObjective = uiContainer.AddStringBox(new StringBox(490, 180, "", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
        sBoxMissionReward = uiContainer.AddStringBox(new StringBox(490, 240, "", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
        sBoxMissionObjectivesComplete = uiContainer.AddStringBox(new StringBox(490, 270, "", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));
        sBoxMissionText = uiContainer.AddStringBox(new StringBox(490, 330, "", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));

        sBoxMissionProgress = uiContainer.AddStringBox(new StringBox(800, 72, "Completed: ", UIManager.dialogueTextColor, FontMgr.font12, UiAlignment.LEFT_TOP, false, false, 0, 0));

        // Starts true, so the icon blinks from the first frame until NewMissionReviewed is called.
        newMissionAvailable = true;

        // blinkOn starts visible and flips once blinkTimer exceeds 1000; for example, if
        // timeElapsed adds 16 per frame, the first flip comes on the 63rd frame, when the total
        // reaches 1008.
        blinkOn = true;
        blinkTime = 1000;
        blinkTimer = 0;

        // Rebuilding creates fresh Mission objects, so any objective progress held by the previous
        // instances is discarded.
        InitMissionList();        
    }

    /// <summary>
    /// Populates missionList in play order. Each Mission call passes a name, a one-line objective,
    /// a multi-line briefing joined with Environment.NewLine, a system number, XP, credits, a Rank,
    /// a count that matches the number in the objective text, and the MissionObjective event type.
    /// The system number is 0 for the Cygnus Alpha patrols and 1 for the Cygnus Beta ones, while
    /// the interface tutorials pass -1.
    /// </summary>
    private static void InitMissionList()
    {
        if (missionList == null)
        {
            missionList = new List<Mission>();
        }
        else
        {
            missionList.Clear();
        }

        // Whichever branch ran above, missionList ends up here as a new empty list, so each call
        // builds the catalogue into a fresh instance.
        missionList = new List<Mission>();

        // Index 0, the first mission after a fresh start; it and the interface missions that
        // follow use a count of 1, matching their single-action objectives.
        missionList.Add(new Mission("GunShip Controls", "Access the key binds configuration screen.", "- Access the configuration screen with the 'gear' HUD icon." + Environment.NewLine + "- Adjust control configurations then proceed to the next mission." + Environment.NewLine + "- The ESC key will exit any menu.", -1, 100, 100, Rank.Recruit, 1, MissionObjective.SHOW_OPTIONS_SCREEN));
        missionList.Add(new Mission("Ship Upgrades", "Access the Install Ship Mods interface.", "- Without ship modifications you'll be blown into space dust." + Environment.NewLine + "- You gain 1 mod point every level to spend on ship mods." + Environment.NewLine + "- Right-click a station to install ship modifications.", -1, 100, 100, Rank.Recruit, 1, MissionObjective.INSTALL_MOD));

        missionList.Add(new Mission("Travel Without Movement.", "Teleport at least 50,000 meters.", "- Teleportation is useful for escaping bad situations." + Environment.NewLine + "- HOLD DOWN the teleport key (default: SpaceBar) to start charging." + Environment.NewLine + "- The longer you hold the key, the further you will teleport." + Environment.NewLine + "- NOTE: FULLY CHARGE the teleporter to complete the mission.", -1, 100, 100, Rank.Recruit, 1, MissionObjective.TELEPORT));
        missionList.Add(new Mission("Galactic Map.", "Open the Galaxy Map.", "- The Galactic Map shows your current location in the galaxy." + Environment.NewLine + "- Some missions require travel to other star systems." + Environment.NewLine + "- The blinking star on the map is your current location." + Environment.NewLine + "- Press the Galaxy Map button on the UI to complete the mission.", -1, 100, 100, Rank.Recruit, 1, MissionObjective.SHOW_STAR_MAP));
        missionList.Add(new Mission("Local System Radar.", "Open the Local System Radar Screen.", "- The Local System Radar is a detailed view of the star system." + Environment.NewLine + "- Red markers are enemies." + Environment.NewLine + "- Blue markers are allies." + Environment.NewLine + "- White markers are jump gates." + Environment.NewLine + "- Green markers are other players." + Environment.NewLine + "- Left-click the Radar on the bottom right to complete the mission.", -1, 100, 100, Rank.Recruit, 1, MissionObjective.SHOW_SYSTEM_RADAR));

        // First combat missions: system 0 and a count of 3, matching the "destroy 3" in their
        // text. The same MissionObjective recurs later with other systems and counts, as
        // DESTROY_ALIEN does for Cygnus Beta with system 1 and count 10.
        missionList.Add(new Mission("Patrol Duty in Cygnus Alpha", "Clean up Cygnus Alpha by destroying 3 Xindo aliens.", "- The Xindo have been invading our systems for years." + Environment.NewLine + "- Negotiation won't work. The only option is to destroy them." + Environment.NewLine + "- Xindo appear as red diamond radar blips." + Environment.NewLine + "- Destroy 3 to complete your mission.", 0, 500, 500, Rank.Recruit, 3, MissionObjective.DESTROY_ALIEN));
        missionList.Add(new Mission("Patrol Duty in Cygnus Alpha", "Clean up Cygnus Alpha by destroying 3 Pirates.", "- Pirate stations are wretched hives of scum and villainy." + Environment.NewLine + "- Destroy them at all costs." + Environment.NewLine + "- Pirates appear as Red Diamond radar blips." + Environment.NewLine + "- Destroy 3 to complete your mission.", 0, 500, 500, Rank.Recruit, 3, MissionObjective.DESTROY_PIRATE));

        // The isotope missions use -1 with counts 3, 2 and 1, and each has its own event type,
        // PICKUP_ISOTOPE, SALVAGE_ISOTOPE or SELL_ISOTOPE, so an event of one kind does nothing
        // for the others.
        missionList.Add(new Mission("Recover Neuralium Isotopes", "Slot 3 new Neuralium Isotopes into your ship.", "- Each neuralium isotope powers a unique weapon pattern." + Environment.NewLine + "- Defeat powerful enemies and stations to find new isotopes." + Environment.NewLine + "- Dropped isotopes display a weapon pattern preview." + Environment.NewLine + "- Right-click on an isotope and select a ship weapon slot to install." + Environment.NewLine + "- The old isotope in that weapon slot will be dropped into space." + Environment.NewLine + "- Warning: isotopes outside a reactor and will quickly expire!", -1, 500, 500, Rank.Recruit, 3, MissionObjective.PICKUP_ISOTOPE));
        missionList.Add(new Mission("Salvage Neuralium", "Salvage 2 Neuralium Isotopes.", "- Unwanted isotopes may be Salvaged for Neuralium sludge." + Environment.NewLine + "- Raw neuralium powers Neuralium Warheads (obtained at level 50)." + Environment.NewLine + "- You can also use neuralium to experiment in the Weapon Lab." + Environment.NewLine + "- Right-Click on a dropped isotope and select Salvage.", -1, 500, 500, Rank.Recruit, 2, MissionObjective.SALVAGE_ISOTOPE));
        missionList.Add(new Mission("Sell Isotopes for Credits", "Sell a Neuralium Istotope at the nearest Station.", "- If you are short on credits you can sell unwanted isotopes." + Environment.NewLine + "- Right-click on a friendly station and select Scrap Weapon." + Environment.NewLine + "- Your currently active weapon will be scrapped." + Environment.NewLine + "- In exchange you will recieve a starter gun and some credits." + Environment.NewLine + "- Warning: scrapping weapons is irreversible!", -1, 100, 100, Rank.Recruit, 1, MissionObjective.SELL_ISOTOPE));



        // Rank steps up from Recruit to Apprentice here, though the asteroid scan mission later in
        // this block goes back to Recruit.
        missionList.Add(new Mission("For Sale. Buy Now.", "Access the Buy Ships interface.", "- You need to upgrade that flying piece of junk." + Environment.NewLine + "- More expensive ships have better speed, shields, armor, and hull." + Environment.NewLine + "- Right-click on a friendly station and select Buy Ships." + Environment.NewLine + "- Higher level systems have more advanced ships for sale." + Environment.NewLine + "- Note: you receive 50% trade-in value for your current ship.", -1, 100, 100, Rank.Apprentice, 1, MissionObjective.BUY_SHIP));

        missionList.Add(new Mission("Jump Gates ... How Do They Work?", "Find the Jump Gate to Cygnus Beta and activate it.", "- You are experienced enough to move to higher priority systems." + Environment.NewLine + "- Travel through jump gates marked by blinking square radar blips." + Environment.NewLine + "- Right-click on a jump gate to activate it." + Environment.NewLine + "- Then check your location in the galaxy with the Star Map." + Environment.NewLine + "- Note: most gates require rank to activate them." + Environment.NewLine + "- Note: earn higher ranks by completing missions.", -1, 500, 500, Rank.Apprentice, 1, MissionObjective.ACTIVATE_JUMP_GATE));
        missionList.Add(new Mission("Just the Stats I", "Access the player stats screen.", "- Detailed statistics are on the Player Stats screen." + Environment.NewLine + "- This includes stats such as kills, deaths, shots fired, etc." + Environment.NewLine + "- Press the graph icon on the HUD to complete your mission.", -1, 100, 100, Rank.Apprentice, 1, MissionObjective.SHOW_PLAYER_STAT_SCREEN));
        missionList.Add(new Mission("Just the Stats II", "Access the ship stats screen.", "- Your ship is detailed on the Ship Stats screen." + Environment.NewLine + "- Most stats are derived by: [ShipBase + InstalledItem] * Modification." + Environment.NewLine + "- For example: " + Environment.NewLine + "  MaxShield = [ShipBaseShield + ShieldCapacitor] * ShieldMod." + Environment.NewLine + "- Press the ship icon on the HUD to complete your mission.", -1, 100, 100, Rank.Apprentice, 1, MissionObjective.SHOW_SHIP_STAT_SCREEN));
        missionList.Add(new Mission("Items Galore", "Access the ship items screen.", "- Recover items from enemy wreckage to improve your ship." + Environment.NewLine + "- Installed items are detailed on the Ship Items Screen." + Environment.NewLine + "- Higher level enemies drop more powerful items." + Environment.NewLine + "- The helpful ship AI will not allow installing an item downgrade." + Environment.NewLine + "- Salvage unwanted weak items for credits by right-clicking them." + Environment.NewLine + "- Press the inventory icon on the HUD to complete your mission.", -1, 100, 100, Rank.Apprentice, 1, MissionObjective.SHOW_SHIP_ITEM_SCREEN));
        missionList.Add(new Mission("Mods In Space", "Access the ship mods screen.", "- Review installed mods at any time on the Ship Mods Screen." + Environment.NewLine + "- Mods are powerful and will greatly affect your combat success." + Environment.NewLine + "- Note: mods must be installed at a station." + Environment.NewLine + "- Note: when purchasing a ship mods are transferred automatically." + Environment.NewLine + "- Press the wrench icon on the HUD to complete your mission.", -1, 100, 100, Rank.Apprentice, 1, MissionObjective.SHOW_SHIP_MOD_SCREEN));
        // A count of 10 matches the "10 times" in its briefing, so ten CHANGE_WEAPON_OFFSET events
        // are expected, not one.
        missionList.Add(new Mission("Neuralium Instability", "Change the base aim vector on your weapons.", "- Due to Neuralium instability some weapons may fire chaotically." + Environment.NewLine + "- Correct unstable isotopes by manually adjusting base aim vector." + Environment.NewLine + "- Each weapon (1-3) on your lower right HUD has a circle." + Environment.NewLine + "- Adjust any weapon aim vector 10 times to complete the mission.", -1, 100, 100, Rank.Apprentice, 10, MissionObjective.CHANGE_WEAPON_OFFSET));
        // Passes an extra name string. In this list only SCAN_OBJECT and INTERACT_NPC entries do
        // so; ProcessObjective forwards a caller's objectName to the current mission together with
        // the event type and zone id.
        missionList.Add(new Mission("Ship Sensors 101", "Use the ship sensors to scan an Asteroid.", "- You can obtain detailed information by scanning objects." + Environment.NewLine + "- Right-click an object then activate scanner (default: X)." + Environment.NewLine + "- Scan a nearby asteroid to complete your mission.", -1, 100, 100, Rank.Recruit, 1, MissionObjective.SCAN_OBJECT, "Asteroid"));
        // SCAN_BROKEN_JUMP_GATE at system 1 is used again much later for Software Piracy II; the
        // two are separate Mission objects at different indexes in the chain.
        missionList.Add(new Mission("Jump Gate Issues", "Scan the Jump Gate to Sol in Cygnus Beta.", "- Sensors on the jump gate Sol are not responding." + Environment.NewLine + "- Fly to the Sol jump gate and scan it." + Environment.NewLine + "- The jump gate location is in the center of the system." + Environment.NewLine + "- Note: jump gates are white blips on system radar.", 1, 500, 500, Rank.Apprentice, 1, MissionObjective.SCAN_BROKEN_JUMP_GATE));

        



        // Cygnus Beta combat pair at system 1, each needing 10 kills. Every entry in this list
        // passes the same number for XP and credits, here 1000 each.
        missionList.Add(new Mission("Cygnus Beta Patrol Duty", "Fly to Cygnus Beta and destroy 10 Xindo aliens.", "- With the jump gate to Sol damaged we cannot instant travel." + Environment.NewLine + "- Transports will now take over 10 Sol years to get here." + Environment.NewLine + "- Time to start cleaning up the system." + Environment.NewLine + "- Destroy 10 Xindo to earn your reward.", 1, 1000, 1000, Rank.Apprentice, 10, MissionObjective.DESTROY_ALIEN));
        missionList.Add(new Mission("Cygnus Beta Patrol Duty", "Fly to Cygnus Beta and destroy 10 Pirates.", "- Use Jump Gates to fly to Cygnus Beta." + Environment.NewLine + "- Destroy 10 Pirates to earn your reward.", 1, 1000, 1000, Rank.Cadet, 10, MissionObjective.DESTROY_PIRATE));

        // DELIVERY entries come in pickup/delivery pairs that differ by system number: pickup at
        // 1, delivery at 2. Because only the current mission receives events, the delivery counts
        // only after the pickup mission has completed and advanced the chain.
        missionList.Add(new Mission("GalEx Pickup", "Pick up cargo from a station in Cygnus Beta.", "- Galaxy Express has suffered heavy transport losses." + Environment.NewLine + "- You have been volunteered for transport duty." + Environment.NewLine + "- Pick up cargo from any station in Cygnus Beta." + Environment.NewLine + "- Right-click a station to load the cargo into your ship." + Environment.NewLine + "- The cargo is insured if your ship is obliterated.", 1, 500, 500, Rank.Cadet, 1, MissionObjective.DELIVERY));
        missionList.Add(new Mission("GalEx Delivery", "Deliver cargo to Cygnus Gamma.", "- Top-secret cargo has been loaded to your ship." + Environment.NewLine + "- Deliver it to a station in Cygnus Gamma." + Environment.NewLine + "- Right-click on a station to unload cargo." + Environment.NewLine + "- The cargo is insured if your ship is incinerated.", 2, 500, 500, Rank.Cadet, 1, MissionObjective.DELIVERY));

        missionList.Add(new Mission("Auto-Pilot Engage", "Use the shipboard auto-pilot.", "- For long flights you can engage the shipboard auto-pilot." + Environment.NewLine + "- The default auto-pilot key is [NumLock]." + Environment.NewLine + "- It can be changed on the options screen." + Environment.NewLine + "- Engage the auto-pilot to complete your mission.", -1, 100, 100, Rank.Cadet, 1, MissionObjective.AUTO_PILOT));
        missionList.Add(new Mission("Neuralium Isotopes 101", "Inspect the Weapons Screen.", "- Neuralium Isotopes power your ship and weapon systems." + Environment.NewLine + "- Most isotopes are unique and assigned an ID." + Environment.NewLine + "- Inspect your current Isotope Graphs on the Weapons Screen." + Environment.NewLine + "- The Weapon Screen button is a 'radioactive' symbol.", -1, 100, 100, Rank.Cadet, 1, MissionObjective.SHOW_WEAPON_SCREEN));
        missionList.Add(new Mission("Weapon Bank", "Open the Weapon Bank.", "- Three additional weapon storage slots are in the Weapon Bank." + Environment.NewLine + "- Right-click on any friendly station to access stored weapons." + Environment.NewLine + "- Swap any weapon on your ship with a weapon in the bank." + Environment.NewLine + "- Inspect the Weapon Bank screen to complete your mission.", -1, 100, 100, Rank.Cadet, 1, MissionObjective.SHOW_BANK_SCREEN));
        // The first DESTROY_SPACE_BLOB mission needs a single kill but pays 2000, more than the
        // Cygnus Beta patrols before it.
        missionList.Add(new Mission("The Space Blob Threat", "Destroy a Space Blob in Cygnus Gamma.", "- Deadly Space Blobs appear intermittently in our systems." + Environment.NewLine + "- Space Blobs appear as large green diamond radar blips." + Environment.NewLine + "- Destroy one to complete the mission.", 2, 2000, 2000, Rank.Cadet, 1, MissionObjective.DESTROY_SPACE_BLOB));

        missionList.Add(new Mission("Cygnus Gamma Patrol Duty", "Destroy 10 Pirates in Cygnus Gamma.", "- Destroy 10 Pirates to collect your bounty.", 2, 3000, 3000, Rank.Cadet, 10, MissionObjective.DESTROY_PIRATE));
        missionList.Add(new Mission("Cygnus Gamma Patrol Duty", "Destroy 10 Aliens in Cygnus Gamma.", "- Destroy 10 Aliens to collect your bounty.", 2, 3000, 3000, Rank.Private, 10, MissionObjective.DESTROY_ALIEN));

        missionList.Add(new Mission("GalEx Pickup", "Pick up cargo in Cygnus Gamma.", "- Pick up Galaxy Express cargo from any station in Cygnus Gamma." + Environment.NewLine + "- Right-click on a station to load the cargo into your ship." + Environment.NewLine + "- The cargo is insured if your ship is incinerated.", 2, 1000, 1000, Rank.Private, 1, MissionObjective.DELIVERY));
        missionList.Add(new Mission("GalEx Delivery", "Deliver cargo to Cygnus Epsilon.", "- Top-secret cargo has been loaded to your ship." + Environment.NewLine + "- Deliver it to a station in Cygnus Epsilon." + Environment.NewLine + "- Right-click on a station to unload cargo." + Environment.NewLine + "- The cargo is insured if your ship is incinerated.", 3, 1000, 1000, Rank.Private, 1, MissionObjective.DELIVERY));

        missionList.Add(new Mission("Emergency Repairs", "Use the repair facility at a friendly station.", "- More powerful ships take longer to repair." + Environment.NewLine + "- You can quickly repair your ship at a friendly station." + Environment.NewLine + "- Right-click a station in Cygnus Epsilon and select 'Repair Ship'." + Environment.NewLine + "- Note: there is a 1-minute cooldown on station repair facilities.", 3, 4000, 4000, Rank.Private, 1, MissionObjective.REPAIR_SHIP));

        missionList.Add(new Mission("Cygnus Epsilon Patrol Duty", "Destroy 10 Aliens in Cygnus Epsilon.", "- Xindo incursions in the system are getting out of control." + Environment.NewLine + "- Destroy 10 Aliens to collect your bounty.", 3, 4000, 4000, Rank.Private, 10, MissionObjective.DESTROY_ALIEN));
        missionList.Add(new Mission("Cygnus Epsilon Patrol Duty", "Destroy 10 Pirates in Cygnus Epsilon.", "- Put the local pirate gangs in their place." + Environment.NewLine + "- Destroy 10 Pirates to collect your bounty.", 3, 4000, 4000, Rank.Private, 10, MissionObjective.DESTROY_PIRATE));

        missionList.Add(new Mission("Space Blob Threat", "Destroy a Space Blob in Cygnus Epsilon.", "- Space Blobs appear intermittently Cygnus Epsilon." + Environment.NewLine + "- Space Blobs appear as large green diamond radar blips." + Environment.NewLine + "- Destroy one to complete the mission.", 3, 4000, 4000, Rank.Private, 1, MissionObjective.DESTROY_SPACE_BLOB));
        // DESTROY_ASTEROID appears only here, with a count of 5 at system 3.
        missionList.Add(new Mission("Asteroid Cleanup", "Destroy 5 Asteroids Cygnus Epsilon.", "- Asteroids pose a navigational threat to ships, clean them up." + Environment.NewLine + "- Destroy 5 Asteroids to collect your bounty.", 3, 4000, 4000, Rank.Private, 5, MissionObjective.DESTROY_ASTEROID));

        missionList.Add(new Mission("Super Elite Threat", "Destroy a Xindo Super Elite in Cygnus Epsilon.", "- Xindo have powerful Super Elites that carry swarms of drones." + Environment.NewLine + "- The drones regenerate as long as the mothership is alive." + Environment.NewLine + "- Super Elites appear as large green diamond radar blips." + Environment.NewLine + "- Destroy a Super Elite to complete your mission.", 3, 4000, 4000, Rank.Corporal, 1, MissionObjective.DESTROY_SUPER_ELITE));

        missionList.Add(new Mission("GalEx Pickup", "Pick up cargo in Cygnus Epsilon.", "- Pick up Galaxy Express cargo from any station in Cygnus Epsilon." + Environment.NewLine + "- Right-click on a station to load the cargo into your ship." + Environment.NewLine + "- The cargo is insured if your ship is obliterated.", 3, 1000, 1000, Rank.Corporal, 1, MissionObjective.DELIVERY));
        missionList.Add(new Mission("GalEx Delivery", "Deliver cargo to Cygnus Zeta.", "- Top-secret cargo has been loaded to your ship." + Environment.NewLine + "- Deliver it to a station in Cygnus Zeta." + Environment.NewLine + "- Right-click on a station to unload cargo." + Environment.NewLine + "- The cargo is insured if your ship is incinerated.", 4, 1000, 1000, Rank.Corporal, 1, MissionObjective.DELIVERY));

        missionList.Add(new Mission("Cygnus Zeta Patrol Duty", "Destroy 10 Aliens in Cygnus Zeta.", "- The Xindo are getting out of control." + Environment.NewLine + "- Destroy 10 Aliens to collect your bounty.", 4, 5000, 5000, Rank.Corporal, 10, MissionObjective.DESTROY_ALIEN));
        missionList.Add(new Mission("Cygnus Zeta Patrol Duty", "Destroy 10 Pirates in Cygnus Zeta.", "- Destroy all pirates with extreme prejudice." + Environment.NewLine + "- Destroy 10 Pirates to collect your bounty.", 4, 5000, 5000, Rank.Corporal, 10, MissionObjective.DESTROY_PIRATE));

        missionList.Add(new Mission("Space Blob Threat", "Destroy a Space Blob in Cygnus Zeta.", "- Space Blobs are designated by green radar blips.", 4, 5000, 5000, Rank.Corporal, 1, MissionObjective.DESTROY_SPACE_BLOB));
        missionList.Add(new Mission("Super Elite Threat", "Destroy a Super Elite in Cygnus Zeta.", "- Super Elites are designated by green radar blips.", 4, 5000, 5000, Rank.Specialist, 1, MissionObjective.DESTROY_SUPER_ELITE));

        missionList.Add(new Mission("GalEx Pickup", "Pick up cargo in Cygnus Zeta.", "- Pick up Galaxy Express cargo from any station in Cygnus Zeta." + Environment.NewLine + "- Right-click on a station to load the cargo into your ship." + Environment.NewLine + "- The cargo is insured if your ship is obliterated.", 4, 1000, 1000, Rank.Specialist, 1, MissionObjective.DELIVERY));
        
        // System number jumps from 4 to 18 as the chain moves into the Hydrus systems. From here
        // the numbers no longer rise with chain order: later entries visit 9, 16, 19, 15, back to
        // 1, then 17.
        missionList.Add(new Mission("Delivery to the Front", "Deliver cargo to Hydrus Epsilon.", "- You now carry cargo bound for Hydrus Epsilon in contested space ." + Environment.NewLine + "- WARNING: contested space is a PVP Zone on multiplayer servers." + Environment.NewLine + "- Join a squad ('/i playername') in PVP space to avoid friendly fire." + Environment.NewLine + "- Right-click on a station to unload the cargo." + Environment.NewLine + "- The cargo is insured if your ship is incinerated.", 18, 1000, 1000, Rank.Sergeant, 1, MissionObjective.DELIVERY));

        missionList.Add(new Mission("Salvaging Neuralium", "Salvage 5 Isotopes in Hydrus Epsilon.", "- Salvage 5 inferior isotopes for raw neuralium sludge." + Environment.NewLine + "- Neuralium sludge is required ammunition for Warhead Launchers." + Environment.NewLine + "- It also enables you to custom modify weapons in the Weapon Lab.", 18, 5000, 5000, Rank.StaffSergeant, 5, MissionObjective.SALVAGE_ISOTOPE));
        // These four StaffSergeant missions pass -1, like the early interface tutorials, and
        // counts of 5 or 3.
        missionList.Add(new Mission("Warhead Launcher", "Purchase a Warhead Launcher and fire it 5 times.", "- Warhead Launchers fire devastating Neuralium Warheads." + Environment.NewLine + "- The warhead plant requires raw Neuralium sludge." + Environment.NewLine + "- Sludge is obtained by salvaging unwanted Isotopes." + Environment.NewLine + "- NOTE: You must obtain level 50 to buy a Warhead Launcher.", -1, 5000, 5000, Rank.StaffSergeant, 5, MissionObjective.LAUNCH_WARHEAD));
        missionList.Add(new Mission("Weapon Lab", "Modify a weapon in the Weapon Lab 5 times.", "- Your weapons can be modified in the Weapon Lab." + Environment.NewLine + "- Right-click a friendly station to access a Weapon Lab." + Environment.NewLine + "- Press 'Mutate' to mutate your active weapon isotope." + Environment.NewLine + "- Press 'Restore' to undo the last mutation." + Environment.NewLine + "- Note: each mutation consumes 1 neuralium.", -1, 1000, 1000, Rank.StaffSergeant, 5, MissionObjective.WEAPON_LAB));
        missionList.Add(new Mission("Nebula Wisp Research", "Get Energy Drained by a Nebula Wisp 5 times.", "- Experimental software has been patched into your ship sensors." + Environment.NewLine + "- Your mission is to subject your ship to Nebula Wisp energy drain." + Environment.NewLine + "- Nebula Wisps are rare and reside in gas clouds at system edges.", -1, 5000, 5000, Rank.StaffSergeant, 5, MissionObjective.WISP_ENERGY_DRAIN));
        missionList.Add(new Mission("Nebula Wisp Extermination", "Destroy 3 Nebula Wisps.", "- Wisps are immune to standard Neuralium Projectiles." + Environment.NewLine + "- However, a concentrated blast should destroy them." + Environment.NewLine + "- Destroy 3 Nebula Wisps with a Neuralium Warhead." + Environment.NewLine + "- Nebula Wisps reside in gas clouds at system edges.", -1, 5000, 5000, Rank.StaffSergeant, 3, MissionObjective.DESTROY_WISP));

        missionList.Add(new Mission("The Elite Destructor", "Destroy 5 Super Elites in Hydrus Epsilon.", "- Super Elites are becoming more of a threat in this system." + Environment.NewLine + "- Destroy 5 of them to complete your mission.", 18, 10000, 10000, Rank.TechnicalSergeant, 5, MissionObjective.DESTROY_SUPER_ELITE));
        
        // DELIVERY also serves contact missions such as these, not just cargo runs; the two differ
        // from each other by system number, 9 and 16, and by their place in the chain.
        missionList.Add(new Mission("Ambassador to the Vulpan", "Contact the Vulpan in Volantis Zeta.", "- We have negotiated a cease-fire with the Vulpan." + Environment.NewLine + "- They are a crude dog-like race, but they hate the Xindo." + Environment.NewLine + "- We now have permission to trade limited technology." + Environment.NewLine + "- Contact a Vulpan Outpost in Volantis Zeta." + Environment.NewLine + "- Report back with the specs of their war ships." + Environment.NewLine + "- Right-click on a Vulpan station to trade.", 9, 10000, 10000, Rank.MasterSergeant, 1, MissionObjective.DELIVERY));        
        missionList.Add(new Mission("Ambassador to the Gruba", "Contact the Gruba in Hydrus Beta.", "- We have also negotiated a truce with the Gruba." + Environment.NewLine + "- They are psychic humanoids with powerful technology." + Environment.NewLine + "- Interface a Gruba Terminal in Hydrus Beta." + Environment.NewLine + "- Then report back the specs of their war ships." + Environment.NewLine + "- Right-click on a Gruba station to trade.", 16, 10000, 10000, Rank.FirstSergeant, 1, MissionObjective.DELIVERY));
        // The largest counts in the list come from here on: 50 here and for the later pirate and
        // Xenocide entries, and 100 for Step Into The Nest.
        missionList.Add(new Mission("Xenophobia", "Destroy 50 aliens in Hydrus Beta.", "- The Gruba need assistance with Xindo incursions." + Environment.NewLine + "- Show them how we deal with our enemies." + Environment.NewLine + "- Destroy 50 Xindo in Hydrus Beta to collect your bounty.", 16, 20000, 20000, Rank.Chief, 50, MissionObjective.DESTROY_ALIEN));

        missionList.Add(new Mission("The Mercenary Situation", "Contact the Mercenaries in Hydrus Zeta.", "- Decades ago, a squadron deserted into contested space." + Environment.NewLine + "- We have re-established contact with this Mercenary clan." + Environment.NewLine + "- Currently they bear the brunt of Xindo attacks." + Environment.NewLine + "- Contact the Mercenaries in Hydrus Zeta and report back." + Environment.NewLine + "- Right-click on a Mercenary station to trade.", 19, 10000, 10000, Rank.MasterChief, 1, MissionObjective.DELIVERY));        
        missionList.Add(new Mission("Destroy All Pirates", "Destroy 50 pirates in Hydrus Zeta.", "- There is a Pirate uprising in Hydrus Zeta." + Environment.NewLine + "- Terminate them with extreme prejudice." + Environment.NewLine + "- Destroy 50 Pirates in Hydrus Zeta to collect your  bounty.", 19, 20000, 20000, Rank.WarrantOfficer, 50, MissionObjective.DESTROY_PIRATE));

        // The NPC name string is passed exactly as written, bracketed suffix included.
        missionList.Add(new Mission("Software Piracy I", "Obtain Jumpgate OS Key Generator from Mercenary Mippo.", "- The jump gate to Sol in Cygnus Beta has expired software." + Environment.NewLine + "- Media piracy was designated a Capital Offense in 2088." + Environment.NewLine + "- Contact Mercenary Mippo in Hydrus Alpha." + Environment.NewLine + "- He will transfer illegal key-gen software." + Environment.NewLine + "- Right-click his ship to initiate the transfer.", 15, 25000, 25000, Rank.WarrantOfficer, 1, MissionObjective.INTERACT_NPC, "Mercenary Mippo [200]"));
        missionList.Add(new Mission("Software Piracy II", "Upload a serial key into the Jump Gate OS in Cygnus Beta.", "- Fly to Cygnus Beta and upload a key into the Jump Gate OS." + Environment.NewLine + "- The inactive Jump Gate is in the center of the system." + Environment.NewLine + "- Right-click the Jump Gate to initiate key transfer.", 1, 25000, 25000, Rank.WarrantOfficer, 1, MissionObjective.SCAN_BROKEN_JUMP_GATE));
        
        missionList.Add(new Mission("Back to the Front", "Contact the Mercenary station in Hydrus Gamma.", "- The Mercenaries are defending the jump gate to Xindo space." + Environment.NewLine + "- Contact a Merc station at the front in Hydrus Gamma." + Environment.NewLine + "- Loiter there and you will receive further orders." + Environment.NewLine + "- Right-click a Merc station to establish contact." + Environment.NewLine + "- Warning: Xindo are dangerous near their home systems.", 17, 25000, 25000, Rank.Lieutenant, 1, MissionObjective.DELIVERY));
        missionList.Add(new Mission("Xenocide", "Destroy 50 Xindo in Hydrus Gamma.", "- The Xindo must be contained in their systems at all costs." + Environment.NewLine + "- Assist the Mercs in holding them back." + Environment.NewLine + "- Destroy 50 Xindo in Hydrus Gamma to collect your bounty.", 17, 25000, 25000, Rank.Marshal, 50, MissionObjective.DESTROY_ALIEN));
        missionList.Add(new Mission("Elite Destruction", "Destroy 5 Super-Elites in Hydrus Gamma.", "- Teach them a lesson they won't forget." + Environment.NewLine + "- Assist the Mercs to destroy 5 Super-Elites." + Environment.NewLine + "- Destroy 5 Super-Elites in Hydrus Gamma to collect your bounty.", 17, 25000, 25000, Rank.Major, 5, MissionObjective.DESTROY_SUPER_ELITE));

        // Three SCAN_OBJECT missions share the name "Megalith" and differ by system number, 20, 21
        // and 27; since events reach only the current mission, each scan counts toward just the
        // one in progress.
        missionList.Add(new Mission("Mysterious Megaliths", "Scan a Megalith in Serpens Zeta.", "- There is mysterious new faction in Xindo Space." + Environment.NewLine + "- Their Megaliths can somehow control the Xindo ships." + Environment.NewLine + "- Your job is to scan a Megalith in Serpens Zeta.", 20, 50000, 50000, Rank.Colonel, 1, MissionObjective.SCAN_OBJECT, "Megalith"));
        missionList.Add(new Mission("Step Into The Nest", "Destroy 100 Xindo in Serpens Zeta.", "- Communications with the Megaliths has failed." + Environment.NewLine + "- Show them that we are valuable allies." + Environment.NewLine + "- Destroy 100 Xindo in Serpens Zeta.", 20, 100000, 100000, Rank.Commander, 100, MissionObjective.DESTROY_ALIEN));
        missionList.Add(new Mission("Recon Behind Enemy Lines", "Find the Megalith in Serpens Epsilon.", "- Another Megalith was detected in a neighboring system." + Environment.NewLine + "- You are tasked to find the Megalith in Serpens Epsilon." + Environment.NewLine + "- Scan the Megalith and await further orders." + Environment.NewLine + "- Warning: Do not engage the powerful Xindo in this region. ", 21, 100000, 100000, Rank.Captain, 1, MissionObjective.SCAN_OBJECT, "Megalith"));
        missionList.Add(new Mission("Final Recon", "Explore Zeta Draconis.", "- Another Megalith was detected in Zeta Draconis." + Environment.NewLine + "- There is also a set of Jump Gates to unknown destinations." + Environment.NewLine + "- Recon the system and preferably return alive with the data." + Environment.NewLine + "- Scan the Megalith and await further orders." + Environment.NewLine + "- Warning: It would be suicidal to engage the Xindo in the region.", 27, 100000, 100000, Rank.Captain, 1, MissionObjective.SCAN_OBJECT, "Megalith"));

        // Back to system 0 for the last DELIVERY in the chain.
        missionList.Add(new Mission("The Journey Home", "Report back to Cygnus Alpha.", "- Your ship has recorded invaluable data." + Environment.NewLine + "- Return to Cygnus and upload the data to a station." + Environment.NewLine + "- Right-click a station to upload the data.", 0, 100000, 100000, Rank.Captain, 1, MissionObjective.DELIVERY));

        // Final entry. When it completes, UpdateMissionComplete has no next index, so it resets
        // this mission and keeps currentMissionId here; the chain never runs past the end of the
        // list.
        missionList.Add(new Mission("The Final Directive", "Train your skills by defeating pilots in the Arena.", "- Congratulations, you've completed all solo missions." + Environment.NewLine + "- The data you recovered is being analyzed." + Environment.NewLine + "- The Megaliths and gates in Draconis won't be mysteries for long." + Environment.NewLine + "- Meanwhile, test your skill against other pilots in the Arena." + Environment.NewLine + "- Note: This mission is only available on multiplayer servers." + Environment.NewLine + Environment.NewLine + "- Train hard. You will be needed to continue the Galactic Arms Race.", 25, 10000, 10000, Rank.Captain, 1, MissionObjective.DESTROY_PLAYER));
    }

    /// <summary>
    /// Moves the browsed mission one step later but never past the mission in progress. For
    /// example, with currentMissionId 4, pressing next at display 3 shows 4 and refreshes the text;
    /// pressing it again leaves 4, plays the error sound and does not refresh.
    /// </summary>
    private static void IncrementDisplay()
    {
        if (displayMissionId >= currentMissionId)
        {
            // Because both ids are public, this assignment also pulls back a displayMissionId that
            // was set above currentMissionId from outside.
            displayMissionId = currentMissionId;
            SoundManager.UIError();
        }
        else
        {
            displayMissionId++;
            UpdateMissionText();
        }
    }

    /// <summary>
    /// Mirror of IncrementDisplay with a floor of 0: at 0 it plays the error sound and leaves the
    /// text unchanged; otherwise it steps back one and refreshes.
    /// </summary>
    private static void DecrementDisplay()
    {
        if (displayMissionId <= 0)
        {
            displayMissionId = 0;
            SoundManager.UIError();
        }
        else
        {
            displayMissionId--;
            UpdateMissionText();
        }

    }

    /// <summary>
    /// Fills every text box from missionList[displayMissionId]. The index is not range-checked
    /// here; the shown callers keep it inside the list, and an out-of-range value would throw
    /// ArgumentOutOfRangeException from List indexing.
    /// </summary>
    public static void UpdateMissionText()
    {
        Mission mission = missionList[displayMissionId];

        if (mission != null)
        {
            // Any browsed mission other than the current one is labelled COMPLETE, which relies on
            // displayMissionId staying at or below currentMissionId. Numbers are 1-based:
            // displayMissionId 0, when also current, prints "Mission 1: GunShip Controls [IN
            // PROGRESS]".
            if (currentMissionId != displayMissionId)
            {
                sBoxMissionName.SetText("Mission " + (displayMissionId + 1) + ": " + mission.name + " [COMPLETE]");
            }
            else
            {
                sBoxMissionName.SetText("Mission " + (displayMissionId + 1) + ": " + mission.name + " [IN PROGRESS]");
            }
            sBoxMissionObjective.SetText("Objective: " + mission.objective);
            // Example: the Cygnus Alpha alien patrol prints "XP:500 Credits: 500".
            sBoxMissionReward.SetText("XP:" + mission.xpReward.ToString() + " Credits: " + mission.creditsReward.ToString());
            // Reads completedObjectives and totalObjectives from the browsed Mission object, so
            // the figures reflect whatever state that object holds, including right after Reset.
            sBoxMissionObjectivesComplete.SetText("Objectives Complete: " + mission.completedObjectives.ToString() + " / " + mission.totalObjectives.ToString());
            sBoxMissionText.SetText(mission.text);

            // Built from currentMissionId, not the browsed index, so it stays the same while
            // browsing. The in-progress mission is counted: with currentMissionId 0 it reads
            // "Completed 1 of" followed by the list size.
            sBoxMissionProgress.SetText("Completed " + (currentMissionId + 1).ToString() + " of " + missionList.Count.ToString() + " missions.");
        }
    }

    /// <summary>
    /// Mission logic only: blink timing, then completion. Widget updates go through UpdateUi, so
    /// the two are driven by separate calls.
    /// </summary>
    public static void Update()
    {
        UpdateBlinkTimer();
        UpdateMissionComplete();
    }

    public static void UpdateUi()
    {
        // Updates the container, which holds the browse buttons that call IncrementDisplay and
        // DecrementDisplay.
        uiContainer.Update();
    }

    /// <summary>
    /// Toggles blinkOn each time the accumulated time strictly exceeds blinkTime, then restarts
    /// from 0 and drops any overshoot, so reaching 1008 restarts at 0, not 8. Nothing accumulates
    /// while newMissionAvailable is false, so blinkTimer resumes from its old value the next time a
    /// mission becomes available.
    /// </summary>
    private static void UpdateBlinkTimer()
    {
        if (newMissionAvailable == true)
        {
            blinkTimer += Globals.timeElapsed;
            if (blinkTimer > blinkTime)
            {
                if (blinkOn == true)
                {
                    blinkOn = false;
                }
                else
                {
                    blinkOn = true;
                }
                blinkTimer = 0;
            }
        }
    }

    /// <summary>
    /// Advances the chain when the current mission reports Complete. The finished mission is Reset
    /// before currentMissionId moves on, and displayMissionId then jumps to the new index so the
    /// refreshed text shows it. For example, finishing index 5 resets mission 5, sets both ids to
    /// 6, raises the blink flag, queues the message and shows "Mission 7" on screen.
    /// </summary>
    private static void UpdateMissionComplete()
    {
        // Skips the check when currentMissionId is at or past the list end, for example after the
        // public list or id was changed from outside.
        if (currentMissionId < missionList.Count)
        {
            if (missionList[currentMissionId].Complete() == true)
            {
                if (currentMissionId < missionList.Count - 1)
                {
                    missionList[currentMissionId].Reset();
                    currentMissionId++;
                    // Browsing jumps to the new mission even if the player was viewing an older
                    // one.
                    displayMissionId = currentMissionId;
                    newMissionAvailable = true;
                    MessageQueue.AddPrioritySmallMessage("New mission available in Mission Screen.");
                    UpdateMissionText();
                }
                else
                {
                    // On the last mission there is nowhere to advance, so it is reset and stays
                    // current; the blink flag is raised again, but no message is queued.
                    missionList[currentMissionId].Reset();
                    newMissionAvailable = true;
                    UpdateMissionText();
                }
            }
        }
    }

    /// <summary>
    /// Entry point for gameplay events. Only missionList[currentMissionId] sees them, completed and
    /// later missions get nothing, and an index at or past the list end drops them. Completion is
    /// not detected here but on the next Update, through UpdateMissionComplete.
    /// </summary>
    public static void ProcessObjective(MissionObjective obj, int zoneId, string objectName = null)
    {
        if (currentMissionId < missionList.Count)
        {
            missionList[currentMissionId].ProcessObjective(obj, zoneId, objectName);
        }
    }


    /// <summary>
    /// Wraps its own SpriteBatch Begin/End with additive blending, so it must be called while no
    /// other Begin is open on Globals.spriteBatch, because XNA's SpriteBatch rejects a second Begin
    /// before End. Nothing is drawn while blinkOn is false.
    /// </summary>
    public static void DrawNewMissionNotification()
    {
        if (blinkOn == true)
        {
            Globals.spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive);
            bitMapMissionBlink.Draw();
            Globals.spriteBatch.End();
        }
    }

    /// <summary>
    /// Clears both flags, hiding the icon at once and freezing the blink timer. The next new
    /// mission sets only newMissionAvailable, so the icon reappears after the first toggle, over
    /// one blinkTime later, not immediately.
    /// </summary>
    public static void NewMissionReviewed()
    {
        blinkOn = false;
        newMissionAvailable = false;
    }

    /// <summary>
    /// Draws only the container's widgets; the blink icon is drawn by DrawNewMissionNotification.
    /// </summary>
    public static void Draw()
    {
        uiContainer.Draw();
    }
}
