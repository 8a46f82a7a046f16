/*
 * Holds the game's shared state as static fields that any code can reach without passing
 * references around. It stores the main game object, the graphics device, sprite batch and content
 * manager, every live object list, archetype templates, capacity limits and tuning numbers for
 * damage, cooldowns, respawns and landing. It also has a few small clamp, min and max helpers.
 * Other code reads and writes these fields directly, and no locking or access order is enforced.
 * None of the reference and list fields has an initializer, so each stays null until something
 * assigns it.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

static public class Globals
{
    #region Class Variables ...

    #region General ...
    /// <summary>
    /// Reference to the running main game object, kept here so code without a direct link to it can
    /// still reach it.
    /// </summary>
    static public GalacticArmsRace.GalacticArmsRace refToGalacticArmsRaceMain;                                              
    
    #region Graphics ...
    static public GraphicsDeviceManager graphicsDevMgr;
    static public SpriteBatch spriteBatch;
    static public ContentManager contentManager;    

    /// <summary>
    /// A viewport, rasterizer state and depth-stencil state are stored here under "old" names; the
    /// fields only hold them and nothing in this class reads or writes them.
    /// </summary>
    static public Viewport oldViewPort;
    static public RasterizerState oldRasterizerState;
    static public DepthStencilState oldDepthStencilState;
    #endregion

    #region Planetary Stuff ...

    /// <summary>
    /// The readonly limits are fixed when the type is initialized and cannot be reassigned. The
    /// plain static tuning ints further down can still be changed at run time.
    /// </summary>
    static public readonly int maxPlanets = 10;
    static public readonly int maxCapitalShips = 5;
    static public readonly int maxStations = 15;
    static public readonly int maxAlienStations = 10;
    static public readonly int maxPirateStations = 10;
    #endregion
    #endregion
            


    #region Grid, Axis
    /// <summary>
    /// These are shared per-frame timing values, so each one holds whatever was last written to it.
    /// </summary>
    static public float timeElapsed;
    static public bool drawGrid = false;
    static public GameTime gameTime;
    static public BloomComponent bloomEffect;

    /// <summary>
    /// These start null like every list here. Code that iterates them before they are created will
    /// throw.
    /// </summary>
    static public List<Grid> gridList;
    static public List<Axis> axisList;
    #endregion

    #region Post Processing
    static public GlowEffect glowEffect;
    #endregion

    #region Archetypes  ...
    /// <summary>
    /// Template objects (stations, ships per faction, player weapons), kept apart from the live
    /// object lists below.
    /// </summary>
    static public List<Station> stationArchetypesList;

    static public List<Ship> playerShipArchetypesList;
    static public List<Ship> npcShipArchetypesList;
    static public List<Ship> alienShipArchetypesList;    
    static public List<Ship> pirateShipArchetypesList;

    static public List<CPPNWeapon> PlayerWeaponArchetypeList;
    #endregion

    #region Environment ...
    static public TexturedStarfield texturedStarField1;
    static public TexturedStarfield texturedStarField2;
    static public PointStarField pointStarField;
    static public Nebula nebula;
    static public DeepSpaceFog deepSpaceFog;

    static public readonly int maxPointStars = 500;
    static public readonly int maxTexturedStars = 250;

    static public List<AsteroidField> asteroidFieldList;
    static public List<Asteroid> asteroidList;
    static public List<NebulaWisp> nebulaWispList;
    static public List<Planet> planetList;
    static public List<CapitalShip> capitalShipList;
    static public List<Station> stationList;
    static public List<AlienStation> alienStationList;
    static public List<PirateStation> pirateStationList;
    static public List<JumpGate> jumpGateList;

    static public readonly int maxAsteroids = 200;
    static public readonly int maxAsteroidFields = 1;
    #endregion

    #region Projectiles ... 
    static public List<CPPNProjectile> playerProjectileList;
    static public List<OtherPlayerCPPNProjectile> otherPlayerProjectileList;
    static public List<Warhead> playerWarheadList;
    static public List<OtherPlayerWarhead> otherPlayerWarheadList;
    static public List<AlienProjectile> alienProjectileList;
    static public List<PirateProjectile> pirateProjectileList;
    static public List<NPCProjectile> npcProjectileList;
    static public List<SpaceBlobProjectile> spaceBlobProjectileList;
    static public List<GeonoidProjectile> geonoidProjectileList;
    static public List<ProjectileImpact> impactList;
    static public List<Explosion> explosionList;
    static public List<BigExplosion> bigExplosionList;
    static public List<Vortex> vortexList;
    static public List<FloatingText> floatingTextList;
    static public List<ChatBubble> chatBubbleList;

    /// <summary>
    /// Each limit pairs with the list of the same kind above. A List&lt;T&gt; grows without bound,
    /// so a cap only holds if the code adding items checks it.
    /// </summary>
    static public readonly int maxPlayerProjectiles = 50;
    static public readonly int maxOtherPlayerProjectiles = 500;
    static public readonly int maxPlayerWarheads = 1;
    static public readonly int maxOtherPlayerWarheads = 32;
    static public readonly int maxAlienProjectiles = 200;
    static public readonly int maxPirateProjectiles = 100;
    static public readonly int maxNPCProjectiles = 64;
    static public readonly int maxSpaceBlobProjectiles = 128;
    static public readonly int maxGeonoidProjectiles = 100;
    static public readonly int maxImpacts = 50;
    static public readonly int maxExplosions = 10;
    static public readonly int maxBigExplosions = 5;
    static public readonly int maxFloatingText = 50;
    static public readonly int maxVortex = 5;
    static public readonly int maxChatBubbles = 32;
    #endregion

    #region Ships ...
    static public List<WeaponPickup> weaponPickupList;
    static public List<ItemPickup> itemPickupList;

    static public List<NPCShip> npcShipList;
    static public List<RepairDrone> repairDroneList;
    static public List<AlienShip> alienShipList;    
    static public List<PirateShip> pirateShipList;
    static public List<SpaceBlob> spaceBlobList;
    static public List<AlienSuperElite> alienSuperEliteList;
    static public List<AlienDrone> alienDroneList;
    static public List<Geonoid> geonoidList;
    
    static public Player player;
    static public List<OtherPlayer> otherPlayerList;

    static public readonly int maxPlayerShips = 1;
    static public readonly int maxAlienShips = 100;
    static public readonly int maxPirateShips = 100;
    static public readonly int maxNPCShips = 20;
    static public readonly int maxSpaceBlobs = 1;
    static public readonly int maxAlienSuperElites = 5;
    static public readonly int maxAlienDrones = 50;
    static public readonly int maxGeonoids = 50;
    static public readonly int maxNebulaWisps = 10;
    static public readonly int maxWeaponPickups = 10;
    static public readonly int maxItemPickups = 10;
    static public readonly int maxJumpGates = 5;
    static public readonly int maxOtherPlayers = 32;
    #endregion       
    
    #region Targeting  ...
    static public ChaseCamera chaseCamera;
    static public ChaseCamera staticCamera;
    
	static public GameObject selectedObject;

    static public Reticle targetReticle;
    static public Reticle mouseReticle;
    static public Reticle mouseReticle2;

    /// <summary>
    /// Readonly like the capacity limits, unlike the projectile scale and decay values below, which
    /// stay mutable.
    /// </summary>
    static public readonly float maxTargetDistance = 150000;

    static public float projectileScale = 1f;
    static public float projectileDecay = 0.0025f;
    #endregion

    #region Leveling & Mods ...
    /// <summary>
    /// Both values are mutable statics. InstallModsScreen shows maxModValue as the denominator of
    /// each mod row, for example "3 / 25".
    /// </summary>
    static public int maxPlayerLevel = 200;

    static public int maxModValue = 25;

    /// <summary>
    /// Starts at zero. As a plain static it can be changed at run time.
    /// </summary>
    static public int shipModPointCost = 0;
    #endregion    

    #region Person  ...
    /// <summary>
    /// Base damage per faction is kept as separate mutable ints, so each can be tuned on its own.
    /// </summary>
    static public int playerWeaponBaseDamage = 10;
    static public int superEliteWeaponDamage = 50;
    static public int spaceBlobWeaponBaseDamage = 50;
    static public int npcWeaponBaseDamage = 100;
    static public int alienWeaponBaseDamage = 5;
    static public int pirateWeaponBaseDamage = 5;
    static public int geonoidWeaponBasedamage = 10;

    /// <summary>
    /// Base cooldowns per faction, as mutable floats.
    /// </summary>
    static public float playerWeaponBaseCooldown = 525;
    static public float npcWeaponBaseCooldown = 1000;
    static public float alienWeaponBaseCooldown = 1500;
    static public float pirateWeaponBaseCooldown = 1500;
    static public float geonoidWeaponBaseCooldown = 1000;
    #endregion

    #region Stations   ...
    /// <summary>
    /// The respawn times and stationRespawnRandomess are plain floats; these fields only hold the
    /// numbers.
    /// </summary>
    static public float alienStationRespawnTime = 25000;
    static public float pirateStationRespawnTime = 25000;
    static public float stationRespawnRandomess = 10000;
    #endregion
    #endregion

    #region Helpers
    /// <summary>
    /// Computed once during static initialization: GetDirectoryName strips the file name from the
    /// executing assembly's location and leaves its folder.
    /// </summary>
    static public string IOPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

    /// <summary>
    /// Clamps the caller's variable in place. With min 0 and max 25, a value of 30 becomes 25 and
    /// -4 becomes 0. The min test runs first, so if min exceeds max, a value below min ends up at
    /// min.
    /// </summary>
    static public void ClampInt(ref int value, int min, int max)
    {
        if (value < min)      value = min;
        else if (value > max) value = max;
    }

    /// <summary>
    /// Same checks as the ref overload, but it works on a copy and returns the result, so
    /// ClampInt(30, 0, 25) returns 25 and the caller's variable is left alone.
    /// </summary>
    static public int ClampInt(int value, int min, int max)
    {
        if (value < min) value = min;
        else if (value > max) value = max;
        return value;
    }

    /// <summary>
    /// Float version of the in-place clamp. A NaN value fails both comparisons and passes through
    /// unchanged.
    /// </summary>
    static public void ClampFloat(ref float value, float min, float max)
    {
        if      (value < min) value = min; 
        else if (value > max) value = max;
    }

    /// <summary>
    /// On equal inputs the else branch returns b. The value is the same, so the result does not
    /// change.
    /// </summary>
    static public int Min(int a, int b)
    {
        if (a < b) return a;
        else       return b;
    }

    /// <summary>
    /// Mirrors Min: a wins only when strictly greater, otherwise b is returned.
    /// </summary>
    static public int Max(int a, int b)
    {
        if (a > b) return a;
        else       return b;
    }

    #endregion

    #region Landing at Planet
    /// <summary>
    /// Landing duration and a fixed offset along the Y axis; both are mutable statics.
    /// </summary>
    static public float landingTime = 5000;
    static public Vector3 landingOffset = new Vector3(0, 50000, 0);
    #endregion

    #region Version
    /// <summary>
    /// Stored as a float, so the value is the nearest binary approximation of 1.259.
    /// </summary>
    static public float version = 1.259f;
    #endregion
}
