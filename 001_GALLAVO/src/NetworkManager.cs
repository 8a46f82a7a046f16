/*
 * Runs the client side of a multiplayer game over Lidgren: it finds a game server, logs in with
 * Steam name and ID, then trades bit-packed messages every frame. Update picks its work from
 * networkState, which goes from offline to waitingForGameServerAuthentication on discovery, to
 * waitingForCharacterData when the login reply approves, and to connected when the character data
 * reply arrives; Disconnect and DisconnectFromGameServer set it back to offline. Every incoming
 * message lands in the one shared netBuffer, its first field selects a Parse method, and that
 * method must read fields in the sender's exact order and ranges. Senders build a fresh NetBuffer
 * per message.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using Lidgren.Network;

/// <summary>
/// All state is static, so there is one connection per process. Initialize must run before Update,
/// which calls netClient.ReadMessage without first checking netClient for null.
/// </summary>
public static class NetworkManager
    {
    /// <summary>
    /// Passed to NetConfiguration as the application identifier; Lidgren refuses connections whose
    /// identifier differs, so client and server must use the same string.
    /// </summary>
    static string applicationID = "GALLAVO";
    /// <summary>
    /// Port used by both known-server discovery and LAN discovery, so the server must listen on it.
    /// </summary>
    static int gameServerPort = 50005;

    public static string masterServerUrl = "http://lobby.example/serverlist?action=getlist";
    /// <summary>
    /// Overwritten by the first string of the character data reply, then shown with the leaderboard
    /// by ParseLeaderBoardReply.
    /// </summary>
    public static string serverMOTD = "Default MOTD";

    static NetConfiguration netConfig;
    public static NetClient netClient;
    /// <summary>
    /// Single read buffer reused for every incoming message: each ReadMessage call overwrites it,
    /// so a Parse method must finish reading before the next call, and nothing read from it may be
    /// kept as a reference to the buffer.
    /// </summary>
    static NetBuffer netBuffer;
    /// <summary>
    /// Filled by ParseMasterServerListReply and created fresh by Initialize.
    /// </summary>
    public static ServerList serverList;

    /// <summary>
    /// Drives the switch in Update; the login and discovery methods below move it forward, and both
    /// disconnect methods reset it to offline.
    /// </summary>
    public static NetworkState networkState = NetworkState.offline;

    /// <summary>
    /// Interval between position sends, in the units of Globals.timeElapsed. The timer adds elapsed
    /// time each frame and fires once it is strictly greater than this value.
    /// </summary>
    static float playerUpdateTime = 50f;
    static float playerUpdateTimer = 0f;

    /// <summary>
    /// Bounds for every coordinate sent with WriteRangedInteger. The span of 2,000,000 needs 21
    /// bits, and sender and reader must use the same pair or every later field in the message
    /// shifts.
    /// </summary>
    static int zoneMin = -1000000;
    static int zoneMax = 1000000;

    /// <summary>
    /// Range for shield, armor and hull values; 0..512000 needs 19 bits, since 2^19 is 524288.
    /// </summary>
    static int healthMin = 0;
    static int healthMax = 512000;

    /// <summary>
    /// Status sends use a separate, longer interval: 1000 against 50 for position, so about one
    /// status update per twenty position updates.
    /// </summary>
    static float playerStatusTime = 1000f;
    static float playerStatusTimer = 0f;

    static int minOrbitalDistance = 20000;
    static int maxOrbitalDistance = 40000;

    /// <summary>
    /// Public upper bounds for shipIndex in alien and pirate spawn messages: 0..29 takes 5 bits and
    /// 0..12 takes 4 bits, so changing either value changes the message layout on both ends.
    /// </summary>
    public static int maxAlienArchetype = 29;
    public static int maxPirateArchetype = 12;

    /// <summary>
    /// Set when the login request goes out; cleared by a reset, by both disconnect methods and by
    /// the character data reply. While set, further Connected status messages do not send another
    /// login request.
    /// </summary>
    static bool loginInProgress = false;

    /// <summary>
    /// Name and address of the server picked by DiscoverGameServer or DiscoverLANServer; the name
    /// is passed to the leaderboard screen.
    /// </summary>
    static string currentServerName = "GALLAVO Server";
    static string currentServerIP = "LAN Server";

    /// <summary>
    /// Puts the manager in its starting state: offline, an empty server list, and a freshly started
    /// client. Calling it again discards the previous client through ResetNetworkConnections.
    /// </summary>
    public static void Initialize()
        {
        networkState = NetworkState.offline;
        serverList = new ServerList(480f, 150f);

        ResetNetworkConnections();
        }

    /// <summary>
    /// Rebuilds the connection from scratch: shuts down the old client, creates and starts a new
    /// one with the same application identifier, and takes a new read buffer from it. Each
    /// discovery method calls this first, so a new attempt never reuses the old client or its
    /// queued messages. It also marks other players inactive and clears the chat log, but leaves
    /// networkState alone; callers set that themselves.
    /// </summary>
    private static void ResetNetworkConnections()
        {
        // On the first call netClient is still null, and ShutDown skips it.
        ShutDown();
        loginInProgress = false;

        netConfig = new NetConfiguration(applicationID);
        netClient = new NetClient(netConfig);
        netClient.Start();

        // netBuffer is replaced together with the client, so the shared read buffer always belongs
        // to the client that is currently running.
        netBuffer = netClient.CreateBuffer();

        DeactivateAllOtherPlayers();
        ChatLog.Initialize();
        }

    /// <summary>
    /// Only the active flag is cleared; names, zones and ship data stay until a later detailed
    /// update overwrites them.
    /// </summary>
    public static void DeactivateAllOtherPlayers()
        {
        foreach (OtherPlayer p in Globals.otherPlayerList)
            {
            p.active = false;
            }
        }

    /// <summary>
    /// Names are compared case-insensitively under the invariant culture, so 'Ace' and 'ACE' count
    /// as the same player; an empty list gives false.
    /// </summary>
    public static bool OtherPlayerExists(string name)
        {
        foreach (OtherPlayer p in Globals.otherPlayerList)
            {
            if (p.name.ToLower(CultureInfo.InvariantCulture) == name.ToLower(CultureInfo.InvariantCulture))
                {
                return true;
                }
            }

        return false;
        }

    /// <summary>
    /// Returns the position in Globals.otherPlayerList of the first case-insensitive name match, or
    /// -1 when none matches. It never reads the pid field; the Parse methods in this class also
    /// address players by list index.
    /// </summary>
    public static int GetPlayerIdByName(string name)
        {
        for (int i = 0; i < Globals.otherPlayerList.Count; i++)
            {
            if (Globals.otherPlayerList[i].name.ToLower(CultureInfo.InvariantCulture) == name.ToLower(CultureInfo.InvariantCulture))
                {
                return i;
                }
            }

        return -1;
        }

    /// <summary>
    /// Unlike GetPlayerIdByName, this compares each player's pid field, not the list position. When
    /// nothing matches it returns the fixed text 'InvalidPlayerId' rather than null, so callers can
    /// always print the result.
    /// </summary>
    public static string GetPlayerNameById(int pid)
        {
        foreach (OtherPlayer p in Globals.otherPlayerList)
            {
            if (p.pid == pid)
                {
                return p.name;
                }
            }

        return "InvalidPlayerId";
        }

    /// <summary>
    /// Called once per frame. Any state not listed, offline included, goes to UpdateOffline, which
    /// does nothing, so no messages are read while offline.
    /// </summary>
    public static void Update()
        {
        switch (networkState)
            {
            case NetworkState.connected:
                UpdateConnected();
                break;

            case NetworkState.waitingForGameServerAuthentication:
                UpdateWaitingForGameServerLoginReply();
                break;

            case NetworkState.waitingForCharacterData:
                UpdateWaitingForCharacterData();
                break;

            default:
                UpdateOffline();
                break;
            }
        }


    /// <summary>
    /// Each frame while connected: first sends the local player's position and status when their
    /// timers are due, then drains every queued incoming message. Sending needs both an active
    /// local player and a Lidgren status of Connected; reading runs either way.
    /// </summary>
    private static void UpdateConnected()
        {
        if (Globals.player.active && netClient.Status == NetConnectionStatus.Connected)
            {
            // Example with elapsed time 16 per frame: the timer reads 16, 32, 48, 64; the send
            // happens on the fourth frame because 64 > 50, and the timer returns to 0, so the
            // extra 14 is dropped rather than carried over.
            playerUpdateTimer += Globals.timeElapsed;

            if (playerUpdateTimer > playerUpdateTime)
                {
                SendPositionUpdate();
                playerUpdateTimer = 0f;
                }

            // The status timer runs on its own schedule. While the player is inactive neither
            // timer advances, so both sends pause.
            playerStatusTimer += Globals.timeElapsed;

            if (playerStatusTimer > playerStatusTime)
                {
                SendStatusUpdate();
                playerStatusTimer = 0f;
                }
            }

        NetMessageType mt;

        // The whole queue is drained in one frame. Each call overwrites netBuffer, so a Parse
        // method only ever sees the message just read.
        while (netClient.ReadMessage(netBuffer, out mt))
            {
            switch (mt)
                {
                case NetMessageType.Data:
                    // The first field of every data message is its type in 0..128, which takes 8
                    // bits. The Parse method called next reads the rest from the buffer's current
                    // position.
                    GALLAVOMessageType msgType = (GALLAVOMessageType)netBuffer.ReadRangedInteger(0, 128);

                    if (msgType == GALLAVOMessageType.otherPlayerPositionUpdate)
                        {
                        ParseOtherPlayerPositionUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerStatusUpdate)
                        {
                        ParseOtherPlayerStatusUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerFired)
                        {
                        ParseOtherPlayerFiredMessage();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerFiredWarhead)
                        {
                        ParseOtherPlayerFiredWarheadMsg();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerDetailedUpdate)
                        {
                        ParseOtherPlayerDetailedUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerDied)
                        {
                        ParsePlayerDiedMessage();
                        }

                    else if (msgType == GALLAVOMessageType.chatMessage)
                        {
                        ParseChatMessage();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerCppnUpdate)
                        {
                        ParseOtherPlayerCPPNUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.playersInEachZoneReply)
                        {
                        ParsePlayersInEachZoneReply();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerJoinedGame)
                        {
                        ParseOtherPlayerJoinedGame();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerLeftGame)
                        {
                        ParseOtherPlayerLeftGame();
                        }

                    else if (msgType == GALLAVOMessageType.updateBlob)
                        {
                        ParseSpaceBlobUpdateMessage();
                        }

                    else if (msgType == GALLAVOMessageType.updateSuperElite)
                        {
                        ParseSuperEliteUpdateMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnAlien)
                        {
                        ParseSpawnAlienMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnPirate)
                        {
                        ParseSpawnPirateMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnGeonoid)
                        {
                        ParseSpawnGeonoidMsg();
                        }

                    else if (msgType == GALLAVOMessageType.spawnAlienStation)
                        {
                        ParseSpawnAlienStationMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnPirateStation)
                        {
                        ParseSpawnPirateStationMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnVortex)
                        {
                        ParseSpawnVortexMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneAlienSpawn)
                        {
                        ParseFullZoneAlienSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZonePirateSpawn)
                        {
                        ParseFullZonePirateSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneGeonoidSpawn)
                        {
                        ParseFullZoneGeonoidSpawnMsg();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneAlienStationSpawn)
                        {
                        ParseFullZoneAlienStationSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZonePirateStationSpawn)
                        {
                        ParseFullZonePirateStationSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneVortexSpawn)
                        {
                        ParseFullZoneVortexSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.squadronInvite)
                        {
                        ParseSquadronInviteMsg();
                        }

                    else if (msgType == GALLAVOMessageType.squadronInviteAccept)
                        {
                        ParseSquadronAcceptMsg();
                        }

                    else if (msgType == GALLAVOMessageType.squadronInviteDeny)
                        {
                        ParseSquadronRejectMsg();
                        }

                    else if (msgType == GALLAVOMessageType.squadronPlayerJoined)
                        {
                        ParseSquadronPlayerJoinedMsg();
                        }

                    else if (msgType == GALLAVOMessageType.squadronPlayerLeft)
                        {
                        ParseSquadronPlayerLeftMsg();
                        }

                    else if (msgType == GALLAVOMessageType.squadronChat)
                        {
                        ParseSquadronChatMsg();
                        }

                    else if (msgType == GALLAVOMessageType.leaderBoardReply)
                        {
                        ParseLeaderBoardReply();
                        }

                    else if (msgType == GALLAVOMessageType.arenaBeginMsg)
                        {
                        ParseArenaBeginMsg();
                        }

                    else if (msgType == GALLAVOMessageType.arenaEndMsg)
                        {
                        ParseArenaEndMsg();
                        }

                    else if (msgType == GALLAVOMessageType.arenaWinnerMsg)
                        {
                        ParseArenaWinnerMsg();
                        }

                    else if (msgType == GALLAVOMessageType.weaponDropReply)
                        {
                        ParseWeaponDropReply();
                        }

                    else
                        {
                        // For an unknown type the rest of the message is left unread, which does
                        // no harm because the next ReadMessage replaces the buffer.
                        MessageQueue.AddBigMessage("Received invalid message: " + msgType.ToString());
                        }

                    break;

                case NetMessageType.StatusChanged:
                    // Only a change to Disconnected acts here; other status changes are ignored.
                    // DisconnectFromGameServer also returns the game to the main menu.
                    if (netClient.Status == NetConnectionStatus.Disconnected)
                        {
                        DisconnectFromGameServer("Disconnected from game server");

                        }
                    break;
                }
            }
        }


    /// <summary>
    /// The body is a player count, then for each player a pid and the fields SendPositionUpdate
    /// writes after its own pid, in the same order and ranges. pid indexes Globals.otherPlayerList
    /// directly; an index past the end throws, the catch shows one notice, players earlier in the
    /// message keep their updates and the rest are lost.
    /// </summary>
    private static void ParseOtherPlayerPositionUpdate()
        {
        try
            {
            int playerCount = netBuffer.ReadRangedInteger(0, 128);
            int pid;

            for (int i = 0; i < playerCount; i++)
                {
                pid = netBuffer.ReadRangedInteger(0, 128);

                // Resetting activityTimer records that this player was just heard from.
                Globals.otherPlayerList[pid].activityTimer = 0f;

                Globals.otherPlayerList[pid].lastPositionSent.X = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                Globals.otherPlayerList[pid].lastPositionSent.Z = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                Globals.otherPlayerList[pid].velocity.X = netBuffer.ReadFloat();
                Globals.otherPlayerList[pid].velocity.Z = netBuffer.ReadFloat();

                // The previous yaw values are saved before the new ones are read, so oldYaw and
                // currentYaw hold the last two reported headings.
                Globals.otherPlayerList[pid].oldYaw = Globals.otherPlayerList[pid].currentYaw;
                Globals.otherPlayerList[pid].oldWeaponYaw = Globals.otherPlayerList[pid].currentWeaponYaw;
                Globals.otherPlayerList[pid].currentYaw = netBuffer.ReadFloat();
                Globals.otherPlayerList[pid].currentWeaponYaw = netBuffer.ReadFloat();

                Globals.otherPlayerList[pid].drone.lastSentPosition.X = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                Globals.otherPlayerList[pid].drone.lastSentPosition.Z = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                Globals.otherPlayerList[pid].drone.velocity.X = netBuffer.ReadFloat();
                Globals.otherPlayerList[pid].drone.velocity.Z = netBuffer.ReadFloat();

                Globals.otherPlayerList[pid].drone.targetPosition.X = netBuffer.ReadFloat();
                Globals.otherPlayerList[pid].drone.targetPosition.Z = netBuffer.ReadFloat();
                Globals.otherPlayerList[pid].drone.lastSentTheta = netBuffer.ReadFloat();
                // droneState travels in 0..2, 2 bits, and is cast straight to DroneState.
                Globals.otherPlayerList[pid].drone.droneState = (DroneState)netBuffer.ReadRangedInteger(0, 2);

                Globals.otherPlayerList[pid].teleportCharging = netBuffer.ReadBoolean();
                }
            }

        catch
            {
            MessageQueue.AddPrioritySmallMessage("Received invalid position update");
            }
        }

    /// <summary>
    /// Each record is a pid followed by six values in healthMin..healthMax, in the order
    /// SendStatusUpdate writes them: current and max shield, current and max armor, current and max
    /// hull.
    /// </summary>
    private static void ParseOtherPlayerStatusUpdate()
        {
        try
            {
            int playerCount = netBuffer.ReadRangedInteger(0, 128);
            int pid;

            for (int i = 0; i < playerCount; i++)
                {
                pid = netBuffer.ReadRangedInteger(0, 128);

                Globals.otherPlayerList[pid].ship.currentShield = netBuffer.ReadRangedInteger(healthMin, healthMax);
                Globals.otherPlayerList[pid].ship.maxShield = netBuffer.ReadRangedInteger(healthMin, healthMax);
                Globals.otherPlayerList[pid].ship.currentArmor = netBuffer.ReadRangedInteger(healthMin, healthMax);
                Globals.otherPlayerList[pid].ship.maxArmor = netBuffer.ReadRangedInteger(healthMin, healthMax);
                Globals.otherPlayerList[pid].ship.currentHull = netBuffer.ReadRangedInteger(healthMin, healthMax);
                Globals.otherPlayerList[pid].ship.maxHull = netBuffer.ReadRangedInteger(healthMin, healthMax);
                }
            }

        catch
            {
            MessageQueue.AddPrioritySmallMessage("Received invalid status update");
            }
        }

    private static void ParseOtherPlayerFiredMessage()
        {
        try
            {
            // The layout matches SendFireMessage, whose first two floats are the shooter's
            // position. selectedWeapon uses 0..4 (3 bits) and damage uses 0..32000 (15 bits) on
            // both sides.
            int playerID = netBuffer.ReadRangedInteger(0, 128);
            float px = netBuffer.ReadFloat();
            float pz = netBuffer.ReadFloat();
            float aimYaw = netBuffer.ReadFloat();
            int selectedWeapon = netBuffer.ReadRangedInteger(0, 4);
            int damage = netBuffer.ReadRangedInteger(0, 32000);
            float dronePX = netBuffer.ReadFloat();
            float dronePZ = netBuffer.ReadFloat();
            float droneAimYaw = netBuffer.ReadFloat();
            
            // FireWeapon is called on the shooter's own list entry and also receives the shooter's
            // index as its first argument.
            Globals.otherPlayerList[playerID].FireWeapon(playerID, px, pz, aimYaw, selectedWeapon, damage, dronePX, dronePZ, droneAimYaw);
            }

        catch
            {
            MessageQueue.AddPrioritySmallMessage("Received invalid fire message.");
            }
        }

    /// <summary>
    /// Record: shooter pid, level in 0..256, then launch and target positions as zone coordinates;
    /// this is the layout SendFireWarheadMsg writes after its type field.
    /// </summary>
    private static void ParseOtherPlayerFiredWarheadMsg()
        {
        try
            {
            int playerID = netBuffer.ReadRangedInteger(0, 128);
            int level = netBuffer.ReadRangedInteger(0, 256);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int tX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int tZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

            // The pid goes straight to SpawnManager and is not looked up here, so this method does
            // not itself index the player list.
            SpawnManager.SpawnOtherPlayerWarhead(playerID, level, posX, posZ, tX, tZ);
            }

        catch
            {
            MessageQueue.AddPrioritySmallMessage("Received invalid fire message.");
            }
        }

    /// <summary>
    /// For each listed player, applies name, level, ship, zone, active flag and drone ownership,
    /// then works out the visible effects. The previous shipIndex and active flag are captured
    /// before the overwrite because the explosion and ChangeShip checks compare old against new
    /// values.
    /// </summary>
    private static void ParseOtherPlayerDetailedUpdate()
        {
        try
            {
            int playerCount = netBuffer.ReadRangedInteger(0, 128);
            int pid, oldShip;
            bool wasActive;

            for (int i = 0; i < playerCount; i++)
                {
                pid = netBuffer.ReadRangedInteger(0, 128);
                oldShip = Globals.otherPlayerList[pid].shipIndex;
                wasActive = Globals.otherPlayerList[pid].active;

                Globals.otherPlayerList[pid].name = netBuffer.ReadString();
                Globals.otherPlayerList[pid].level = netBuffer.ReadRangedInteger(0, 256);
                Globals.otherPlayerList[pid].shipIndex = netBuffer.ReadRangedInteger(0, 128);
                Globals.otherPlayerList[pid].currentZoneID = netBuffer.ReadRangedInteger(0, 128);
                Globals.otherPlayerList[pid].active = netBuffer.ReadBoolean();
                Globals.otherPlayerList[pid].drone.purchased = netBuffer.ReadBoolean();

                // nameTag is rebuilt on every update; a player named Ace at level 12 gets 'Ace
                // [12]'.
                Globals.otherPlayerList[pid].nameTag = Globals.otherPlayerList[pid].name + " [" + Globals.otherPlayerList[pid].level.ToString() + "]";

                // An explosion plays only when a player goes from active to inactive inside the
                // local zone. It uses the position and sector the player already had, since this
                // message carries no coordinates.
                if (!Globals.otherPlayerList[pid].active)
                    {
                    if (wasActive)
                        {
                        if (Globals.otherPlayerList[pid].currentZoneID == ZoneManager.currentZone.zoneID)
                            {
                            SpawnManager.SpawnBigExplosion(Globals.otherPlayerList[pid].position, Globals.otherPlayerList[pid].sectorX, Globals.otherPlayerList[pid].sectorZ);
                            }
                        }
                    }

                // Players in another zone are forced inactive even when the message said active,
                // so only players sharing the local zone count as active.
                if (Globals.otherPlayerList[pid].currentZoneID != ZoneManager.currentZone.zoneID)
                    {
                    Globals.otherPlayerList[pid].active = false;
                    }

                // ChangeShip runs only when the index really changed, so repeated detailed updates
                // do not rebuild the ship.
                if (oldShip != Globals.otherPlayerList[pid].shipIndex)
                    {
                    Globals.otherPlayerList[pid].ChangeShip(Globals.otherPlayerList[pid].shipIndex);
                    }
                }
            }


        catch
            {
            MessageQueue.AddPrioritySmallMessage("Received invalid detailed update");
            }
        }

    /// <summary>
    /// Replaces one weapon slot's network for another player: the slot is cleared, given 4 inputs
    /// and 5 outputs, filled with nodes and weighted connections, then its depth and rows are
    /// computed. playerID and weaponSlot are declared outside the try so the catch can reload that
    /// slot with LoadFromSpawningPool(0) instead of leaving a half-built network.
    /// </summary>
    private static void ParseOtherPlayerCPPNUpdate()
        {
        int playerID = 0;
        int weaponSlot = 0;
        try
            {
            playerID = netBuffer.ReadRangedInteger(0, 128);
            weaponSlot = netBuffer.ReadRangedInteger(0, 2);

            Globals.otherPlayerList[playerID].cppnArray[weaponSlot].Clear();
            Globals.otherPlayerList[playerID].cppnArray[weaponSlot].inputs = 4;
            Globals.otherPlayerList[playerID].cppnArray[weaponSlot].outputs = 5;

            // Both counts travel in 0..64, 7 bits each. All nodes are read before any connection,
            // matching the order of the two loops below.
            int nodesAmount = netBuffer.ReadRangedInteger(0, 64);
            int connectionsAmount = netBuffer.ReadRangedInteger(0, 64);

            for (int i = 0; i < nodesAmount; i++)
                {
                int act = netBuffer.ReadRangedInteger(0, 16);

                // Each node carries only its activation function, in 0..16; the historical marking
                // is set to 0 here.
                Globals.otherPlayerList[playerID].cppnArray[weaponSlot].AddNode(act, 0);
                }

            for (int i = 0; i < connectionsAmount; i++)
                {
                // from and to are node indices in 0..64; AddConnection gets historical marking 0.
                int from = netBuffer.ReadRangedInteger(0, 64);
                int to = netBuffer.ReadRangedInteger(0, 64);
                float weight = netBuffer.ReadFloat();

                Globals.otherPlayerList[playerID].cppnArray[weaponSlot].AddConnection(from, to, weight, 0);
                }

            // Depth is computed before rows, and both only after every node and connection has
            // been added.
            Globals.otherPlayerList[playerID].cppnArray[weaponSlot].ComputeCPPNDepth();
            Globals.otherPlayerList[playerID].cppnArray[weaponSlot].ComputeRows();
            }

        catch
            {
            MessageQueue.AddPrioritySmallMessage("Received invalid CPPN update");
            Globals.otherPlayerList[playerID].cppnArray[weaponSlot].LoadFromSpawningPool(0);
            }
        }

    /// <summary>
    /// Only the name is stored; the player stays inactive until a detailed update sets the active
    /// flag. The same sound as for chat plays as a notice.
    /// </summary>
    private static void ParseOtherPlayerJoinedGame()
        {
        try
            {
            int pid = netBuffer.ReadRangedInteger(0, 128);
            String name = netBuffer.ReadString();

            Globals.otherPlayerList[pid].name = name;

            MessageQueue.AddBigMessage(name + " joined the game.");
            SoundManager.ButtonOnMouseOver();
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse player join game message.");
            }
        }

    /// <summary>
    /// The squadron entry is removed before the player entry is cleared. currentZoneID becomes -1,
    /// outside the 0..128 range zone IDs travel in, so comparisons with the local zone stop
    /// matching.
    /// </summary>
    private static void ParseOtherPlayerLeftGame()
        {
        try
            {
            int pid = netBuffer.ReadRangedInteger(0, 128);
            String name = netBuffer.ReadString();

            SquadronManager.RemoveMember(pid);

            Globals.otherPlayerList[pid].active = false;
            Globals.otherPlayerList[pid].currentZoneID = -1;

            MessageQueue.AddBigMessage(name + " left the game.");
            SoundManager.ButtonOnMouseOver();
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to parse player left game message.");
            }
        }

    /// <summary>
    /// A kill report is three 8-bit fields: type, zone ID and object ID. ReliableUnordered makes
    /// sure it arrives but not in order, so two reports may reach the server in either order.
    /// </summary>
    public static void SendDestroyedAlienStationMessage(int zoneID, int stationID)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();
            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.killAlienStation);
            msgBuffer.WriteRangedInteger(0, 128, zoneID);
            msgBuffer.WriteRangedInteger(0, 128, stationID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send destroyed Alien Station message!");
            }
        }

    /// <summary>
    /// Same three-field layout as the station report, with the killAlien type; alienID must fit in
    /// 0..128.
    /// </summary>
    public static void SendDestroyedAlienMessage(int zoneID, int alienID)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();
            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.killAlien);
            msgBuffer.WriteRangedInteger(0, 128, zoneID);
            msgBuffer.WriteRangedInteger(0, 128, alienID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send destroyed Alien message!");
            }
        }

    /// <summary>
    /// Same layout again with the killPirate type.
    /// </summary>
    public static void SendDestroyedPirateMessage(int zoneID, int pirateID)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();
            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.killPirate);
            msgBuffer.WriteRangedInteger(0, 128, zoneID);
            msgBuffer.WriteRangedInteger(0, 128, pirateID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send destroyed Pirate message!");
            }
        }

    /// <summary>
    /// Same layout with the killGeonoid type.
    /// </summary>
    public static void SendDestroyedGeonoidMessage(int zoneID, int geonoidID)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();
            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.killGeonoid);
            msgBuffer.WriteRangedInteger(0, 128, zoneID);
            msgBuffer.WriteRangedInteger(0, 128, geonoidID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send destroyed Geonoid message!");
            }
        }

    /// <summary>
    /// Same layout with the killPirateStation type.
    /// </summary>
    public static void SendDestroyedPirateStationMessage(int zoneID, int stationID)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();
            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.killPirateStation);
            msgBuffer.WriteRangedInteger(0, 128, zoneID);
            msgBuffer.WriteRangedInteger(0, 128, stationID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }
        
        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send destroyed Pirate station message!");
            }
        }

    /// <summary>
    /// A single spawn record: ID, level in 0..1024 (11 bits) and position. The final true is what
    /// sets it apart from the full-zone path, which passes false to the same call.
    /// </summary>
    private static void ParseSpawnAlienStationMessage()
        {
        try
            {
            int stationID = netBuffer.ReadRangedInteger(0, 128);
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

            SpawnManager.MPSpawnAlienStation(stationID, level, posX, posZ, true);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Alien Station spawn message.");
            }
        }

    /// <summary>
    /// A full-zone message repeats the single-spawn record count times, and a count of 0 spawns
    /// nothing.
    /// </summary>
    private static void ParseFullZoneAlienStationSpawnMessage()
        {
        try
            {
            int count = netBuffer.ReadRangedInteger(0, 128);

            for (int i = 0; i < count; i++)
                {
                int stationID = netBuffer.ReadRangedInteger(0, 128);
                int level = netBuffer.ReadRangedInteger(0, 1024);
                int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

                SpawnManager.MPSpawnAlienStation(stationID, level, posX, posZ, false);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse full zone Alien Station spawn message.");
            }
        }
        
    /// <summary>
    /// Each record has ten fields in the same order as ParseSpawnAlienMessage. If any record fails
    /// to read, it and every later record are lost, while earlier ones have already spawned.
    /// </summary>
    private static void ParseFullZoneAlienSpawnMessage()
        {
        try
            {
            int count = netBuffer.ReadRangedInteger(0, 128);

            for (int i = 0; i < count; i++)
                {
                int alienID = netBuffer.ReadRangedInteger(0, 128);
                int level = netBuffer.ReadRangedInteger(0, 1024);
                // The shipIndex upper bound comes from maxAlienArchetype. The writer must use the
                // same bound, or the bit width differs and later fields shift.
                int shipIndex = netBuffer.ReadRangedInteger(0, NetworkManager.maxAlienArchetype);
                bool isElite = netBuffer.ReadBoolean();
                int combatType = netBuffer.ReadRangedInteger(0, 16);
                // orbitalDirection can only be -1, 0 or 1.
                int orbitalDirection = netBuffer.ReadRangedInteger(-1, 1);
                // orbitalDistance travels in 20000..40000, which is 15 bits. orbitalDirection
                // travels in -1..1 and cppnID in 0..24.
                int orbitalDistance = netBuffer.ReadRangedInteger(NetworkManager.minOrbitalDistance, NetworkManager.maxOrbitalDistance);
                int cppnID = netBuffer.ReadRangedInteger(0, 24);
                int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

                // combatType is cast straight to AICombatType. Both trailing flags are false here
                // and true in the single-spawn path.
                SpawnManager.MPSpawnAlien(alienID, level, shipIndex, isElite, (AICombatType)combatType, orbitalDirection, orbitalDistance, cppnID, posX, posZ, false, false);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse full zone Alien spawn message.");
            }
        }

    /// <summary>
    /// Same fields as one full-zone alien record, but MPSpawnAlien gets true for both trailing
    /// flags.
    /// </summary>
    private static void ParseSpawnAlienMessage()
        {
        try
            {
            int alienID = netBuffer.ReadRangedInteger(0, 128);
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int shipIndex = netBuffer.ReadRangedInteger(0, maxAlienArchetype);
            bool isElite = netBuffer.ReadBoolean();
            int combatType = netBuffer.ReadRangedInteger(0, 16);
            int orbitalDirection = netBuffer.ReadRangedInteger(-1, 1);
            int orbitalDistance = netBuffer.ReadRangedInteger(minOrbitalDistance, maxOrbitalDistance);
            int cppnID = netBuffer.ReadRangedInteger(0, 24);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

            SpawnManager.MPSpawnAlien(alienID, level, shipIndex, isElite, (AICombatType)combatType, orbitalDirection, orbitalDistance, cppnID, posX, posZ, true, true);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Alien spawn message.");
            }
        }

    /// <summary>
    /// Pirate station spawn; same layout as the alien station spawn, with true as the final flag.
    /// </summary>
    private static void ParseSpawnPirateStationMessage()
        {
        try
            {
            int stationID = netBuffer.ReadRangedInteger(0, 128);
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

            SpawnManager.MPSpawnPirateStation(stationID, level, posX, posZ, true);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Pirate Station spawn message.");
            }
        }

    /// <summary>
    /// Pirate spawns share the alien layout except shipIndex, which is bounded by
    /// maxPirateArchetype (0..12, 4 bits) instead of the alien bound.
    /// </summary>
    private static void ParseSpawnPirateMessage()
        {
        try
            {
            int pirateID = netBuffer.ReadRangedInteger(0, 128);
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int shipIndex = netBuffer.ReadRangedInteger(0, maxPirateArchetype);
            bool isElite = netBuffer.ReadBoolean();
            int combatType = netBuffer.ReadRangedInteger(0, 16);
            int orbitalDirection = netBuffer.ReadRangedInteger(-1, 1);
            int orbitalDistance = netBuffer.ReadRangedInteger(minOrbitalDistance, maxOrbitalDistance);
            int cppnID = netBuffer.ReadRangedInteger(0, 24);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

            SpawnManager.MPSpawnPirate(pirateID, level, shipIndex, isElite, (AICombatType)combatType, orbitalDirection, orbitalDistance, cppnID, posX, posZ, true, true);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Pirate spawn message.");
            }
        }

    /// <summary>
    /// Full-zone pirate records mirror the single spawn and pass false for both trailing flags; a
    /// count of 0 spawns nothing.
    /// </summary>
    private static void ParseFullZonePirateSpawnMessage()
        {
        try
            {
            int count = netBuffer.ReadRangedInteger(0, 128);

            for (int i = 0; i < count; i++)
                {
                int pirateID = netBuffer.ReadRangedInteger(0, 128);
                int level = netBuffer.ReadRangedInteger(0, 1024);
                int shipIndex = netBuffer.ReadRangedInteger(0, maxPirateArchetype);
                bool isElite = netBuffer.ReadBoolean();
                int combatType = netBuffer.ReadRangedInteger(0, 16);
                int orbitalDirection = netBuffer.ReadRangedInteger(-1, 1);
                int orbitalDistance = netBuffer.ReadRangedInteger(minOrbitalDistance, maxOrbitalDistance);
                int cppnID = netBuffer.ReadRangedInteger(0, 24);
                int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

                SpawnManager.MPSpawnPirate(pirateID, level, shipIndex, isElite, (AICombatType)combatType, orbitalDirection, orbitalDistance, cppnID, posX, posZ, false, false);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse full zone Pirate spawn message.");
            }
        }

    /// <summary>
    /// Repeats the pirate station record count times with false as the final flag.
    /// </summary>
    private static void ParseFullZonePirateStationSpawnMessage()
        {
        try
            {
            int count = netBuffer.ReadRangedInteger(0, 128);

            for (int i = 0; i < count; i++)
                {
                int stationID = netBuffer.ReadRangedInteger(0, 128);
                int level = netBuffer.ReadRangedInteger(0, 1024);
                int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);

                SpawnManager.MPSpawnPirateStation(stationID, level, posX, posZ, false);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse full zone Pirate Station spawn message.");
            }
        }

    /// <summary>
    /// archetype travels in 1..3 (2 bits) and patrolDirection in 0..1 (1 bit).
    /// </summary>
    private static void ParseSpawnGeonoidMsg()
        {
        try
            {
            int geonoidID = netBuffer.ReadRangedInteger(0, 128);
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int archetype = netBuffer.ReadRangedInteger(1, 3);
            int patrolDirection = netBuffer.ReadRangedInteger(0, 1);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            // Mapping: 2 gives trinoid, 3 gives quadranoid, and 1 keeps the mononoid default.
            GeonoidType type = GeonoidType.mononoid;

            if (archetype == 2) type = GeonoidType.trinoid;
            else if (archetype == 3) type = GeonoidType.quadranoid;

            // Only X and Z come over the wire; Y stays 0.
            Vector3 p = Vector3.Zero;
            p.X = posX;
            p.Z = posZ;

            SpawnManager.MpSpawnGeonoid(geonoidID, level, p, type, patrolDirection, true);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Geonoid spawn message.");
            }
        }

    /// <summary>
    /// The variables are declared once outside the loop and reassigned for each record; a count of
    /// 0 spawns nothing.
    /// </summary>
    private static void ParseFullZoneGeonoidSpawnMsg()
        {
        try
            {
            int count = netBuffer.ReadRangedInteger(0, 128);
            int geonoidID;
            int level;
            int archetype;
            int patrolDirection;
            int posX;
            int posZ;

            for (int i = 0; i < count; i++)
                {
                geonoidID = netBuffer.ReadRangedInteger(0, 128);
                level = netBuffer.ReadRangedInteger(0, 1024);
                archetype = netBuffer.ReadRangedInteger(1, 3);
                patrolDirection = netBuffer.ReadRangedInteger(0, 1);
                posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
                GeonoidType type = GeonoidType.mononoid;

                if (archetype == 2) type = GeonoidType.trinoid;
                else if (archetype == 3) type = GeonoidType.quadranoid;

                Vector3 p = Vector3.Zero;
                p.X = posX;
                p.Z = posZ;

                SpawnManager.MpSpawnGeonoid(geonoidID, level, p, type, patrolDirection, false);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse full zone Geonoid spawn message.");
            }
        }

    /// <summary>
    /// Updates only the first entry of Globals.spaceBlobList. health travels as a full Int32, not a
    /// ranged value, and is stored before the death check, so a dead blob keeps the final health it
    /// was sent.
    /// </summary>
    private static void ParseSpaceBlobUpdateMessage()
        {
        try
            {
            // The level is read in 0..1024, as in the spawn messages, so the writer must use the
            // same range.
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int color = netBuffer.ReadRangedInteger(0, 2);
            int health = netBuffer.ReadInt32();
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            float vx = netBuffer.ReadFloat();
            float vz = netBuffer.ReadFloat();
            // lastHit travels in -1..128, 8 bits.
            int lastHit = netBuffer.ReadRangedInteger(-1, 128);

            Globals.spaceBlobList[0].health = health;

            // Below 1 health the blob dies, and the level, color, position and velocity just read
            // are not applied. Kill credit goes to the local player only when lastHit is the local
            // playerID or a squadron member.
            if (Globals.spaceBlobList[0].health < 1)
                {
                Globals.spaceBlobList[0].Die();

                if (lastHit == Globals.player.playerID || SquadronManager.IsMember(lastHit))
                    {
                    Globals.player.ScoreBlobKill(Globals.spaceBlobList[0]);
                    }
                }

            else
                {
                Globals.spaceBlobList[0].UpdateMP(level, color, health, posX, posZ, vx, vz);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Space Blob killed message.");
            }
        }

    /// <summary>
    /// Same pattern for the first entry of Globals.alienSuperEliteList. Field order differs from
    /// the blob update: health comes right after level, and cppnIndex takes the place of color.
    /// </summary>
    private static void ParseSuperEliteUpdateMessage()
        {
        try
            {
            int level = netBuffer.ReadRangedInteger(0, 1024);
            int health = netBuffer.ReadInt32();
            // cppnIndex is read in 0..24, as cppnID is in the spawn messages.
            int cppnIndex = netBuffer.ReadRangedInteger(0, 24);
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            float vx = netBuffer.ReadFloat();
            float vz = netBuffer.ReadFloat();
            int lastHit = netBuffer.ReadRangedInteger(-1, 128);

            Globals.alienSuperEliteList[0].health = health;

            if (Globals.alienSuperEliteList[0].health < 1)
                {
                Globals.alienSuperEliteList[0].Die(null);

                if (lastHit == Globals.player.playerID || SquadronManager.IsMember(lastHit))
                    {
                    Globals.player.ScoreSuperEliteKill(Globals.alienSuperEliteList[0]);
                    }
                }

            else
                {
                Globals.alienSuperEliteList[0].UpdateMP(level, health, cppnIndex, posX, posZ, vx, vz);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Super Elite killed message.");
            }
        }

    private static void ParseSpawnVortexMessage()
        {
        try
            {
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            // color travels in 1..5, 3 bits.
            int color = netBuffer.ReadRangedInteger(1, 5);

            Vector3 p = Vector3.Zero;
            p.X = posX;
            p.Z = posZ;

            // A freshly spawned vortex gets a fixed ttl of 60000. The full-zone message below
            // carries the ttl value on the wire instead.
            SpawnManager.MPSpawnVortex(p, color, 60000f);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Vortex Spawn message.");
            }
        }

    private static void ParseFullZoneVortexSpawnMessage()
        {
        try
            {
            // The field order differs from ParseSpawnVortexMessage: ttl comes before color,
            // and color is 1..5.
            int posX = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int posZ = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            float ttl = netBuffer.ReadFloat();
            int color = netBuffer.ReadRangedInteger(1, 5);

            Vector3 p = Vector3.Zero;
            p.X = posX;
            p.Z = posZ;

            SpawnManager.MPSpawnVortex(p, color, ttl);
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse Full Zone Vortex Spawn message.");
            }
        }

    /// <summary>
    /// The pid picks the kind of line: 0..31 is a player message, 128 is logged as Server Console,
    /// and any value from 32 to 127 is read and then dropped without output.
    /// </summary>
    private static void ParseChatMessage()
        {
        try
            {
            int pid = netBuffer.ReadRangedInteger(0, 128);
            String playerName = netBuffer.ReadString();
            String message = netBuffer.ReadString();

            if ((pid >= 0) && (pid < 32))
                {
                SoundManager.ButtonOnMouseOver();

                // The server echoes the local player's own chat back with its pid. It is logged
                // under the local name rather than the name in the message, and no bubble is
                // shown.
                if (pid == Globals.player.playerID)
                    {
                    ChatLog.AddLine(Globals.player.name, message);
                    }

                else
                    {
                    ChatLog.AddLine(playerName, message);
                    OtherPlayer op = Globals.otherPlayerList[pid];

                    // A chat bubble appears only over players in the local zone; others still get
                    // a line in the chat log.
                    if (op.currentZoneID == ZoneManager.currentZone.zoneID)
                        {
                        SpawnManager.SpawnOtherPlayerChatBubble(op, message);
                        }
                    }
                }

            else if (pid == 128)
                {
                ChatLog.AddLine("Server Console", message);
                SoundManager.ButtonOnMouseOver();
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse chat message.");
            }
        }

    /// <summary>
    /// Fills the leaderboard on LogOffScreen. Server name and MOTD are set first, the list is
    /// cleared, then entries are added in the order they arrive; a count of zero leaves an empty
    /// board. If a read fails, the catch clears the list again, so a partly read board is not left
    /// on screen.
    /// </summary>
    private static void ParseLeaderBoardReply()
        {
        try
            {
            LogOffScreen.SetServerName(currentServerName);
            LogOffScreen.SetServerMotd(serverMOTD);

            LogOffScreen.leaderBoard.Clear();

            // The entry count is a full Int32, not a ranged value.
            int entries = netBuffer.ReadInt32();

            for (int i = 0; i < entries; i++)
                {
                String name = netBuffer.ReadString();
                // level travels in 0..256, kills and arenaScore as full Int32. All three are passed
                // on as strings.
                String level = netBuffer.ReadRangedInteger(0, 256).ToString();
                String kills = netBuffer.ReadInt32().ToString();
                String arenaScore = netBuffer.ReadInt32().ToString();

                LogOffScreen.leaderBoard.AddEntry(name, level, kills, arenaScore);
                }
            }

        catch
            {
            LogOffScreen.leaderBoard.Clear();

            MessageQueue.AddPriorityBigMessage("Failed to retrive leaderboard. Try again later.");
            }
        }
      
    /// <summary>
    /// Body: victim name, killer name, bounty as Int32, last position and a virus flag. Every death
    /// puts a line in the message queue. The local player gets PvP credit when named as the killer,
    /// and the virus achievement check runs only when the local player is the victim and the flag
    /// is set.
    /// </summary>
    private static void ParsePlayerDiedMessage()
        {
        try
            {
            Vector3 lastPos = Vector3.Zero;
            String name = netBuffer.ReadString();
            String killerName = netBuffer.ReadString();
            int bounty = netBuffer.ReadInt32();
            lastPos.X = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            lastPos.Z = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            bool virus = netBuffer.ReadBoolean();

            String killMsg = name + DialogueManager.GetPlayerKilledString() + killerName + "!!! (" + bounty + " credit bounty).";


            MessageQueue.AddBigMessage(killMsg);

            // Names are compared case-sensitively here, unlike OtherPlayerExists.
            if (killerName == Globals.player.name)
                {
                // The victim's level comes from the local list of other players; LookupPlayerLevel
                // gives 1 when no player has that name.
                int lvl = LookupPlayerLevel(name);
                Globals.player.ScorePVPKill(lastPos, lvl, bounty);
                }

            if (name == Globals.player.name)
                {
                if (virus == true)
                    {
                    AchievementMgr.CheckVirus();
                    }
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to parse chat message.");
            }
        }

    /// <summary>
    /// Exact, case-sensitive name match; the first match wins, and 1 is returned when there is
    /// none.
    /// </summary>
    private static int LookupPlayerLevel(String name)
        {
        foreach (OtherPlayer op in Globals.otherPlayerList)
            {
            if (op.name == name)
                {
                return op.level;
                }
            }

        return 1;
        }

    /// <summary>
    /// Reads exactly 28 counts, each in 0..64 (7 bits, 196 bits in all), and sets the description
    /// of star map node i. A count of 3 gives '&lt; 3 Players &gt;' and 0 gives '&lt;-&gt;'. The
    /// star map must have at least 28 nodes.
    /// </summary>
    private static void ParsePlayersInEachZoneReply()
        {
        try
            {
            int playerCount;

            for (int i = 0; i < 28; i++)
                {
                playerCount = netBuffer.ReadRangedInteger(0, 64);

                if (playerCount > 0)
                    {
                    StarMapScreen.starMap.nodes[i].description = "< " + playerCount + " Players >";
                    }

                else
                    {
                    StarMapScreen.starMap.nodes[i].description = "<->";
                    }
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Failed to players in each zone message.");
            }
        }

    /// <summary>
    /// Runs during discovery and login. A ServerDiscovered message leads to a Connect that carries
    /// a hail string; the resulting Connected status sends the login request once; the Data reply
    /// goes to ParseGameServerLoginReply; a Disconnected status ends the attempt with an error on
    /// the status line.
    /// </summary>
    private static void UpdateWaitingForGameServerLoginReply()
        {
        NetMessageType messageType;

        // Reading stops once a reply has ended this phase, so a refusal's own disconnect status
        // does not replace the refusal text on the status line.
        while (networkState == NetworkState.waitingForGameServerAuthentication && netClient.ReadMessage(netBuffer, out messageType))
            {
            NetBuffer discoveryResponse;

            switch (messageType)
                {
                case NetMessageType.StatusChanged:
                    
                    if (netClient.Status == NetConnectionStatus.Connected)
                        {
                        // loginInProgress stops a repeated Connected status from sending a second
                        // login request.
                        if (!loginInProgress) SendGameServerLoginRequestWithSteam();
                        }

                    else if (netClient.Status == NetConnectionStatus.Disconnected)
                        {
                        Disconnect("game server login failed!");
                        }

                    break;

                case NetMessageType.Data:
                    ParseGameServerLoginReply();
                    break;

                case NetMessageType.ServerDiscovered:
                    discoveryResponse = netClient.CreateBuffer();
                    // The hail carries the local machine name; Environment.MachineName is already
                    // a string, so the ToString call changes nothing.
                    discoveryResponse.Write("Hail from " + Environment.MachineName.ToString());

                    // ReadIPEndPoint takes the discovered server's endpoint from the discovery
                    // message, and Connect starts the handshake with the hail bytes attached.
                    netClient.Connect(netBuffer.ReadIPEndPoint(), discoveryResponse.ToArray());

                    MainMenuScreen.SetStatusMsg("game server found ...");

                    break;
                }
            }
        }

    /// <summary>
    /// Covers the gap between login approval and the character data reply. Most game messages are
    /// dispatched as in UpdateConnected, but nothing of the local player is sent, and squadron,
    /// leaderboard and weapon drop messages fall into the invalid-message branch. The loop does not
    /// check networkState, so messages after the character data reply in the same call still go
    /// through this dispatch.
    /// </summary>
    private static void UpdateWaitingForCharacterData()
        {
        NetMessageType messageType;

        while ((netClient.ReadMessage(netBuffer, out messageType)))
            {
            switch (messageType)
                {
                case NetMessageType.StatusChanged:

                    if (netClient.Status == NetConnectionStatus.Disconnected)
                        {
                        Disconnect("disconnected from server!");
                        }

                    break;

                case NetMessageType.Data:

                    GALLAVOMessageType msgType = (GALLAVOMessageType)netBuffer.ReadRangedInteger(0, 128);

                    if (msgType == GALLAVOMessageType.gameServerCharacterDataReplySteam)
                        {
                        ParsePlayerDataRequestReplySteam();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerPositionUpdate)
                        {
                        ParseOtherPlayerPositionUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerStatusUpdate)
                        {
                        ParseOtherPlayerStatusUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerFired)
                        {
                        ParseOtherPlayerFiredMessage();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerFiredWarhead)
                        {
                        ParseOtherPlayerFiredWarheadMsg();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerDetailedUpdate)
                        {
                        ParseOtherPlayerDetailedUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerDied)
                        {
                        ParsePlayerDiedMessage();
                        }

                    else if (msgType == GALLAVOMessageType.chatMessage)
                        {
                        ParseChatMessage();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerCppnUpdate)
                        {
                        ParseOtherPlayerCPPNUpdate();
                        }

                    else if (msgType == GALLAVOMessageType.playersInEachZoneReply)
                        {
                        ParsePlayersInEachZoneReply();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerJoinedGame)
                        {
                        ParseOtherPlayerJoinedGame();
                        }

                    else if (msgType == GALLAVOMessageType.otherPlayerLeftGame)
                        {
                        ParseOtherPlayerLeftGame();
                        }

                    else if (msgType == GALLAVOMessageType.updateBlob)
                        {
                        ParseSpaceBlobUpdateMessage();
                        }

                    else if (msgType == GALLAVOMessageType.updateSuperElite)
                        {
                        ParseSuperEliteUpdateMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnAlien)
                        {
                        ParseSpawnAlienMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnPirate)
                        {
                        ParseSpawnPirateMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnGeonoid)
                        {
                        ParseSpawnGeonoidMsg();
                        }

                    else if (msgType == GALLAVOMessageType.spawnAlienStation)
                        {
                        ParseSpawnAlienStationMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnPirateStation)
                        {
                        ParseSpawnPirateStationMessage();
                        }

                    else if (msgType == GALLAVOMessageType.spawnVortex)
                        {
                        ParseSpawnVortexMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneAlienSpawn)
                        {
                        ParseFullZoneAlienSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZonePirateSpawn)
                        {
                        ParseFullZonePirateSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneGeonoidSpawn)
                        {
                        ParseFullZoneGeonoidSpawnMsg();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneAlienStationSpawn)
                        {
                        ParseFullZoneAlienStationSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZonePirateStationSpawn)
                        {
                        ParseFullZonePirateStationSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.fullZoneVortexSpawn)
                        {
                        ParseFullZoneVortexSpawnMessage();
                        }

                    else if (msgType == GALLAVOMessageType.arenaBeginMsg)
                        {
                        ParseArenaBeginMsg();
                        }

                    else if (msgType == GALLAVOMessageType.arenaEndMsg)
                        {
                        ParseArenaEndMsg();
                        }

                    else if (msgType == GALLAVOMessageType.arenaWinnerMsg)
                        {
                        ParseArenaWinnerMsg();
                        }

                    else
                        {
                        MessageQueue.AddBigMessage("Received invalid message: " + msgType.ToString());
                        }

                    break;
                }
            }
        }

    /// <summary>
    /// Nothing is read or sent while offline.
    /// </summary>
    private static void UpdateOffline()
        {
        }
    
    /// <summary>
    /// Sends only the type and the local playerID; the answer comes back as leaderBoardReply and is
    /// handled by ParseLeaderBoardReply. A failure here disconnects, while most other senders only
    /// show a notice.
    /// </summary>
    public static void SendLeaderBoardRequest()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.leaderBoardRequest);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            Disconnect("failed to send server list request!");
            }
        }

    /// <summary>
    /// Rebuilds serverList from the master server's text reply, one server per line.
    /// </summary>
    public static void ParseMasterServerListReply(string reply)
        {
        try
            {
            // The list is cleared before parsing, so a reply without a valid line leaves it empty
            // and still reports success.
            serverList.Clear();

            // Lines are split on '\n' only. With CRLF endings the last field, version, keeps a
            // trailing '\r'.
            string[] split = reply.Split('\n');

            for (int i = 0; i < split.Length; i++)
                {
                if (split[i] != null)
                    {
                    // Lines shorter than 8 characters, or without exactly 5 comma-separated
                    // fields, are skipped silently. The five fields are name, ip, players, slots
                    // and version, passed on as strings.
                    if (split[i].Length >= 8)
                        {
                        // Example: 'Alpha,host,3,16,1.0' has 5 fields and becomes name Alpha, ip
                        // host, players 3, slots 16, version 1.0; 'a,b' is too short, and a line
                        // with six fields is dropped.
                        if (split[i].Contains(","))
                            {
                            string[] splitL = split[i].Split(',');

                            if (splitL.Length == 5)
                                {
                                string name = splitL[0];
                                string ip = splitL[1];
                                string players = splitL[2];
                                string slots = splitL[3];
                                string version = splitL[4];

                                serverList.Add(name, ip, players, slots, version);
                                }
                            }
                        }
                    }
                }

            MainMenuScreen.SetStatusMsg("Master server list received.");
            }

        catch
            {
            MainMenuScreen.SetStatusMsg("Master server reply corrupted!");
            }
        }

    /// <summary>
    /// Starts a connection to a chosen server: fresh client, remembered name and address, then a
    /// discovery request to ip on gameServerPort. The state changes only after DiscoverKnownServer
    /// returns, so a throw leaves it offline with the error on the status line. The reply itself
    /// arrives later through UpdateWaitingForGameServerLoginReply.
    /// </summary>
    public static void DiscoverGameServer(string name, string ip)
        {
        ResetNetworkConnections();

        try
            {
            currentServerName = name;
            currentServerIP = ip;

            netClient.DiscoverKnownServer(ip, gameServerPort);

            MainMenuScreen.SetStatusMsg("discovering game server ...");

            networkState = NetworkState.waitingForGameServerAuthentication;
            }

        catch
            {
            Disconnect("Failed to discover the game server!");
            }
        }

    /// <summary>
    /// Same sequence as DiscoverGameServer, but the discovery request is broadcast on the local
    /// network; each ServerDiscovered message that comes back leads to a Connect in the waiting
    /// handler.
    /// </summary>
    public static void DiscoverLANServer()
        {
        ResetNetworkConnections();

        try
            {
            currentServerName = "GALLAVO Server";
            currentServerIP = "LAN";

            netClient.DiscoverLocalServers(gameServerPort);

            MainMenuScreen.SetStatusMsg("Connecting to LAN/LOCALHOST server ...");

            networkState = NetworkState.waitingForGameServerAuthentication;
            }

        catch
            {
            Disconnect("Failed to discover the LAN/LOCALHOST server!");
            }
        }
   
    /// <summary>
    /// Login body: type, Steam name, Steam ID and the game version, each written with the plain
    /// Write overloads. loginInProgress is set before the send, and if the send throws, Disconnect
    /// clears it again.
    /// </summary>
    static void SendGameServerLoginRequestWithSteam()
        {
        try
            {
            loginInProgress = true;

            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginRequestWithSteam);
            msgBuffer.Write(SteamManager.steamName);
            msgBuffer.Write(SteamManager.steamID);
            msgBuffer.Write(Globals.version);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);

            MainMenuScreen.SetStatusMsg("Connected, authenticating with server...");
            }

        catch
            {
            Disconnect("Error sending server login request!");
            }
        }

    /// <summary>
    /// Only the gameServerLoginReplySteam type is acted on; any other data message at this stage is
    /// ignored. verResult is one bit: 1 approves and moves on to the character data request, 0
    /// disconnects with the server's text as the reason.
    /// </summary>
    static void ParseGameServerLoginReply()
        {
        try
            {
            GALLAVOMessageType msgType = (GALLAVOMessageType)netBuffer.ReadRangedInteger(0, 128);

            if (msgType == GALLAVOMessageType.gameServerLoginReplySteam)
                {
                int verResult = netBuffer.ReadRangedInteger(0, 1);
                string verReply = netBuffer.ReadString();

                if (verResult == 1)
                    {
                    MainMenuScreen.SetStatusMsg("Approved, requesting server data ... ");
                    // The state is switched before the request goes out;
                    // SendCharacterDataRequestSteam sets it again, so the result is the same
                    // either way.
                    networkState = NetworkState.waitingForCharacterData;
                    SendCharacterDataRequestSteam();
                    }

                else
                    {
                    Disconnect(verReply);
                    }
                }
            }

        catch
            {
            Disconnect("Failed to parse login reply!");
            }
        }

    /// <summary>
    /// The zone ID is written here as a full Int32, not in the 0..128 range other messages use.
    /// </summary>
    static void SendCharacterDataRequestSteam()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerCharacterDataRequestSteam);
            msgBuffer.Write(SteamManager.steamName);
            msgBuffer.Write(SteamManager.steamID);
            msgBuffer.Write(ZoneManager.currentZone.zoneID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);

            MainMenuScreen.SetStatusMsg("Character data request sent, waiting for reply ...");

            networkState = NetworkState.waitingForCharacterData;
            }

        catch
            {
            Disconnect("Failed to send character data request for Steam!");
            }
        }

    /// <summary>
    /// Completes login: reads the MOTD and the playerID the server assigned, enters connected,
    /// starts the in-space state, then sends the local player's full state. The playerID must be
    /// stored before the Send calls, since each of them writes Globals.player.playerID. The sends
    /// use different channels, and Lidgren keeps order only within one channel, so the server may
    /// receive them in any order.
    /// </summary>
    private static void ParsePlayerDataRequestReplySteam()
        {
        try
            {
            serverMOTD = netBuffer.ReadString();
            Globals.player.playerID = netBuffer.ReadRangedInteger(0, 128);

            loginInProgress = false;
            networkState = NetworkState.connected;
            StateManager.BeginStateInSpaceMP();
            SendDetailedUpdate();
            SendScoresUpdate();
            SendStatusUpdate();
            SendAllCPPNUpdate();
            SendModsAndItemsUpdate();
            }

        catch
            {
            Disconnect("Steam Character data parse failed!");
            }
        }

    /// <summary>
    /// Builds a complete CPPN for a weapon pickup: position, id, parentID and generation, then
    /// nodes and connections that, unlike the CPPN update message, each carry an Int32 historical
    /// marking.
    /// </summary>
    private static void ParseWeaponDropReply()
        {
        try
            {
            CPPN cp = new CPPN();
            int px = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int pz = netBuffer.ReadRangedInteger(zoneMin, zoneMax);
            cp.id = netBuffer.ReadInt32();
            cp.parentID = netBuffer.ReadInt32();
            cp.generation = netBuffer.ReadInt32();
            cp.inputs = 4;
            cp.outputs = 5;
            cp.fitness = 0;
            cp.shotsFired = 0;

            int numNodes = netBuffer.ReadRangedInteger(0, 64);
            int numConnections = netBuffer.ReadRangedInteger(0, 64);

            for (int i = 0; i < numNodes; i++)
                {
                int activationFunction = netBuffer.ReadRangedInteger(0, 16);
                int historicalMarking = netBuffer.ReadInt32();

                cp.AddNode(activationFunction, historicalMarking);
                }

            for (int i = 0; i < numConnections; i++)
                {
                int from = netBuffer.ReadRangedInteger(0, 64);
                int to = netBuffer.ReadRangedInteger(0, 64);
                float weight = netBuffer.ReadFloat();
                int historicalMarking = netBuffer.ReadInt32();

                cp.AddConnection(from, to, weight, historicalMarking);
                }
            
            // Networks with fewer than 9 nodes are read completely but produce no pickup and no
            // message.
            if (numNodes >= 9)
                {
                SpawnManager.SpawnWeaponPickupMP(px, pz, cp);
                }
            }

        catch
            {
            MessageQueue.AddBigMessage("Exception parsing weapon drop message.");
            }
        }

    /// <summary>
    /// timer is multiplied by 1000 before it goes to FPSCounter. At 60 or more it is shown in whole
    /// minutes in every zone, e.g. 150 / 60 = 2 minutes; below 60 it is shown in seconds, and only
    /// when the current zone ID is 25.
    /// </summary>
    private static void ParseArenaBeginMsg()
        {
        try
            {
            int timer = netBuffer.ReadInt32();

            FPSCounter.SetArenaStatus(false, timer * 1000);

            if (timer >= 60)
                {
                int minutes = timer / 60;

                MessageQueue.AddPrioritySmallMessage(minutes.ToString() + " minutes until Arena starts!");
                ChatLog.AddLine("Server Console", minutes.ToString() + " minutes until Arena starts!");
                }

            else if (ZoneManager.currentZone.zoneID == 25)
                {
                MessageQueue.AddPrioritySmallMessage(timer.ToString() + " seconds until Arena starts!");
                ChatLog.AddLine("Server Console", timer.ToString() + " seconds until Arena starts!");
                }
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to parse Arena Begin message.");
            }
        }

    /// <summary>
    /// Like the begin message but passes true to SetArenaStatus, and both the minute and second
    /// texts appear only in zone 25.
    /// </summary>
    private static void ParseArenaEndMsg()
        {
        try
            {
            int timer = netBuffer.ReadInt32();

            FPSCounter.SetArenaStatus(true, timer * 1000);

            if (timer >= 60 && ZoneManager.currentZone.zoneID == 25)
                {
                int minutes = timer / 60;

                MessageQueue.AddPrioritySmallMessage(minutes.ToString() + " minutes until Arena ends!");
                ChatLog.AddLine("Server Console", minutes.ToString() + " minutes until Arena ends!");
                }

            else if (ZoneManager.currentZone.zoneID == 25)
                {
                MessageQueue.AddPrioritySmallMessage(timer.ToString() + " seconds until Arena ends!");
                ChatLog.AddLine("Server Console", timer.ToString() + " seconds until Arena ends!");
                }
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to parse Arena End message.");
            }
        }

    /// <summary>
    /// A negative winner ID means a draw. winnerName is read in every case but is shown only when
    /// there is a winner.
    /// </summary>
    private static void ParseArenaWinnerMsg()
        {
        try
            {
            int winner = netBuffer.ReadInt32();
            string winnerName = netBuffer.ReadString();

            if (winner < 0)
                {
                MessageQueue.AddBigMessage("Arena ended in a draw!");
                ChatLog.AddLine("Server Console", "Arena ended in a draw!");
                }

            else
                {
                MessageQueue.AddBigMessage(winnerName + " won this round of Arena!");
                ChatLog.AddLine("Server Console", winnerName + " won this round of Arena!");

                // The achievement check compares the winner against the local playerID, not
                // against the name.
                if (winner == Globals.player.playerID)
                    {
                    AchievementMgr.CheckArenaWin();
                    }
                }
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to parse Arena Winner message.");
            }
        }

    /// <summary>
    /// Positions are cast to int, which truncates toward zero (1234.9 becomes 1234), and must lie
    /// in zoneMin..zoneMax. On UnreliableInOrder1 Lidgren does not resend lost packets and drops
    /// late ones, and a fresh position follows at the next interval anyway.
    /// </summary>
    static void SendPositionUpdate()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerPositionUpdate);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, (int)Globals.player.position.X);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, (int)Globals.player.position.Z);
            msgBuffer.Write(Globals.player.velocity.X);
            msgBuffer.Write(Globals.player.velocity.Z);
            msgBuffer.Write(Globals.player.yaw);
            // Only the currently selected weapon's aim yaw is sent.
            msgBuffer.Write(Globals.player.weaponArray[Globals.player.selectedWeaponIndex].aimYaw);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, (int)Globals.player.drone.position.X);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, (int)Globals.player.drone.position.Z);
            msgBuffer.Write(Globals.player.drone.velocity.X);
            msgBuffer.Write(Globals.player.drone.velocity.Z);
            msgBuffer.Write(Globals.player.drone.targetPosition.X);
            msgBuffer.Write(Globals.player.drone.targetPosition.Z);
            msgBuffer.Write(Globals.player.drone.theta);
            msgBuffer.WriteRangedInteger(0, 2, (int)Globals.player.drone.droneState);
            msgBuffer.Write(Globals.player.teleportCharging);

            netClient.SendMessage(msgBuffer, NetChannel.UnreliableInOrder1);
            }
        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send position update!");
            }
        }

    /// <summary>
    /// Six health values in the order ParseOtherPlayerStatusUpdate reads them; each must lie in
    /// 0..512000. Sent on UnreliableInOrder2, so stale status packets are dropped rather than
    /// resent.
    /// </summary>
    static void SendStatusUpdate()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerStatusUpdate);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(healthMin, healthMax, Globals.player.ship.currentShield);
            msgBuffer.WriteRangedInteger(healthMin, healthMax, Globals.player.ship.maxShield);
            msgBuffer.WriteRangedInteger(healthMin, healthMax, Globals.player.ship.currentArmor);
            msgBuffer.WriteRangedInteger(healthMin, healthMax, Globals.player.ship.maxArmor);
            msgBuffer.WriteRangedInteger(healthMin, healthMax, Globals.player.ship.currentHull);
            msgBuffer.WriteRangedInteger(healthMin, healthMax, Globals.player.ship.maxHull);

            netClient.SendMessage(msgBuffer, NetChannel.UnreliableInOrder2);
            }
        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send status update!");
            }
        }

    /// <summary>
    /// Sent on ReliableInOrder3, so detailed updates arrive in the order they were sent. Level
    /// travels in 0..256 (9 bits); ship index and zone in 0..128 (8 bits).
    /// </summary>
    public static void SendDetailedUpdate()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerDetailedUpdate);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.Write(Globals.player.name);
            msgBuffer.WriteRangedInteger(0, 256, Globals.player.level);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.shipIndex);
            msgBuffer.WriteRangedInteger(0, 128, ZoneManager.currentZone.zoneID);
            msgBuffer.Write(Globals.player.active);
            msgBuffer.Write(Globals.player.drone.purchased);
            msgBuffer.Write(Globals.player.warheadLauncher.purchased);
            msgBuffer.Write(Globals.player.weaponArray[0].angleOffset);
            msgBuffer.Write(Globals.player.weaponArray[1].angleOffset);
            msgBuffer.Write(Globals.player.weaponArray[2].angleOffset);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableInOrder3);
            }
        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send detailed update!");
            }
        }

    /// <summary>
    /// Node and connection counts and connection endpoints all travel in 0..64, 7 bits each;
    /// activation functions in 0..16. Each node and connection also carries its historical marking
    /// as a full Int32.
    /// </summary>
    public static void SendCPPNUpdate(CPPN c, int weaponSlot)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerCppnUpdate);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(0, 2, weaponSlot);
            msgBuffer.Write(c.id);
            msgBuffer.Write(c.parentID);
            msgBuffer.Write(c.generation);
            msgBuffer.Write(c.fitness);
            msgBuffer.Write(c.shotsFired);
            msgBuffer.WriteRangedInteger(0, 64, c.nodes.Count);
            msgBuffer.WriteRangedInteger(0, 64, c.connections.Count);

            for (int i = 0; i < c.nodes.Count; i++)
                {
                msgBuffer.WriteRangedInteger(0, 16, c.nodes[i].activationFunction);
                msgBuffer.Write(c.nodes[i].historicalMarking);
                }

            for (int i = 0; i < c.connections.Count; i++)
                {
                msgBuffer.WriteRangedInteger(0, 64, c.connections[i].from);
                msgBuffer.WriteRangedInteger(0, 64, c.connections[i].to);
                msgBuffer.Write(c.connections[i].weight);
                msgBuffer.Write(c.connections[i].historicalMarking);
                }

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send CPPN update!");
            }
        }

    /// <summary>
    /// Sends one changed connection weight instead of the whole network: weapon slot in 0..2, then
    /// connection index as a full Int32, then the new value.
    /// </summary>
    public static void SendWeaponModify(int weaponindex, int connectionIndex, float value)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerCppnPartialUpdate);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(0, 2, weaponindex); 
            msgBuffer.Write(connectionIndex);
            msgBuffer.Write(value);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send weapon modify msg.");
            }
        }

    /// <summary>
    /// Three separate messages, one each for weapon slots 0, 1 and 2.
    /// </summary>
    public static void SendAllCPPNUpdate()
        {
        SendCPPNUpdate(Globals.player.weaponArray[0].cppn, 0);
        SendCPPNUpdate(Globals.player.weaponArray[1].cppn, 1);
        SendCPPNUpdate(Globals.player.weaponArray[2].cppn, 2);
        }

    /// <summary>
    /// Eleven mod counts in 0..32 (6 bits each) followed by seven equipment levels in 1..1000 (10
    /// bits each), 136 bits after the type and playerID. A level of 0 is outside its range.
    /// </summary>
    public static void SendModsAndItemsUpdate()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            // The mods-and-items message is sent under the playerMods type.
            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerMods);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);

            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modShields);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modShieldRecharge);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modArmor);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modArmorRepair);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modHull);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modHullRepair);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modGuns);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modGunCooldown);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modGunCritical);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modTeleportRange);
            msgBuffer.WriteRangedInteger(0, 32, Globals.player.modTeleportCooldown);

            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.shieldCapacitor.level);
            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.shieldRecharger.level);
            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.armorPlating.level);
            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.armorRepairSystem.level);
            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.hullPlating.level);
            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.hullRepairSystem.level);
            msgBuffer.WriteRangedInteger(1, 1000, Globals.player.weaponReactor.level);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableInOrder4);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send mods update!");
            }
        }

    /// <summary>
    /// Counters go out with the plain Write overloads, so each takes its full type width; rank is
    /// cast to int first.
    /// </summary>
    public static void SendScoresUpdate()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerScores);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);

            msgBuffer.Write(Globals.player.xp);
            msgBuffer.Write((int)Globals.player.rank.currentRank);

            msgBuffer.Write(Globals.player.credits);
            msgBuffer.Write(Globals.player.neuralium);
            msgBuffer.Write(Globals.player.alienKills);
            msgBuffer.Write(Globals.player.pirateKills);
            msgBuffer.Write(Globals.player.geonoidKills);
            msgBuffer.Write(Globals.player.superEliteKills);
            msgBuffer.Write(Globals.player.blobKills);
            msgBuffer.Write(Globals.player.playerKills);
            msgBuffer.Write(Globals.player.deaths);
            msgBuffer.Write(Globals.player.totalWeaponsPickedUp);
            msgBuffer.Write(Globals.player.totalWeaponsFound);
            msgBuffer.Write(Globals.player.totalShotsFired);
            msgBuffer.Write(Globals.player.totalStarterGunKills);
            msgBuffer.Write(Globals.player.lastPVPKillWeaponID);

            // lastPVPKillWeaponID is cleared as soon as it has been written, so each value goes
            // out in one scores update only.
            Globals.player.lastPVPKillWeaponID = 0;

            netClient.SendMessage(msgBuffer, NetChannel.ReliableInOrder5);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send scores update!");
            }
        }

    /// <summary>
    /// Only a position is sent; the server's answer arrives as weaponDropReply and is handled by
    /// ParseWeaponDropReply.
    /// </summary>
    public static void SendWeaponDropRequest(int px, int pz)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.weaponDropRequest);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, px);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, pz);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to weapon drop request");
            }
        }

    /// <summary>
    /// The server echoes chat back with the sender's pid, and ParseChatMessage logs the local
    /// player's own lines from that echo.
    /// </summary>
    public static void SendChatMessage(String msg)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.chatMessage);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.Write(msg);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send chat message!");
            }
        }

    /// <summary>
    /// This message has no player ID field; victim and killer are named instead. The catch is
    /// empty, so a failed send shows nothing.
    /// </summary>
    public static void SendDiedMessage(String killerName, int bounty)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerDied);
            msgBuffer.Write(Globals.player.name);
            msgBuffer.Write(killerName);
            msgBuffer.Write(bounty);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, (int)Globals.player.position.X);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, (int)Globals.player.position.Z);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch 
            {
            }
        }

    
    /// <summary>
    /// Position goes out as raw floats, not ranged integers. On the Unreliable channel a lost shot
    /// is not resent, and shots may arrive out of order.
    /// </summary>
    public static void SendFireMessage(int selectedWeapon, int damage, float aimYaw, float dronePX, float dronePZ, float droneAimYaw)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerFired);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.Write(Globals.player.position.X);
            msgBuffer.Write(Globals.player.position.Z);
            msgBuffer.Write(aimYaw);
            msgBuffer.WriteRangedInteger(0, 4, selectedWeapon);
            msgBuffer.WriteRangedInteger(0, 32000, damage);
            msgBuffer.Write(dronePX);
            msgBuffer.Write(dronePZ);
            msgBuffer.Write(droneAimYaw);

            netClient.SendMessage(msgBuffer, NetChannel.Unreliable);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send fire message!");
            }
        }
    
    /// <summary>
    /// Layout after the type: playerID, level in 0..256, then launch and target positions in
    /// zoneMin..zoneMax, as ParseOtherPlayerFiredWarheadMsg reads them.
    /// </summary>
    public static void SendFireWarheadMsg(int level, int posX, int posZ, int targetX, int targetZ)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerFiredWarhead);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(0, 256, Globals.player.level);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, posX);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, posZ);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, targetX);
            msgBuffer.WriteRangedInteger(zoneMin, zoneMax, targetZ);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send Fire Warhead message!");
            }
        }

    /// <summary>
    /// pid travels in -1..128, so -1 is accepted. The zone written is the current zone's ID, and
    /// damage travels in 0..128000 (17 bits).
    /// </summary>
    public static void SendSpaceBlobDamaged(int pid, int zone, int damage)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.hitBlob);
            msgBuffer.WriteRangedInteger(-1, 128, pid);
            msgBuffer.WriteRangedInteger(0, 128, ZoneManager.currentZone.zoneID);
            msgBuffer.WriteRangedInteger(0, 128000, damage);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send Blob Hit message!");
            }
        }

    /// <summary>
    /// Same layout as the blob hit, with the hitSuperElite type.
    /// </summary>
    public static void SendSuperEliteDamaged(int pid, int zone, int damage)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.hitSuperElite);
            msgBuffer.WriteRangedInteger(-1, 128, pid);
            msgBuffer.WriteRangedInteger(0, 128, ZoneManager.currentZone.zoneID);
            msgBuffer.WriteRangedInteger(0, 128000, damage);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send SuperElite Hit message!");
            }
        }

    /// <summary>
    /// The reply lands in ParsePlayersInEachZoneReply, which updates the star map.
    /// </summary>
    public static void SendPlayersInEachZoneRequest()
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playersInEachZoneRequest);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send players in each zone request!");
            }
        }
      
    // SQUADRON SYSTEM
    public static void SendSquadronInviteMsg(String name)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronInvite);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.Write(name);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);

            // The confirmation is queued right after the send, before any reply from the invited
            // player.
            MessageQueue.AddPriorityBigMessage("Squadron invite sent to " + name + ".");
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron invite message!");
            }
        }

    /// <summary>
    /// The invite body from the server is the sender's pid and name, passed on to SquadronManager.
    /// </summary>
    public static void ParseSquadronInviteMsg()
        {
        try
            {
            int sender = netBuffer.ReadRangedInteger(0, 128);
            string playerName = netBuffer.ReadString();

            SquadronManager.OnReceiveInvite(sender, playerName);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to parse squadron invite message!");
            }
        }

    /// <summary>
    /// Writes own ID, then the inviter's pid; the confirmation text looks up that pid in
    /// Globals.otherPlayerList after the send.
    /// </summary>
    public static void SendSquadronAcceptMsg(int pid)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronInviteAccept);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(0, 128, pid);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);

            MessageQueue.AddPriorityBigMessage("Sent accept to " + Globals.otherPlayerList[pid].name + ".");
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron accept message!");
            }
        }

    public static void ParseSquadronAcceptMsg()
        {
        try
            {
            int sender = netBuffer.ReadRangedInteger(0, 128);
            string playerName = netBuffer.ReadString();

            SquadronManager.OnReceiveAcceptInvite(sender, playerName);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to parse squadron accept message!");
            }
        }

    public static void SendSquadronRejectMsg(int recipientID, string reason)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronInviteDeny);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.WriteRangedInteger(0, 128, recipientID);
            msgBuffer.Write(reason);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);

            MessageQueue.AddPriorityBigMessage("Sent reject message to " + Globals.otherPlayerList[recipientID].name + ".");
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron reject message!");
            }
        }

    /// <summary>
    /// The reject body carries only names, no IDs.
    /// </summary>
    public static void ParseSquadronRejectMsg()
        {
        try
            {
            string rejecterName = netBuffer.ReadString();
            string reason = netBuffer.ReadString();

            SquadronManager.OnReceiveRejectInvite(rejecterName, reason);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron reject message!");
            }
        }

    /// <summary>
    /// Carries the recipient's ID and the new member's ID, in that order.
    /// </summary>
    public static void SendSquadronPlayerJoinedMsg(int recipientID, int newMemberID)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronPlayerJoined);
            msgBuffer.WriteRangedInteger(0, 128, recipientID);
            msgBuffer.WriteRangedInteger(0, 128, newMemberID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron joined message!");
            }
        }

    public static void ParseSquadronPlayerJoinedMsg()
        {
        try
            {
            int pid = netBuffer.ReadRangedInteger(0, 128);
            string pName = netBuffer.ReadString();

            SquadronManager.AddMember(pid, pName);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Received invalid squadron leave message!");
            }
        }

    public static void SendSquadronPlayerLeftMsg(int recipient)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronPlayerLeft);
            msgBuffer.WriteRangedInteger(0, 128, recipient);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron reject message!");
            }
        }

    /// <summary>
    /// The bounds check uses the list's current count, which can be narrower than the 0..128 the
    /// pid travels in.
    /// </summary>
    public static void ParseSquadronPlayerLeftMsg()
        {
        try
            {
            int pid = netBuffer.ReadRangedInteger(0, 128);

            if (pid < 0 || pid >= Globals.otherPlayerList.Count)
                {
                MessageQueue.AddPriorityBigMessage("Received invalid squadron leave message!"); 
                }

            else
                {
                SquadronManager.RemoveMember(pid);
                }
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Received invalid squadron leave message!");
            }
        }

    /// <summary>
    /// Recipient comes before sender in this message; the received form read by
    /// ParseSquadronChatMsg carries a name instead of IDs.
    /// </summary>
    public static void SendSquadronChatMsg(int recipientID, string message)
        {
        try
            {
            NetBuffer msgBuffer = new NetBuffer();

            msgBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronChat);
            msgBuffer.WriteRangedInteger(0, 128, recipientID);
            msgBuffer.WriteRangedInteger(0, 128, Globals.player.playerID);
            msgBuffer.Write(message);

            netClient.SendMessage(msgBuffer, NetChannel.ReliableUnordered);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Failed to send squadron chat message!");
            }
        }

    public static void ParseSquadronChatMsg()
        {
        try
            {
            string pName = netBuffer.ReadString();
            string message = netBuffer.ReadString();

            ChatLog.AddLineSquadronChat(pName, message);
            }

        catch
            {
            MessageQueue.AddPriorityBigMessage("Received invalid squadron chat message!");
            }
        }

    // DISCONNECTION/SHUTDOWN CODE
    public static void Disconnect(string reason)
        {
        // disconnect from game server
        networkState = NetworkState.offline;
        loginInProgress = false;

        // Used during discovery and login: the state goes offline and the reason appears on the
        // main menu status line, but the game state is not changed. The status is set before
        // netClient.Disconnect is called.
        MainMenuScreen.SetStatusMsg(reason);

        if (netClient != null)
            {
            netClient.Disconnect(reason);
            }
        }

    /// <summary>
    /// Used while in game: goes offline, disconnects, then switches to the main menu before setting
    /// the status text, so the reason shows on that screen.
    /// </summary>
    public static void DisconnectFromGameServer(string reason)
        {
        // disconnect from game server
        networkState = NetworkState.offline;
        loginInProgress = false;

        if (netClient != null)
            {
            netClient.Disconnect(reason);
            }

        StateManager.BeginStateAtMainMenu();
        MainMenuScreen.SetStatusMsg(reason);
        }

    /// <summary>
    /// Skips a client that is null or not listening, and leaves networkState unchanged.
    /// </summary>
    public static void ShutDown()
        {
        if (netClient != null)
            {
            if (netClient.IsListening)
                {
                netClient.Shutdown("Client exit.");
                }
            }
        }

    /// <summary>
    /// Returns only a fixed prefix; no state is appended.
    /// </summary>
    public static string ToStringStatic()
        {
        return "Status: ";
        }
    }
