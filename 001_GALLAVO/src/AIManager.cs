/*
 * Drives the per-update behaviour of alien, pirate and NPC ships. Each Update call runs either the
 * alien pass or the pirate pass, taking turns, and then the NPC pass. Each pass moves every active
 * ship through a wander, attack or go-home state. Wander and go-home choose a target through the
 * Target* scans of the spatial hash, and the attack modes turn that target into a velocity and a
 * drawing yaw. The boid attack modes chain AdjustHeading, which limits turning, with AlienBoid or
 * PirateBoid, which work through the class's static scratch fields. Initialize must run before
 * anything reads the two CPPN arrays.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

/// <summary>
///  Manages AI targeting and attacking.
/// </summary>
static public class AIManager
{
    /// <summary>
    /// Half-width of the random offset that CalculateLeadTargetPoint adds to its intercept time t,
    /// which spreads shots around the exact lead point. The offset is in the units of t, not of
    /// distance.
    /// </summary>
    public static float weaponAimRandomness = 500.0f;
    public static float weaponCooldownRandomness = 500.0f;
    /// <summary>
    /// Velocity decay for the standard attack modes. Velocity is multiplied by friction raised to
    /// Globals.timeElapsed, so a timeElapsed of 16 gives a factor of about 0.984 per think.
    /// </summary>
    public static float friction = 0.999f;
    /// <summary>
    /// Beyond this distance the standard attack modes set full speed toward the target. Between a
    /// ship's own turretDistance and this value, the existing velocity is left unchanged.
    /// </summary>
    public static float pursueDistance = 75000;
    public static float pursueDistanceRandomness = 10000;
    public static float turretDistance = 50000;
    public static float turretDistanceRandomness = 10000;
    /// <summary>
    /// Minimum turn, in radians, that AdjustHeading acts on. 0.7853982 is π/4, or 45 degrees, and
    /// it is compared with the Acos of the dot product of two unit headings.
    /// </summary>
    public static float turnAngleCheck = 0.7853982f;
    public static float boidCalculateRadius = 120000.0f;
    /// <summary>
    /// In AlienBoid, same-target aliens and any pirates nearer than this add a push away from
    /// themselves.
    /// </summary>
    public static double alienBoidCollisionDistance = 8000.0f;
    /// <summary>
    /// Weights of the three boid terms added to an alien's unit heading in AlienBoid: the pull to
    /// the flock center, the push from close flockmates and the push from close pirates. The sum is
    /// normalized afterwards, so only their size relative to the heading's length of 1 matters.
    /// </summary>
    public static float alienFlyToCenterOffset = 0.01f;
    public static float alienFlyAwayOffset = 0.05f;
    public static float alienFlyAwayEnemyOffset = 0.07f;
    /// <summary>
    /// Maximum heading change in radians per unit of Globals.timeElapsed, passed to
    /// AlienAdjustHeading. With a timeElapsed of 16 it allows 0.032 radians per think.
    /// </summary>
    public static float alienAngleLimit = 0.002f;
    /// <summary>
    /// Within this distance of its target, a ship keeps its old heading in AlienAdjustHeading
    /// instead of rotating.
    /// </summary>
    public static float alienDelayToTurnDistance = 10000;
    /// <summary>
    /// This field and the next three are the pirate counterparts of the alien boid settings, and
    /// PirateBoid reads them.
    /// </summary>
    public static double pirateBoidCollisionDistance = 8000.0f;
    public static float pirateFlyToCenterOffset = 0.01f;
    public static float pirateFlyAwayOffset = 0.05f;
    public static float pirateFlyAwayEnemyOffset = 0.07f;
    public static float pirateAngleLimit = 0.0015f;
    /// <summary>
    /// Pirate counterpart of alienDelayToTurnDistance, read by PirateAdjustHeading.
    /// </summary>
    public static float pirateDelayToTurnDistance = 10000;
    /// <summary>
    /// A ship that holds a target is sent home once it is farther than this from its homePosition.
    /// The think loops test this only while a target is held.
    /// </summary>
    public static float leashDistance = 150000;
    public static float NPCLeashDistance = 150000;
    /// <summary>
    /// Serves both as the range at which a held target is dropped and as the strict acquisition
    /// range of every Target* scan.
    /// </summary>
    public static float dropTargetDistance = 200000;
    /// <summary>
    /// Scratch state for AlienBoid and PirateBoid. Each call resets and refills these fields, so
    /// they hold only the last ship's sums, and the two methods must not run interleaved or
    /// concurrently.
    /// </summary>
    public static Vector3 totalPosition;
    public static Vector3 totalVelocity;
    public static Vector3 totalAwayVelocity;
    public static Vector3 totalEnemyAwayVelocity;
    public static Vector3 boidVelocity;
    public static int counter;
    /// <summary>
    /// Shared scratch for the yaw calculation in the boid attack modes, overwritten on every call.
    /// </summary>
    public static float dot;
    /// <summary>
    /// The alien and pirate ship last visited by the boid loops. Because these are fields, they
    /// keep referring to whichever ship was scanned most recently.
    /// </summary>
    public static AlienShip b;
    public static PirateShip p;
    /// <summary>
    /// Flips between 0 and 1 in Update, so aliens and pirates think on alternate calls.
    /// </summary>
    private static int updateCounter = 0;

    /// <summary>
    /// Each array gets 25 entries in Initialize and is null until Initialize runs.
    /// </summary>
    public static CPPN[] alienCPPNList;
    public static CPPN[] pirateCPPNList;

    #region Initialize
    /// <summary>
    /// Builds both arrays as 25 fresh CPPN objects, then loads each one from a fixed spawning-pool
    /// index. The alien and pirate index sets do not overlap. Calling this again replaces both
    /// arrays rather than adding to them.
    /// </summary>
    public static void Initialize()
    {
        alienCPPNList = new CPPN[25];
        // Every slot must hold an object before LoadFromSpawningPool is called on it, or the calls
        // below would hit null entries.
        for (int i = 0; i < alienCPPNList.Length; i++)
            alienCPPNList[i] = new CPPN();

        alienCPPNList[0].LoadFromSpawningPool(10);
        alienCPPNList[1].LoadFromSpawningPool(12);
        alienCPPNList[2].LoadFromSpawningPool(14);
        alienCPPNList[3].LoadFromSpawningPool(17);
        alienCPPNList[4].LoadFromSpawningPool(18);
        alienCPPNList[5].LoadFromSpawningPool(19);
        alienCPPNList[6].LoadFromSpawningPool(21);
        alienCPPNList[7].LoadFromSpawningPool(22);
        alienCPPNList[8].LoadFromSpawningPool(24);
        alienCPPNList[9].LoadFromSpawningPool(27);
        alienCPPNList[10].LoadFromSpawningPool(35);
        alienCPPNList[11].LoadFromSpawningPool(39);
        alienCPPNList[12].LoadFromSpawningPool(40);
        alienCPPNList[13].LoadFromSpawningPool(41);
        alienCPPNList[14].LoadFromSpawningPool(45);
        alienCPPNList[15].LoadFromSpawningPool(47);
        alienCPPNList[16].LoadFromSpawningPool(50);
        alienCPPNList[17].LoadFromSpawningPool(51);
        alienCPPNList[18].LoadFromSpawningPool(52);
        alienCPPNList[19].LoadFromSpawningPool(64);
        alienCPPNList[20].LoadFromSpawningPool(75);
        alienCPPNList[21].LoadFromSpawningPool(336);
        alienCPPNList[22].LoadFromSpawningPool(340);
        alienCPPNList[23].LoadFromSpawningPool(343);
        alienCPPNList[24].LoadFromSpawningPool(345);

        // The pirate array is built the same way: fresh objects first, then one load per slot.
        pirateCPPNList = new CPPN[25];
        for (int i = 0; i < pirateCPPNList.Length; i++)
            pirateCPPNList[i] = new CPPN();

        pirateCPPNList[0].LoadFromSpawningPool(214);
        pirateCPPNList[1].LoadFromSpawningPool(218);
        pirateCPPNList[2].LoadFromSpawningPool(219);
        pirateCPPNList[3].LoadFromSpawningPool(222);
        pirateCPPNList[4].LoadFromSpawningPool(234);
        pirateCPPNList[5].LoadFromSpawningPool(243);
        pirateCPPNList[6].LoadFromSpawningPool(247);
        pirateCPPNList[7].LoadFromSpawningPool(248);
        pirateCPPNList[8].LoadFromSpawningPool(255);
        pirateCPPNList[9].LoadFromSpawningPool(262);
        pirateCPPNList[10].LoadFromSpawningPool(263);
        pirateCPPNList[11].LoadFromSpawningPool(265);
        pirateCPPNList[12].LoadFromSpawningPool(266);
        pirateCPPNList[13].LoadFromSpawningPool(272);
        pirateCPPNList[14].LoadFromSpawningPool(277);
        pirateCPPNList[15].LoadFromSpawningPool(279);
        pirateCPPNList[16].LoadFromSpawningPool(280);
        pirateCPPNList[17].LoadFromSpawningPool(295);
        pirateCPPNList[18].LoadFromSpawningPool(303);
        pirateCPPNList[19].LoadFromSpawningPool(312);
        pirateCPPNList[20].LoadFromSpawningPool(315);
        pirateCPPNList[21].LoadFromSpawningPool(317);
        pirateCPPNList[22].LoadFromSpawningPool(318);
        pirateCPPNList[23].LoadFromSpawningPool(328);
        pirateCPPNList[24].LoadFromSpawningPool(335);
    }
    #endregion


    #region Update
    /// <summary>
    /// NPC ships think on every call, while aliens and pirates each think on every second call,
    /// switched through updateCounter. Between their turns, the velocity last assigned here stays
    /// as it is.
    /// </summary>
    public static void Update()
    {
        if (updateCounter == 0)
        {
            AlienShipThink();
            updateCounter = 1;
        }
        else
        {
            PirateShipThink();
            updateCounter = 0;
        }
        
        NPCShipThink();
    }
    #endregion


    #region NPCShipThink
    /// <summary>
    /// Runs one decision step for each active NPC ship. It first drops a stale target and switches
    /// to goHome, then dispatches on aiState. Any state other than wander, attack or goHome does
    /// nothing.
    /// </summary>
    public static void NPCShipThink()
    {
        foreach (NPCShip s in Globals.npcShipList)
        {
            if (s.active == false) //Skip Non-Active NPCShip
                continue;

            //Target Inactive or Too Far Away from NPCShip, Go Home
            if ((s.target != null) &&
               ((s.target.active == false) ||
               (Vector3.Distance(s.position, s.target.position) > AIManager.dropTargetDistance) ||
               (Vector3.Distance(s.position, s.homePosition) > NPCLeashDistance)))
            {
                // A target is cleared for any of three reasons: it went inactive, it is beyond
                // dropTargetDistance, or the NPC has strayed past NPCLeashDistance from home. The
                // target is cleared and the state changed together because NPCStandardAttack reads
                // s.target.position with no null check.
                s.target = null;
                s.aiState = AIState.goHome;
            }

            switch (s.aiState)
            {
                case AIState.wander:
                    NPCWanderMode(s);
                    break;
                case AIState.attack:
                    NPCStandardAttack(s);
                    break;
                case AIState.goHome:
                    NPCGoHomeMode(s);
                    break;
                default:
                    break;
            }
        }
    }
    #endregion


    #region NPCWanderMode
    /// <summary>
    /// Searches the NPC's sensor sector box on every think. On success it switches to attack and
    /// calls Transmit once for that transition. Otherwise it zeroes velocity, so an idle NPC stays
    /// still.
    /// </summary>
    public static void NPCWanderMode(NPCShip s)
    {
        // NpcAcquireTarget takes its bounds as minX, minZ, maxX, maxZ, unlike the Target* scans,
        // which take minX, maxX, minZ, maxZ. It reorders them itself.
        s.target = NpcAcquireTarget(s.position, s.minSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorX, s.maxSensorSectorZ);

        if (s.target != null) //Target is Attackable
        {
            s.aiState = AIState.attack;
            s.Transmit();
        }
        else //Target is not Attackable
        {
            s.velocity = Vector3.Zero;            
        }
    }
    #endregion


    #region NpcGoHomeMode
    //NPCShip goes home after leaving NPCLeashDistance
    public static void NPCGoHomeMode(NPCShip s)
    {
        // Heads straight home at half of ship.speed until within 1000 units, then returns to
        // wander. A target found on the way is stored but does not change aiState, so the NPC
        // keeps going home, and the drop check in NPCShipThink still applies to that target on the
        // next call.
        float distanceRemainingHome = Vector3.Distance(s.position, s.homePosition);
        
        //NPCShip Reached Home, Resume Wandering
        if (distanceRemainingHome < 1000.0f)
        {
            // Velocity is not touched when the NPC arrives. Wander zeroes it on the next think if
            // no target is found.
            s.aiState = AIState.wander;
        }
        else //Make way home
        {
            // The unit direction home is dotted with NPCShip.defaultFacingVector. Acos of the dot
            // gives an unsigned angle, and a positive X component flips its sign, so the yaw
            // covers both sides of the facing vector. Every movement mode below repeats this
            // pattern.
            s.velocity = s.homePosition - s.position;
            s.velocity.Normalize();
            float dot = Vector3.Dot(s.velocity, NPCShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (s.velocity.X > 0)
                s.yaw *= -1;
            // Scaling happens after the yaw so that the dot product uses the unit vector. The 0.5
            // factor makes NPCs return home at half speed.
            s.velocity *= (s.ship.speed * 0.5f);

            if (s.target == null) //If No Target, Try Acquiring Target
            {
                s.target = NpcAcquireTarget(s.position, s.minSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorX, s.maxSensorSectorZ);
            }
        }
    }
    #endregion


    #region NPCStandardAttack
    /// <summary>
    /// Needs a non-null target, which NPCShipThink ensures by switching to goHome whenever it
    /// clears one. Inside the ship's turretDistance the velocity decays by friction, and beyond
    /// pursueDistance it is set to full speed at the target. In between, the previous velocity is
    /// kept and the ship coasts. Example: with pursueDistance 75000 and turretDistance 50000, a
    /// target 80000 away sets full speed, while one 60000 away leaves the velocity as it was.
    /// </summary>
    public static void NPCStandardAttack(NPCShip s)
    {
        float distance = Vector3.Distance(s.position, s.target.position);

        // Stays zero when the target is within 0.1 units. In that case neither velocity nor yaw is
        // touched, which avoids normalizing a near-zero vector.
        Vector3 normalizedVelocity = Vector3.Zero;

        //Move to Target
        if (distance > 0.1f)
        {
            normalizedVelocity = s.target.position - s.position;
            normalizedVelocity.Normalize();
            
            if (distance < s.turretDistance)  //Slow Down when Within Turret Distance
                s.velocity *= (float)Math.Pow(AIManager.friction, Globals.timeElapsed);

            else if (distance > pursueDistance) //Move Towards Target
                s.velocity = normalizedVelocity * s.ship.speed;

            //Calculate Yaw for Drawing
            float dot = Vector3.Dot(normalizedVelocity, NPCShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (normalizedVelocity.X > 0)
                s.yaw *= -1;
        }
    }
    #endregion


    #region NpcAcquireTarget
    /// <summary>
    /// Tries each category in a fixed priority order: alien ships, pirate ships, geonoids, alien
    /// stations, pirate stations, space blobs, then super elites. It returns the first hit, so any
    /// qualifying candidate of an earlier category beats a nearer one of a later category. It
    /// returns null when every scan misses.
    /// </summary>
    private static GameObject NpcAcquireTarget(Vector3 position, int minSensorSectorX, int minSensorSectorZ, 
        int maxSensorSectorX, int maxSensorSectorZ)
    {
        GameObject gameObject = TargetAlienShip(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        if (gameObject != null) { return gameObject; }

        gameObject = TargetPirateShip(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        if (gameObject != null) { return gameObject; }

        gameObject = TargetGeonoid(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        if (gameObject != null) { return gameObject; }

        gameObject = TargetAlienStation(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        if (gameObject != null) { return gameObject; }

        gameObject = TargetPirateStation(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        if (gameObject != null) { return gameObject; }

        gameObject = TargetSpaceBlob(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        if (gameObject != null) { return gameObject; }

        gameObject = TargetSuperElite(position, minSensorSectorX, maxSensorSectorX, minSensorSectorZ, maxSensorSectorZ);
        return gameObject;
    }
    #endregion


    #region AlienShipThink
    /// <summary>
    /// Follows the structure of NPCShipThink with two differences. Landing ships are skipped
    /// entirely, and in the attack state the ship's aiCombatType selects one of four attack modes.
    /// This runs only on Update calls where updateCounter was 0.
    /// </summary>
    public static void AlienShipThink()
    {
        foreach (AlienShip s in Globals.alienShipList)
        {
            if (s.active == false) //Skip Non-Active AlienShip
                continue;
            if (s.landing == true) //Skip Landing AlienShips
                continue;

            //Target Inactive or Too Far Away from AlienShip, Go Home
            if ((s.target != null) &&
               ((s.target.active == false) ||
               (Vector3.Distance(s.position, s.target.position) > AIManager.dropTargetDistance) ||
               (Vector3.Distance(s.position, s.homePosition) > leashDistance)))
            {
                // Clearing the target goes together with switching to goHome because every attack
                // mode reads s.target.position without a null check.
                s.target = null;
                s.aiState = AIState.goHome;
            }

            switch (s.aiState)
            {
                case AIState.wander:
                    AlienWanderMode(s);
                    break;
                case AIState.attack:
                    // An aiCombatType outside these four cases leaves the ship untouched for as
                    // long as it stays in attack.
                    switch (s.aiCombatType)
                    {
                        case AICombatType.standard: //Move to Target, Then Station
                            AlienStandardAttackMode(s);
                            break;
                        case AICombatType.boids: //Flock to Other Alien Ships
                            AlienBoidsAttackMode(s);
                            break;
                        case AICombatType.circle: //Circle around Target
                            AlienCircleAttackMode(s);
                            break;
                        case AICombatType.kamikaze: //Swoop Down on Player
                            AlienKamikazeAttackMode(s);
                            break;
                        default:
                            break;
                    }
                    break;
                case AIState.goHome:
                    AlienGoHomeMode(s);
                    break;
                default:
                    break;
            }
        }
    }
    #endregion


    #region AlienWanderMode
    /// <summary>
    /// Checks for a target in this order: the local player; then, in multiplayer states only, a
    /// remote player if it is nearer than the current pick; then NPC ships, pirate ships and pirate
    /// stations. Players are tested by sector distance from the ship's own sector using
    /// playerSensorRadius, and everything else uses the ship's sensor sector box. Without a target
    /// the ship stops dead. With one, it switches to attack and moves on its next think.
    /// </summary>
    public static void AlienWanderMode(AlienShip s)
    {
        //Player in SinglePlayer
        s.target = TargetPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);

        //SpaceBattle Multiplayer Mode, Get All Players
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            //Acquire 1st Target Player
            if (s.target == null)
            {
                // TargetOtherPlayerShip returns the first remote player in list order that is in
                // range, not the nearest one.
                s.target = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
            }
            else //Acquire Next Player, Check Which is Closer
            {
                // At this point s.target can only be Globals.player, since that is all
                // TargetPlayerShip returns, so the comparison is against the current target.
                // Example: with the local player 50000 away and the remote player found 30000
                // away, the remote player becomes the target.
                GameObject targetPlayer = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
                if (targetPlayer != null)
                {
                    float distancePlayer1 = Vector3.Distance(s.position, Globals.player.position);
                    float distancePlayer2 = Vector3.Distance(s.position, targetPlayer.position);
                    if (distancePlayer2 < distancePlayer1) //AlienShip Targets Closer Player Next Update
                        s.target = targetPlayer;
                }
            }
        }

        // Each later search runs only while nothing has been found, so the order of these blocks
        // is the priority order.
        if (s.target == null)
        {
            s.target = TargetNPCShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        if (s.target == null)
        {
            s.target = TargetPirateShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        if (s.target == null)
        {
            s.target = TargetPirateStation(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }
        
        //Move to Target
        if (s.target != null)
            s.aiState = AIState.attack;
        else
            s.velocity = Vector3.Zero;
    }
    #endregion


    #region AlienGoHomeMode
    /// <summary>
    /// Runs the same target search as AlienWanderMode on every think and overwrites s.target, but
    /// it never switches to attack. The ship flies home at full ship.speed. Only once it is within
    /// 1000 units does it go back to wander, where the search runs again and a found target leads
    /// to attack. A target set here still goes through the drop and leash check in AlienShipThink.
    /// </summary>
    public static void AlienGoHomeMode(AlienShip s)
    {
        //Check for Targets, If None Then Go Home
        s.target = TargetPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);

        //SpaceBattle Multiplayer Mode, Get All Players
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            //Acquire 1st Target Player
            if (s.target == null)
            {
                s.target = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
            }
            else //Acquire Next Player, Check Which is Closer
            {
                GameObject targetPlayer = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
                if (targetPlayer != null)
                {
                    float distancePlayer1 = Vector3.Distance(s.position, Globals.player.position);
                    float distancePlayer2 = Vector3.Distance(s.position, targetPlayer.position);
                    if (distancePlayer2 < distancePlayer1) //AlienShip Targets Closer Player Next Update
                        s.target = targetPlayer;
                }
            }
        }

        if (s.target == null)
        {
            s.target = TargetNPCShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }
        
            if (s.target == null)
            {
                s.target = TargetPirateShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
            }

        if (s.target == null)
        {
            s.target = TargetPirateStation(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        // Within 1000 units, the velocity stays as last set when the state flips to wander. Wander
        // then zeroes it if no target turns up.
        float distanceRemainingHome = Vector3.Distance(s.position, s.homePosition);
        if (distanceRemainingHome > 1000.0f)
        {
            s.velocity = s.homePosition - s.position;
            s.velocity.Normalize();
            float dot = Vector3.Dot(s.velocity, AlienShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (s.velocity.X > 0)
                s.yaw *= -1;
            s.velocity *= s.ship.speed;
        }
        else //AlienShip Arrives Home
        {
            // The state change takes effect on the next alien think, which comes two Update calls
            // later.
            s.aiState = AIState.wander;
        }        
    }
    #endregion


    #region AlienStandardAttackMode
    /// <summary>
    /// Uses the same distance bands as NPCStandardAttack, with this ship's turretDistance and the
    /// shared pursueDistance. Example with friction 0.999 and timeElapsed 16: a ship inside
    /// turretDistance keeps about 98.4% of its speed each think, so it slows gradually rather than
    /// stopping.
    /// </summary>
    public static void AlienStandardAttackMode(AlienShip s)
    {
        float distance = Vector3.Distance(s.position, s.target.position);

        Vector3 normalizedVelocity = Vector3.Zero;

        //Move to Target
        if (distance > 0.1f)
        {
            normalizedVelocity = s.target.position - s.position;
            normalizedVelocity.Normalize();

            //Slow Down when Within Turret Distance
            if (distance < s.turretDistance)
                s.velocity *= (float)Math.Pow(AIManager.friction, Globals.timeElapsed);

            //Move Towards Target
            else if (distance > pursueDistance)
                s.velocity = normalizedVelocity * s.ship.speed;

            //Calculate Yaw for Drawing
            float dot = Vector3.Dot(normalizedVelocity, AlienShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (normalizedVelocity.X > 0)
                s.yaw *= -1;
        }
    }
    #endregion


    #region AlienBoidsAttackMode
    /// <summary>
    /// Computes a unit heading toward the target. When the ship's sector is within
    /// playerSensorRadius of the player's sector on both axes, it limits the turn with
    /// AlienAdjustHeading and blends in flocking with AlienBoid. Farther from the player, the ship
    /// flies straight at the target. The final unit heading sets the yaw and is then scaled to
    /// ship.speed.
    /// </summary>
    public static void AlienBoidsAttackMode(AlienShip n)
    {
        // oldVelocity keeps the previous think's velocity for AlienAdjustHeading, so it must be
        // saved before velocity is overwritten.
        n.oldVelocity = n.velocity;
        n.velocity = n.target.position - n.position;

        // When the target is within 0.1 units, velocity is left as the raw near-zero offset, not
        // scaled to speed, and yaw is not updated.
        if (n.velocity.Length() > 0.1f)
        {
            n.velocity.Normalize();

            int sectorDistanceX = Math.Abs(n.sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(n.sectorZ - Globals.player.sectorZ);

            //Do boid calculations only when AlienShip is within player sensor radius
            if (sectorDistanceX <= SpatialHashManager.playerSensorRadius && sectorDistanceZ <= SpatialHashManager.playerSensorRadius)
            {       
                // AlienBoid reads n.velocity as its base heading, so the limited heading must be
                // stored in n.velocity before AlienBoid is called.
                n.velocity = AlienAdjustHeading(n, n.velocity, n.oldVelocity, alienAngleLimit);
                n.velocity = AlienBoid(n);
            }

            dot = Vector3.Dot(n.velocity, AlienShip.defaultFacingVector);
            n.yaw = (float)Math.Acos(dot);
            if (n.velocity.X > 0)
                n.yaw *= -1;

            n.velocity *= n.ship.speed;
        }
    }
    #endregion


    #region AlienCircleAttackMode
    /// <summary>
    /// Adds a tangential term from the cross product to a radial term proportional to how far the
    /// ship is from orbitalDistance, then normalizes and scales to ship.speed. Example with
    /// orbitalDirection 1: a ship at (20000,0,0), the target at the origin and orbitalDistance
    /// 15000 give a tangent of (0,0,20000) and a radial term of (-5000,0,0). Their sum,
    /// (-5000,0,20000), moves the ship along the circle while pulling it inward.
    /// </summary>
    public static void AlienCircleAttackMode(AlienShip s)
    {
        // Points from the target to the ship. Crossing it with the vertical axis gives a vector
        // perpendicular to it in the XZ plane, and that vector grows longer with distance.
        Vector3 toTarget = s.position - s.target.position;
        float distance = Vector3.Distance(s.position, s.target.position);
        
        //Fly Toward Circle Point Radius (Not Too Close, Not Too Far)
        Vector3 newVelocity = s.target.position - s.position;        
        if (newVelocity.Length() > 0.1f) //Move Only if Distance is Greater than Epsilon
        {
            newVelocity.Normalize();
            // Positive outside the orbit radius, which pulls toward the target, and negative
            // inside it, which pushes outward. Exactly on the circle it is zero and only the
            // tangent term remains.
            newVelocity *= distance - s.orbitalDistance;

            //Orbit Around Target
            s.velocity = Vector3.Cross(toTarget, new Vector3(0, s.orbitalDirection, 0));
            s.velocity += newVelocity;
            // If the two terms cancel to less than 0.1, the unnormalized sum stays as the velocity
            // and the yaw is unchanged.
            if (s.velocity.Length() > 0.1f)
            {
                s.velocity.Normalize();
                float orbitDot = Vector3.Dot(s.velocity, AlienShip.defaultFacingVector);
                s.yaw = (float)Math.Acos(orbitDot);
                if (s.velocity.X > 0)
                    s.yaw *= -1;
                s.velocity *= s.ship.speed;
            }
        }
    }
    #endregion


    #region AlienKamikazeAttackMode
    /// <summary>
    /// Flies straight at the target at full speed with no turn limit. Once within 8000 units it
    /// switches this ship's aiCombatType to standard, and nothing in this class sets kamikaze
    /// again. On that switching think the velocity is left as it was.
    /// </summary>
    public static void AlienKamikazeAttackMode(AlienShip s)
    {
        Vector3 toTarget = s.target.position - s.position;
        if (toTarget.Length() < 8000)
        {
            s.aiCombatType = AICombatType.standard;
        }
        else
        {
            s.velocity = toTarget;
            s.velocity.Normalize();
            float dot = Vector3.Dot(s.velocity, AlienShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (s.velocity.X > 0)
                s.yaw *= -1;
            s.velocity *= s.ship.speed;
        }
    }
    #endregion


    #region PirateShipThink
    /// <summary>
    /// Mirrors AlienShipThink for pirates and runs on Update calls where updateCounter was 1.
    /// </summary>
    public static void PirateShipThink()
    {
        foreach (PirateShip s in Globals.pirateShipList)
        {
            if (s.active == false) //Skip Non-Active PirateShip
                continue;
            if (s.landing == true) //Skip Landing PirateShips
                continue;

            //Target Inactive or Too Far Away from PirateShip, Go Home
            if ((s.target != null) &&
               ((s.target.active == false) ||
               (Vector3.Distance(s.position, s.target.position) > AIManager.dropTargetDistance) ||
               (Vector3.Distance(s.position, s.homePosition) > leashDistance)))
            {
                s.target = null;
                s.aiState = AIState.goHome;
            }

            switch (s.aiState)
            {
                case AIState.wander:
                    PirateWanderMode(s);
                    break;
                case AIState.attack:
                    switch (s.aiCombatType)
                    {
                        case AICombatType.standard: //Move to Target, Then Station
                            PirateStandardAttackMode(s);
                            break;
                        case AICombatType.boids: //Flock to Other Pirate Ships
                            PirateBoidsAttackMode(s);
                            break;
                        case AICombatType.circle: //Circle around Target
                            PirateCircleAttackMode(s);
                            break;
                        case AICombatType.kamikaze: //Swoop Down on Player
                            PirateKamikazeAttackMode(s);
                            break;
                        default:
                            break;
                    }
                    break;
                case AIState.goHome:
                    PirateGoHomeMode(s);
                    break;
                default:
                    break;
            }
        }
    }
    #endregion


    #region PirateWanderMode
    /// <summary>
    /// Runs the same search as AlienWanderMode with the factions swapped. After players and NPC
    /// ships, it looks for alien ships and then alien stations.
    /// </summary>
    public static void PirateWanderMode(PirateShip s)
    {
        //Player in SinglePlayer
        s.target = TargetPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);

        //SpaceBattle Multiplayer Mode, Get All Players
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            //Acquire 1st Target Player
            if (s.target == null)
            {
                s.target = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
            }
            else //Acquire Next Player, Check Which is Closer
            {
                GameObject targetPlayer = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
                if(targetPlayer != null)
                {
                    float distancePlayer1 = Vector3.Distance(s.position, Globals.player.position);
                    float distancePlayer2 = Vector3.Distance(s.position, targetPlayer.position);
                    if (distancePlayer2 < distancePlayer1) //PirateShip Targets Closer Player Next Update
                        s.target = targetPlayer;
                }
            }
        }

        if (s.target == null)
        {
            s.target = TargetNPCShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        if (s.target == null)
        {
            s.target = TargetAlienShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        if (s.target == null)
        {
            s.target = TargetAlienStation(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        //Move to Target
        if (s.target != null)
            s.aiState = AIState.attack;
        else
            s.velocity = Vector3.Zero;
    }
    #endregion


    #region PirateGoHomeMode
    /// <summary>
    /// Works like AlienGoHomeMode for pirates, with alien ships and alien stations as the
    /// non-player targets. Home is reached within 1000 units.
    /// </summary>
    public static void PirateGoHomeMode(PirateShip s)
    {
        //Check for Targets, If None Then Go Home
        s.target = TargetPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);

        //SpaceBattle Multiplayer Mode, Get All Players
        if (StateManager.gameState == State.inSpaceMP || StateManager.gameState == State.isDeadMP)
        {
            //Acquire 1st Target Player
            if (s.target == null)
            {
                s.target = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
            }
            else //Acquire Next Player, Check Which is Closer
            {
                GameObject targetPlayer = TargetOtherPlayerShip(s.position, s.sectorX, s.sectorZ, SpatialHashManager.playerSensorRadius);
                if (targetPlayer != null)
                {
                    float distancePlayer1 = Vector3.Distance(s.position, Globals.player.position);
                    float distancePlayer2 = Vector3.Distance(s.position, targetPlayer.position);
                    if (distancePlayer2 < distancePlayer1) //PirateShip Targets Closer Player Next Update
                        s.target = targetPlayer;
                }
            }
        }

        if (s.target == null)
        {
            s.target = TargetNPCShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        if (s.target == null)
        {
            s.target = TargetAlienShip(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        if (s.target == null)
        {
            s.target = TargetAlienStation(s.position, s.minSensorSectorX, s.maxSensorSectorX, s.minSensorSectorZ, s.maxSensorSectorZ);
        }

        float distanceRemainingHome = Vector3.Distance(s.position, s.homePosition);
        if (distanceRemainingHome > 1000.0f)
        {
            s.velocity = s.homePosition - s.position;
            s.velocity.Normalize();
            float dot = Vector3.Dot(s.velocity, PirateShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (s.velocity.X > 0)
                s.yaw *= -1;
            s.velocity *= s.ship.speed;
        }
        else //PirateShip Arrives Home
        {
            s.aiState = AIState.wander;
        }
    }
    #endregion


    #region PirateStandardAttackMode
    /// <summary>
    /// The distance bands are measured to target.position plus this ship's targetOffset, while the
    /// heading and yaw point at target.position itself. Example: with a targetOffset of length
    /// 20000, the measured distance can differ from the true one by up to 20000, so braking or
    /// pursuit starts at a different true range.
    /// </summary>
    public static void PirateStandardAttackMode(PirateShip s)
    {
        float distance = Vector3.Distance(s.position, s.target.position + s.targetOffset);
        Vector3 normalizedVelocity = Vector3.Zero;

        if (distance > 0.1f)
        {
            normalizedVelocity = s.target.position - s.position;
            normalizedVelocity.Normalize();

            //Slow Down when Within Turret Distance
            if (distance < s.turretDistance)
                s.velocity *= (float)Math.Pow(AIManager.friction, Globals.timeElapsed);

            //Move Towards Target
            else if (distance > pursueDistance)
                s.velocity = normalizedVelocity * s.ship.speed;
            //Calculate Yaw
            float dot = Vector3.Dot(normalizedVelocity, PirateShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (normalizedVelocity.X > 0)
                s.yaw *= -1;
        }
    }
    #endregion


    #region PirateBoidsAttackMode
    /// <summary>
    /// Follows the same flow as AlienBoidsAttackMode, with PirateAdjustHeading and PirateBoid in
    /// place of the alien versions.
    /// </summary>
    public static void PirateBoidsAttackMode(PirateShip n)
    {
        n.oldVelocity = n.velocity;
        n.velocity = n.target.position - n.position;

        if (n.velocity.Length() > 0.1f)
        {
            n.velocity.Normalize();

            int sectorDistanceX = Math.Abs(n.sectorX - Globals.player.sectorX);
            int sectorDistanceZ = Math.Abs(n.sectorZ - Globals.player.sectorZ);

            //Do boid calculations only when PirateShip is within player sensor radius
            if (sectorDistanceX <= SpatialHashManager.playerSensorRadius && sectorDistanceZ <= SpatialHashManager.playerSensorRadius)
            {
                n.velocity = PirateAdjustHeading(n, n.velocity, n.oldVelocity, alienAngleLimit);
                n.velocity = PirateBoid(n);
            }

            dot = Vector3.Dot(n.velocity, PirateShip.defaultFacingVector);
            n.yaw = (float)Math.Acos(dot);
            if (n.velocity.X > 0)
                n.yaw *= -1;

            n.velocity *= n.ship.speed;
        }
    }
    #endregion


    #region PirateCircleAttackMode
    /// <summary>
    /// Uses the same orbit calculation as AlienCircleAttackMode, with the yaw measured against
    /// PirateShip.defaultFacingVector.
    /// </summary>
    public static void PirateCircleAttackMode(PirateShip s)
    {
        Vector3 toTarget = s.position - s.target.position;
        float distance = Vector3.Distance(s.position, s.target.position);

        //Fly Toward Circle Point Radius (Not Too Close, Not Too Far)
        Vector3 newVelocity = s.target.position - s.position;
        if (newVelocity.Length() > 0.1f) //Move Only if Distance is Greater than Epsilon
        {
            newVelocity.Normalize();
            newVelocity *= distance - s.orbitalDistance;

            //Orbit Around Target
            s.velocity = Vector3.Cross(toTarget, new Vector3(0, s.orbitalDirection, 0));
            s.velocity += newVelocity;
            if (s.velocity.Length() > 0.1f)
            {
                s.velocity.Normalize();
                float orbitDot = Vector3.Dot(s.velocity, PirateShip.defaultFacingVector);
                s.yaw = (float)Math.Acos(orbitDot);
                if (s.velocity.X > 0)
                    s.yaw *= -1;
                s.velocity *= s.ship.speed;
            }
        }
    }
    #endregion


    #region PirateKamikazeAttackMode
    /// <summary>
    /// Dives at the target at full speed until within 10000 units, then switches to standard. This
    /// switch radius is larger than the alien's 8000.
    /// </summary>
    public static void PirateKamikazeAttackMode(PirateShip s)
    {
        Vector3 toTarget = s.target.position - s.position;
        if (toTarget.Length() < 10000)
        {
            s.aiCombatType = AICombatType.standard;
        }
        else
        {
            s.velocity = toTarget;
            s.velocity.Normalize();
            float dot = Vector3.Dot(s.velocity, AlienShip.defaultFacingVector);
            s.yaw = (float)Math.Acos(dot);
            if (s.velocity.X > 0)
                s.yaw *= -1;
            s.velocity *= s.ship.speed;
        }
    }
    #endregion


    #region TargetPlayerShip
    /// <summary>
    /// Returns Globals.player only if it is active, its sector is within sectorRadius of (sectorX,
    /// sectorZ) on both axes, and its true distance is under dropTargetDistance. The sector box is
    /// a cheap filter before the distance check. Example: a ship in sector (5,5) with radius 2
    /// passes a player in (7,4), since the offsets are 2 and 1, and then checks the distance.
    /// </summary>
    public static GameObject TargetPlayerShip(Vector3 position, int sectorX, int sectorZ, int sectorRadius)
    {
        if (Globals.player.active == false)
            return null;

        int distanceSectorX = Math.Abs(sectorX - Globals.player.sectorX);
        int distanceSectorZ = Math.Abs(sectorZ - Globals.player.sectorZ);

        //Player is Within Sector Radius
        if (distanceSectorX <= sectorRadius && distanceSectorZ <= sectorRadius)
        {
            //Player is Within DropTargetDistance
            if ((Vector3.Distance(position, Globals.player.position)) < dropTargetDistance)
                return Globals.player; //Target is Globals.player

            return null;
        }
        else
        {
            return null;
        }
    }
    #endregion


    #region TargetOtherPlayerShip
    /// <summary>
    /// Applies the two tests of TargetPlayerShip to each remote player in list order and returns
    /// the first that passes, not the closest. It returns null on an empty list.
    /// </summary>
    public static GameObject TargetOtherPlayerShip(Vector3 position, int sectorX, int sectorZ, int sectorRadius)
    {
        foreach (OtherPlayer n in Globals.otherPlayerList)
        {
            int distanceSectorX = Math.Abs(sectorX - n.sectorX);
            int distanceSectorZ = Math.Abs(sectorZ - n.sectorZ);

            //Player is Within Sector Radius
            if (distanceSectorX <= sectorRadius && distanceSectorZ <= sectorRadius)
            {
                //Player is Within DropTargetDistance
                if ((Vector3.Distance(position, n.position)) < dropTargetDistance)
                    return n; //Target is Player Ship
            }
        }
        return null;
    }
    #endregion


    #region TargetNPCShip
    /// <summary>
    /// Scans every sector in the inclusive box, with X outer and Z inner, and in each occupied
    /// sector looks only at the first listed NPC ship. The first such ship within
    /// dropTargetDistance wins. If a cell's first ship is out of range, the cell is passed over
    /// even when a later ship in it would be in range. The bounds must lie inside hashTable, since
    /// they index it directly.
    /// </summary>
    public static GameObject TargetNPCShip(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].npcShipCount > 0)
                {
                    // The bucket stores indices into Globals.npcShipList, not ship objects, so the
                    // hash and the list must stay in step.
                    int index = SpatialHashManager.hashTable[i, j].npcShips[0];
                    if ((Vector3.Distance(Globals.npcShipList[index].position, position)) < dropTargetDistance)
                        return Globals.npcShipList[index]; //Target is NPC Ship
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetAlienShip
    /// <summary>
    /// Same first-entry-per-sector scan as TargetNPCShip, over the alien ship buckets and
    /// Globals.alienShipList.
    /// </summary>
    public static GameObject TargetAlienShip(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].alienShipCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].alienShips[0];
                    if ((Vector3.Distance(Globals.alienShipList[index].position, position)) < dropTargetDistance)
                        return Globals.alienShipList[index]; //Target is Alien Ship
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetPirateShip
    /// <summary>
    /// Same first-entry-per-sector scan, over the pirate ship buckets and Globals.pirateShipList.
    /// </summary>
    public static GameObject TargetPirateShip(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].pirateShipCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].pirateShips[0];
                    if ((Vector3.Distance(Globals.pirateShipList[index].position, position)) < dropTargetDistance)
                        return Globals.pirateShipList[index]; //Target is Pirate Ship
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetGeonoid
    /// <summary>
    /// Same first-entry-per-sector scan, over the geonoid buckets and Globals.geonoidList.
    /// </summary>
    public static GameObject TargetGeonoid(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].geonoidCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].geonoids[0];
                    if ((Vector3.Distance(Globals.geonoidList[index].position, position)) < dropTargetDistance)
                        return Globals.geonoidList[index]; //Target is Geonoid
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetAlienStation
    /// <summary>
    /// Same first-entry-per-sector scan, over the alien station buckets and
    /// Globals.alienStationList.
    /// </summary>
    public static GameObject TargetAlienStation(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].alienStationCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].alienStations[0];
                    if ((Vector3.Distance(Globals.alienStationList[index].position, position)) < dropTargetDistance)
                        return Globals.alienStationList[index]; //Target is Alien Station
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetPirateStation
    /// <summary>
    /// Same first-entry-per-sector scan, over the pirate station buckets and
    /// Globals.pirateStationList.
    /// </summary>
    public static GameObject TargetPirateStation(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].pirateStationCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].pirateStations[0];
                    if ((Vector3.Distance(Globals.pirateStationList[index].position, position)) < dropTargetDistance)
                        return Globals.pirateStationList[index]; //Target is Pirate Station
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetSpaceBlob
    /// <summary>
    /// Same first-entry-per-sector scan, over the space blob buckets and Globals.spaceBlobList.
    /// </summary>
    public static GameObject TargetSpaceBlob(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].spaceBlobCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].spaceBlobs[0];
                    if ((Vector3.Distance(Globals.spaceBlobList[index].position, position)) < dropTargetDistance)
                        return Globals.spaceBlobList[index];
                }
            }
        }
        return null;
    }
    #endregion


    #region TargetSuperElite
    /// <summary>
    /// Same first-entry-per-sector scan, over the super elite buckets and
    /// Globals.alienSuperEliteList.
    /// </summary>
    public static GameObject TargetSuperElite(Vector3 position, int sectorMinX, int sectorMaxX, int sectorMinZ, int sectorMaxZ)
    {
        for (int i = sectorMinX; i <= sectorMaxX; i++)
        {
            for (int j = sectorMinZ; j <= sectorMaxZ; j++)
            {
                if (SpatialHashManager.hashTable[i, j].alienSuperEliteCount > 0)
                {
                    int index = SpatialHashManager.hashTable[i, j].alienSuperElites[0];
                    if ((Vector3.Distance(Globals.alienSuperEliteList[index].position, position)) < dropTargetDistance)
                        return Globals.alienSuperEliteList[index];
                }
            }
        }
        return null;
    }
    #endregion


    #region CalculateLeadTargetPoint
    /// <summary>
    /// Finds the time t at which a projectile fired from shooter at bulletSpeed meets a target
    /// moving at constant targetVelocity, working only in the XZ plane. It solves a·t² + b·t + c =
    /// 0 with a = |v|² − bulletSpeed², b = 2v·(target − shooter) and c = |target − shooter|². The Y
    /// components are ignored in the solve but are still added into the returned point.
    /// </summary>
    public static Vector3 CalculateLeadTargetPoint(Vector3 shooter, float bulletSpeed, Vector3 target, Vector3 targetVelocity)
    {
        float x1 = shooter.X;
        float y1 = shooter.Z;

        float x2 = target.X;
        float y2 = target.Z;

        float velX = targetVelocity.X;
        float velY = targetVelocity.Z;

        float a = (velX * velX) + (velY * velY) - (bulletSpeed * bulletSpeed);
        float b = (2.0f * x2 * velX) - (2.0f * x1 * velX) + (2.0f * y2 * velY) - (2.0f * y1 * velY);
        float c = (x2 * x2) - (2.0f * x2 * x1) + (x1 * x1) + (y2 * y2) - (2.0f * y2 * y1) + (y1 * y1);

        // When the projectile is faster than the target, a is negative and the square root is at
        // least |b|, so this root is the non-negative one. Example: shooter at the origin, target
        // at (1000,0,0) moving (0,0,100), bulletSpeed 200. Then a = −30000, b = 0, c = 1000000 and
        // t ≈ 5.77, giving an aim point near (1000,0,577) before the random offset.
        float t = ((-b - (float)Math.Sqrt((b * b) - (4.0f * a * c))) / (2.0f * a)) + RNG.GetRandomFloat(-weaponAimRandomness, weaponAimRandomness);

        // A negative discriminant, meaning no intercept exists, makes Sqrt return NaN, and the
        // unled target position is returned instead.
        if (float.IsNaN(t))
        {
            return target;
        }

        Vector3 newTargetPosition = target + (t * targetVelocity);
        return newTargetPosition;                
    }
    #endregion


    #region FlyToCenter
    //Flies towards center of flock (last position of flock toward last position of current ship)
    public static Vector3 FlyToCenter(Vector3 n, Vector3 totalPosition, int shipNum)
    {
        //Average of all ship positions
        Vector3 direction = totalPosition / shipNum;

        //Direection from centralized position to last position of current ship
        direction -= n;
        // Returns a unit vector from n toward the average flock position, or the raw offset when
        // the ship is within 0.1 of that average. shipNum must be non-zero, and AlienBoid and
        // PirateBoid call this only when their counter is positive. Example: flockmates at (0,0,0)
        // and (2000,0,0) with n at (1000,0,1000) give (0,0,−1).
        if (direction.Length() > 0.1f)
        {
            direction.Normalize();
        }

        return direction;
    }
    #endregion


    #region FlyAway
    //Fly away from each other 
    public static Vector3 FlyAway(Vector3 n, Vector3 awayVelocity)
    {
        // Normalizes the summed push-away vector when it is longer than 0.1, so the push has the
        // same strength whether one or many ships crowd in. A zero sum, when no flockmate is
        // close, stays zero and adds nothing.
        Vector3 velocity = awayVelocity;

        if (velocity.Length() > 0.1f)
        {
            velocity.Normalize();
        }

        return velocity;
    }
    #endregion


    #region Rule3 
    //Tries to fly where you are supposed to go
    public static Vector3 Rule3(Vector3 n, Vector3 totalVelocity, int shipNum)
    {
        // Takes the flock's average velocity minus n and scales it by 0.0008. shipNum must be
        // non-zero. Example: a total of (200,0,0) over 2 ships with n at (50,0,0) gives
        // (0.04,0,0).
        Vector3 averageVelocity = totalVelocity / shipNum;

        averageVelocity -= n;
        averageVelocity *= 0.0008f;

        return averageVelocity;
    }
    #endregion


    #region AlienBoid
    /// <summary>
    /// Scans every sector in the ship's sensor box. Other aliens with the same target count as
    /// flockmates: their positions feed the center pull, and any within alienBoidCollisionDistance
    /// add a push away. Pirates within that distance add an enemy push regardless of their target.
    /// The weighted terms are added to n.velocity and the result is normalized. Example: heading
    /// (1,0,0), center direction (0,0,1) and no close ships give (1,0,0.01), about (0.99995,0,0.01)
    /// after normalizing.
    /// </summary>
    public static Vector3 AlienBoid(AlienShip n)
    {
        // The shared scratch fields must be reset on every call, since they still hold the
        // previous ship's sums.
        boidVelocity = Vector3.Zero;
        totalPosition = Vector3.Zero;
        totalVelocity = Vector3.Zero;
        totalAwayVelocity = Vector3.Zero;
        totalEnemyAwayVelocity = Vector3.Zero;
        counter = 0;


        //Sum up All Position and Velocity of AlienShips to Calculate Boids
        for (int i = n.minSensorSectorX; i <= n.maxSensorSectorX; i++)
        {
            for (int j = n.minSensorSectorZ; j <= n.maxSensorSectorZ; j++)
            {
                foreach (var index in SpatialHashManager.hashTable[i, j].alienShips)
                {
                    b = Globals.alienShipList[index];

                    // Comparing positions stops the ship from counting itself, and it also leaves
                    // out any other alien at exactly the same position.
                    if ((b.target == n.target) && (b.position != n.position)) //Find Others with Same Target
                    {
                        totalPosition += b.position;
                        totalVelocity += b.velocity;
                        counter++;

                        if (Vector3.Distance(n.position, b.position) < alienBoidCollisionDistance)
                        {
                            // Adds the vector from the neighbour to this ship. Its length is the
                            // distance, so within the radius a nearer neighbour contributes less
                            // to the sum than a farther one, and the whole sum is normalized later
                            // in FlyAway.
                            totalAwayVelocity -= (b.position - n.position);
                        }
                    }
                }

                foreach (var index in SpatialHashManager.hashTable[i, j].pirateShips)
                {
                    p = Globals.pirateShipList[index];

                    if (Vector3.Distance(n.position, p.position) < alienBoidCollisionDistance)
                    {
                        // Unlike flockmates, pirates are counted whatever their target, so any
                        // close pirate pushes this ship away.
                        totalEnemyAwayVelocity -= (p.position - n.position);
                    }
                }
            }
        }

        // The enemy push is normalized before weighting, so its strength does not depend on how
        // many pirates are near.
        if (totalEnemyAwayVelocity.Length() > 0.1f)
        {
            totalEnemyAwayVelocity.Normalize();
        }

        if (counter == 0) //No Ship Targets the Same Enemy
        {
            // A ship with no flockmates keeps the heading it came in with, and the enemy push is
            // not applied even if pirates are close.
            return n.velocity;
        }
        else
        {
            boidVelocity = n.velocity + (FlyToCenter(n.position, totalPosition, counter) * alienFlyToCenterOffset) +
                                     (FlyAway(n.position, totalAwayVelocity) * alienFlyAwayOffset) +
                                     (totalEnemyAwayVelocity * alienFlyAwayEnemyOffset);

            if (boidVelocity.Length() > 0.1f)
            {
                boidVelocity.Normalize();
            }

            return boidVelocity;
        }
    }
    #endregion


    #region AlienAdjustHeading
    // This method only lets a ship change its heading by a maximum angle per update
    public static Vector3 AlienAdjustHeading(AlienShip n, Vector3 newVelocity, Vector3 oldVelocity, float maxAngleChange)
    {
        // Rotates the old heading toward the new one by a fixed step rather than adopting it. This
        // happens when the angle between them exceeds turnAngleCheck and the ship is farther than
        // alienDelayToTurnDistance from its target, and the step is maxAngleChange times
        // timeElapsed. Otherwise the old heading is kept unchanged. A zero oldVelocity is replaced
        // by the new heading, which makes the angle 0, so a ship with no previous motion takes the
        // new heading directly.
        if (newVelocity.Length() > 0.1f)
        {
            newVelocity.Normalize();
        }
        if (oldVelocity != Vector3.Zero)
        {
            oldVelocity.Normalize();
        }
        else
        {
            oldVelocity = newVelocity;
        }

        // If float rounding pushes the dot product just past ±1, Acos returns NaN, the comparison
        // below is false and the old heading is kept.
        double theta = Vector3.Dot(newVelocity, oldVelocity);
        theta = (float)Math.Acos(theta);

        //Only chance heading if angle to turn is greater than turnAngleCheck & Not Close to Target
        if ((Math.Abs(theta) > turnAngleCheck) && (Vector3.Distance(n.position, n.target.position) > alienDelayToTurnDistance))
        {
            maxAngleChange *= Globals.timeElapsed;
            // The sign of Cross2D tells which side of the old heading the new one lies on, and a
            // negative value rotates the old heading by a positive angle. Example: old (1,0,0) and
            // new (0,0,1) give Cross2D −1, so the old heading turns toward +Z, which is toward the
            // new one. With maxAngleChange 0.002 and timeElapsed 16, the step is 0.032 radians.
            if (Cross2D(newVelocity, oldVelocity) < 0)
                newVelocity = AngleConversion(oldVelocity, maxAngleChange);
            else
                newVelocity = AngleConversion(oldVelocity, -maxAngleChange);
        }
        else
            newVelocity = oldVelocity;

        // AngleConversion drops Y, so the result lies in the XZ plane. Normalizing here keeps it a
        // unit vector for the boid step that follows.
        if (newVelocity.Length() > 0.1f)
        {
            newVelocity.Normalize();
        }
        return newVelocity;
    }
    #endregion


    #region PirateBoid
    /// <summary>
    /// Mirrors AlienBoid with the roles swapped. Other pirates that share the target are
    /// flockmates, and alien ships within pirateBoidCollisionDistance are the enemies to push away
    /// from. The weights come from the pirate fields.
    /// </summary>
    public static Vector3 PirateBoid(PirateShip n)
    {
        boidVelocity = Vector3.Zero;
        totalPosition = Vector3.Zero;
        totalVelocity = Vector3.Zero;
        totalAwayVelocity = Vector3.Zero;
        totalEnemyAwayVelocity = Vector3.Zero;
        counter = 0;

        //Sum up All Position and Velocity of PirateShips to Calculate Boids
        for (int i = n.minSensorSectorX; i <= n.maxSensorSectorX; i++)
        {
            for (int j = n.minSensorSectorZ; j <= n.maxSensorSectorZ; j++)
            {
                foreach (var index in SpatialHashManager.hashTable[i, j].alienShips)
                {
                    b = Globals.alienShipList[index];

                    if (Vector3.Distance(n.position, b.position) < pirateBoidCollisionDistance)
                    {
                        totalEnemyAwayVelocity -= (b.position - n.position);
                    }
                }

                foreach (var index in SpatialHashManager.hashTable[i, j].pirateShips)
                {
                    p = Globals.pirateShipList[index];

                    // Position equality excludes the ship itself, and with it any pirate sitting
                    // at exactly the same point.
                    if ((p.target == n.target) && (p.position != n.position)) //Find Others with Same Target
                    {
                        totalPosition += p.position;
                        totalVelocity += p.velocity;
                        counter++;

                        if (Vector3.Distance(n.position, p.position) < pirateBoidCollisionDistance)
                        {
                            totalAwayVelocity -= (p.position - n.position);
                        }
                    }
                }
            }
        }

        if (totalEnemyAwayVelocity.Length() > 0.1f)
        {
            totalEnemyAwayVelocity.Normalize();
        }

        if (counter == 0) //No Ship Targets the Same Enemy
        {
            // A lone pirate keeps the heading it came in with, and nearby aliens do not push it
            // away.
            return n.velocity;
        }
        else
        {
            boidVelocity = n.velocity + (FlyToCenter(n.position, totalPosition, counter) * pirateFlyToCenterOffset) +
                                     (FlyAway(n.position, totalAwayVelocity) * pirateFlyAwayOffset) +
                                     (totalEnemyAwayVelocity * pirateFlyAwayEnemyOffset);

            if (boidVelocity.Length() > 0.1f)
            {
                boidVelocity.Normalize();
            }

            return boidVelocity;
        }
    }
    #endregion


    #region PirateAdjustHeading
    // This method only lets a ship change its heading by a maximum angle per update
    public static Vector3 PirateAdjustHeading(PirateShip n, Vector3 newVelocity, Vector3 oldVelocity, float maxAngleChange)
    {
        // Same rule as AlienAdjustHeading, except that the no-turn distance to the target is
        // pirateDelayToTurnDistance.
        if (newVelocity.Length() > 0.1f)
        {
            newVelocity.Normalize();
        }
        if (oldVelocity != Vector3.Zero)
        {
            oldVelocity.Normalize();
        }
        else
        {
            oldVelocity = newVelocity;
        }

        double theta = Vector3.Dot(newVelocity, oldVelocity);
        theta = (float)Math.Acos(theta);

        //Only chance heading if angle to turn is greater than turnAngleCheck & Not Close to Target
        if ((Math.Abs(theta) > turnAngleCheck) && (Vector3.Distance(n.position, n.target.position) > pirateDelayToTurnDistance))
        {
            maxAngleChange *= Globals.timeElapsed;
            if (Cross2D(newVelocity, oldVelocity) < 0)
                newVelocity = AngleConversion(oldVelocity, maxAngleChange);
            else
                newVelocity = AngleConversion(oldVelocity, -maxAngleChange);
        }
        else
            newVelocity = oldVelocity;

        if (newVelocity.Length() > 0.1f)
        {
            newVelocity.Normalize();
        }
        return newVelocity;
    }
    #endregion


    #region AngleConversion
    // Maps an angle value to Vector3 containing two coordinates
    public static Vector3 AngleConversion(Vector3 h, float theta)
    {
        // Rotates h in the XZ plane by theta radians with the standard 2D rotation, using X as the
        // first axis and Z as the second. Y of the result is always 0. Example: h (1,0,0) and
        // theta π/2 give (0,0,1).
        Vector3 result = Vector3.Zero;

        result.X = ((float)Math.Cos(theta) * h.X) - ((float)Math.Sin(theta) * h.Z);
        result.Z = ((float)Math.Sin(theta) * h.X) + ((float)Math.Cos(theta) * h.Z);

        return result;
    }
    #endregion


    #region Cross2D
    //Used to determine if a Vector3 is clockwise or counterclockwise relative to another Vector3
    public static float Cross2D(Vector3 a, Vector3 b)
    {
        // Computes a.X·b.Z − a.Z·b.X, the cross product restricted to the XZ plane. It is zero
        // when the vectors are parallel or one of them is zero, and for unit vectors its magnitude
        // is the sine of the angle between them. Example: a (0,0,1) and b (1,0,0) give −1.
        float product = (a.X * b.Z) - (a.Z * b.X);
        return product;
    }
    #endregion

}
