    /// <summary>
    /// Names every game message kind, grouped as player, other player, chat, zone counts, kills,
    /// spawns, hits, full-zone spawns, weapon drops, leaderboard, login and character data,
    /// squadrons and arena matches. Values are implicit and sequential from 0, so a member inserted
    /// mid-list changes the number of every member after it.
    /// </summary>
    public enum GALLAVOMessageType
    {
        //Player-----------
        playerPositionUpdate,
        playerStatusUpdate,
        playerDetailedUpdate,
        playerFired,
        playerFiredWarhead,
        playerDied,
        playerLeftGame,
        playerMods,
        playerScores,
        playerCppnUpdate,
        playerCppnPartialUpdate,

        //OtherPlayer------
        otherPlayerPositionUpdate,
        /// <summary>
        /// This group shares most names with the player group; it adds joinedGame and has no mods,
        /// scores or partial Cppn update.
        /// </summary>
        otherPlayerStatusUpdate,
        otherPlayerDetailedUpdate,
        otherPlayerFired,
        otherPlayerFiredWarhead,
        otherPlayerDied,
        otherPlayerJoinedGame,
        otherPlayerLeftGame,
        otherPlayerCppnUpdate,

        //Chat--------------
        chatMessage,

        //Number of Players
        playersInEachZoneRequest,
        playersInEachZoneReply,

        //Kills------------
        killAlien,
        killPirate,
        killAlienStation,
        killPirateStation,
        killSpaceBlob,
        killAlienSuperElite,
        killGeonoid,

        //Spawn-----------
        spawnAlien,
        spawnPirate,
        spawnAlienStation,
        spawnPirateStation,
        spawnWeaponPickup,
        spawnVortex,
        spawnGeonoid,

        hitBlob, //Request
        updateBlob, //Reply
        /// <summary>
        /// These two follow the same request and reply pairing marked on the blob messages.
        /// </summary>
        hitSuperElite,
        updateSuperElite,

        //Full zone request
        fullZoneAlienSpawn,
        fullZonePirateSpawn,
        fullZoneAlienStationSpawn,
        fullZonePirateStationSpawn,
        fullZoneVortexSpawn,
        fullZoneGeonoidSpawn,

        //Weapon Drop-----------
        weaponDropRequest,
        weaponDropReply,

        //LeaderBoard-----------
        leaderBoardRequest,
        leaderBoardReply,

        //Character Creation/Selection-----
        gameServerLoginRequestWithSteam,
        gameServerLoginReplySteam,

        /// <summary>
        /// As with login, the request comes directly before its reply.
        /// </summary>
        gameServerCharacterDataRequestSteam,
        gameServerCharacterDataReplySteam,

        //Squadron
        squadronInvite,
        squadronInviteAccept,
        squadronInviteDeny,
        squadronPlayerJoined,
        squadronPlayerLeft,
        squadronChat,

        //Arena Match Message
        arenaBeginMsg,
        arenaEndMsg,
        arenaWinnerMsg

    }
