/*
 * Holds the local pilot's ship, progression, weapons and cooldowns, and advances them each frame.
 * Update turns the thrust gathered from movement calls into velocity, with a speed cap and
 * frame-rate-aware friction. It runs timers and autosave only while in space. Saving writes "key
 * value" lines that ParseSaveFileDataPair reads back; SanityCheckStatsAfterLoad then clamps them
 * and rebuilds derived values, while weapon networks use their own cloud files. Mod training,
 * component levels and the ship archetype meet in ScaleShipToLevel, which must run again after any
 * of them change. Kill scoring feeds ModifyExperience, GainExperience and then GainLevel, which
 * the current rank limits.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Threading;
using System.Globalization;

//player will inherit from gameObject
public class Player : GameObject
{
    /// <summary>
    /// Per-tick thrust cap in Update, and the scale for the four static thrust vectors. Static
    /// initializers read it once when the type initializes, so a later change moves the cap but
    /// leaves the vectors at their original lengths.
    /// </summary>
    public static float maxThrust = 1f;
    /// <summary>
    /// Forward thrust points along −Z, the same way as defaultFacingVector, so at yaw 0 the ship
    /// moves toward −Z. Reverse is a third of full thrust and each strafe two thirds; movement
    /// methods rotate these by yaw before adding them.
    /// </summary>
    static Vector3 thrustForwardVec = new Vector3(0f, 0f, -maxThrust);
    static Vector3 thrustBackVec = new Vector3(0f, 0f, maxThrust*.33f);
    static Vector3 thrustLeftVec = new Vector3(-maxThrust*.66f, 0f, 0f);
    static Vector3 thrustRightVec = new Vector3(maxThrust*.66f, 0f, 0f);
    
    /// <summary>
    /// Rotation about the Y axis in radians. CreateRotationY turns the facing (0,0,−1) into (−sin
    /// yaw, 0, −cos yaw), so positive yaw swings the nose toward −X; yaw π/2 faces (−1,0,0).
    /// </summary>
    public float yaw;
    /// <summary>
    /// Thrust summed from this tick's movement calls; Update clamps it, adds it to velocity and
    /// zeroes it. thrustVec is only a scratch value for the rotated thrust.
    /// </summary>
    Vector3 thrust;
    Vector3 thrustVec;

    /// <summary>
    /// Rebuilt from yaw by every movement call and at spawn, so it never carries an old heading
    /// into a new thrust.
    /// </summary>
    Matrix movementTranformMatrix;

    /// <summary>
    /// XP gained inside the current level; GainLevel subtracts the level threshold when it levels
    /// up, so the surplus carries over.
    /// </summary>
    public int xp;
    public int alienKills;
    public int pirateKills;
    public int geonoidKills;
    public int superEliteKills;
    public int blobKills;
    public int deaths;
    public int credits;
    public int neuralium;
    public int playerKills;
    /// <summary>
    /// Limits the level: GainLevel allows at most 10 + 10 × the numeric rank value, capped at 200.
    /// </summary>
    public PlayerRank rank;
    public int highScore;
    public uint totalShotsFired;
    public uint totalWeaponsFound;
    public uint totalWeaponsPickedUp;
    public uint totalStarterGunKills;
    /// <summary>
    /// Network id of the selected weapon at the last player kill, taken in ScorePVPKill.
    /// </summary>
    public int lastPVPKillWeaponID;

    /// <summary>
    /// Unspent mod points. SanityCheckStatsAfterLoad rebuilds this as level minus the sum of all
    /// mod fields, so each level is worth one point. The mod fields become percentage multipliers
    /// and flat offsets in ScaleShipToLevel.
    /// </summary>
    public int modPoints;
    public int modGuns;
    public int modGunCooldown;
    public int modGunCritical;
    public int modArmor;
    public int modArmorRepair;
    public int modHull;
    public int modHullRepair;
    public int modShields;
    public int modShieldRecharge;
    public int modTeleportRange;
    public int modTeleportCooldown;

    /// <summary>
    /// Upgrade components whose capacity, rate and damage values are added to the ship archetype in
    /// ScaleShipToLevel. Their levels are saved, and on load they are clamped to 1..1000 and
    /// reinstalled.
    /// </summary>
    public ArmorPlating armorPlating;
    public ArmorRepairSystem armorRepairSystem;
    public HullPlating hullPlating;
    public HullRepairSystem hullRepairSystem;
    public ShieldCapacitor shieldCapacitor;
    public ShieldRecharger shieldRecharger;
    public WeaponReactor weaponReactor;
    public Scanner scanner;

    /// <summary>
    /// Teleport distances are world units and times are milliseconds. ScaleShipToLevel recomputes
    /// the maximum distance and the cooldown from the mods. While charging, tempTeleportDistance
    /// grows from the minimum up to the maximum.
    /// </summary>
    public float maxTeleportDistance = 100000f;
    public float teleportCoolDown = 60000f;
    private float minTeleportDistance = 10000f;
    private float tempTeleportDistance = 100000;

    /// <summary>
    /// Index into Globals.playerShipArchetypesList; ship holds the live copy with current shield,
    /// armor and hull.
    /// </summary>
    public int shipIndex;
    public Ship ship;
    /// <summary>
    /// selectedWeaponIndex runs 0..2 into weaponArray. Update updates and aims only weaponArray;
    /// the three bank weapons are stored networks that are only loaded, saved and shown.
    /// </summary>
    public int selectedWeaponIndex;
    public CPPNWeapon[] weaponArray;
    public CPPNWeapon[] bankWeaponArray;

    /// <summary>
    /// Minimum gap between repeat armor or shield voice warnings, 10 s. The timers start at 0 in
    /// SetDefaultAttributes, so neither warning can sound in the first 10 s spent in space.
    /// </summary>
    static float shieldAlertTime = 10000f;
    static float armorAlertTime = 10000f;

    private float shieldAlertTimer;
    private float armorAlertTimer;

    /// <summary>
    /// Counts up to teleportCoolDown; Teleport and TeleportChargeUp act only once it has reached
    /// that value.
    /// </summary>
    public float teleportTimer;
    public bool teleportCharging;
    /// <summary>
    /// Set by each movement call and consumed by the next Update, which keeps the engine sound
    /// running only while movement input continues.
    /// </summary>
    bool engineOn;

    /// <summary>
    /// While set, Update adds forward thrust every tick. MoveForward, MoveBack and the strafe
    /// methods clear it.
    /// </summary>
    bool autoPilot;
    static Vector3 defaultFacingVector = new Vector3(0f, 0f, -1f);

    /// <summary>
    /// Velocity decay per millisecond, raised to the power of elapsed milliseconds in Update.
    /// </summary>
    static float friction = .9995f;

    /// <summary>
    /// Set on multiplayer spawn; Update clears it after 5000 ms.
    /// </summary>
    public bool invulnerable;
    public float invulnerableTimer;

    /// <summary>
    /// Cleared by the Start… cooldown methods; Update sets the jump drive flag back after 10 s and
    /// the repair flag after 60 s, counted only while in space.
    /// </summary>
    public bool jumpDriveReady = true;
    public float jumpDriveTimer;

    public bool repairSystemReady = true;
    public float repairSystemTimer;

    /// <summary>
    /// Set on every hit in TakeDamage; Update hides the bar 5000 ms after the last hit.
    /// </summary>
    public bool showHealthBar;
    public float showHealthTimer;

    public int playerID;
    public Drone drone;
    public WarheadLauncher warheadLauncher;

    /// <summary>
    /// When set, Update calls UpdateBotMode each tick. thrustCounter counts the ticks of the
    /// random-orbit phase.
    /// </summary>
    bool botMode;
    int thrustCounter;

    /// <summary>
    /// Milliseconds since the last autosave, compared against saveTime in Update.
    /// </summary>
    public float saveTimer;
    public readonly float saveTime = 300000f; //save every 5 min
    /// <summary>
    /// Static, so one flag covers every Player instance: a save requested while a background save
    /// runs is dropped, not queued.
    /// </summary>
    static bool saveInProgress = false;

    /// <summary>
    /// One rectangle shared by all draw methods; each sets X, Y, Width and Height before drawing.
    /// </summary>
    static Rectangle rect;

    /// <summary>
    /// Drone and warhead launcher are created first because SetDefaultAttributes writes their
    /// purchased flags. Components start at level 5 and are installed at 5 again in
    /// SetDefaultAttributes.
    /// </summary>
    public Player()
    {
        drone = new Drone(this);
        warheadLauncher = new WarheadLauncher();

        armorPlating = new ArmorPlating(5);
        armorRepairSystem = new ArmorRepairSystem(5);
        hullPlating = new HullPlating(5);
        hullRepairSystem = new HullRepairSystem(5);
        shieldCapacitor = new ShieldCapacitor(5);
        shieldRecharger = new ShieldRecharger(5);
        weaponReactor = new WeaponReactor(5);

        scanner = new Scanner();

        SetDefaultAttributes(true);
    }

    /// <summary>
    /// Restores a new character's state. With resetWeapons false the existing weapon objects and
    /// networks are kept, which the reset methods use so they can save the current weapons. It also
    /// writes the global zone id and mission id, so calling it outside a new game resets those too.
    /// </summary>
    void SetDefaultAttributes(bool resetWeapons)
    {
        position = new Vector3(0f, 0f, 0f);
        active = true;
        yaw = 0f;
        thrust = Vector3.Zero;
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        velocity = new Vector3(0f, 0f, 0f);
        name = SteamManager.steamName;
        level = 1;
        xp = 0;
        credits = 0;
        neuralium = 0;
        // A fresh PlayerRank replaces the old one, so the rank goes back to whatever PlayerRank
        // starts with.
        rank = new PlayerRank();
        drone.purchased = false;
        warheadLauncher.purchased = false;

        armorPlating.Install(5);
        armorRepairSystem.Install(5);
        hullPlating.Install(5);
        hullRepairSystem.Install(5);
        shieldCapacitor.Install(5);
        shieldRecharger.Install(5);
        weaponReactor.Install(5);

        alienKills = 0;
        pirateKills = 0;
        superEliteKills = 0;
        blobKills = 0;
        playerKills = 0;
        geonoidKills = 0;
        deaths = 0;
        totalShotsFired = 0;
        totalWeaponsFound = 0;
        totalWeaponsPickedUp = 0;
        totalStarterGunKills = 0;
        lastPVPKillWeaponID = 0;

        // One point matches level 1 with no mods spent, the same level-minus-mods rule
        // SanityCheckStatsAfterLoad uses.
        modPoints = 1;
        modGuns = 0;
        modGunCooldown = 0;
        modGunCritical = 0;
        modArmor = 0;
        modArmorRepair = 0;
        modHull = 0;
        modHullRepair = 0;
        modShields = 0;
        modShieldRecharge = 0;
        modTeleportRange = 0;
        modTeleportCooldown = 0;
        selectedWeaponIndex = 0;

        if (resetWeapons)
        {
            // The weapon arrays are built before ChangeShip below, because ChangeShip calls
            // ScaleShipToLevel, which walks weaponArray to set damage and cooldown.
            weaponArray = new CPPNWeapon[3]; //magic number, maximum weapons i.e. 3
            weaponArray[0] = new CPPNWeapon(this);
            weaponArray[1] = new CPPNWeapon(this);
            weaponArray[2] = new CPPNWeapon(this);
            // Each slot loads a different spawning-pool entry into its network; CopyStats in
            // ChangeWeapon then sets the weapon's firing stats from an archetype.
            weaponArray[0].cppn.LoadFromSpawningPool(2);
            weaponArray[1].cppn.LoadFromSpawningPool(3);
            weaponArray[2].cppn.LoadFromSpawningPool(4);
            ChangeWeapon(0, 2); //0 based, load armor weapon into weapon 0
            ChangeWeapon(1, 2); //0 based, load armor weapon into weapon 1
            ChangeWeapon(2, 2); //0 based, load armor weapon into weapon 2

            // The bank array holds three more weapons, loaded from further pool indices. Update
            // does not touch them.
            bankWeaponArray = new CPPNWeapon[3];
            bankWeaponArray[0] = new CPPNWeapon(this);
            bankWeaponArray[1] = new CPPNWeapon(this);
            bankWeaponArray[2] = new CPPNWeapon(this);
            bankWeaponArray[0].cppn.LoadFromSpawningPool(5);
            bankWeaponArray[1].cppn.LoadFromSpawningPool(6);
            bankWeaponArray[2].cppn.LoadFromSpawningPool(7);
        }

        // ChangeShip copies archetype 0 and scales it to the components just installed;
        // RepairFully then fills shield, armor and hull to the new maximums.
        shipIndex = 0;
        ship = new Ship();
        ChangeShip(shipIndex);
        ship.RepairFully();

        armorAlertTimer = 0f;
        shieldAlertTimer = 0f;

        engineOn = false;
        // Writes global managers directly, so any reset also sends the player back to zone 0 and
        // mission 0.
        ZoneManager.currentZone.zoneID = 0;
        MissionManager.currentMissionId = 0;

        highScore = 0;
    }

    /// <summary>
    /// Loads the character file first and the weapons only if that succeeds. On the first failure
    /// it sets a status message and returns false.
    /// </summary>
    public bool LoadSPDataFromSteamCloud()
    {
        bool success = LoadCharacterFileFromSteamCloud("SPSave.txt");
        if (!success)
        {
            MainMenuScreen.SetStatusMsg("Failed to load single-player character from Steam Cloud");
            return false;
        }

        success = LoadWeaponsFromSteam();
        if (!success)
        {
            MainMenuScreen.SetStatusMsg("Failed to load weapons from Steam Cloud");
            return false;
        }

        MainMenuScreen.SetStatusMsg("SP character data loaded from Steam Cloud.");
        return true;
    }

    /// <summary>
    /// Reads whitespace-separated key/value tokens from the cloud file and applies each pair, then
    /// rebuilds the ship. A missing file gives a default character with fresh weapons. Any
    /// exception during the rebuild is shown as a big message and reported as false.
    /// </summary>
    public bool LoadCharacterFileFromSteamCloud(string fileName)
    {
        try
        {
            if (SteamManager.FileExists(fileName))
            {
                string dataString = SteamManager.GetFileOnRemoteStorage(fileName);
                char[] delimiters = { ' ', '\r', '\n' };
                string[] characters = dataString.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
                // Steps two tokens at a time. For "level 12\nxp 300\nEOF\0" the tokens are [level,
                // 12, xp, 300, EOF\0]; the x + 1 < Length test stops before the lone last token,
                // so the end marker is never parsed as a key.
                for (int x = 0; x + 1 < characters.Length; x += 2)
                {
                    ParseSaveFileDataPair(characters[x], characters[x + 1]);
                }
            }
            else
            {
                SetDefaultAttributes(true);
            }

            // ChangeShip ends with RepairFully, so the saved shield, armor and hull are stored
            // first and written back afterwards. SanityCheckStatsAfterLoad then caps them at the
            // new maximums, or repairs fully below level 10.
            int loadedShield = ship.currentShield;
            int loadedArmor = ship.currentArmor;
            int loadedHull = ship.currentHull;
            ChangeShip(shipIndex);
            ship.currentShield = loadedShield;
            ship.currentArmor = loadedArmor;
            ship.currentHull = loadedHull;
            SanityCheckStatsAfterLoad();
            // Mission text and the star map are rebuilt from the mission id and rank just loaded.
            MissionManager.UpdateMissionText();

            StarMapScreen.Initialize();
            return true;
        }
        catch (Exception e)
        {
            MessageQueue.AddBigMessage(e.ToString());
            return false;
        }
    }

    /// <summary>
    /// Applies one saved pair. Each call has its own try, so a bad value such as "level abc" is
    /// logged and skipped while later pairs still load. Unknown keys and null tokens are ignored.
    /// Integers parse with the current culture and floats with the invariant culture, matching how
    /// GeneratePlayerSaveFileString wrote them.
    /// </summary>
    void ParseSaveFileDataPair(string item, string value)
    {
        try
        {
            if (item == null || value == null)
            {
                return;
            }
            if (item == "name")
            {
                // The saved value is ignored; the name always comes from the current platform
                // account name.
                name = SteamManager.steamName;
            }
            else if (item == "level")
            {
                level = int.Parse(value);
            }
            else if (item == "xp")
            {
                xp = int.Parse(value);
            }
            else if (item == "rank")
            {
                // Enum.Parse takes either the member name or its number; the writer stores the
                // name.
                rank.currentRank = (Rank)Enum.Parse(typeof(Rank), value);
            }
            else if (item == "credits")
            {
                credits = int.Parse(value);
            }
            else if (item == "neuralium")
            {
                neuralium = int.Parse(value);
            }
            else if (item == "shipIndex")
            {
                // Only stored here; LoadCharacterFileFromSteamCloud applies it through ChangeShip
                // after every pair is parsed.
                shipIndex = int.Parse(value);
            }
            else if (item == "drone")
            {
                drone.purchased = bool.Parse(value);
            }
            else if (item == "warhead")
            {
                warheadLauncher.purchased = bool.Parse(value);
            }
            else if (item == "alienKills")
            {
                alienKills = int.Parse(value);
            }
            else if (item == "pirateKills")
            {
                pirateKills = int.Parse(value);
            }
            else if (item == "geonoidKills")
            {
                geonoidKills = int.Parse(value);
            }
            else if (item == "superEliteKills")
            {
                superEliteKills = int.Parse(value);
            }
            else if (item == "blobKills")
            {
                blobKills = int.Parse(value);
            }
            else if (item == "playerKills")
            {
                playerKills = int.Parse(value);
            }
            else if (item == "deaths")
            {
                deaths = int.Parse(value);
            }
            else if (item == "totalWeaponsAcquired")
            {
                // Save keys differ from field names here: "totalWeaponsAcquired" fills
                // totalWeaponsPickedUp and "totalWeaponsDropped" fills totalWeaponsFound. The
                // writer uses the same pairing, so both sides must change together.
                totalWeaponsPickedUp = uint.Parse(value);
            }
            else if (item == "totalWeaponsDropped")
            {
                totalWeaponsFound = uint.Parse(value);
            }
            else if (item == "totalShotsFired")
            {
                totalShotsFired = uint.Parse(value);
            }
            else if (item == "totalStarterGunKills")
            {
                totalStarterGunKills = uint.Parse(value);
            }
            else if (item == "armor")
            {
                modArmor = int.Parse(value);
            }
            else if (item == "armorRepair")
            {
                modArmorRepair = int.Parse(value);
            }
            else if (item == "gun")
            {
                modGuns = int.Parse(value);
            }
            else if (item == "gunCooldown")
            {
                modGunCooldown = int.Parse(value);
            }
            else if (item == "criticalDamage")
            {
                modGunCritical = int.Parse(value);
            }
            else if (item == "hull")
            {
                modHull = int.Parse(value);
            }
            else if (item == "hullRepair")
            {
                modHullRepair = int.Parse(value);
            }
            else if (item == "shield")
            {
                modShields = int.Parse(value);
            }
            else if (item == "shieldRecharge")
            {
                modShieldRecharge = int.Parse(value);
            }
            else if (item == "teleportRange")
            {
                modTeleportRange = int.Parse(value);
            }
            else if (item == "teleportCooldown")
            {
                modTeleportCooldown = int.Parse(value);
            }
            else if (item == "shieldCapacitor")
            {
                // Installs the component at the saved level; SanityCheckStatsAfterLoad later
                // clamps that level and reinstalls.
                shieldCapacitor.Install(int.Parse(value));
            }
            else if (item == "shieldRecharger")
            {
                shieldRecharger.Install(int.Parse(value));
            }
            else if (item == "armorPlating")
            {
                armorPlating.Install(int.Parse(value));
            }
            else if (item == "armorRepairSystem")
            {
                armorRepairSystem.Install(int.Parse(value));
            }
            else if (item == "hullPlating")
            {
                hullPlating.Install(int.Parse(value));
            }
            else if (item == "hullRepairSystem")
            {
                hullRepairSystem.Install(int.Parse(value));
            }
            else if (item == "weaponReactor")
            {
                weaponReactor.Install(int.Parse(value));
            }
            else if (item == "currentMission")
            {
                MissionManager.currentMissionId = int.Parse(value);
                // The displayed mission is set to the loaded one so the mission text shows the
                // current mission.
                MissionManager.displayMissionId = MissionManager.currentMissionId;
            }
            else if (item == "missionObjective")
            {
                // Indexes the mission list with currentMissionId, so this key relies on
                // "currentMission" coming earlier in the file, as the writer puts it. An id
                // outside the list throws and the catch below logs it.
                MissionManager.missionList[MissionManager.currentMissionId].completedObjectives = int.Parse(value);
            }
            else if (item == "weaponOffset1")
            {
                // The invariant culture keeps "0.5" readable on systems whose decimal separator is
                // a comma, matching the writer.
                weaponArray[0].angleOffset = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (item == "weaponOffset2")
            {
                weaponArray[1].angleOffset = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (item == "weaponOffset3")
            {
                weaponArray[2].angleOffset = float.Parse(value, CultureInfo.InvariantCulture);
            }
            else if (item == "currentShield")
            {
                // Written onto the ship before the rebuild; LoadCharacterFileFromSteamCloud
                // carries these across ChangeShip.
                ship.currentShield = int.Parse(value);
            }
            else if (item == "currentArmor")
            {
                ship.currentArmor = int.Parse(value);
            }
            else if (item == "currentHull")
            {
                ship.currentHull = int.Parse(value);
            }
            else if (item == "highScore")
            {
                highScore = int.Parse(value);
            }
        }
        catch (Exception e)
        {
            Log.WriteToDebugLog(e.ToString());
        }
    }

    /// <summary>
    /// Rebuilds default stats but keeps the current weapon objects, writes the defaults to the
    /// single-player file, then saves the six weapon networks as they stand.
    /// </summary>
    public void ResetSteamSPCharData()
    {
        SetDefaultAttributes(false);
        string dataString = GeneratePlayerSaveFileString();
        SteamManager.SaveFileOnRemoteStorage("SPSave.txt", dataString);
        MainMenuScreen.SetStatusMsg("SP character reset and saved to Steam cloud.");
        SaveAllWeaponsToSteam();
    }

    /// <summary>
    /// Same as the single-player reset, but writes the multiplayer file.
    /// </summary>
    public void ResetSteamMPCharData()
    {
        SetDefaultAttributes(false);
        string dataString = GeneratePlayerSaveFileString();
        SteamManager.SaveFileOnRemoteStorage("MPSave.txt", dataString);
        MainMenuScreen.SetStatusMsg("MP character reset and saved to Steam cloud.");
        SaveAllWeaponsToSteam();
    }

    /// <summary>
    /// Multiplayer counterpart of LoadSPDataFromSteamCloud: character file first, then weapons,
    /// stopping at the first failure.
    /// </summary>
    public bool LoadMPDataFromSteamCloud()
    {
        bool success = LoadCharacterFileFromSteamCloud("MPSave.txt");
        if (!success)
        {
            MainMenuScreen.SetStatusMsg("Failed to load multi-player character from Steam Cloud!");
            return false;
        }

        success = LoadWeaponsFromSteam();
        if (!success)
        {
            MainMenuScreen.SetStatusMsg("Failed to load weapons from Steam Cloud!");
            return false;
        }

        MainMenuScreen.SetStatusMsg("MP character data loaded from Steam Cloud.");
        return true;
    }

    public void SetMaxLevel()
    {
        // Sets level, credits and mission id directly, without XP, mod-point or ship rescaling.
        // SetRank raises the rank only if Captain is above the current rank.
        level = 50;
        Globals.player.warheadLauncher.purchased = false;
        credits = 10000000;
        MissionManager.currentMissionId = 42;
        SetRank(Rank.Captain);
    }

    //modStat levels should never be < 0
    public void SanityCheckStatsAfterLoad()
    {
        // Level is clamped first because modPoints below is derived from it.
        Globals.ClampInt(ref level, 1, Globals.maxPlayerLevel);

        int minModLevel = 0;
        int maxModLevel = Globals.maxModValue;
        Globals.ClampInt(ref modGuns, minModLevel, maxModLevel);
        Globals.ClampInt(ref modGunCooldown, minModLevel, maxModLevel);
        Globals.ClampInt(ref modGunCritical, minModLevel, maxModLevel);
        Globals.ClampInt(ref modArmor, minModLevel, maxModLevel);
        Globals.ClampInt(ref modArmorRepair, minModLevel, maxModLevel);
        Globals.ClampInt(ref modHull, minModLevel, maxModLevel);
        Globals.ClampInt(ref modHullRepair, minModLevel, maxModLevel);
        Globals.ClampInt(ref modShields, minModLevel, maxModLevel);
        Globals.ClampInt(ref modShieldRecharge, minModLevel, maxModLevel);
        Globals.ClampInt(ref modTeleportRange, minModLevel, maxModLevel);
        Globals.ClampInt(ref modTeleportCooldown, minModLevel, maxModLevel);

        int minComponentLevel = 1;
        int maxComponentLevel = 1000;
        // Component levels are clamped to 1..1000, then Install() re-derives each component from
        // its clamped level before the ship is rescaled.
        Globals.ClampInt(ref shieldCapacitor.level, minComponentLevel, maxComponentLevel);
        Globals.ClampInt(ref shieldRecharger.level, minComponentLevel, maxComponentLevel);
        Globals.ClampInt(ref armorPlating.level, minComponentLevel, maxComponentLevel);
        Globals.ClampInt(ref armorRepairSystem.level, minComponentLevel, maxComponentLevel);
        Globals.ClampInt(ref hullPlating.level, minComponentLevel, maxComponentLevel);
        Globals.ClampInt(ref hullRepairSystem.level, minComponentLevel, maxComponentLevel);
        Globals.ClampInt(ref weaponReactor.level, minComponentLevel, maxComponentLevel);

        shieldCapacitor.Install();
        shieldRecharger.Install();
        armorPlating.Install();
        armorRepairSystem.Install();
        hullPlating.Install();
        hullRepairSystem.Install();
        weaponReactor.Install();
        // Runs after the installs so the ship maximums use the updated capacities and rates.
        ScaleShipToLevel();

        // Unspent points are level minus every spent mod. For example, level 12 with modArmor 3
        // and modGuns 4 gives 5. Mods adding up to more than the level give a negative value,
        // which the clamp raises to 0.
        modPoints = level - modArmor - modArmorRepair - modGuns - modGunCooldown - modGunCritical - modHull - modHullRepair -
            modShields - modShieldRecharge - modTeleportRange - modTeleportCooldown;
        Globals.ClampInt(ref modPoints, 0, 200);

        // Below level 10 the loaded damage state is discarded and the ship is fully repaired. From
        // level 10 on the saved values are kept, capped at the maximums.
        if (level < 10)
        {
            ship.RepairFully();
            return;
        }

        if (ship.currentShield > ship.maxShield)
        {
            ship.currentShield = ship.maxShield;
        }
        if (ship.currentArmor > ship.maxArmor)
        {
            ship.currentArmor = ship.maxArmor;
        }
        if (ship.currentHull > ship.maxHull)
        {
            ship.currentHull = ship.maxHull;
        }
    }

    /// <summary>
    /// Each slot has a loaded flag in SteamManager that stays set across calls, so a retry reloads
    /// only the slots that failed. Slots pair with file names and pool indices 2–7. It returns true
    /// only when all six flags are set.
    /// </summary>
    public bool LoadWeaponsFromSteam()
    {
        if (!(SteamManager.weapon1Loaded))
        {
            SteamManager.weapon1Loaded = weaponArray[0].cppn.LoadFromSteam("Weapon1.txt", cgNEATManager.biasNode, cgNEATManager.biasValue, 2);            
        }

        if (!(SteamManager.weapon2Loaded))
        {
            SteamManager.weapon2Loaded = weaponArray[1].cppn.LoadFromSteam("Weapon2.txt", cgNEATManager.biasNode, cgNEATManager.biasValue, 3);            
        }

        if (!(SteamManager.weapon3Loaded))
        {
            SteamManager.weapon3Loaded = weaponArray[2].cppn.LoadFromSteam("Weapon3.txt", cgNEATManager.biasNode, cgNEATManager.biasValue, 4);
        }

        if (!(SteamManager.bankWeapon1Loaded))
        {
            SteamManager.bankWeapon1Loaded = bankWeaponArray[0].cppn.LoadFromSteam("BankWeapon1.txt", cgNEATManager.biasNode, cgNEATManager.biasValue, 5);
        }

        if (!(SteamManager.bankWeapon2Loaded))
        {
            SteamManager.bankWeapon2Loaded = bankWeaponArray[1].cppn.LoadFromSteam("BankWeapon2.txt", cgNEATManager.biasNode, cgNEATManager.biasValue, 6);
        }

        if (!(SteamManager.bankWeapon3Loaded))
        {
            SteamManager.bankWeapon3Loaded = bankWeaponArray[2].cppn.LoadFromSteam("BankWeapon3.txt", cgNEATManager.biasNode, cgNEATManager.biasValue, 7);
        }

        return (SteamManager.weapon1Loaded && SteamManager.weapon2Loaded && SteamManager.weapon3Loaded &&
                SteamManager.bankWeapon1Loaded && SteamManager.bankWeapon2Loaded && SteamManager.bankWeapon3Loaded);
    }

    /// <summary>
    /// Replaces all six networks from the spawning pool. Weapon stats, offsets and the cloud loaded
    /// flags are left as they are.
    /// </summary>
    public void LoadStarterWeapons()
    {
        weaponArray[0].cppn.LoadFromSpawningPool(3);
        weaponArray[1].cppn.LoadFromSpawningPool(4);
        weaponArray[2].cppn.LoadFromSpawningPool(5);

        bankWeaponArray[0].cppn.LoadFromSpawningPool(6);
        bankWeaponArray[1].cppn.LoadFromSpawningPool(7);
        bankWeaponArray[2].cppn.LoadFromSpawningPool(8);
    }

    /// <summary>
    /// Runs SaveToFile on a thread-pool thread. The finally block clears the flag even if the save
    /// throws, so later saves are not blocked forever.
    /// </summary>
    public void SaveToFileThreaded()
    {
        if (!saveInProgress)
        {
            saveInProgress = true;
            ThreadPool.QueueUserWorkItem(o =>
            {
                try
                {
                    SaveToFile(o);
                }
                finally
                {
                    saveInProgress = false;
                }
            });
        }
    }

    /// <summary>
    /// Writes the character, public stats, weapons and NEAT parameters. It runs on a worker thread
    /// when called through SaveToFileThreaded, and the argument is not read.
    /// </summary>
    public void SaveToFile(Object obj)
    {
        string str = GeneratePlayerSaveFileString();
        // The two single-player and two defense states save to the single-player file; every other
        // state, including multiplayer and menus, saves to the multiplayer file.
        if (StateManager.gameState == State.inSpaceSP ||
            StateManager.gameState == State.isDeadSP ||
            StateManager.gameState == State.inSpaceDefense ||
            StateManager.gameState == State.isDeadDefense)
        {
            SteamManager.SaveFileOnRemoteStorage("SPSave.txt", str);
            MessageQueue.AddSmallMessage("SP Character saved to Steam cloud.");
        }
        else
        {
            SteamManager.SaveFileOnRemoteStorage("MPSave.txt", str);
            MessageQueue.AddSmallMessage("MP Character saved to Steam cloud.");
        }

        //save our steam public achievements
        if (!SteamManager.SaveAllGALLAVOPlayerStats())
        {
            MessageQueue.AddSmallMessage("Error saving public stats to Steam cloud.");
        }

        // Weapons and NEAT parameters are saved after the character; weapon failures are reported
        // one by one inside SaveAllWeaponsToSteam.
        SaveAllWeaponsToSteam();

        cgNEATManager.SaveCGNEATParameters();
    }

    /// <summary>
    /// Builds one "key value" line per field, which ParseSaveFileDataPair reads back by key, so
    /// keys and values must be single tokens with no spaces. Integers use the current culture and
    /// floats the invariant culture. Adding a field needs a matching branch in the parser.
    /// </summary>
    public string GeneratePlayerSaveFileString()
    {
        string str = "";

        // Writes the account id under "name"; the parser ignores this value and uses the account
        // name.
        str += "name " + SteamManager.steamID.ToString() + "\n";
        str += "level " + level.ToString() + "\n";
        str += "xp " + xp.ToString() + "\n";
        str += "rank " + rank.currentRank.ToString() + "\n";
        str += "credits " + credits.ToString() + "\n";
        str += "neuralium " + neuralium.ToString() + "\n";
        str += "shipIndex " + shipIndex.ToString() + "\n";
        str += "drone " + drone.purchased.ToString() + "\n";
        str += "warhead " + warheadLauncher.purchased.ToString() + "\n";
        str += "alienKills " + alienKills.ToString() + "\n";
        str += "pirateKills " + pirateKills.ToString() + "\n";
        str += "geonoidKills " + geonoidKills.ToString() + "\n";
        str += "superEliteKills " + superEliteKills.ToString() + "\n";
        str += "blobKills " + blobKills.ToString() + "\n";
        str += "playerKills " + playerKills.ToString() + "\n";
        str += "deaths " + deaths.ToString() + "\n";
        str += "totalWeaponsAcquired " + totalWeaponsPickedUp.ToString() + "\n";
        str += "totalWeaponsDropped " + totalWeaponsFound.ToString() + "\n";
        str += "totalShotsFired " + totalShotsFired.ToString() + "\n";
        str += "totalStarterGunKills " + totalStarterGunKills.ToString() + "\n";
        str += "armor " + modArmor.ToString() + "\n";
        str += "armorRepair " + modArmorRepair.ToString() + "\n";
        str += "gun " + modGuns.ToString() + "\n";
        str += "gunCooldown " + modGunCooldown.ToString() + "\n";
        str += "criticalDamage " + modGunCritical.ToString() + "\n";
        str += "hull " + modHull.ToString() + "\n";
        str += "hullRepair " + modHullRepair.ToString() + "\n";
        str += "shield " + modShields.ToString() + "\n";
        str += "shieldRecharge " + modShieldRecharge.ToString() + "\n";
        str += "teleportRange " + modTeleportRange.ToString() + "\n";
        str += "teleportCooldown " + modTeleportCooldown.ToString() + "\n";
        str += "shieldCapacitor "+ shieldCapacitor.level.ToString() + "\n";
        str += "shieldRecharger " + shieldRecharger.level.ToString() + "\n";
        str += "armorPlating " + armorPlating.level.ToString() + "\n";
        str += "armorRepairSystem " + armorRepairSystem.level.ToString() + "\n";
        str += "hullPlating " + hullPlating.level.ToString() + "\n";
        str += "hullRepairSystem " + hullRepairSystem.level.ToString() + "\n";
        str += "weaponReactor " + weaponReactor.level.ToString() + "\n";
        str += "currentMission " + MissionManager.currentMissionId.ToString() + "\n";
        // Must follow "currentMission" so the loader has the mission id before it applies the
        // objective count.
        str += "missionObjective " + MissionManager.missionList[MissionManager.currentMissionId].completedObjectives.ToString() + "\n";
        str += "weaponOffset1 " + weaponArray[0].angleOffset.ToString(CultureInfo.InvariantCulture) + "\n";
        str += "weaponOffset2 " + weaponArray[1].angleOffset.ToString(CultureInfo.InvariantCulture) + "\n";
        str += "weaponOffset3 " + weaponArray[2].angleOffset.ToString(CultureInfo.InvariantCulture) + "\n";
        str += "currentShield " + ship.currentShield.ToString() + "\n";
        str += "currentArmor " + ship.currentArmor.ToString() + "\n";
        str += "currentHull " + ship.currentHull.ToString() + "\n";
        str += "highScore " + highScore.ToString() + "\n";
        // End marker; as an unpaired final token it is dropped by the loader's pair loop.
        str += "EOF\0";

        return str;
    }

    /// <summary>
    /// All six saves run before any result is reported, so one failed slot doesn't stop the others,
    /// and each failure gets its own message.
    /// </summary>
    public void SaveAllWeaponsToSteam()
    {
        bool result = weaponArray[0].cppn.SaveToFileSteam("Weapon1.txt");
        bool result2 = weaponArray[1].cppn.SaveToFileSteam("Weapon2.txt");
        bool result3 = weaponArray[2].cppn.SaveToFileSteam("Weapon3.txt");

        bool bankResult = bankWeaponArray[0].cppn.SaveToFileSteam("BankWeapon1.txt");
        bool bankResult2 = bankWeaponArray[1].cppn.SaveToFileSteam("BankWeapon2.txt");
        bool bankResult3 = bankWeaponArray[2].cppn.SaveToFileSteam("BankWeapon3.txt");

        if (!result)
        {
            MessageQueue.AddSmallMessage("Failed to save weapon 1 to Steam Cloud");
        }
        if (!result2)
        {
            MessageQueue.AddSmallMessage("Failed to save weapon 2 to Steam Cloud");
        }
        if (!result3)
        {
            MessageQueue.AddSmallMessage("Failed to save weapon 3 to Steam Cloud");
        }

        if (!bankResult)
        {
            MessageQueue.AddSmallMessage("Failed to save bank weapon 1 to Steam Cloud");
        }
        if (!bankResult2)
        {
            MessageQueue.AddSmallMessage("Failed to save bank weapon 2 to Steam Cloud");
        }
        if (!bankResult3)
        {
            MessageQueue.AddSmallMessage("Failed to save bank weapon 3 to Steam Cloud");
        }
    }

    public void Update()
    {
        // A movement call in the previous tick leaves engineOn set; the engine sound starts and
        // the flag is cleared. With no movement input the next tick takes the else branch and
        // stops the sound, so one of the two calls runs every tick.
        if (engineOn)
        {
            SoundManager.EngineStart();
            engineOn = false;
        }
        else
        {
            SoundManager.EngineStop();
        }

        if (autoPilot)
        {
            // Autopilot thrust is added before the clamp, like a manual MoveForward.
            MoveForwardAutoPilot();
        }

        // Caps the summed thrust. Forward plus strafe is (−0.66, 0, −1), length about 1.2, which
        // is scaled back to length 1, so moving diagonally gives no extra push.
        if (thrust.Length() > maxThrust) //limit thrust per tick
        {
            thrust.Normalize();
            thrust *= maxThrust;
        }
        velocity += thrust;
        // Thrust is added first, so a ship at rest given full thrust (1) is already past the 0.1
        // cutoff. Above the cutoff speed is capped at ship.speed; below it the ship stops dead.
        if (velocity.Length() > 0.1f) //limit speed and add friction to slow the player down
        {
            if (velocity.Length() > ship.speed)
            {
                velocity.Normalize();
                velocity *= ship.speed;
            }
        }
        else
        {
            velocity = Vector3.Zero; //low speed cutoff for precision control near station
        }
        // Raising friction to the elapsed milliseconds keeps decay per millisecond fixed. A 16 ms
        // frame multiplies by about 0.992 and a 32 ms frame by about 0.984, the square of the 16
        // ms factor, so frame rate doesn't change how fast the ship slows.
        velocity *= (float)Math.Pow(friction, Globals.timeElapsed); //account for modifications of fps to velocity

        position += velocity * Globals.timeElapsed; //account for modifications of fps to velocity
        ship.Update();
        // Thrust is cleared every tick, so movement methods must be called on every frame the
        // input is held.
        thrust = Vector3.Zero;

        // All timers below advance only in the three in-space states, so cooldowns,
        // invulnerability and autosave pause while dead or in menus.
        if (StateManager.gameState == State.inSpaceSP ||
            StateManager.gameState == State.inSpaceMP ||
            StateManager.gameState == State.inSpaceDefense)
        {
            scanner.Update();

            // All three weapons, not only the selected one, tick and aim at the cursor pick
            // position from the player's position.
            foreach (CPPNWeapon weapon in weaponArray)
            {
                weapon.Update();
                weapon.Aim(position, InputManager.pickedPosition);
            }

            if (armorAlertTimer < armorAlertTime)
            {
                armorAlertTimer += Globals.timeElapsed;
            }
            if (shieldAlertTimer < shieldAlertTime)
            {
                shieldAlertTimer += Globals.timeElapsed;
            }
            // The message fires on the tick the timer crosses the cooldown. TeleporterReset sets
            // the timer to exactly the cooldown, which skips this branch, so a reset is silent.
            if (teleportTimer < teleportCoolDown)
            {
                teleportTimer += Globals.timeElapsed;
                if (teleportTimer > teleportCoolDown)
                {
                    MessageQueue.AddSmallMessage("Teleport Cooldown Complete.");
                    SoundManager.VoiceTeleport();
                }
            }
            if (invulnerable)
            {
                invulnerableTimer +=Globals.timeElapsed;
                if (invulnerableTimer > 5000f)
                {
                    invulnerable = false;
                    MessageQueue.AddSmallMessage("End of 5 second PVP spawn invulnerability.");
                }
            }

            if (!jumpDriveReady)
            {
                jumpDriveTimer += Globals.timeElapsed;
                if (jumpDriveTimer > 10000f)
                {
                    jumpDriveReady = true;
                }
            }

            if (!repairSystemReady)
            {
                repairSystemTimer += Globals.timeElapsed;
                if (repairSystemTimer > 60000f)
                {
                    repairSystemReady = true;
                }
            }

            if (showHealthBar)
            {
                showHealthTimer += Globals.timeElapsed;
                if (showHealthTimer > 5000f)
                {
                    showHealthBar = false;
                }
            }

                warheadLauncher.Update();

            //autosave every 5 minutes
            saveTimer +=Globals.timeElapsed;
            // Autosaves every saveTime ms. The timer resets even when SaveToFileThreaded drops the
            // request because a save is still running.
            if (saveTimer > saveTime)
            {
                SaveToFileThreaded();
                saveTimer = 0f;
            }//autosave
        }//in space or multi-player

        // Bot mode runs after thrust was cleared, so thrust it adds here is applied on the next
        // Update.
        if (botMode)
        {
            UpdateBotMode();
        }
    }

    /// <summary>
    /// Drives the player as a bot in multiplayer: it jumps to zone 25, chases and shoots the first
    /// active other player, orbits at random when none is active, and fires the warhead launcher
    /// whenever it is ready. When dead in multiplayer it ends the dead state.
    /// </summary>
    public void UpdateBotMode()
    {
        if (StateManager.gameState == State.inSpaceMP)
        {
            if (ZoneManager.currentZone.zoneID != 25)
            {
                ZoneManager.JumpToNewZone(25);
            }

            // Targets the first active entry in list order, not the nearest one.
            GameObject target = null;
            for (int i = 0; i < Globals.otherPlayerList.Count; i++)
            {
                if (Globals.otherPlayerList[i].active)
                {
                    target = Globals.otherPlayerList[i];
                    break;
                }
            }
            if (target != null)
            {
                //get directional unit vector of where our target is from our perspective
                Vector3 targetVec = target.position - position;
                // Within one unit the bot doesn't turn or fire and only thrusts forward, which
                // also avoids normalizing a zero vector.
                if (targetVec.Length() > 1f)
                {
                    targetVec.Normalize();
                    float dot = Vector3.Dot(targetVec, defaultFacingVector);
                    // acos of the dot with (0,0,−1) gives the angle from forward, and the X sign
                    // chooses the side. Target straight at +X: dot 0, yaw π/2, negated to −π/2,
                    // and forward becomes (−sin(−π/2), 0, −cos(−π/2)) = (1,0,0).
                    yaw = (float)Math.Acos(dot); //set player's facing yaw angle according to our "Look At" target target
                    if (targetVec.X > 0f)
                    {
                        yaw *= -1f;
                    }
                    // Aim only needs a direction, so a point one unit toward the target is enough.
                    Vector3 aimPosition = position + targetVec;
                    selectedWeaponIndex = 0;
                    weaponArray[0].Aim(position, aimPosition);
                    FirePrimaryWeapon();
                }
                MoveForward();
            }
            else
            {
                //random orbit
                thrustCounter++;
                // For 300 ticks it thrusts forward and fires at random points up to 10000 units
                // away on X and Z. Then it resets the counter and turns by a random angle of up to
                // about ±π radians.
                if (thrustCounter < 300)
                {
                    MoveForward();
                    selectedWeaponIndex = 0;
                    Vector3 aimPosition = new Vector3(position.X + RNG.GetRandomFloat(-10000f, 10000f), 0f, position.Z + RNG.GetRandomFloat(-10000f, 10000f));
                    weaponArray[0].Aim(position, aimPosition);
                    FirePrimaryWeapon();
                }
                else
                {
                    thrustCounter = 0;
                    yaw += RNG.GetRandomFloat(-3.14f, 3.14f);
                }
            }

            if (warheadLauncher.readyToFire)
            {
                // The warhead target is passed through the global cursor pick position, which this
                // overwrites with a random point up to 20000 units away on X and Z.
                InputManager.pickedPosition.X = position.X + RNG.GetRandomFloat(-20000f, 20000f);
                InputManager.pickedPosition.Z = position.Z + RNG.GetRandomFloat(-20000f, 20000f);
                warheadLauncher.Fire();
            }
        }
        else if (StateManager.gameState == State.isDeadMP)
        {
            // A dead bot leaves the dead state through the same call the dead-state screen uses.
            StateManager.EndStateIsDeadMP();
        }
    }
 
    public void StartInvulnerableTimer()
    {
        // Restarts the full 5000 ms window even if one is already running.
        invulnerable = true;
        invulnerableTimer = 0f;
    }

    public void StartJumpDriveCooldown()
    {
        // Update sets the drive ready again after 10000 ms of in-space time.
        jumpDriveReady = false;
        jumpDriveTimer = 0f;
    }

    public void StartRepairSystemCooldown()
    {
        // Update sets the system ready again after 60000 ms of in-space time.
        repairSystemReady = false;
        repairSystemTimer = 0f;
    }

    public void ChangeShip(int shipIndex)
    {
        try
        {
            this.shipIndex = shipIndex;
            // Copies the archetype, rescales it to the components and mods, takes the ship's
            // collision radius, and restarts warhead, teleporter and engine state before a full
            // repair. Any exception, such as an index outside the archetype list, falls back to
            // archetype 0.
            ship.CopyShipStats(Globals.playerShipArchetypesList[shipIndex], this);
            ScaleShipToLevel();
            collisionRadius = ship.collisionRadius;
            warheadLauncher.StartCooldown();
            TeleporterReset();
            engineOn = false;
            ship.RepairFully();
        }
        catch (Exception ex)
        {
            if (ex != null)
            {
                this.shipIndex = 0;
                ChangeShip(0);
            }
        }
    }

    public void ScaleShipToLevel()
    {
        // Each maximum is the archetype value plus the component's flat bonus, before the mod
        // percentage is applied.
        ship.maxArmor = Globals.playerShipArchetypesList[shipIndex].maxArmor + armorPlating.capacity;
        ship.maxHull = Globals.playerShipArchetypesList[shipIndex].maxHull + hullPlating.capacity;
        ship.maxShield = Globals.playerShipArchetypesList[shipIndex].maxShield + shieldCapacitor.capacity;
        ship.weaponDamage = Globals.playerShipArchetypesList[shipIndex].weaponDamage + weaponReactor.damage;

        // Each mod point adds 5% and the result is truncated. Example: archetype armor 100,
        // plating capacity 50, modArmor 4 gives (int)(150 × 1.2) = 180.
        float shieldModMult = 1f + modShields * .05f;
        float armorModMult = 1f + modArmor * .05f;
        float hullModMult = 1f + modHull * .05f;
        ship.maxShield = (int)(ship.maxShield * shieldModMult);
        ship.maxArmor = (int)(ship.maxArmor * armorModMult);
        ship.maxHull = (int)(ship.maxHull * hullModMult);

        // Current values are capped so lowering a maximum, for example through a respec, never
        // leaves a ship above full.
        if (ship.currentArmor > ship.maxArmor) ship.currentArmor = ship.maxArmor;
        if (ship.currentHull > ship.maxHull) ship.currentHull = ship.maxHull;
        if (ship.currentShield > ship.maxShield) ship.currentShield = ship.maxShield;

        // Regeneration is a base of 10 plus the component rate, then 5% per mod, truncated. A rate
        // of 6 with modShieldRecharge 2 gives (int)(16 × 1.1) = 17.
        ship.shieldRechargeAmount = 10 + shieldRecharger.rechargeRate;
        ship.armorRepairAmount = 10 + armorRepairSystem.repairRate;
        ship.hullRepairAmount = 10 + hullRepairSystem.repairRate;

        float shieldRechargeModMult = 1f + modShieldRecharge * .05f;
        float armorRepairModMult = 1f + modArmorRepair * .05f;
        float hullRepairModMult = 1f + modHullRepair * .05f;
        ship.shieldRechargeAmount = (int)(ship.shieldRechargeAmount * shieldRechargeModMult);
        ship.armorRepairAmount = (int)(ship.armorRepairAmount * armorRepairModMult);
        ship.hullRepairAmount = (int)(ship.hullRepairAmount * hullRepairModMult);

        // Each range point adds 10% of the 100000 base and each cooldown point removes 1400 ms.
        // modTeleportRange 3 gives 130000; modTeleportCooldown 5 gives 53000 ms.
        maxTeleportDistance = 100000f + 100000f * (modTeleportRange * .1f);
        teleportCoolDown = 60000f - 1400f * modTeleportCooldown;

        foreach (CPPNWeapon weapon in weaponArray)
        {
            // All three weapons get the same damage: ship damage plus 5% per gun mod, truncated.
            // With weaponDamage 40 and modGuns 3, (int)(40 × 0.15) = 6, so 46. Cooldown drops by 5
            // ms per cooldown point from the global base.
            int weaponDamageMod = (int)(ship.weaponDamage * (.05f * modGuns));
            weapon.damage = ship.weaponDamage + weaponDamageMod;

            float cooldownModifier = 5 * modGunCooldown;
            weapon.cooldown = Globals.playerWeaponBaseCooldown - cooldownModifier;
        }
    }

    public void TrainModArmorCapacity()
    {
        // Every TrainMod method checks in the same order: free point, mod below the global
        // maximum, then at least 100 credits. A player with neither points nor credits sees only
        // the first error. On success it spends 100 credits and one point, rescales the ship and,
        // in multiplayer, sends the new mods.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modArmor >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modArmor++;
        modPoints--;
        ScaleShipToLevel();
        // Shown total is 5% per point, the same multiplier ScaleShipToLevel applies to maximum
        // armor.
        int amount = modArmor * 5;
        MessageQueue.AddPrioritySmallMessage("Armor increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModArmorRepair()
    {
        // Same flow as armor capacity, raising modArmorRepair, which scales armorRepairAmount by
        // 5% per point.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modArmorRepair >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modArmorRepair++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modArmorRepair * 5;
        MessageQueue.AddPrioritySmallMessage("Armor repair rate increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModWeaponDamage()
    {
        // Same flow, raising modGuns; each point adds 5% of ship damage to all three weapons.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modGuns >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modGuns++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modGuns * 5;
        MessageQueue.AddPrioritySmallMessage("Weapon damage increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModWeaponCooldown()
    {
        // Same flow, raising modGunCooldown; each point takes 5 ms off every weapon's cooldown,
        // the figure the message shows.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modGunCooldown >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modGunCooldown++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modGunCooldown * 5;
        MessageQueue.AddPrioritySmallMessage("Weapon cooldown decreased by " + amount.ToString() + " milliseconds.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModCriticalDamage()
    {
        // Same flow, raising modGunCritical; the message reports the point count as the percent
        // chance.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modGunCritical >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modGunCritical++;
        modPoints--;
        ScaleShipToLevel();
        MessageQueue.AddPrioritySmallMessage("Critical damage chance " + modGunCritical.ToString() + "%.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModHullCapacity()
    {
        // Same flow, raising modHull, which scales maximum hull by 5% per point in
        // ScaleShipToLevel.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modHull >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modHull++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modHull * 2;
        MessageQueue.AddPrioritySmallMessage("Hull increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModHullRepair()
    {
        // Same flow, raising modHullRepair, which scales hullRepairAmount by 5% per point.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modHullRepair >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modHullRepair++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modHullRepair * 20;
        MessageQueue.AddPrioritySmallMessage("Hull repair rate increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModShieldCapacity()
    {
        // Same flow, raising modShields, which scales maximum shield by 5% per point.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modShields >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modShields++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modShields * 10;
        MessageQueue.AddPrioritySmallMessage("Shield capacity increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModShieldRecharge()
    {
        // Same flow, raising modShieldRecharge, which scales shieldRechargeAmount by 5% per point.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modShieldRecharge >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modShieldRecharge++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modShieldRecharge * 5;
        MessageQueue.AddPrioritySmallMessage("Shield recharge rate increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModTeleportRange()
    {
        // Same flow, raising modTeleportRange; each point adds 10000 units to maximum teleport
        // distance.
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modTeleportRange >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        modTeleportRange++;
        modPoints--;
        ScaleShipToLevel();
        int amount = modTeleportRange * 10;
        MessageQueue.AddPrioritySmallMessage("Teleport range increased by " + amount.ToString() + " percent.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModTeleportCooldown()
    {
        if (modPoints < 1)
        {
            TrainModNoPointsError();
            return;
        }
        if (modTeleportCooldown >= Globals.maxModValue)
        {
            TrainModMaxValueError();
            return;
        }
        if (credits < 100)
        {
            TrainModInsufficientCreditsError();
            return;
        }
        credits -= 100;
        // Resets the teleport timer, so buying this mod starts a full cooldown at the new, shorter
        // length.
        teleportTimer = 0f;
        modTeleportCooldown++;
        modPoints--;
        ScaleShipToLevel();
        // 1.4 s per point matches the 1400 ms per point that ScaleShipToLevel subtracts.
        float amount = modTeleportCooldown * 1.4f;
        MessageQueue.AddPrioritySmallMessage("Teleport cooldown reduced by " + amount.ToString(CultureInfo.InvariantCulture) + " seconds.");
        if (StateManager.gameState == State.inSpaceMP)
        {
            NetworkManager.SendModsAndItemsUpdate();
        }
    }

    public void TrainModNoPointsError()
    {
        // Each TrainMod error shows a priority message and plays the UI error sound; nothing is
        // spent.
        MessageQueue.AddPrioritySmallMessage("You have no available mod points.");
        SoundManager.UIError();
    }

    public void TrainModMaxValueError()
    {
        MessageQueue.AddPrioritySmallMessage("That mod is at maximum value.");
        SoundManager.UIError();
    }

    public void TrainModInsufficientCreditsError()
    {
        MessageQueue.AddPrioritySmallMessage("Each mod costs 100 credits.");
        SoundManager.UIError();
    }

    public void TrainModRespec()
    {
        //player is going to set the minimums for their effective level at that rank, passing the remaining levels into the mod area
        modPoints = level;
        modGuns = 0;
        modGunCooldown = 0;
        modGunCritical = 0;
        modArmor = 0;
        modArmorRepair = 0;
        modHull = 0;
        modHullRepair = 0;
        modShields = 0;
        modShieldRecharge = 0;
        modTeleportRange = 0;
        modTeleportCooldown = 0;

        ScaleShipToLevel();
        MessageQueue.AddPrioritySmallMessage("All mod points refunded.");
    }

    public void ChangeWeapon(int weaponSlot, int weaponArchetypeIndex)
    {
        // Copies the archetype's stats into the slot and gives it a 1-based name, so slot 0 shows
        // "Weapon 1".
        weaponArray[weaponSlot].CopyStats(Globals.PlayerWeaponArchetypeList[weaponArchetypeIndex]);
        weaponArray[weaponSlot].name = "Weapon " + (weaponSlot + 1).ToString();
    }

    public void FirePrimaryWeapon()
    {
        // Fires only when the selected weapon's cooldown has run out; the drone shot and the
        // fitness changes happen only on a real shot.
        if (weaponArray[selectedWeaponIndex].cooldownTimer >= weaponArray[selectedWeaponIndex].cooldown)
        {
            weaponArray[selectedWeaponIndex].Fire();
            if (drone.purchased)
            {
                FireDroneWeapon();
            }
            // The fired weapon's fitness rises by 1 per shot up to 1000. Every shot made at 1000
            // or more calls the max-fitness achievement check instead.
            if (weaponArray[selectedWeaponIndex].cppn.fitness < 1000)
            {
                weaponArray[selectedWeaponIndex].cppn.fitness++;
            }
            else //fitness achievement
            {
                AchievementMgr.MaxFitness();
            }
            // Each unselected weapon loses 1 fitness per shot, down to a floor of 1. The loop
            // count of 3 matches the weapon array size.
            for (int i=0; i<3; i++)
            {
                if (i != selectedWeaponIndex)
                {
                    if (weaponArray[i].cppn.fitness > 1)
                    {
                        weaponArray[i].cppn.fitness--;
                    }
                }
            }
        }
    }
    
    public void FireDroneWeapon()
    {
        // Re-aims the selected weapon from the drone's position before launching. The next Update
        // aims it from the player again.
        weaponArray[selectedWeaponIndex].Aim(drone.position, InputManager.pickedPosition);
        weaponArray[selectedWeaponIndex].LaunchDroneProjectile(drone.position);
    }

    public void Spawn(Vector3 newLocation)
    {
        // Places the player on the y = 0 plane with no motion and a yaw of 0, resets camera and
        // HUD menu, and gives multiplayer spawns 5 s of invulnerability.
        active = true;
        velocity = Vector3.Zero;
        position = newLocation;
        position.Y = 0f;
        yaw = 0f;
        thrust = Vector3.Zero;
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        Globals.chaseCamera.Reset(true);
        HUD.hudMenu = HUDMenu.NONE;
        if (StateManager.gameState == State.inSpaceMP)
        {
            StartInvulnerableTimer();
        }
        drone.Spawn();
    }

    public void ReSpawn()
    {
        // Outside zone 25 the spawn point is the first active jump gate, or the origin if none is
        // active. In zone 25 a gate is picked at random from the list's first entries.
        Vector3 spawnLocation = Vector3.Zero;
        if (ZoneManager.currentZone.zoneID != 25)
        {
            foreach (JumpGate gate in Globals.jumpGateList)
            {
                if (gate.active)
                {
                    spawnLocation = gate.position;
                    spawnLocation.Y = 0f;
                    break;
                }
            }
        }
        else
        {
            int rndInt = RNG.GetRandomInt(0, 2);
            spawnLocation = Globals.jumpGateList[rndInt].position;
            spawnLocation.Y = 0f;
        }
        Spawn(spawnLocation);
        // Repair, teleporter and warhead resets follow Spawn so a respawned ship starts full, with
        // the teleporter ready.
        ship.RepairFully();
        TeleporterReset();
        warheadLauncher.StartCooldown();
    }

    public void ApplyThrust(float thrustX, float thrustZ)
    {
        // Adds thrust in world X and Z without rotating by yaw; Update still applies the magnitude
        // cap.
        thrust.X += thrustX;
        thrust.Z += thrustZ;
    }

    public void MoveForward()
    {
        // Any manual forward input takes over from autopilot and says so.
        if (autoPilot)
        {
            MessageQueue.AddPrioritySmallMessage("Auto-pilot disengaged.");
            autoPilot = false;
        }
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        thrustVec = Vector3.Transform(thrustForwardVec, movementTranformMatrix);
        thrust += thrustVec;
        engineOn = true;
    }

    public void EngageAutoPilot()
    {
        autoPilot = true;
        MessageQueue.AddPrioritySmallMessage("Auto-pilot engaged.");
        SoundManager.ButtonOnClick();
        // Engaging autopilot also counts toward a mission objective in the current zone.
        MissionManager.ProcessObjective(MissionObjective.AUTO_PILOT, ZoneManager.currentZone.zoneID, null);
    }

    public void DisEngageAutoPilot()
    {
        autoPilot = false;
    }

    public void MoveForwardAutoPilot()
    {
        // Same thrust as MoveForward but leaves autopilot on; Update calls it every tick while
        // autopilot is engaged.
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        thrustVec = Vector3.Transform(thrustForwardVec, movementTranformMatrix);
        thrust += thrustVec;
        engineOn = true;
    }

    public void MoveBack()
    {
        // Reverse thrust is a third of full thrust, rotated by yaw.
        if (autoPilot)
        {
            MessageQueue.AddPrioritySmallMessage("Auto-pilot disengaged.");
            autoPilot = false;
        }
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        thrustVec = Vector3.Transform(thrustBackVec, movementTranformMatrix);
        thrust += thrustVec;
        engineOn = true;
    }

    public void TurnLeft()
    {
        // Turn rate is per millisecond, so a 16 ms frame turns by 16 × rotationSpeed radians.
        yaw += ship.rotationSpeed * Globals.timeElapsed;
    }

    public void TurnRight()
    {
        yaw -= ship.rotationSpeed * Globals.timeElapsed;
    }

        //overload for alternate controls mouse input yaw set
        public void TurnLeft(float rotationAmount)
        {
            // Mouse input scales to radians per millisecond with an upper cap only. 0.5 gives
            // 0.00075; 2 would give 0.003 but is capped at 0.0015. Negative values are left as
            // they are.
            rotationAmount *= .0015f;
            if (rotationAmount > .0015f)
            {
                rotationAmount = .0015f;
            }
            yaw += rotationAmount * Globals.timeElapsed;
        }

        //overload for alternate controls mouse input yaw set
        public void TurnRight(float rotationAmount)
        {
            // Mirror of the left overload, subtracting from yaw.
            rotationAmount *= .0015f;
            if (rotationAmount > .0015f)
            {
                rotationAmount = .0015f;
            }
            yaw -= rotationAmount * Globals.timeElapsed;
        }

    public void StrafeLeft()
    {
        // Strafe thrust is two thirds of full thrust, sideways relative to yaw; manual strafing
        // also ends autopilot.
        if (autoPilot)
        {
            MessageQueue.AddPrioritySmallMessage("Auto-pilot disengaged.");
            autoPilot = false;
        }
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        thrustVec = Vector3.Transform(thrustLeftVec, movementTranformMatrix);
        thrust += thrustVec;
        engineOn = true;
    }

    public void StrafeRight()
    {
        if (autoPilot)
        {
            MessageQueue.AddPrioritySmallMessage("Auto-pilot disengaged.");
            autoPilot = false;
        }
        movementTranformMatrix = Matrix.CreateRotationY(yaw);
        thrustVec = Vector3.Transform(thrustRightVec, movementTranformMatrix);
        thrust += thrustVec;
        engineOn = true;
    }

    public void TeleportChargeUp()
    {
        // Charging adds 70 units per ms while the cooldown is done. From the 10000 minimum to a
        // 100000 maximum takes about 1286 ms; on reaching the maximum it teleports at once.
        if (teleportTimer >= teleportCoolDown)
        {
            teleportCharging = true;
            SoundManager.TeleportStart();            
            tempTeleportDistance +=Globals.timeElapsed*70f; //scale with time
            if (tempTeleportDistance > maxTeleportDistance)
            {
                tempTeleportDistance = maxTeleportDistance;
                Teleport();
            }
        }
    }

    public void Teleport()
    {
        if (teleportTimer >= teleportCoolDown)
        {
            SoundManager.TeleportStop();
            
            //Orient of player
            Matrix playerOrientation = Matrix.CreateRotationY(yaw);
            //Forward Vector3
            Vector3 forwardVector = Vector3.Transform(defaultFacingVector, playerOrientation);
            forwardVector.Normalize();
            // Jumps straight ahead by the charged distance, which is below the maximum if the
            // teleport happens before full charge.
            forwardVector *= tempTeleportDistance;
            position += forwardVector;
                        
            SoundManager.JumpGate();

            // Only jumps over 50000 units count toward the teleport objective.
            if (tempTeleportDistance > 50000f)
            {
                MissionManager.ProcessObjective(MissionObjective.TELEPORT, ZoneManager.currentZone.zoneID, null);
            }

            teleportTimer = 0f;
            teleportCharging = false;
            // Restarts the cooldown and drops the charge back to the minimum for the next charge.
            tempTeleportDistance = minTeleportDistance;

            if (drone.purchased)
            {
                // A purchased drone is moved with the player so it doesn't stay behind at the old
                // spot.
                drone.position = position;
            }

            Globals.texturedStarField1.ReSpawn();
            Globals.texturedStarField2.ReSpawn();
        }//if timer is done
        else
        {
            // Within the first 2500 ms of a cooldown a failed teleport gives no sound or message.
            if (teleportTimer > 2500f)
            {
                SoundManager.UIError();
                MessageQueue.AddPrioritySmallMessage("Teleport System in Cooldown.");
            }
        }//if timer is not done
    }

    public void TeleporterDisrupt()
    {
        // Cancels charging and restarts the full cooldown; the charge distance is left as it is.
        teleportCharging = false;
        SoundManager.TeleportStop();
        teleportTimer = 0f;
    }

    public void TeleporterReset() //for spawn and on zone transition events
    {
        // Makes the teleporter ready at once, with no charge kept and no completion message.
        teleportCharging = false;
        tempTeleportDistance = minTeleportDistance;
        teleportTimer = teleportCoolDown;
    }

    public override string ToString()
    {
        // Name, level, XP progress, credits and the ship's own summary; the XP line is left out at
        // maximum level.
        string str = name + Environment.NewLine;
        str += "Level: " + level.ToString() + Environment.NewLine;
        if (level < Globals.maxPlayerLevel)
        {
            str += "XP: " + xp.ToString() + " / " + GetXpToNextLevel().ToString() + Environment.NewLine;
        }
        str += "Credits: " + credits.ToString() + Environment.NewLine;
        str += ship.ToString();

        return str;
    }

    public string ToStringPosition()
    {
        // The "py" label shows position Z, since the game moves on the X–Z plane.
        return "id:" + Globals.player.playerID.ToString() + Environment.NewLine + "px: " + position.X.ToString(CultureInfo.InvariantCulture) + Environment.NewLine + "py: " + position.Z.ToString(CultureInfo.InvariantCulture) + Environment.NewLine
                + "vx:" + velocity.X.ToString(CultureInfo.InvariantCulture) + Environment.NewLine + "vz:" + velocity.Z.ToString(CultureInfo.InvariantCulture) + Environment.NewLine
                + "yaw: " + yaw.ToString(CultureInfo.InvariantCulture) + Environment.NewLine + "w_yaw: " + weaponArray[selectedWeaponIndex].aimYaw.ToString(CultureInfo.InvariantCulture);
    }

    public string ToStringStats()
    {
        // Multi-line career summary; the XP line is left out at maximum level.
        string str = "Level: " + level + Environment.NewLine;
        str += "Rank: " + rank.ToString() + Environment.NewLine;
        if (level < Globals.maxPlayerLevel)
        {
            str += "XP: " + xp.ToString() + " / " + GetXpToNextLevel().ToString() + Environment.NewLine;
        }
        str += "Credits: " + credits.ToString() + Environment.NewLine;
        str += "Neuralium: " + neuralium.ToString() + Environment.NewLine;
        str += "Alien Kills: " + alienKills.ToString() + Environment.NewLine;
        str += "Pirate Kills: " + pirateKills.ToString() + Environment.NewLine;
        str += "Geonoid Kills: " + geonoidKills.ToString() + Environment.NewLine;
        str += "Super Elite Kills: " + superEliteKills.ToString() + Environment.NewLine;
        str += "Blob Kills: " + blobKills.ToString() + Environment.NewLine;
        str += "Player Kills: " + playerKills.ToString() + Environment.NewLine;
        str += "Deaths: " + deaths.ToString() + Environment.NewLine;
        str += "Shots fired: " + totalShotsFired.ToString() + Environment.NewLine;

        return str;
    }

    public string ToStringNameLevel()
    {
        return name + " [" + level.ToString() + "]";
    }

    public string ToStringmods()
    {
        // Lists the free points and four of the mod values.
        return "Available Ship Mod Points: " + modPoints.ToString() + Environment.NewLine + Environment.NewLine +
            "Gunnery: " + modGuns.ToString() + Environment.NewLine +
            "Armor: " + modArmor.ToString() + Environment.NewLine +
            "Hull: " + modHull.ToString() + Environment.NewLine +
            "Shield: " + modShields.ToString() + Environment.NewLine;
    }

    //shared between player and individual SP enemy AI's
    public void TakeDamage(int damage, GameObject enemy)
    {
        // Any hit shows the health bar again for 5 s. If nothing is selected and the attacker is
        // within targeting range, the attacker becomes the selected target.
        ship.TakeDamage(damage);
        showHealthTimer = 0f;
        showHealthBar = true;
        if (Globals.selectedObject == null)
        {
            if (Vector3.Distance(Globals.player.position, enemy.position) < Globals.maxTargetDistance)
            {
                Globals.selectedObject = enemy;
            }
        }
        // The armor warning is checked first, so a hit that leaves both armor and shield empty
        // gives only the armor warning. Each warning repeats at most every 10 s.
        if (ship.currentArmor < 1 && armorAlertTimer >= armorAlertTime)
        {
            MessageQueue.AddBigMessage("Warning: Armor Breached!!!");
            SoundManager.VoiceArmorBreached();
            armorAlertTimer = 0f;
        }
        else if (ship.currentShield < 1 && shieldAlertTimer >= shieldAlertTime)
        {
            MessageQueue.AddBigMessage("Warning: Shields Down!!!");
            SoundManager.VoiceShieldDown();
            shieldAlertTimer = 0f;
        }
        // Death triggers only when hull drops below 1; shield and armor going empty only raise
        // warnings.
        if (ship.currentHull < 1)
        {
            Die(enemy);
        }
    }

    public void Die(GameObject enemy)
    {
        // Stops teleport charging, explodes, zeroes velocity and counts the death, then applies
        // the credit penalty, deactivates the player, saves and enters the dead state for the
        // current mode.
        SoundManager.StationDestroyed(sectorX, sectorZ);
        teleportCharging = false;
        SoundManager.TeleportStop();
        SpawnManager.SpawnBigExplosion(position, sectorX, sectorZ);
        velocity = Vector3.Zero;

        deaths++;
        if (deaths % 10 == 0)
        {
            AchievementMgr.CheckDeaths();
        }

        // Exact type match: only a killer whose runtime type is OtherPlayer takes the PvP branch.
        if (enemy.GetType() == typeof(OtherPlayer))
        {
            // A PvP death loses 1% of credits, truncated, and reports it to the network; 12345
            // credits loses 123.
            int creditAmount = (int)(credits * 0.01f);
            credits -= creditAmount;
            NetworkManager.SendDiedMessage(enemy.name, creditAmount);
            DeadScreen.UpdateTextPVP(creditAmount);
        }
        else
        {
            //death credit loss penalty
            int creditAmount = level * 100;
            // Other deaths cost 100 credits per level, floored at 0; a level 20 pilot loses 2000.
            // This branch also ends a running defense game.
            credits -= creditAmount;
            if (credits < 0)
            {
                credits = 0;
            }
            DefenseModeManager.EndGame();
            DeadScreen.UpdateTextDeadPVE();
        }
        Globals.player.active = false;

        Globals.selectedObject = null;
        Globals.player.SaveToFileThreaded();
        // The dead state follows the mode: multiplayer states go to the multiplayer dead state,
        // single-player states to the single-player one, and anything else to defense.
        if (StateManager.gameState ==  State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            StateManager.BeginStateIsDeadMP();
        }
        else if (StateManager.gameState == State.inSpaceSP || StateManager.gameState == State.isDeadSP)
        {
            StateManager.BeginStateIsDeadSP();
        }
        else //defense mode
        {
            StateManager.BeginStateIsDeadDefense();
        }
    }

    public void ChangeWeaponOffset(int index, float degrees)
    {
        // Adds the change in radians and snaps back to 0 outside ±359°, so the offset stays within
        // one turn.
        weaponArray[index].angleOffset += MathHelper.ToRadians(degrees);
        if ((weaponArray[index].angleOffset < MathHelper.ToRadians(-359f)) || (weaponArray[index].angleOffset > MathHelper.ToRadians(359f)))
        {
            weaponArray[index].angleOffset = 0f;
        }

        // The shown figure is the negated offset in whole degrees, rounded by floor(x + 0.5). An
        // offset of 5° shows −5; −2.4° gives floor(−1.9) = −2 and shows 2.
        var value = -(int)Math.Floor(MathHelper.ToDegrees(weaponArray[index].angleOffset) + .5f);
        MessageQueue.AddPriorityBigMessage("Manual weapon correction " + value.ToString(CultureInfo.InvariantCulture) + " degrees in slot " + (index + 1).ToString() + ".");
        SoundManager.ButtonOnClick();
        MissionManager.ProcessObjective(MissionObjective.CHANGE_WEAPON_OFFSET, ZoneManager.currentZone.zoneID, null);
    }

    public void SlotWeapon1()
    {
        SlotWeapon(0);
    }

    public void SlotWeapon2()
    {
        SlotWeapon(1);
    }

    public void SlotWeapon3()
    {
        SlotWeapon(2);
    }

    public void SalvageWeapon()
    {
        if (WeaponContextMenu.selectedWeaponPickup != null)
        {
            // Salvaging adds one neuralium per node in the pickup's network. The context menu
            // closes whether or not a pickup was selected.
            neuralium += WeaponContextMenu.selectedWeaponPickup.cppn.nodes.Count;
            MessageQueue.AddPrioritySmallMessage("Neuralium Storage:  " + neuralium.ToString());
            WeaponContextMenu.selectedWeaponPickup.active = false;
            WeaponContextMenu.selectedWeaponPickup = null;
            SoundManager.SalvageWeapon();
            MissionManager.ProcessObjective(MissionObjective.SALVAGE_ISOTOPE, ZoneManager.currentZone.zoneID, null);
            //achievement check
            AchievementMgr.CheckPassedUpWeapons();
        }

        WeaponContextMenu.DeSpawn();
    }

    public void SlotWeapon(int index)
    {
        if (WeaponContextMenu.selectedWeaponPickup != null)
        {
            // Swaps the selected pickup into the slot. The slot's current network is passed to
            // SpawnWeaponPickup at the player's position before CopyTargetCPPN overwrites it with
            // the pickup's network. The slot's mounting offset is cleared first.
            totalWeaponsPickedUp++;
            AchievementMgr.CheckCollectWeapons();
            weaponArray[index].angleOffset = 0f; //clear weapon mounting offset from previous weapon.
            SpawnManager.SpawnWeaponPickup(position, weaponArray[index].cppn);
            weaponArray[index].cppn.CopyTargetCPPN(WeaponContextMenu.selectedWeaponPickup.cppn, cgNEATManager.biasNode, cgNEATManager.biasValue);
            WeaponContextMenu.selectedWeaponPickup.active = false;
            WeaponContextMenu.selectedWeaponPickup = null;
            MissionManager.ProcessObjective(MissionObjective.PICKUP_ISOTOPE, ZoneManager.currentZone.zoneID, null);
            if (StateManager.gameState == State.inSpaceMP)
            {
                // In multiplayer every network is resent so other players see the new weapon.
                NetworkManager.SendAllCPPNUpdate();
            }
            SoundManager.BuyShip();
        }

        WeaponContextMenu.DeSpawn();
    }

    public void SelectWeapon1()
    {
        selectedWeaponIndex = 0;
        // Selecting a weapon resets its cooldown timer, so it can't fire until a full cooldown has
        // passed since the switch.
        weaponArray[0].cooldownTimer = 0f;
        SoundManager.ButtonOnMouseOver();
    }

    public void SelectWeapon2()
    {
        selectedWeaponIndex = 1;
        weaponArray[1].cooldownTimer = 0f;
        SoundManager.ButtonOnMouseOver();
    }

    public void SelectWeapon3()
    {
        selectedWeaponIndex = 2;
        weaponArray[2].cooldownTimer = 0f;
        SoundManager.ButtonOnMouseOver();
    }

    public void SwitchToNextWeapon()
    {
        // Steps up one slot. At the last slot it stays there with an error sound and doesn't reset
        // any cooldown; otherwise it goes through the matching SelectWeapon method.
        selectedWeaponIndex++;
        if (selectedWeaponIndex > weaponArray.Length - 1)
        {
            selectedWeaponIndex = weaponArray.Length - 1;
            SoundManager.UIError();
        }
        else
        {
            if (selectedWeaponIndex == 2)
            {
                SelectWeapon3();
            }
            else if (selectedWeaponIndex == 1)
            {
                SelectWeapon2();
            }
        }
    }

    public void SwitchToPreviousWeapon()
    {
        // Steps down one slot. At slot 0 it stays with an error sound; otherwise it goes through
        // the matching SelectWeapon method.
        selectedWeaponIndex--;
        if (selectedWeaponIndex < 0)
        {
            selectedWeaponIndex = 0;
            SoundManager.UIError();
        }
        else
        {
            if (selectedWeaponIndex == 1)
            {
                SelectWeapon2();
            }
            else if (selectedWeaponIndex == 0)
            {
                SelectWeapon1();
            }
        }
    }

    public int GetAvgItemLvl()
    {
        int avgItemLvl = 0;
        avgItemLvl += shieldCapacitor.level;
        avgItemLvl += shieldRecharger.level;
        avgItemLvl += armorPlating.level;
        avgItemLvl += armorRepairSystem.level;
        avgItemLvl += hullPlating.level;
        avgItemLvl += hullRepairSystem.level;
        avgItemLvl += weaponReactor.level;
        // Integer division truncates: six components at level 5 and one at 6 sum to 36, and 36 / 7
        // gives 5.
        return avgItemLvl / 7;
    }

    public string GetSelectedWeaponName()
    {
        return weaponArray[selectedWeaponIndex].name;
    }

    public string GetSelectedWeaponStats()
    {
        return weaponArray[selectedWeaponIndex].cppn.ToStringData();
    }

    public string GetBankWeaponStats(int index)
    {
        // An index outside the bank array returns a message string instead of throwing.
        if (index < 0 || index >= bankWeaponArray.Length)
        {
            return "Invalid bank weapon index!"; 
        }
        return bankWeaponArray[index].cppn.ToStringData();
    }

    public void ScoreAlienKill(AlienShip alienShip)
    {
        alienKills++;
        if (alienKills % 10 == 0)
        {
            AchievementMgr.CheckAlienKills();
        }

        // Base rewards are 10 XP and 5 credits per alien level, so a level 12 alien is worth 120
        // base XP, 60 credits and, in defense mode, 120 score. ModifyExperience then adjusts the
        // XP for the level gap.
        GainExperience(10 * alienShip.level, alienShip.level);
        GainCredits(5 * alienShip.level);
        if (StateManager.gameState == State.inSpaceDefense)
        {
            DefenseModeManager.score += 10 * alienShip.level;
        }        

        MissionManager.ProcessObjective(MissionObjective.DESTROY_ALIEN, ZoneManager.currentZone.zoneID, null);
        // Network ids below 10 count toward totalStarterGunKills; this check is repeated in each
        // scoring method.
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }

        if (alienShip.elite)
        {
            // Only elite aliens can drop loot: CheckDrop must pass and then the random roll must
            // land below 20.
            if (CheckDrop(alienShip.level))
            {
                int rndInt = RNG.GetRandomInt(0, 100);
                if (rndInt < 20)
                {
                    SpawnManager.SpawnLoot(alienShip.position);
                }
            }
        }
    }

    public void ScoreAlienStationKill(AlienStation station)
    {
        // Stations give 50 XP and 25 credits per level and drop loot whenever CheckDrop passes,
        // with no random roll.
        GainExperience(station.level * 50, station.level);
        GainCredits(station.level * 25);
        if (CheckDrop(station.level))
        {
            SpawnManager.SpawnLoot(station.position);
        }
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }
    }

    public void ScorePirateKill(PirateShip pirateShip)
    {
        pirateKills++;
        if (pirateKills % 10 == 0)
        {
            AchievementMgr.CheckPirateKills();
        }

        // Same rewards and elite drop rule as aliens: 10 XP and 5 credits per level, then
        // CheckDrop and a roll below 20.
        GainExperience(pirateShip.level * 10, pirateShip.level);
        GainCredits(5 * pirateShip.level);
        if (StateManager.gameState == State.inSpaceDefense)
        {
            DefenseModeManager.score += 10 * pirateShip.level;
        }

        MissionManager.ProcessObjective(MissionObjective.DESTROY_PIRATE, ZoneManager.currentZone.zoneID, null);
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }

        if (pirateShip.elite)
        {
            if (CheckDrop(pirateShip.level))
            {
                int rndInt = RNG.GetRandomInt(0, 100);
                if (rndInt < 20)
                {
                    SpawnManager.SpawnLoot(pirateShip.position);
                }
            }
        }
    }

    public void ScorePirateStationKill(PirateStation station)
    {
        GainExperience(station.level * 50, station.level);
        GainCredits(station.level * 25);
        // Pirate stations drop loot on every kill, without CheckDrop.
        SpawnManager.SpawnLoot(station.position);
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }
    }

    public void ScoreGeonoidKill(Geonoid geonoid)
    {
        geonoidKills++;
        if (geonoidKills % 10 == 0)
        {
            AchievementMgr.CheckGeonoidKills();
        }
        // Geonoids give 25 XP and 10 credits per level. Loot uses only the random roll below 20,
        // not CheckDrop.
        GainExperience(geonoid.level * 25, geonoid.level);
        GainCredits(geonoid.level * 10);

        int rndInt = RNG.GetRandomInt(0, 100);
        if (rndInt < 20)
        {
            SpawnManager.SpawnLoot(geonoid.position);
        }
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }
        if (StateManager.gameState == State.inSpaceDefense)
        {
            DefenseModeManager.score += 20 * geonoid.level;
        }
    }

    public void ScoreSuperEliteKill(AlienSuperElite victim)
    {
        superEliteKills++;
        // Super elites give 50 XP and 50 credits per level and drop loot on every kill.
        AchievementMgr.CheckSuperEliteKills();
        GainExperience(50 * victim.level, victim.level);
        GainCredits(50 * victim.level);
        if (StateManager.gameState == State.inSpaceDefense)
        {
            DefenseModeManager.score += 50 * victim.level;
        }

        MissionManager.ProcessObjective(MissionObjective.DESTROY_SUPER_ELITE, ZoneManager.currentZone.zoneID, null);
        SpawnManager.SpawnLoot(victim.position);
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }
    }

    public void ScoreBlobKill(SpaceBlob victim)
    {
        blobKills++;
        AchievementMgr.CheckBlobKills();
        // Blobs give 100 XP and 50 credits per level, 100 defense score per level, and drop loot
        // on every kill.
        GainExperience(victim.level * 100, victim.level);
        GainCredits(50 * victim.level);
        if (StateManager.gameState == State.inSpaceDefense)
        {
            DefenseModeManager.score += 100 * victim.level;
        }

        MissionManager.ProcessObjective(MissionObjective.DESTROY_SPACE_BLOB, ZoneManager.currentZone.zoneID, null);
        SpawnManager.SpawnLoot(victim.position);
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }
    }

    public void ScorePVPKill(Vector3 victimPosition, int victimLevel, int bounty)
    {
        playerKills++;
        AchievementMgr.CheckPlayerKills();
        // Fixed 100 base XP with a victim level of 1. From level 50 on, ModifyExperience returns 0
        // here because level ≥ 2 × 1. The credit reward is the passed bounty.
        GainExperience(100, 1);
        GainCredits(bounty);
        // A weapon drop is asked for over the network at the victim's position when CheckDrop
        // passes for the victim's level.
        if (CheckDrop(victimLevel))
        {
            NetworkManager.SendWeaponDropRequest((int)victimPosition.X, (int)victimPosition.Z);
        }
        if ((StateManager.gameState == State.isDeadMP) || (StateManager.gameState == State.isDeadSP))
        {
            AchievementMgr.CheckKillWhileDead();
        }
        // Extra achievement checks: a kill made while dead, a level 200+ victim while in a
        // squadron, and a victim at or below half the player's level.
        if (victimLevel >= 200 && SquadronManager.InSquadron())
        {
            AchievementMgr.CheckPeskyKiller();
        }
        if (victimLevel <= level/2)
        {
            AchievementMgr.CheckGank();
        }
        MissionManager.ProcessObjective(MissionObjective.DESTROY_PLAYER, ZoneManager.currentZone.zoneID, null);
        lastPVPKillWeaponID = weaponArray[selectedWeaponIndex].cppn.id;
        NetworkManager.SendScoresUpdate();
        if (weaponArray[selectedWeaponIndex].cppn.id < 10)
        {
            totalStarterGunKills++;
        }
    }

    public void GainCredits(int creditsEarned)
    {
        // Every credit gain goes through the credits achievement check.
        credits += creditsEarned;
        AchievementMgr.CheckCredits();
    }

    public bool CheckDrop(int targetlevel)
    {
        // Below level 50 every kill can drop. From level 50 on the target must be at least half
        // the player's level: at level 80 the minimum is 40, so a level 39 target fails.
        if (level >= 50)
        {
            int calcLevel = level / 2; //50% of player level required to drop
            if (targetlevel >= calcLevel)
            {
                return true;
            }
            return false;
        }
        return true; //100% at level < 50
    }

    /// <summary>
    /// Below level 50 XP is unchanged. Otherwise the level gap is split as d = 2(L − T)/(L + T).
    /// Targets at or below half the player's level give 0, d ≥ 0.5 gives 0 and d ≤ −0.5 doubles the
    /// XP. Between those, weaker targets scale by (1 − d) and stronger ones divide by (1 + d).
    /// </summary>
    public int ModifyExperience(int basexp, int targetLevel)
    {
        if (targetLevel >= 1000)
        {
            AchievementMgr.CheckLevel1000Kill();
        }
        double xpsplit = 0d;
        int modifiedXp = 0;
        if (level >= 50)
        {
            if (level >= targetLevel * 2)
            {
                AchievementMgr.CheckDenyXP();
                return 0;
            }
            // Worked values: L 100, T 80 gives d = 40/180 ≈ 0.222, so XP × 0.778. L 100, T 120
            // gives d = −40/220 ≈ −0.182, so XP / 0.818 ≈ XP × 1.22. L 50, T 84 gives d ≈ −0.507,
            // so double XP.
            xpsplit = (level - targetLevel) * 2d / (level + targetLevel);
            if (xpsplit == 0d)
            {
                return basexp;
            }
            if (xpsplit >= .5)
            {
                return 0;
            }
            if (xpsplit <= -.5)
            {
                AchievementMgr.CheckDoubleXP();
                return 2 * basexp;
            }
            if (targetLevel > level) //higher local level levels the battlefield - gives xp biais for attracting higher level victims (bait)
            {
                modifiedXp = (int)((double)basexp / (1d + xpsplit));
            }
            else
            {
                modifiedXp = (int)((double)basexp * (1d - xpsplit));
            }
            return modifiedXp;
        }
        return basexp;
    }

    public int GetXpToNextLevel()
    {
        if (level >= Globals.maxPlayerLevel)
        {
            return 0;
        }
        // Threshold is 200 × level × a multiplier that steps up every 20 levels. Level 10 gives 1
        // × 10 × 200 = 2000; level 30 gives 2 × 30 × 200 = 12000; level 40 gives 3 × 40 × 200 =
        // 24000. It is 0 at maximum level.
        int mult = (int)(1f + level / 20f);
        int levelFactor = mult * level * 200;
        return levelFactor;
    }

    public void GainExperience(int experience, int victimLevel)
    {
        // XP is added only below maximum level, and at most one GainLevel runs per gain. Level 10
        // with 1900 XP gaining 300 reaches 2200, levels to 11 and keeps 200.
        int xpGained = ModifyExperience(experience, victimLevel);
        FPSCounter.LogXP(xpGained);
        if (level < Globals.maxPlayerLevel)
        {
            xp += xpGained;
            if (xpGained > 0)
            {
                UIManager.SpawnFloatingTextMessage("+" + xpGained + " XP", position, sectorX, sectorZ);
            }
            else
            {
                // A zero result, from the level-gap rules, shows a trivial-kill message instead of
                // an XP gain.
                UIManager.SpawnFloatingTextMessage("Trivial Kill - No XP", position, sectorX, sectorZ);
            }
            if (xp >= GetXpToNextLevel())
            {
                GainLevel();
            }
        }
    }

    public void SetRank(Rank newRank)
    {
        // Accepts only a strictly higher rank above the minimum and at most the maximum, so
        // SetRank never lowers a rank. A promotion rebuilds the star map for the new rank.
        if (newRank <= (Rank)PlayerRank.maxRank && newRank > (Rank)PlayerRank.minRank && newRank > rank.currentRank)
        {
            rank.currentRank = newRank;
            MessageQueue.AddPriorityBigMessage("Gained Rank: " + rank.ToString() + "!");

            // Same level cap as GainLevel: a rank value of 2 allows level 30, and the cap stops at
            // 200.
            int cap = 10 + ((int)rank.currentRank * 10);
            if (cap > 200)
            {
                cap = 200;
            }
            MessageQueue.AddBigMessage("You can now obtain level " + cap.ToString());
            UIManager.SpawnFloatingTextMessage("+rank", position, sectorX, sectorZ);
            StarMapScreen.starMap.Clear();
            StarMapScreen.Initialize();
        }

        // The max-rank achievement check runs whenever the requested rank is the maximum, even if
        // it was not applied.
        if ((int)newRank == PlayerRank.maxRank)
        {
            AchievementMgr.CheckMaxRank();
        }
    }

    public void GainRank()
    {
        // Promotes by one step through SetRank, so the messages and star-map rebuild happen; at
        // maximum rank nothing happens.
        if ((int)rank.currentRank < PlayerRank.maxRank)
        {
            SetRank(rank.currentRank + 1);
        }
    }

    public void LoseRank()
    {
        // Demotes by one step directly, without SetRank's messages, and rebuilds the star map.
        if ((int)rank.currentRank > PlayerRank.minRank)
        {
            rank.currentRank = rank.currentRank - 1;
            StarMapScreen.starMap.Clear();
            StarMapScreen.Initialize();
        }
    }

    public void GainLevel()
    {
        // The rank caps the level at 10 + 10 × rank value, at most 200. If the cap is reached, XP
        // keeps building and every gain past the threshold ends in the error branch instead.
        int cap = 10 + ((int)rank.currentRank * 10);
        if (cap > 200)
        {
            cap = 200;
        }
        if (level < cap)
        {
            // The threshold is subtracted before level rises, so it is taken at the old level and
            // the surplus carries into the new level.
            xp -= GetXpToNextLevel();
            level++;
            modPoints++;
            AchievementMgr.CheckLevel();
            SoundManager.LevelUp();
            MessageQueue.AddBigMessage("Gained Level " + level.ToString() + ". Earned 1 Mod point for upgrades.");
            UIManager.SpawnFloatingTextMessage("+level", position, sectorX, sectorZ);
            ScaleShipToLevel();

            Globals.player.SaveToFileThreaded();

            //can either do this here or whever we have level or rank changes
            if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
            {
                // In multiplayer, detailed state, scores and weapon networks are all resent so
                // other clients see the new level.
                NetworkManager.SendDetailedUpdate();
                NetworkManager.SendScoresUpdate();
                NetworkManager.SendAllCPPNUpdate();
            }
        }//player is allowed to level this much
        else
        {
            SoundManager.UIError();
            // The rank named in the message is worked out from the level: level 30 names rank
            // value 4.
            MessageQueue.AddPriorityBigMessage("Must achieve rank: " + PlayerRank.GetRankTitle((Rank)(level / 10 + 1)) + " in order to level.");
        }
    }

//---------------overrides----------------
    public override void DrawHealthBar(int topLeftX, int topLeftY)
    {
        // Draws shield, armor and hull bars 8 px apart, each 96 px wide at full, in proportion to
        // current over maximum. Teleport and warhead bars go above.
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = 96;
        rect.Height = 6;

        float percent = (float)ship.currentShield / (float)ship.maxShield;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue); 
        rect.Y += 8;
        percent = (float)ship.currentArmor / (float)ship.maxArmor;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);
        rect.Y += 8;
        percent = (float)ship.currentHull / (float)ship.maxHull;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);

        //jump drive bar
        rect.Y -= 92;
        // After the two 8 px steps, rect.Y is top + 16; minus 92 puts the teleport bar at top −
        // 76. It fills as the cooldown timer nears the cooldown length.
        percent = teleportTimer / teleportCoolDown;
        rect.Width = (int)(96f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Purple);

        //warhead bar
        if (warheadLauncher.purchased)
        {
            // The warhead cooldown bar sits 8 px above the teleport bar and is drawn only once the
            // launcher is purchased.
            rect.Y -= 8;
            percent = warheadLauncher.cooldownTimer / WarheadLauncher.cooldown;
            rect.Width = (int)(96f * percent);
            Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.DarkRed);
        }
    }

    public override void DrawHealthBar(int topLeftX, int topLeftY, int width)
    {
        // Variable-width version with only shield, armor and hull, 8 px tall and 10 px apart.
        rect.X = topLeftX;
        rect.Y = topLeftY;
        rect.Width = width;
        rect.Height = 8;

        float percent = (float)ship.currentShield / (float)ship.maxShield;
        rect.Width = (int)(width * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Blue);
        rect.Y += 10;
        percent = (float)ship.currentArmor / (float)ship.maxArmor;
        rect.Width = (int)(width * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Orange);
        rect.Y += 10;
        percent = (float)ship.currentHull / (float)ship.maxHull;
        rect.Width = (int)(width * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Red);
    }

    public void DrawTeleportChargeUp(int topLeftX, int topLeftY)
    {
        // Charge bar 128 px wide at full, centred 64 px below the given point, filled by charged
        // distance over maximum distance.
        rect.X = topLeftX - 64;
        rect.Y = topLeftY + 64;
        rect.Width = 128;
        rect.Height = 8;

        float percent = tempTeleportDistance / maxTeleportDistance;
        rect.Width = (int)(128f * percent);
        Globals.spriteBatch.Draw(TextureMgr.barTexture, rect, Color.Purple);
    }

    public override void DrawPortrait(Viewport viewport)
    {
        // The portrait uses the ship's own drawing, oriented by the player's yaw.
        ship.DrawPortrait(viewport, yaw);
    }

    public void BuffToMaxLevel()
    {
        // Ranks up step by step to the maximum, with each promotion's messages, then raises level
        // straight to the maximum. This skips XP and the rank cap and adds one mod point per
        // level, followed by a single ship rescale.
        if (level < Globals.maxPlayerLevel)
        {
            while (rank.currentRank < (Rank)(PlayerRank.maxRank))
            {
                GainRank();
            }
            while (level < Globals.maxPlayerLevel)
            {
                level++;
                AchievementMgr.CheckLevel();
                modPoints++;
            }
            ScaleShipToLevel();
        }
    }
}
