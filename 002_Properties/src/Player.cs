/*
 * Holds one player's account, progress, ship, drone and combat state in public fields that other
 * code reads and writes directly. A slot starts inactive, and Activate fills it for a connecting
 * client. LoadDefaultStats supplies the starting values, and three CPPN entries each carry a
 * fitness that IncrementWeaponFitness shifts toward the chosen index. IsGreaterThan gives a
 * ranking comparison and ToString gives a one-line summary.
 */
using System.Linq;
using Lidgren.Network;


/// <summary>
/// A reusable player slot. Activate resets every stat through LoadDefaultStats and loads the saved
/// account over them before it writes the new player's identity.
/// </summary>
public class Player
{
    public int id;  //This is an arbitrary number assigned to player as an index
    public string name;
    public ulong steamID;
    public string lastIP;
    public bool active;  //true if an actual player is in this slot.  False if not.
    public bool alive;  //true if player is alive, false if player is dead (dead players get deleted after a while and become inactive)
    public int level;
    public int xp;
    public int rank;
    public int credits;
    public int neuralium;
    public int shipIndex;//0 - scout, 1 - corvette, 2 - destroyer
    public bool dronePurchased;
    public bool warheadPurchased;
    public bool teleportCharging;
    public int arenaScore;
    public float weaponOffset_0;
    public float weaponOffset_1;
    public float weaponOffset_2;

    public int alienKills;
    public int pirateKills;
    public int geonoidKills;
    public int superEliteKills;
    public int blobKills;

    public int playerKills;
    public int deaths;
    public uint totalWeaponsPickedUp;
    public uint totalWeaponsFound;
    public uint totalShotsFired;

    public uint totalStarterGunKills;
    public int lastPVPKillWeaponID;

    //Item modifiers in % 
    public int armorMods;
    public int armorRepairMods;
    public int gunDamageMods;
    public int gunCooldownMods;
    public int gunCriticalMods;
    public int hullMods;
    public int hullRepairMods;
    public int shieldMods;
    public int shieldRechargeMods;
    public int teleportRangeMods;
    public int teleportCooldownMods;

    public int shieldCapacitorLevel;
    public int shieldRechargerLevel;
    public int armorPlatingLevel;
    public int armorRepairLevel;
    public int hullPlatingLevel;
    public int hullRepairLevel;
    public int weaponReactorLevel;

    public int zoneID;  //location

    public int px;
    public int pz;
    public float vx;
    public float vz;
    public float yaw;
    public float weaponYaw;

    public int dronepx;
    public int dronepz;
    public float dronevx;
    public float dronevz;
    public float droneR;
    public float droneTheta;
    public float dronetargetpx;
    public float dronetargetpz;
    public int droneState;  //0 - dead.  1 - following.  2 - attacking player

    public int currentShield;
    public int currentHull;
    public int currentArmor;

    //these are new max stats after upgrades from minerals
    public int maxShield;
    public int maxHull;
    public int maxArmor;

    public CPPN[] cppnArray;

    public NetConnection netConnection;

    /// <summary>
    /// Unlike the id constructor, this one never calls LoadDefaultStats, so stats keep the language
    /// defaults (zero) and the three CPPN objects are created but not loaded from the spawning
    /// pool.
    /// </summary>
    public Player()
    {
        id = 0;
        name = "Player";
        steamID = 0;
        lastIP = "0.0.0.0";
        
        active = false;  //when created, player is not active until a client is matched up to this slot.
        alive = false;
        netConnection = null;
        dronePurchased = false;
        warheadPurchased = false;
        teleportCharging = false;

        // Exactly three entries are needed because LoadDefaultStats and IncrementWeaponFitness
        // index slots 0, 1 and 2 directly.
        cppnArray = new CPPN[3];
        for (int i = 0; i < 3; i++)
        {
            cppnArray[i] = new CPPN();
        }
    }

    public Player(int id)
    {
        this.id = id;
        name = "Player";
        steamID = 0;
        lastIP = "0.0.0.0";
        active = false;
        alive = false;
        netConnection = null;

        cppnArray = new CPPN[3];
        for (int i = 0; i < 3; i++)
        {
            cppnArray[i] = new CPPN();
        }


        LoadDefaultStats();
    }

    public void Activate(string name, ulong steamID, int currentZone, NetConnection netConnection)
    {
        // The defaults are applied before the database load, so any field the load leaves
        // untouched ends up at its starting value rather than a previous occupant's.
        LoadDefaultStats();
        DataBaseManager.LoadPlayerFromDataBase(this, steamID.ToString());

        // These assignments come after the load, so the supplied name, steamID and zone replace
        // whatever was stored. zoneID in particular replaces the default of -1.
        this.name = name;
        this.steamID = steamID;
        this.zoneID = currentZone;
        // Reads the endpoint of netConnection, so a null connection would throw here before the
        // slot is marked active.
        lastIP = netConnection.RemoteEndpoint.Address.ToString();

        this.netConnection = netConnection;
        active = true;
        alive = true;
    }

