public enum GALLAVOMessageType
{
    /// <summary>
    /// The comments describe a one-byte message type, so every value must fit in 0-255. Client and
    /// server must share these numbers, so add new types at the end rather than renumbering.
    /// </summary>
    playerPositionUpdate = 0,
        // Contains the one byte message type, 4 bytes sessionnumber, and
        // semi-fixedpoint position/heading data.

    playerStatusUpdate = 1,
        // same format as playerPositionUpdate

    playerDetailedUpdate = 2,
        // Has shotsFired, scrapMetal, geonoids, chassis, weapon, shields

    playerFired = 3,
        // Build weapon light show using playercppnid (on both client and server)

    playerFiredWarhead = 4,
        // Build warhead light show using playercppnid (on both client and server)

    playerDied = 5,
        // Read out score, cppns to update text

    playerLeftGame = 6,
        // Clean up player object.

    playerMods = 7,
        // Not in use at present (6 byte message, or 3 two byte items)

    playerScores = 8,
        // Not in use at present (7 byte message, or 1 byte + 3 two byte items)

    playerCppnUpdate = 9,
        // Update cppn to most recently acquired cppn (full cppn)

    playerCppnPartialUpdate = 10,
        // Update the cppn with just one connection weight change in it.

    otherPlayerPositionUpdate = 11,
        // message type+unique session number+two semi-fixed point 2-byte items.

    otherPlayerStatusUpdate = 12,
        // message type+unique session number+two semi-fixed point 2-byte items.

    otherPlayerDetailedUpdate = 13,
        // Has shotsFired, scrapMetal

    otherPlayerFired = 14,
        // Compute weapon lightshow with cppn on client

    otherPlayerFiredWarhead = 15,
        // Compute warhead lightshow with cppn on client

    otherPlayerDied = 16,
        // Compute lightshow with last known deathmessage CPPN on client.

    otherPlayerJoinedGame = 17,
        // Build new player and add to zone.

    otherPlayerLeftGame = 18,
        // Clean up player object

    otherPlayerCppnUpdate = 19,
        // 4-byte message type, SessionID (long int quantity), cppnID (takes 2-byte int)

    chatMessage = 20,
        // message type+zonenumber+ text.(string terminted with 0 bytes)

    playersInEachZoneRequest = 21,
        // Ignored at present

    playersInEachZoneReply = 22,
        // 7 variable sized 4 byte fields (message type+ 6 4-byte items)

    killAlien = 23,
        //	Increment alien score on the player that fires this event to server
        //	then fires for all other players to clean up object in their zone

    killPirate = 24,
        //	"                      " Pirate "                     "  "

    killAlienStation = 25,
        //	"                      " Alien station "              "  "

    killPirateStation = 26,
        //	"                      " Pirate station "             "  "

    killSpaceBlob = 27,
        // for all other players to clean up object in their zone

    killAlienSuperElite = 28,
        //" Superelite "                "  "

    killGeonoid = 29,
        //fires for all other players to clean up object in their zone

    spawnAlien = 30,
        // Players send to server, server distributes back to all players in zone.

    spawnPirate = 31,
        // Players send to server, server distributes back to all players in zone.

    spawnAlienStation = 32,
        // Players send to server, server distributes back to all players in zone.          

    spawnPirateStation = 33,
        // Players send to server, server distributes back to all players in zone.

    spawnWeaponPickup = 34,
        // Players send to server, server distributes back to all players in zone.

    spawnVortex = 35,
        // Players send to server, server distributes back to all players in zone.

    spawnGeonoid = 36,
        // Players send to server, server distributes back to all players in zone.

    hitBlob = 37,
    updateBlob = 38,
    hitSuperElite = 39,
    updateSuperElite = 40,

    /// <summary>
    /// Sent by the server rather than relayed from a player, unlike the spawn messages above.
    /// </summary>
    fullZoneAlienSpawn = 41,
        // When a player enters a zone with no aliens, server combines the lists (while preserving off-screen lists) and destributes to client,

    fullZonePirateSpawn = 42,

    fullZoneAlienStationSpawn = 43,

    fullZonePirateStationSpawn = 44,

    fullZoneVortexSpawn = 45,

    fullZoneGeonoidSpawn = 46,

    weaponDropRequest = 47,
        // Sent if a server spawned object (such as alien station) gets a kill.

    weaponDropReply = 48,
        // Server sends to all clients in a zone so they can create the pickup object and spawn it.

    leaderBoardRequest = 49,
        // No data, server looks up based on account and pid, the sid is used to match the return back to the client.

    leaderBoardReply = 50,
        // 110 byte response from the server, contains kills + 3 integers.

    gameServerLoginRequestWithSteam = 51,
    gameServerLoginReplySteam = 52,
    gameServerCharacterDataRequestSteam = 53,
    gameServerCharacterDataReplySteam = 54,
    squadronInvite = 55,
    squadronInviteAccept = 56,
    squadronInviteDeny = 57,
    squadronPlayerJoined = 58,
    squadronPlayerLeft = 59,
    squadronChat = 60,
    arenaBeginMsg = 61,
    arenaEndMsg = 62,
    arenaWinnerMsg = 63
}

/// <summary>
/// Indicates the different ai combat controllers.
/// </summary>
public enum AICombatType
{
    standard = 0,
    boids = 1,
    circle = 2,
    kamikaze = 3
}
/// <summary>
/// Activation function types.
/// </summary>
public enum functionType
{
    /// <summary>
    /// Values are explicit. Anything that stores these as plain integers depends on the numbers,
    /// not the names, so changing a number changes what stored values mean.
    /// </summary>
    SIN = 0,
    COS = 1,
    HYPERBOLIC_TANGENT = 2,
    RAMP = 3,
    STEP = 4,
    GAUSSIAN = 5,
    SPIKE = 6,
    TANGENT = 7,
    INCREMENT = 8,
    IDENTITY = 9
}