    /// <summary>
    /// This resets both identity-independent stats and the CPPN contents, so calling it on a live
    /// slot wipes that player's progress.
    /// </summary>
    public void LoadDefaultStats()
    {
        level = 1;
        xp = 0;
        rank = 1;
        credits = 1000;
        neuralium = 10000;
        shipIndex = 0;
        dronePurchased = false;
        warheadPurchased = false;
        teleportCharging = false;
        arenaScore = 0;

        zoneID = -1;
        dronepx = 0;
        dronepz = 0;
        droneState = 0;
        droneTheta = 0;
        dronevx = 0;
        dronevz = 0;
        dronetargetpx = 0;
        dronetargetpz = 0;

        alienKills = 0;
        pirateKills = 0;
        geonoidKills = 0;
        superEliteKills = 0;
        playerKills = 0;
        blobKills = 0;
        deaths = 0;

        totalWeaponsPickedUp = 0;
        totalWeaponsFound = 0;
        totalShotsFired = 0;

        totalStarterGunKills = 0;
        lastPVPKillWeaponID = 0;

        shieldMods = 0;
        shieldRechargeMods = 0;

        armorMods = 0;
        armorRepairMods = 0;

        hullMods = 0;
        hullRepairMods = 0;

        gunDamageMods = 0;
        gunCooldownMods = 0;
        gunCriticalMods = 0;

        teleportRangeMods = 0;
        teleportCooldownMods = 0;

        // Upgrade levels start at 5, while the mod percentages start at 0.
        shieldCapacitorLevel = 5;
        shieldRechargerLevel = 5;
        armorPlatingLevel = 5;
        armorRepairLevel = 5;
        hullPlatingLevel = 5;
        hullRepairLevel = 5;
        weaponReactorLevel = 5;

        px = 0;
        pz = 0;
        vx = 0;
        vz = 0;
        yaw = 0;
        weaponYaw = 0;

        // Current values start equal to the maxima, giving a fresh player full shield, hull and
        // armor.
        currentShield = 1000;
        currentHull = 1000;
        currentArmor = 1000;

        maxShield = 1000;
        maxHull = 1000;
        maxArmor = 1000;

        // Each CPPN slot is refilled from the spawning pool with a different argument: 2, 3 and 4
        // for slots 0 to 2.
        cppnArray[0].LoadFromSpawningPool(2);
        cppnArray[1].LoadFromSpawningPool(3);
        cppnArray[2].LoadFromSpawningPool(4);
    }

    public override string ToString()
    {
        // With default stats and the default name this yields "Player  [1]  PKs:0  Deaths:0
        // Credits:1000".
        return name + "  [" + level +"]  PKs:" + playerKills + "  Deaths:" + deaths + "  Credits:" + credits;
    }

    /// <summary>
    /// Compares in priority order: higher arenaScore, then higher level, then more playerKills,
    /// then fewer deaths. For example, with equal arenaScore 50 and levels 3 vs 2, the result is
    /// true without looking at kills.
    /// </summary>
    public bool IsGreaterThan(Player p)
    {
        if (arenaScore > p.arenaScore) return true;
        if (arenaScore < p.arenaScore) return false;

        if (level > p.level) return true;
        if (level < p.level) return false;

        if (playerKills > p.playerKills) return true;
        if (playerKills < p.playerKills) return false;

        if (deaths < p.deaths) return true;
        if (deaths > p.deaths) return false;

        // A complete tie also counts as greater, so a.IsGreaterThan(b) and b.IsGreaterThan(a) are
        // both true when every compared field matches.
        return true;
    }


    /// <summary>
    /// Rewards CPPN slot i by one and penalises the other two by one each.
    /// </summary>
    public void IncrementWeaponFitness(int i)
    {
        // Only 0 and 1 are checked explicitly, so any other value, including negatives or 5,
        // rewards slot 2.
        if (i == 0)
        {
            cppnArray[0].fitness += 1;
            cppnArray[1].fitness -= 1;
            cppnArray[2].fitness -= 1;
        }
        else if (i == 1)
        {
            cppnArray[0].fitness -= 1;
            cppnArray[1].fitness += 1;
            cppnArray[2].fitness -= 1;
        }
        else
        {
            cppnArray[0].fitness -= 1;
            cppnArray[1].fitness -= 1;
            cppnArray[2].fitness += 1;
        }

        // Clamps every fitness into 1 to 1000 after the update. For example, a slot at 1 that
        // loses a point drops to 0 and is raised back to 1, and one at 1000 that gains a point is
        // held at 1000.
        foreach (CPPN c in cppnArray)
        {
            if (c.fitness < 1)
            {
                c.fitness = 1;
            }
            else if (c.fitness > 1000)
            {
                c.fitness = 1000;
            }
        }
    }
}
