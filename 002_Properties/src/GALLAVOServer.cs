/*
 * Runs the game server. Initialize loads ServerConfig.txt, starts a Lidgren NetServer, fills 32
 * player slots and starts ServerThread. ServerThread then repeatedly updates the game subsystems,
 * drains incoming network messages and sends timed position and status broadcasts until Kill
 * clears keepRunning. Every incoming data message is read from the one shared netServerBuffer:
 * ParseDataMessage reads the message type and hands off to a Parse method, which must read fields
 * in exactly the order and ranges the client wrote them and usually calls a Send method that
 * relays the data to the other players in the same zone. Player state lives in the fixed
 * playerList, indexed by slot; AddNewPlayerToGame takes a slot and DeactivatePlayer frees it once
 * its connection is seen as disconnected. Console commands arrive through ParseConsoleCommand, and
 * the backup, advertise and broadcast timers all accumulate TimeMgr.timeElapsed from the same
 * loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Lidgren.Network;
using System.Net;
using System.IO;

/// <summary>
/// All state is static and process-wide, so Initialize must run before any other member touches
/// netServer, netServerBuffer or playerList.
/// </summary>
public static class GALLAVOServer
{
    /// <summary>
    /// Created in Initialize; every Send method uses it for CreateBuffer and SendMessage, and
    /// ServerThread shuts it down after the loop ends.
    /// </summary>
    private static NetServer netServer;
    /// <summary>
    /// Built in Initialize from the app id and game port, with a cap of 128 connections.
    /// </summary>
    private static NetConfiguration netServerConfig;
    /// <summary>
    /// Single receive buffer reused by every ReadMessage call. Each Parse method reads the rest of
    /// the current message from it, so its contents are only valid between one ReadMessage and the
    /// next.
    /// </summary>
    private static NetBuffer netServerBuffer;
    /// <summary>
    /// Replaced by a new thread on each Initialize; public so other code can observe the loop
    /// thread.
    /// </summary>
    public static Thread serverThread;
    /// <summary>
    /// Loop condition of ServerThread. Initialize and ServerThread set it true; Kill sets it false,
    /// which lets the current pass finish before the shutdown steps run.
    /// </summary>
    private static bool keepRunning;
    /// <summary>
    /// Fixed set of 32 slots rebuilt by Initialize. A slot's index is the player ID sent over the
    /// wire, and slots are reused by toggling active rather than being added or removed.
    /// </summary>
    public static List<Player> playerList;
    /// <summary>
    /// One counter per zone index 0–27. UpdatePlayersInEachZoneCount refills it before each reply,
    /// and the reply always writes all 28 entries.
    /// </summary>
    private static int[] playersInEachZoneCount = new int[28];

    //For maximizing bandwidth and minimizing cheating, every sent value is assigned a min and max
    //Player position updates are important and worth extra bandwidth
    private static float playerPositionUpdateTimer = 0;
    /// <summary>
    /// The timer is reset to zero rather than reduced by 50, so the real interval is 50 ms plus
    /// whatever extra the tick that crossed it carried.
    /// </summary>
    private static float playerPositionUpdateTime = 50;// milliseconds
    /// <summary>
    /// zoneMin and zoneMax bound every ranged coordinate read and write. A ranged value must be
    /// read with the same min and max it was written with, so client and server must use these same
    /// numbers.
    /// </summary>
    public static int zoneMin = -1000000;
    public static int zoneMax = 1000000;

    //Player status updates are less important as they are not used to move the other players in the game.
    private static int healthMin = 0;
    /// <summary>
    /// Bounds for the shield, armor and hull values in status messages, read and written as ranged
    /// integers from 0 to 512000.
    /// </summary>
    private static int healthMax = 512000;

    private static float playerStatusUpdateTimer = 0;
    /// <summary>
    /// Status broadcasts need 1000 ms of accumulated time, twenty times the position interval.
    /// </summary>
    private static float playerStatusUpdateTime = 1000;// milliseconds

    private static float advertiseTimer = 0;
    /// <summary>
    /// ServerThread also advertises once at startup, so the first timed advertise comes about 30
    /// minutes after the loop begins.
    /// </summary>
    private static float advertiseTime = 1800000;// milliseconds 1 800 000 = 30 minutes

    private static float backupTimer = 0;
    /// <summary>
    /// 120000 ms is two minutes between backups of the weapon parameters and of every online
    /// character.
    /// </summary>
    private static float backupTime = 120000;// milliseconds 

    /// <summary>
    /// Sent to each player in the character data reply. LoadServerSettings overwrites it from the
    /// fifth config line and cuts it to 128 characters.
    /// </summary>
    public static string motd = "Default message of the day";

    /// <summary>
    /// The order of steps matters. Settings are loaded before the port and player limits are used,
    /// and the NetServer is started and its buffer created before the thread starts reading
    /// messages. playerList is filled before the thread can assign slots.
    /// </summary>
    public static void Initialize()
    {
        // LoadServerSettings catches its own errors and falls back to defaults, so startup
        // continues even without a config file.
        LoadServerSettings();

        //Start server thread
        keepRunning = true;
        netServerConfig = new NetConfiguration(Globals.appId);
        // The 128-connection cap is larger than the 32 player slots; players beyond maxPlayers are
        // refused at login, not at connection time.
        netServerConfig.MaxConnections = 128;
        netServerConfig.Port = Globals.gameServerPort;

        netServer = new NetServer(netServerConfig);
        // With approval messages enabled, ProcessIncomingClientMessages sees each connecting
        // client and must call Approve before the connection completes.
        netServer.SetMessageTypeEnabled(NetMessageType.ConnectionApproval, true);
        netServer.Start();

        // This buffer is handed to every ReadMessage call in ProcessIncomingClientMessages.
        netServerBuffer = netServer.CreateBuffer();

        //Must reset these in case server is aborted and restarted.
        playerList = new List<Player>();

        //Create player container
        for (int i = 0; i < 32; i++)
        {
            // Each slot is built with its own index. SendPlayerPositionUpdate and
            // SendPlayerStatusUpdate compare p.id against slot indices, so the id must equal the
            // index.
            Player p = new Player(i);
            playerList.Add(p);
        }

        //Initialize main thread
        try
        {
            // ServerThread runs the main loop on this separate thread, leaving the calling thread
            // free to deliver console commands.
            serverThread = new Thread(ServerThread);
            serverThread.Start();
            Globals.refToMain.WriteToEventLog("Server thread started." + Environment.NewLine);
            // Fills the status tab once the thread is running, using the same path as the
            // console's refreshStatus command.
            ParseConsoleCommand("refreshStatus"); //Refresh server status tab
        }
        catch
        {
            // Reached only if thread creation or the status refresh throws; by then the NetServer
            // has already started listening.
            Globals.refToMain.WriteToErrorLog(" *Exception initializing server thread.");
        }
    }//End of Initialize

    /// <summary>
    /// Reads five lines in a fixed order: name, ip, maxPlayers, statsWriteDirectory and motd. This
    /// is the same order in which SaveServerSettings writes them. Any exception, including a
    /// missing file or a missing line, jumps to the catch, which resets several settings to
    /// defaults.
    /// </summary>
    public static void LoadServerSettings()
    {
        try
        {
            // The path is joined with backslashes, so IOPath is expected to be a Windows-style
            // directory.
            string file = Globals.IOPath + "\\ServerConfig\\ServerConfig.txt";
            StreamReader reader = new StreamReader(file);
            string[] parsedInput;

            //Set Server Name
            //First line of file should look like this: "name My Server Name"
            string temp = "";
            // Split() with no arguments splits on every whitespace character, and the first token
            // is the keyword. ReadLine returns null at end of file, so a missing line throws here
            // and lands in the catch.
            parsedInput = reader.ReadLine().Split();

            //Name is optional, gives a default name if nothing is entered.
            if (parsedInput.Length <= 1)
            {
                // A line holding only the keyword, such as "name", produces one token and gets the
                // default name; temp stays empty.
                Globals.serverName = "GALLAVO Server";
            }
            else
            {
                // Rejoins tokens 1..n with single spaces and no trailing space. Example: "name My
                // Server" gives tokens [name, My, Server] and temp "My Server".
                for (int h = 1; h < parsedInput.Length; h++)
                {
                    if (h < parsedInput.Length - 1)
                    {
                        temp = temp + parsedInput[h] + " ";
                    }
                    else
                    {
                        temp = temp + parsedInput[h];
                    }
                }//End of for
            }//End of if check if name is entered in file

            // Also reached after the default was set above, because temp is still empty; the
            // default is simply assigned again. A name over 32 characters is replaced rather than
            // cut.
            if (temp.Length > 32 || temp.Length == 0)
            {
                Globals.serverName = "GALLAVO Server";
            }
            else
            {
                Globals.serverName = temp;
            }

            //Set Server IP
            //Second line of file should look like this: "ip 123.123.123.123"
            parsedInput = reader.ReadLine().Split();
            // More than two tokens means a value containing spaces, which becomes "auto". A line
            // with only the keyword has one token, throws at index 1 below and lands in the catch.
            if (parsedInput.Length > 2)
            {
                Globals.serverIP = "auto";
            }
            else
            {
                Globals.serverIP = parsedInput[1];
            }

            //Set Max Players
            //Third line of file should look like this: "maxPlayers 8"
            parsedInput = reader.ReadLine().Split();
            // A non-numeric value throws FormatException, and the catch resets name, IP, max
            // players and motd together, discarding the name and IP already read.
            int max = Int32.Parse(parsedInput[1]);

            // Accepts 4 to 32 inclusive; anything else, for example 2 or 40, becomes 8. The upper
            // bound matches the 32 slots created in Initialize.
            if (max > 3 && max <= 32)
            {
                Globals.maxPlayers = max;
            }
            else
            {
                Globals.maxPlayers = 8;
            }

            //Set database storage directory
            //Fourth line
            string line = reader.ReadLine();
            // Exact string match only. Any other text, including different spacing, goes to the
            // else and is treated as a path.
            if (line == "statsWriteDirectory default")
            {
                DataBaseManager.playerStatsDirectory = Globals.IOPath + "\\Stats";
            }
            else
            {
                // Strips the keyword and its trailing space. A directory that does not exist falls
                // back to IOPath\Stats rather than being created.
                string statsDir = line.Replace("statsWriteDirectory ", "");
                if (Directory.Exists(statsDir))
                {
                    DataBaseManager.playerStatsDirectory = statsDir;
                }
                else
                {
                    DataBaseManager.playerStatsDirectory = Globals.IOPath + "\\Stats";
                }
            }//End of check if stats directory used is specified in file

            line = reader.ReadLine();
            // Replace removes every occurrence of "motd " in the line, not only the leading
            // keyword, so the word followed by a space disappears from inside the message as well.
            motd = line.Replace("motd ", "");

            // Remove(128) keeps characters 0–127, so a 200-character message is stored as its
            // first 128 characters.
            if (motd.Length > 128)
            {
                motd = motd.Remove(128);
            }

            //close input file
            reader.Close();
        }
        catch
        {
            // The catch does not touch playerStatsDirectory, so that setting keeps whatever value
            // it had before the failed load.
            Globals.serverName = "GALLAVO Server";
            Globals.serverIP = "auto";
            Globals.maxPlayers = 8;
            motd = "Default Message of the Day";
            Globals.refToMain.WriteToErrorLog(" *Error loading server ServerConfig.txt. Set default Name, IP, and Max Players.");
        }//End of try catch
    }//End of LoadServerSettings

    /// <summary>
    /// Overwrites ServerConfig.txt. The first five lines must stay in the order LoadServerSettings
    /// reads them. Called from ServerThread on shutdown and after console changes to the name, IP
    /// or max players.
    /// </summary>
    public static void SaveServerSettings()
    {
        try
        {
            string file = Globals.IOPath + "\\ServerConfig\\ServerConfig.txt";
            StreamWriter writer = new StreamWriter(file);

            writer.WriteLine("name " + Globals.serverName);
            writer.WriteLine("ip " + Globals.serverIP);
            writer.WriteLine("maxPlayers " + Globals.maxPlayers.ToString());
            // Writes the resolved path, so a file that said "default" comes back as the full
            // IOPath\Stats path. On the next load that path is accepted only if the directory
            // exists.
            writer.WriteLine("statsWriteDirectory " + DataBaseManager.playerStatsDirectory);
            writer.WriteLine("motd " + motd);

            // Everything from here on is text for people editing the file; LoadServerSettings
            // reads only the first five lines.
            writer.WriteLine("");
            writer.WriteLine("Notes");
            writer.WriteLine("");
            writer.WriteLine("Server Name: 32 chars max");
            writer.WriteLine("IP: 32 chars max");
            writer.WriteLine("Max players: 4 - 32");
            writer.WriteLine("Remember that 2 slots are always reserve slots. See help tab.");
            writer.WriteLine("Stats directory: leave as 'default' to write to the install directory.");
            writer.WriteLine("If hosting on a webserver, set ip to the url of the web server e.g. 'myURL.com'");
            writer.WriteLine("Set ip to 'auto' and the master server will auto-detect your ip.");
            writer.Flush();
            writer.Close();
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Error saving server settings to ServerConfig.txt.");
        }//End of try catch
    }//End of SaveServerSettings

    /// <summary>
    /// Each pass runs the subsystem updates and the backup timer, then handles all pending incoming
    /// messages, then the timed outgoing broadcasts and the periodic advertise. Because incoming
    /// messages are stored before the broadcasts run, a position received in a pass is already in
    /// playerList if the position timer fires in that same pass.
    /// </summary>
    private static void ServerThread()
    {
        keepRunning = true;
        // Advertises once at startup; every later advertise comes from the timer in
        // UpdateAdvertiseToMasterServer.
        SendAdvertiseMessage();

        while (keepRunning)
        {
            // TimeMgr.Update must run first in the pass. UpdateBackupTimer,
            // ProcessOutGoingClientMessages and UpdateAdvertiseToMasterServer all add
            // TimeMgr.timeElapsed from it.
            TimeMgr.Update();
            ZoneManager.Update();
            Arena.Update();
            LeaderBoard.Update();
            DataBaseManager.Update();

            // Runs before incoming messages, so a backup saves the state received up to the
            // previous pass.
            UpdateBackupTimer();

            // Drains every queued message in one call before any outgoing broadcast in this pass.
            ProcessIncomingClientMessages();
            ProcessOutGoingClientMessages();
            UpdateAdvertiseToMasterServer();

            // The timers use measured elapsed time, so the length of this sleep changes how often
            // the loop runs but not the broadcast, backup or advertise intervals.
            Thread.Sleep(1);// To keep the CPU from spiking at 100%
        }//End of main server loop

        // Reached only after Kill has cleared keepRunning and the current pass has finished.
        SaveServerSettings();// to save current max players
        SendUnAdvertiseMessage();
        Thread.Sleep(1000);// gives un advertise http request chance to process
        //All of the player's characters are saved when kicked
        netServer.Shutdown("Server shutdown");
    }//End of ServerThread method

    /// <summary>
    /// Accumulates elapsed time and, once the total passes 120000 ms, saves the cgNEAT parameters
    /// and every online character, then restarts from zero. Example: with 16 ms passes, the save
    /// fires on pass 7501, the first where the total exceeds 120000.
    /// </summary>
    public static void UpdateBackupTimer()
    {
        backupTimer += TimeMgr.timeElapsed;

        if (backupTimer > backupTime)
        {
            //Backup weapon queue
            cgNEATManager.SavecgNEATParameters();

            //Backup online characters
            SaveOnlineCharacters();
            // Any excess over backupTime is dropped by resetting to 0, so each cycle is slightly
            // longer than two minutes rather than catching up.
            backupTimer = 0;
        }//End of if save backup
    }//End of UpdateBackupTimer

    /// <summary>
    /// Saves only slots that are active and have a connection object. Slots that went inactive were
    /// already saved by DeactivatePlayer when they were freed.
    /// </summary>
    public static void SaveOnlineCharacters()
    {
        foreach (Player p in playerList)
        {
            if (p.active && p.netConnection != null)
            {
                DataBaseManager.SavePlayerToDatabase(p);
            }
        }
    }//End of SaveOnlineCharacters

    /// <summary>
    /// Sends a blocking HTTP GET to the master server carrying name, IP, online count, slot count
    /// and version as query parameters. It runs on the calling thread, so from the loop or a
    /// console command it stalls that thread until the response arrives or the request fails.
    /// Failures are logged with the exception text and otherwise ignored.
    /// </summary>
    public static void SendAdvertiseMessage()
    {
        try
        {
            // The version is formatted with the invariant culture, so the decimal separator is a
            // dot whatever the host locale is.
            string message = Globals.masterServerUrl + "?action=advertise&name=" + Globals.serverName + "&ip=" + 
                             Globals.serverIP + "&players=" + GetNumberOfPlayersOnline().ToString() + 
                             "&slots=" + Globals.maxPlayers.ToString() + "&version=" + Globals.version.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Create a request for the URL. 
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(message);
            // Get the response.
            WebResponse response = request.GetResponse();

            // Get the stream containing content returned by the server.
            Stream dataStream = response.GetResponseStream();

            // Open the stream using a StreamReader for easy access.
            StreamReader reader = new StreamReader(dataStream);

            // Read the content.
            string responseFromServer = reader.ReadToEnd();

            // Clean up the streams and the response.
            reader.Close();
            // The reader, stream and response are closed in reverse order of opening.
            dataStream.Close();
            response.Close();
            
            // The response body is read in full but not used; reaching this line only means the
            // request completed without an exception.
            Globals.refToMain.WriteToEventLog("Successful advertise to GALLAVO master server.");
        }
        catch(Exception e)
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending advertise message to master server:" + Environment.NewLine + e.ToString());
        }//End of try catch
    }//End of SendAdvertiseMessage

    /// <summary>
    /// Asks the master server to drop this server, identified by IP alone. Called from ServerThread
    /// during shutdown; the response is closed without reading its body.
    /// </summary>
    public static void SendUnAdvertiseMessage()
    {
        try
        {
            string message = Globals.masterServerUrl + "?action=unadvertise&ip=" + Globals.serverIP;

            // Create a request for the URL. 
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(message);
            // Get the response.
            WebResponse response = request.GetResponse();
            response.Close();

        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending unadvertise message.");
        }
    }//End of SendUnAdvertiseMessage

    /// <summary>
    /// The first five commands must match exactly, including case, and each returns at once. For
    /// the rest, the first whitespace token is lowercased and compared, while arguments keep their
    /// case. "say" is a separate if, so after it the else-if chain from kickplayer on is still
    /// evaluated, though none of those keywords can match "say". Unknown commands do nothing.
    /// </summary>
    public static void ParseConsoleCommand(string command)
    {
        if (command == "kill")
        {
            // Kill only clears the loop flag and disconnects players; the shutdown itself happens
            // on the server thread.
            Kill();
            return;
        }
        if (command == "refreshStatus")
        {
            // Same refresh that Initialize triggers at startup.
            RefreshServerStatus();
            return;
        }
        if (command == "refreshPlayers")
        {
            RefreshPlayerStatus();
            return;
        }
        if (command == "refreshcgNEAT")
        {
            RefreshcgNEATStatus();
            return;
        }
        if (command == "movearchivetospawningpool")
        {
            // Handled entirely by cgNEATManager; no message is sent to players from here.
            cgNEATManager.MoveArchiveToSpawningPool();
            return;
        }
       
        // An empty command splits into one empty token, which matches none of the keywords below.
        string[] split = command.Split();
        if (split[0].ToLower() == "say")
        {
            try
            {
                string message = "";
                // Every token gets a trailing space, so "say hi all" broadcasts "hi all " through
                // the server console ID.
                for (int i = 1; i < split.Length; i++)
                {
                    message = message + split[i] + " ";
                }//End of for
                BroadCast(message);
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if say message
        if (split[0].ToLower() == "kickplayer")
        {
            try
            {
                // Substring skips the keyword and one space, so names containing spaces survive.
                // Example: "kickplayer Big Al" yields "Big Al". A bare "kickplayer" asks for index
                // 11 of a 10-character string, throws, and is logged as a format error.
                KickPlayer(command.Substring(split[0].Length + 1));
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if kick player 
        else if (split[0].ToLower() == "reserve")
        {
            try
            {
                // Same Substring rule as kickplayer: the whole remainder of the line is the name
                // to reserve.
                ReserveList.AddPlayerToReserveList(command.Substring(split[0].Length + 1));
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if reserve
        else if (split[0].ToLower() == "unreserve")
        {
            try
            {
                // Same remainder-of-line rule, so a multi-word name is removed as entered.
                ReserveList.RemovePlayerFromReserveList(command.Substring(split[0].Length + 1));
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of unreserve
        else if (split[0].ToLower() == "banplayer")
        {
            try
            {
                // Only split[1] is looked up, so only single-word names are matched online.
                // GetPlayerSlot compares with exact case and does not check active.
                int slot = GetPlayerSlot(split[1]);
                if (slot >= 0 && slot < playerList.Count)
                {
                    // Both the IP and the name are banned before the kick, so a reconnect fails on
                    // either the name or the IP check at login.
                    BanList.BanIP(playerList[slot].netConnection.RemoteEndpoint.Address.ToString());
                    BanList.BanPlayer(playerList[slot].name);
                    KickPlayer(playerList[slot].name);
                }
                else
                {
                    Globals.refToMain.WriteToConnectionLog("Can't find player " + split[1] + " online, but adding name to ban list.");
                    // An offline ban is applied only when there is exactly one argument, so a
                    // multi-word name with no online match is logged as a format error instead.
                    if (split.Length == 2)
                    {
                        BanList.BanPlayer(split[1]);
                    }
                    else
                    {
                        Globals.refToMain.WriteToErrorLog(" *Error in command format.");
                    }
                }
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if banplayer
        else if (split[0].ToLower() == "banip")
        {
            try
            {
                // Exactly one argument is required; the text is stored as given without being
                // parsed as an address.
                if (split.Length == 2)
                {
                    BanList.BanIP(split[1]);
                }
                else
                {
                    Globals.refToMain.WriteToErrorLog(" *Error in command format.");
                }
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if banip
        else if (split[0].ToLower() == "unbanplayer")
        {
            try
            {
                // Remainder of the line after the keyword, as with kickplayer, so multi-word names
                // can be unbanned.
                BanList.UnBanName(command.Substring(split[0].Length + 1));
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }
        }//End of if unbanplayer
        else if (split[0].ToLower() == "unbanip")
        {
            try
            {
                // A missing argument throws on split[1] and is logged as a format error.
                BanList.UnBanIP(split[1]);
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }
        }//End of if unbanip
        else if (split[0].ToLower() == "servername")
        {
            try
            {
                // Joins the arguments with single spaces and no trailing space, then saves and
                // re-advertises so the master server lists the new name.
                if (split.Length >= 2)
                {
                    string message = "";
                    for (int i = 1; i < split.Length; i++)
                    {
                        if (i < split.Length - 1)
                        {
                            message = message + split[i] + " ";
                        }
                        else
                        {
                            message = message + split[i];
                        }
                    }//End of for

                    Globals.serverName = message;
                    Globals.refToMain.WriteToEventLog("Server name changed to " + Globals.serverName);
                    SaveServerSettings();
                    SendAdvertiseMessage();
                }
                else
                {
                    Globals.refToMain.WriteToErrorLog(" *Error in command format.");
                }
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if server name
        else if (split[0].ToLower() == "serverip")
        {
            try
            {
                // Exactly one argument is accepted. The value is stored as given, and "auto" or a
                // host name is also accepted, as the notes written by SaveServerSettings describe.
                if (split.Length == 2)
                {
                    Globals.serverIP = split[1];
                    Globals.refToMain.WriteToEventLog("Server IP changed to " + Globals.serverIP);
                    SaveServerSettings();
                    SendAdvertiseMessage();
                }
                else
                {
                    Globals.refToMain.WriteToErrorLog(" *Error in command format.");
                }
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if server IP
        else if (split[0].ToLower() == "maxplayers")
        {
            try
            {
                if (split.Length == 2)
                {
                    int max = Int32.Parse(split[1]);
                    // Accepts 1 to 32 here. Players already online above a lowered limit are not
                    // removed; only later logins compare against the new value.
                    if (max > 0 && max <= 32)
                    {
                        Globals.maxPlayers = max;
                        Globals.refToMain.WriteToEventLog("Max players changed to " + Globals.maxPlayers.ToString());
                        SaveServerSettings();
                        SendAdvertiseMessage();
                    }
                    else
                    {
                        Globals.refToMain.WriteToErrorLog(" *Error in command format.");
                    }
                }
                else
                {
                    Globals.refToMain.WriteToErrorLog(" *Error in command format.");
                }
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Error in command format.");
            }//End of try catch
        }//End of if change max players
    }//End of ParseConsoleCommand

    /// <summary>
    /// Returns the first slot whose name matches exactly, with case, scanning inactive slots too;
    /// returns -1 when none match.
    /// </summary>
    public static int GetPlayerSlot(string name)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].name == name)
            {
                return i;
            }
        }//End of for
        return -1;
    }

    /// <summary>
    /// Returns lastIP of the first slot with exactly this name, active or not, or null when no slot
    /// matches.
    /// </summary>
    public static string GetPlayerIp(string name)
    {
        foreach (Player p in playerList)
        {
            if (p.name == name)
            {
                return p.lastIP;
            }
        }//End of for
        return null;
    }

    /// <summary>
    /// Every slot with exactly this name and a connection is saved, disconnected and announced by
    /// broadcast. The slot stays active until the disconnect status arrives; RemoveInactivePlayers
    /// then deactivates it, and DeactivatePlayer saves the player a second time.
    /// </summary>
    public static void KickPlayer(string name)
    {
        foreach(Player p in playerList)
        {
            if(p.name == name)
            {
                if (p.netConnection != null)
                {
                    DataBaseManager.SavePlayerToDatabase(p);
                    p.netConnection.Disconnect("kicked by console", 1.0f);
                    BroadCast(name + " was kicked from the server.");
                }
            }
        }//End of for
    }//End of KickPlayer

    /// <summary>
    /// Called from Kill. Here players are disconnected first and saved afterwards, the reverse of
    /// the order in KickPlayer.
    /// </summary>
    public static void DisconnectAllPlayers()
    {
        foreach (Player p in playerList)
        {
            if (p.active && p.netConnection != null)
            {
                p.netConnection.Disconnect("server shutdown", 1.0f);
                DataBaseManager.SavePlayerToDatabase(p);
            }
        }
    }

    /// <summary>
    /// Runs on the caller's thread. Clearing keepRunning lets the loop finish its current pass,
    /// then ServerThread saves settings, unadvertises and shuts the NetServer down.
    /// </summary>
    public static void Kill()
    {
        //This will kill the thread. The thread will handle disconnecting other clients.
        keepRunning = false;
        DisconnectAllPlayers();
    }//End of Kill

    /// <summary>
    /// Re-advertises after 30 minutes of accumulated time, which refreshes the player count shown
    /// by the master server.
    /// </summary>
    private static void UpdateAdvertiseToMasterServer()
    {
        advertiseTimer += TimeMgr.timeElapsed;
        if (advertiseTimer > advertiseTime)
        {
            // Reset before sending, so a slow or failing request still waits a full interval
            // before the next attempt.
            advertiseTimer = 0;
            SendAdvertiseMessage();
        }//End of if
    }//End of UpdateAdvertiseToMasterServer

    /// <summary>
    /// Loops until ReadMessage reports no more queued messages. Each iteration overwrites the
    /// shared buffer, so a handler must finish reading its fields before the while condition runs
    /// again.
    /// </summary>
    private static void ProcessIncomingClientMessages()
    {
        NetMessageType type;
        NetConnection sender;
        while (netServer.ReadMessage(netServerBuffer, out type, out sender))
        {
            switch (type)
            {
                case NetMessageType.Data:
                    // The sender is used for logging and replies; most handlers identify the
                    // player by an ID read from the message itself.
                    ParseDataMessage(sender);
                    break;

                case NetMessageType.ConnectionApproval:
                    //Autoaccept connection approval. 
                    Globals.refToMain.WriteToConnectionLog("Connection approved for: " + netServerBuffer.ReadString());
                    sender.Approve();
                    break;

                case NetMessageType.StatusChanged:
                    if (sender.Status == NetConnectionStatus.Disconnected)
                    {
                        Globals.refToMain.WriteToConnectionLog(sender.ToString() + " disconnected");
                        // Instead of looking up this sender's slot, all slots are rescanned for
                        // connections whose status is Disconnected.
                        RemoveInactivePlayers();
                    }
                    else if (sender.Status == NetConnectionStatus.Connected)
                    {
                        Globals.refToMain.WriteToConnectionLog(sender.ToString() + " connected");                        
                    }//End of check disconnect/connect
                    break;

                case NetMessageType.DebugMessage:
                    break;

                default:
                    break;
            }//End of type switch
        }//End of process new messages
    }//End of ProcessIncomingClientMessages

    /// <summary>
    /// Two independent timers: positions every 50 ms and statuses every 1000 ms of accumulated
    /// time. Example: with 20 ms passes, positions go out on every third pass (60 &gt; 50), and
    /// statuses on the 51st pass (1020 &gt; 1000), because at exactly 1000 the strict test is still
    /// false.
    /// </summary>
    public static void ProcessOutGoingClientMessages()
    {
        playerPositionUpdateTimer += TimeMgr.timeElapsed;
        if (playerPositionUpdateTimer > playerPositionUpdateTime)
        {
            SendPlayerPositionUpdates();
            playerPositionUpdateTimer = 0;
        }//End of if player position update

        playerStatusUpdateTimer += TimeMgr.timeElapsed;
        if (playerStatusUpdateTimer > playerStatusUpdateTime)
        {
            SendPlayerStatusUpdates();
            playerStatusUpdateTimer = 0;
        }//End of if player status update
    }//End of ProcessOutGoingClientMessages

    /// <summary>
    /// Reads the message type as a ranged integer from 0 to 128, and the client must have written
    /// it with the same range. Each handler continues reading from the same buffer position. An
    /// unknown type is logged and the rest of that message is skipped when the next ReadMessage
    /// overwrites the buffer.
    /// </summary>
    public static void ParseDataMessage(NetConnection sender)
    {
        GALLAVOMessageType messageIndex = (GALLAVOMessageType)netServerBuffer.ReadRangedInteger(0, 128);
        switch (messageIndex)
        {
            case GALLAVOMessageType.playerPositionUpdate:
                ParsePlayerPositionUpdate(sender);
                break;
            case GALLAVOMessageType.playerFired:
                ParsePlayerFiredMessage(sender);
                break;
            case GALLAVOMessageType.playerFiredWarhead:
                ParsePlayerFiredWarheadMsg(sender);
                break;
            case GALLAVOMessageType.playerStatusUpdate:
                ParsePlayerStatusUpdate(sender);
                break;
            case GALLAVOMessageType.playerDetailedUpdate:
                ParsePlayerDetailedUpdate(sender);
                break;
            case GALLAVOMessageType.playerCppnUpdate:
                ParsePlayerCPPNUpdate(sender);
                break;
            // The partial CPPN update type carries a single connection-weight change and is
            // handled by ParseWeaponModifyMsg.
            case GALLAVOMessageType.playerCppnPartialUpdate:
                ParseWeaponModifyMsg(sender);
                break;
            case GALLAVOMessageType.killAlien:
                ParseAlienDestroyed(sender);
                break;
            case GALLAVOMessageType.killPirate:
                ParsePirateDestroyed(sender);
                break;
            case GALLAVOMessageType.killGeonoid:
                ParseGeonoidDestroyed(sender);
                break;
            case GALLAVOMessageType.killAlienStation:
                ParseAlienStationDestroyed(sender);
                break;
            case GALLAVOMessageType.killPirateStation:
                ParsePirateStationDestroyed(sender);
                break;
            case GALLAVOMessageType.hitBlob:
                ParseSpaceBlobHit(sender);
                break;
            case GALLAVOMessageType.hitSuperElite:
                ParseSuperEliteHit(sender);
                break;
            case GALLAVOMessageType.chatMessage:
                ParseChatMessage(sender);
                break;
            case GALLAVOMessageType.leaderBoardRequest:
                ParseLeaderBoardRequest(sender);
                break;
            case GALLAVOMessageType.playerDied:
                ParsePlayerDiedMessage(sender);
                break;
            case GALLAVOMessageType.playerScores:
                ParsePlayerScoresUpdate(sender);
                break;
            case GALLAVOMessageType.weaponDropRequest:
                ParseWeaponDropRequest(sender);
                break;
            case GALLAVOMessageType.playerMods:
                ParsePlayerModsUpdate(sender);
                break;
            case GALLAVOMessageType.playersInEachZoneRequest:
                ParsePlayersInEachZoneRequest(sender);
                break;
            case GALLAVOMessageType.squadronInvite:
                // Squadron handlers take no sender; they read every ID they need from the message
                // itself.
                ParseSquadronInviteMsg();
                break;
            case GALLAVOMessageType.squadronInviteAccept:
                ParseSquadronInviteAcceptMsg();
                break;
            case GALLAVOMessageType.squadronInviteDeny:
                ParseSquadronInviteRejectMsg();
                break;
            case GALLAVOMessageType.squadronPlayerJoined:
                ParseSquadronPlayerJoinedMsg();
                break;
            case GALLAVOMessageType.squadronPlayerLeft:
                ParseSquadronPlayerLeftMsg();
                break;
            case GALLAVOMessageType.squadronChat:
                ParseSquadronChatMsg();
                break;
            case GALLAVOMessageType.gameServerLoginRequestWithSteam:
                ParseLoginRequestMessageWithSteam(sender);
                break;
            case GALLAVOMessageType.gameServerCharacterDataRequestSteam:
                ParsePlayerDataRequestMessageSteam(sender);
                break;

            default:
                Globals.refToMain.WriteToErrorLog(sender.RemoteEndpoint.ToString() + " sent invalid message.");
                break;
        }//End of message index switch
    }//End of ParseDataMessage

    /// <summary>
    /// Reads name, steamID and client version, then applies checks in this order: server full, only
    /// reserved slots left, banned name, banned IP, wrong version, steamID already active. The
    /// first failing check sends a denial. If all pass, an account record is created and a success
    /// reply is sent. No slot is assigned here; that happens when the client later requests
    /// character data.
    /// </summary>
    public static void ParseLoginRequestMessageWithSteam(NetConnection sender)
    {
        try
        {
            string name = netServerBuffer.ReadString();
            ulong steamID = netServerBuffer.ReadUInt64();
            float version = netServerBuffer.ReadFloat();

            //Check if all slots are reserve slots
            int numOnline = GetNumberOfPlayersOnline();
            bool isOnReserve = ReserveList.PlayerIsOnReserveList(name);
            bool isOnBan = BanList.PlayerIsOnBanList(name);
            // The log line records every input to the checks below, so a denial can be traced from
            // the connection log.
            Globals.refToMain.WriteToConnectionLog("Login Request Message: " + name + "  " + steamID.ToString() + "  ver:" + version + "  PlayersOnline:" + numOnline.ToString() + "  OnReserveList:" + isOnReserve.ToString() + "  OnBanList:" + isOnBan.ToString());

            // numOnline counts active slots only, so clients that have logged in but not yet
            // requested character data are not counted.
            if (numOnline >= Globals.maxPlayers)
            {
                NetBuffer buff = netServer.CreateBuffer();
                // Every login reply has the same layout: type (0–128), result (0–1, where 1 means
                // logged in), then a text for the client.
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                buff.WriteRangedInteger(0, 1, 0); // 0 = login denied 1 = logged in
                buff.Write(" server is full.");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(name + steamID.ToString() + " was denied login due to server at capacity.");
            }
            //Check if not all reserve slots
            else if (numOnline >= (Globals.maxPlayers - Globals.reserveSlots) && !isOnReserve)
            {
                // Reached when the server is not full but at least maxPlayers - reserveSlots
                // players are online and the name is not reserved. Example: with maxPlayers 8 and
                // reserveSlots 2 and 6 online, a non-reserved name is refused here, while a
                // reserved name goes on to the ban checks.
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                buff.WriteRangedInteger(0, 1, 0);
                buff.Write(" server is full, only reserved slots are open.");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(name + steamID.ToString() + " was denied login due to only reserve slots left.");
            }
            else if (isOnBan)
            {
                // Name bans are checked after capacity, so a banned name on a full server is told
                // the server is full.
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                buff.WriteRangedInteger(0, 1, 0);
                buff.Write(" that name is banned from this server.");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(name + steamID.ToString() + " is banned and attempted to login.");
            }
            else if (BanList.IPIsOnBanList(sender.RemoteEndpoint.Address.ToString()))
            {
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                buff.WriteRangedInteger(0, 1, 0);
                buff.Write(" that IP is banned from this server.");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(name + steamID.ToString() + " is IP banned and attempted to login.");
            }
            else if (version != Globals.version)
            {
                // The float version is compared exactly with Globals.version.
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                buff.WriteRangedInteger(0, 1, 0);
                buff.Write(" wrong version, check for updates at updates.example.");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(name + steamID.ToString() + " had incorrect version.");
            }
            else if (PlayerIsLoggedIn(steamID))
            {
                // PlayerIsLoggedIn looks only at active slots. The same steamID check is repeated
                // when character data is requested.
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                buff.WriteRangedInteger(0, 1, 0);
                buff.Write(" account already logged in");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(name + steamID.ToString() + " attempted duplicate login");
            }
            else
            {
                // Runs before the reply, so the account record exists by the time the client asks
                // for its character data.
                DataBaseManager.CreateAccountSteam(name, steamID, sender.RemoteEndpoint.Address.ToString());
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerLoginReplySteam);
                // Same layout as the denials, with result 1 and the name in the text.
                buff.WriteRangedInteger(0, 1, 1); // 0 = login denied 1 = logged in
                buff.Write(name + " logged in through steam.");
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                Globals.refToMain.WriteToConnectionLog(sender.RemoteEndpoint.ToString() + " " + name + steamID.ToString() + " logged in through steam.");
            }
        }
        catch
        {
            // A malformed message ends here; the client gets no reply.
            Globals.refToMain.WriteToConnectionLog(" *Exception processing account info for " + sender.RemoteEndpoint.ToString());
        }//End of try catch
    }//End of ParseLoginRequestMessageWithSteam

    /// <summary>
    /// Returns true when any active slot holds this steamID; inactive slots are skipped.
    /// </summary>
    public static bool PlayerIsLoggedIn(ulong steamID)
    {
        foreach (Player p in playerList)
        {
            if (p.active)
            {
                if (p.steamID == steamID)
                {
                    return true;
                }
            }
        }//End of for
        return false;
    }//End of PlayerIsLoggedIn

    /// <summary>
    /// The reply goes to the player ID read from the message, not to a slot looked up from the
    /// sender.
    /// </summary>
    public static void ParsePlayersInEachZoneRequest(NetConnection sender)
    {
        try
        {
            int queryingPlayerID = netServerBuffer.ReadRangedInteger(0, 128);
            SendPlayersInEachZoneReply(queryingPlayerID);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing players in each zone request from " + sender.RemoteEndpoint.ToString());
        }//End of try catch
    }

    /// <summary>
    /// Like the zone-count request, the reply goes to the ID given in the message.
    /// </summary>
    public static void ParseLeaderBoardRequest(NetConnection sender)
    {
        try
        {
            //Read play id
            int queryingPlayerID = netServerBuffer.ReadRangedInteger(0, 128);

            SendLeaderBoardReply(queryingPlayerID);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing leaderboard request from " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParseLeaderBoardRequest

    /// <summary>
    /// Second step of joining, after a successful login. If no active slot holds this steamID, the
    /// client is given a slot and the zone's state; otherwise the connection is dropped.
    /// </summary>
    public static void ParsePlayerDataRequestMessageSteam(NetConnection sender)
    {
        // Declared outside the try so the catch can log whatever was read before the failure;
        // steamID stays 0 if the read failed before it.
        string name = "";
        ulong steamID = 0;
        int zoneID = 0;
        try
        {
            name = netServerBuffer.ReadString();
            steamID = netServerBuffer.ReadUInt64();
            // Read as a plain 32-bit integer, not ranged, and passed on unchanged to
            // AddNewPlayerToGame.
            zoneID = netServerBuffer.ReadInt32();

            if (PlayerIsLoggedIn(steamID) == false)
            {
                SendPlayerDataReplySteam(name, steamID, zoneID, sender);
            }
            else
            {
                // Dropped with a disconnect reason rather than refused with a login-style reply.
                sender.Disconnect("That account is already connected", 0f);
            }
        }
        catch
        {
            // A malformed request also drops the connection, with a database error as the reason.
            sender.Disconnect("Server database error", 0f);
            Globals.refToMain.WriteToConnectionLog(" *Exception parsing character data request message from " + name + " - " + steamID.ToString() + " " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerDataRequestMessageSteam

    /// <summary>
    /// Join sequence: take a slot, reply with the motd and slot ID, announce the arrival, then send
    /// the other players in the zone and their weapons, the zone's stations, aliens, pirates,
    /// vortex and geonoids, and the arena countdown. Each spawn snapshot is sent only if the new
    /// player is active and in that zone.
    /// </summary>
    public static void SendPlayerDataReplySteam(string name, ulong steamID, int zoneID, NetConnection sender)
    {
        try
        {
            int myID = AddNewPlayerToGame(name, steamID, zoneID, sender);

            // -1 means every slot is already active.
            if (myID > -1)
            {
                //Send out server MOTD and player ID
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.gameServerCharacterDataReplySteam);
                buff.Write(motd);
                // The slot index is the ID the client must put in its later messages.
                buff.WriteRangedInteger(0, 128, myID);
                netServer.SendMessage(buff, sender, NetChannel.ReliableUnordered);
                
                //A little sloppy but this is necessary to indicate to all other players that a new player has joined
                //and the join reply message is a direct answer to the player making the join request.
                SendNewPlayerJoinedMessage(myID);

                //Send out detailed message to new player about other players
                SendZoneDetailedUpdateToPlayer(playerList[myID].zoneID, myID);
                // Sends the three CPPN slots of every other active player in the zone to the
                // newcomer.
                SendZoneCPPNUpdateToPlayer(playerList[myID].zoneID, myID);

                //Send zone spawn messages to new player
                SendFullSpawnAlienStationsMessage(playerList[myID].zoneID, myID);
                SendFullSpawnPirateStationsMessage(playerList[myID].zoneID, myID);
                SendFullSpawnAliensMessage(playerList[myID].zoneID, myID);
                SendFullSpawnPiratesMessage(playerList[myID].zoneID, myID);
                SendFullSpawnVortexMsg(playerList[myID].zoneID, myID);
                SendFullSpawnGeonoidsMessage(playerList[myID].zoneID, myID);

                // Send time till arena spawn
                SendArenaUpdate((int)((Arena.timer / 1000f)), myID);
            }
            else
            {
                // Disconnected when no slot is free, even though login admitted the player,
                // because login counts only active slots.
                sender.Disconnect("server full", 0f);
            }
        }
        catch
        {
            // Any exception in the join sequence drops the connection, including after a slot was
            // already assigned above.
            sender.Disconnect("server database error", 0f);
            Globals.refToMain.WriteToConnectionLog(" *Exception sending character data reply to " + sender.RemoteEndpoint.ToString());
        }
    }//End of SendPlayerDataReplySteam

    /// <summary>
    /// Sends the new ID and name to every active slot, with no exclusion of playerID itself. Each
    /// send has its own try, so one failing connection does not stop the others.
    /// </summary>
    public static void SendNewPlayerJoinedMessage(int playerID)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerJoinedGame);
                    buff.WriteRangedInteger(0, 128, playerID);
                    buff.Write(playerList[playerID].name);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending new player joined to " + playerList[i].name);
                }
            }//End of if active
        }//End of for
    }//End of SendNewPlayerJoinedMessage

    /// <summary>
    /// Takes the lowest-numbered inactive slot, so IDs are reused after players leave. Example:
    /// with slots 0, 1 and 2 taken and slot 1 then freed, the next player gets 1. It does not
    /// compare against maxPlayers; that check happens at login.
    /// </summary>
    public static int AddNewPlayerToGame(string name, ulong steamID, int zoneID, NetConnection netConnection)
    {
        //Search for slot
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active == false)
            {
                //Insert character data into player's server slot
                playerList[i].Activate(name, steamID, zoneID, netConnection);
                Globals.refToMain.WriteToConnectionLog("Assigned player " + name + " to slot: " + i.ToString());
                return i;
            }
        }

        //If function made it here server is full
        Globals.refToMain.WriteToConnectionLog("Kicked player " + name + " due to server is full.");
        return -1;
    }//End of AddNewPlayerToGame

    /// <summary>
    /// Overwrites the slot named by the message with position, velocity, heading, drone and
    /// teleport fields. Nothing is sent here: SendPlayerPositionUpdates relays the stored values on
    /// the next 50 ms tick. The field order and ranges must match the client's writer, because one
    /// mismatch shifts every following read.
    /// </summary>
    public static void ParsePlayerPositionUpdate(NetConnection sender)
    {
        try
        {
            // The index is read as 0–128 but there are only 32 slots. An index of 32 or more
            // throws on the first store, and the remaining fields are left unread.
            int index = netServerBuffer.ReadRangedInteger(0, 128);
            playerList[index].px = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            playerList[index].pz = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            playerList[index].vx = netServerBuffer.ReadFloat();
            playerList[index].vz = netServerBuffer.ReadFloat();
            playerList[index].yaw = netServerBuffer.ReadFloat();
            playerList[index].weaponYaw = netServerBuffer.ReadFloat();
            playerList[index].dronepx = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            playerList[index].dronepz = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            playerList[index].dronevx = netServerBuffer.ReadFloat();
            playerList[index].dronevz = netServerBuffer.ReadFloat();
            playerList[index].dronetargetpx = netServerBuffer.ReadFloat();
            playerList[index].dronetargetpz = netServerBuffer.ReadFloat();
            playerList[index].droneTheta = netServerBuffer.ReadFloat();
            // droneState is read as a ranged 0–2 value and written back with the same range in
            // SendPlayerPositionUpdate.
            playerList[index].droneState = netServerBuffer.ReadRangedInteger(0, 2);
            playerList[index].teleportCharging = netServerBuffer.ReadBoolean();
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing position update for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerPositionUpdate

    /// <summary>
    /// Stores current and max shield, armor and hull, each a ranged 0–512000 value.
    /// SendPlayerStatusUpdates relays them to the zone every 1000 ms.
    /// </summary>
    public static void ParsePlayerStatusUpdate(NetConnection sender)
    {
        try
        {
            int pid = netServerBuffer.ReadRangedInteger(0, 128);
            playerList[pid].currentShield = netServerBuffer.ReadRangedInteger(healthMin, healthMax);
            playerList[pid].maxShield = netServerBuffer.ReadRangedInteger(healthMin, healthMax);
            playerList[pid].currentArmor = netServerBuffer.ReadRangedInteger(healthMin, healthMax);
            playerList[pid].maxArmor = netServerBuffer.ReadRangedInteger(healthMin, healthMax);
            playerList[pid].currentHull = netServerBuffer.ReadRangedInteger(healthMin, healthMax);
            playerList[pid].maxHull = netServerBuffer.ReadRangedInteger(healthMin, healthMax);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing status update for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerStatusUpdate

    /// <summary>
    /// Stores the player's identity and loadout, then decides what to send by comparing the zone
    /// before and after. A new player (old zone -1) or one who stayed in the same zone is announced
    /// only to the current zone. On a zone change, both zones get the detailed update, the new zone
    /// gets the three weapon CPPNs, the mover gets the full state of the new zone, and the arena
    /// score is reset.
    /// </summary>
    public static void ParsePlayerDetailedUpdate(NetConnection sender)
    {
        try
        {
            int pid = netServerBuffer.ReadRangedInteger(0, 128);

            // Captured before the reads below overwrite zoneID; DeactivatePlayer leaves -1 in
            // zoneID.
            int oldZoneID = playerList[pid].zoneID;
            playerList[pid].name = netServerBuffer.ReadString();
            playerList[pid].level = netServerBuffer.ReadRangedInteger(0, 256);
            playerList[pid].shipIndex = netServerBuffer.ReadRangedInteger(0, 128);
            playerList[pid].zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            playerList[pid].alive = netServerBuffer.ReadBoolean();
            playerList[pid].dronePurchased = netServerBuffer.ReadBoolean();
            // warheadPurchased is stored but is not part of the detailed updates this class sends
            // to other players.
            playerList[pid].warheadPurchased = netServerBuffer.ReadBoolean();
            playerList[pid].weaponOffset_0 = netServerBuffer.ReadFloat();
            playerList[pid].weaponOffset_1 = netServerBuffer.ReadFloat();
            playerList[pid].weaponOffset_2 = netServerBuffer.ReadFloat();

            //If player is spawning in game or no zone change
            if (oldZoneID == -1 || oldZoneID == playerList[pid].zoneID)
            {
                //Send from pid to all others in zone
                SendDetailedUpdateForPlayerToZone(pid, playerList[pid].zoneID);
            }
            else
            {
                //Send from pid to all others in zone
                SendDetailedUpdateForPlayerToZone(pid, playerList[pid].zoneID);

                //Send from pid to all in previous zone
                SendDetailedUpdateForPlayerToZone(pid, oldZoneID);

                //send CPPNs
                SendCPPNUpdateForPlayerToZone(pid, 0);
                // All three CPPN calls target the player's current, new zone, because
                // SendCPPNUpdateForPlayerToZone reads zoneID from the slot.
                SendCPPNUpdateForPlayerToZone(pid, 1);
                SendCPPNUpdateForPlayerToZone(pid, 2);

                //Send spawn messages for player's zone to player
                SendZoneDetailedUpdateToPlayer(playerList[pid].zoneID, pid);
                // The mover gets the same zone snapshot a newly joined player gets, except the
                // arena countdown.
                SendZoneCPPNUpdateToPlayer(playerList[pid].zoneID, pid);
                SendFullSpawnAlienStationsMessage(playerList[pid].zoneID, pid);
                SendFullSpawnAliensMessage(playerList[pid].zoneID, pid);
                SendFullSpawnPirateStationsMessage(playerList[pid].zoneID, pid);
                SendFullSpawnPiratesMessage(playerList[pid].zoneID, pid);
                SendFullSpawnVortexMsg(playerList[pid].zoneID, pid);
                SendFullSpawnGeonoidsMessage(playerList[pid].zoneID, pid);

                //Set arena score to 0 
                playerList[pid].arenaScore = 0;
            }//End of else if zone switch
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing detailed update for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerDetailedUpdate

    /// <summary>
    /// Stores eleven mod counts, each 0–32, and seven equipment levels, each 1–1000. Nothing is
    /// relayed to other players from here.
    /// </summary>
    public static void ParsePlayerModsUpdate(NetConnection sender)
    {
        try
        {
            int pid = netServerBuffer.ReadRangedInteger(0, 128);
            playerList[pid].shieldMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].shieldRechargeMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].armorMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].armorRepairMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].hullMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].hullRepairMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].gunDamageMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].gunCooldownMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].gunCriticalMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].teleportRangeMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].teleportCooldownMods = netServerBuffer.ReadRangedInteger(0, 32);
            playerList[pid].shieldCapacitorLevel = netServerBuffer.ReadRangedInteger(1, 1000);
            playerList[pid].shieldRechargerLevel = netServerBuffer.ReadRangedInteger(1, 1000);
            playerList[pid].armorPlatingLevel = netServerBuffer.ReadRangedInteger(1, 1000);
            playerList[pid].armorRepairLevel = netServerBuffer.ReadRangedInteger(1, 1000);
            playerList[pid].hullPlatingLevel = netServerBuffer.ReadRangedInteger(1, 1000);
            playerList[pid].hullRepairLevel = netServerBuffer.ReadRangedInteger(1, 1000);
            playerList[pid].weaponReactorLevel = netServerBuffer.ReadRangedInteger(1, 1000);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing mods update for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerModsUpdate

    /// <summary>
    /// Changes the weight of one connection in one of the player's three CPPNs, then resends that
    /// whole CPPN to the rest of the zone. The connection index is a raw 32-bit integer handed to
    /// ModifyConnection as is.
    /// </summary>
    public static void ParseWeaponModifyMsg(NetConnection sender)
    {
        try
        {
            int pid = netServerBuffer.ReadRangedInteger(0, 128);
            // The slot is 0–2, matching the three-entry cppnArray used throughout this class.
            int slot = netServerBuffer.ReadRangedInteger(0, 2);
            // Read the connection's position in the CPPN's connection list
            int connectionIndex = netServerBuffer.ReadInt32();
            // Read new weight value
            float weight = netServerBuffer.ReadFloat();
            playerList[pid].cppnArray[slot].ModifyConnection(connectionIndex, weight);
            // Send Update
            SendCPPNUpdateForPlayerToZone(pid, slot);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing mods update for " + sender.RemoteEndpoint.ToString());
        }
    }// End of ParseWeaponModifyMsg

    /// <summary>
    /// Overwrites the player's totals with the values the client reports: eleven signed integers,
    /// four unsigned ones, then the last PvP weapon ID, in that fixed order. It then saves that
    /// weapon record.
    /// </summary>
    public static void ParsePlayerScoresUpdate(NetConnection sender)
    {
        try
        {
            int sendingPlayerID = netServerBuffer.ReadRangedInteger(0, 128);
            playerList[sendingPlayerID].xp = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].rank = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].credits = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].neuralium = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].alienKills = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].pirateKills = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].geonoidKills = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].superEliteKills = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].blobKills = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].playerKills = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].deaths = netServerBuffer.ReadInt32();
            playerList[sendingPlayerID].totalWeaponsPickedUp = netServerBuffer.ReadUInt32();
            playerList[sendingPlayerID].totalWeaponsFound = netServerBuffer.ReadUInt32();
            playerList[sendingPlayerID].totalShotsFired = netServerBuffer.ReadUInt32();
            playerList[sendingPlayerID].totalStarterGunKills = netServerBuffer.ReadUInt32();
            playerList[sendingPlayerID].lastPVPKillWeaponID = netServerBuffer.ReadInt32();
            // Runs after every field is stored, so the save sees the lastPVPKillWeaponID just
            // read.
            DataBaseManager.SavePVPWeaponToDatabase(playerList[sendingPlayerID]);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing scores update for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// Sends player pid's single-entry detailed update to every other active player in zoneID. The
    /// zoneID &gt;= 0 test makes a zone of -1 send nothing.
    /// </summary>
    public static void SendDetailedUpdateForPlayerToZone(int pid, int zoneID)
    {
        for(int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active)
            {
                //don't send player update back to itself
                if (i != pid && playerList[i].zoneID == zoneID && zoneID >= 0)
                {
                    SendDetailedUpdate(pid, i);
                }//End of if zones match
            }//End of if active
        }//End of for
    }//End of SendDetailedUpdateForPlayerToZone

    /// <summary>
    /// Relays to every active player, sender included, using the stored name for the given ID
    /// rather than a name from the message, then writes the chat log.
    /// </summary>
    public static void ParseChatMessage(NetConnection sender)
    {
        try
        {
            int sender_id = netServerBuffer.ReadRangedInteger(0, 128);
            string chatMessage = netServerBuffer.ReadString();

            SendChatMessage(sender_id, playerList[sender_id].name, chatMessage);
            Globals.refToMain.WriteToChatLog(playerList[sender_id].name + " said: " + chatMessage);
        }
        catch
        {
            Globals.refToMain.WriteToChatLog(" *Exception parsing chat message for " + sender.RemoteEndpoint.ToString());
        }//End of try catch
    }//End of ParseChatMessage

    /// <summary>
    /// Reads a zone index and an alien index, each 0–128, and passes both to
    /// ZoneManager.DestroyAlien. This method sends nothing itself.
    /// </summary>
    public static void ParseAlienDestroyed(NetConnection sender)
    {
        try
        {
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int alienID = netServerBuffer.ReadRangedInteger(0, 128);
            ZoneManager.DestroyAlien(zoneID, alienID);
            //Sent in Zone.DestroyAlien
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing alien destroyed message for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// Same two-field layout as ParseAlienDestroyed, passed to ZoneManager.DestroyAlienStation.
    /// </summary>
    public static void ParseAlienStationDestroyed(NetConnection sender)
    {
        try
        {
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int stationID = netServerBuffer.ReadRangedInteger(0, 128);
            ZoneManager.DestroyAlienStation(zoneID, stationID);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing alien station destroyed message for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// Same two-field layout, passed to ZoneManager.DestroyPirate.
    /// </summary>
    public static void ParsePirateDestroyed(NetConnection sender)
    {
        try
        {
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int pirateID = netServerBuffer.ReadRangedInteger(0, 128);
            ZoneManager.DestroyPirate(zoneID, pirateID);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing pirate destroyed message for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// Same two-field layout, passed to ZoneManager.DestroyPirateStation.
    /// </summary>
    public static void ParsePirateStationDestroyed(NetConnection sender)
    {
        try
        {
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int stationID = netServerBuffer.ReadRangedInteger(0, 128);
            ZoneManager.DestroyPirateStation(zoneID, stationID);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing pirate station destroyed message for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// Same two-field layout, passed to ZoneManager.DestroyGeonoid.
    /// </summary>
    public static void ParseGeonoidDestroyed(NetConnection sender)
    {
        try
        {
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int geonoidID = netServerBuffer.ReadRangedInteger(0, 128);
            ZoneManager.DestroyGeonoid(zoneID, geonoidID);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing geonoid destroyed message for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// The field order is attacker, zone, damage, unlike the destroy messages, which start with the
    /// zone. The attacker range starts at -1, so it can carry a value that is not a slot index;
    /// damage is 0–128000.
    /// </summary>
    public static void ParseSpaceBlobHit(NetConnection sender)
    {
        try
        {
            int attackerID = netServerBuffer.ReadRangedInteger(-1, 128);
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int damage = netServerBuffer.ReadRangedInteger(0, 128000);
            ZoneManager.SpaceBlobDamaged(zoneID, attackerID, damage);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing blob hit message for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParseSpaceBlobHit

    /// <summary>
    /// Same layout and ranges as ParseSpaceBlobHit, passed to ZoneManager.SuperEliteDamaged.
    /// </summary>
    public static void ParseSuperEliteHit(NetConnection sender)
    {
        try
        {
            int attackerID = netServerBuffer.ReadRangedInteger(-1, 128);
            int zoneID = netServerBuffer.ReadRangedInteger(0, 128);
            int damage = netServerBuffer.ReadRangedInteger(0, 128000);
            ZoneManager.SuperEliteDamaged(zoneID, attackerID, damage);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing super elite hit message for " + sender.RemoteEndpoint.ToString());
        }
    }

    /// <summary>
    /// The position is only echoed back in the reply, and the reply goes to the ID in the message.
    /// </summary>
    public static void ParseWeaponDropRequest(NetConnection sender)
    {
        try
        {
            //Read recipient id
            int playerID = netServerBuffer.ReadRangedInteger(0, 128);
            //Read player's position
            int px = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int pz = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);

            //Send reply message back with random weapon to requesting player.
            SendWeaponDropReply(playerID, px, pz);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing weapon drop request from " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParseWeaponDropRequest

    /// <summary>
    /// Rebuilds one weapon CPPN from scratch: Clear, the header fields, then nodes and connections
    /// in the order written, and finally a relay to the zone. After the leading player ID and slot,
    /// the fields appear in the same order and ranges that SendCPPNFromDatabaseToPlayer writes
    /// after its slot.
    /// </summary>
    public static void ParsePlayerCPPNUpdate(NetConnection sender)
    {
        try
        {
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            int slot = netServerBuffer.ReadRangedInteger(0, 2);
            // Clear comes first so the nodes and connections below replace the old network rather
            // than being appended to it.
            playerList[senderPID].cppnArray[slot].Clear();
            playerList[senderPID].cppnArray[slot].id = netServerBuffer.ReadInt32();
            playerList[senderPID].cppnArray[slot].parentID = netServerBuffer.ReadInt32();
            playerList[senderPID].cppnArray[slot].generation = netServerBuffer.ReadInt32();
            // The input and output counts are fixed by the server at 4 and 5, not read from the
            // message, and depth is reset to 0.
            playerList[senderPID].cppnArray[slot].inputs = 4;
            playerList[senderPID].cppnArray[slot].outputs = 5;
            playerList[senderPID].cppnArray[slot].fitness = netServerBuffer.ReadInt32();
            playerList[senderPID].cppnArray[slot].depth = 0;
            playerList[senderPID].cppnArray[slot].shotsFired = netServerBuffer.ReadInt32();
            // Both counts are 0–64 and must equal the number of entries that follow, since each
            // loop reads exactly that many.
            int numNodes = netServerBuffer.ReadRangedInteger(0, 64);
            int numConnections = netServerBuffer.ReadRangedInteger(0, 64);
            for (int i = 0; i < numNodes; i++)
            {
                int activationFunction = netServerBuffer.ReadRangedInteger(0, 16);
                int historicalMarking = netServerBuffer.ReadInt32();
                playerList[senderPID].cppnArray[slot].AddNode(activationFunction, historicalMarking);
            }
            for (int i = 0; i < numConnections; i++)
            {
                int from = netServerBuffer.ReadRangedInteger(0, 64);
                int to = netServerBuffer.ReadRangedInteger(0, 64);
                float weight = netServerBuffer.ReadFloat();
                int historicalMarking = netServerBuffer.ReadInt32();
                playerList[senderPID].cppnArray[slot].AddConnection(from, to, weight, historicalMarking);
            }
            // The relay uses the compact form without header fields or historical markings; see
            // SendPlayerCPPNUpdateToOtherPlayer.
            SendCPPNUpdateForPlayerToZone(senderPID, slot);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing CPPN update message for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerCPPNUpdate

    /// <summary>
    /// Victim and killer arrive as names. The killer's slot is found case-insensitively for the
    /// arena, which gives -1 when no slot name matches. The death is then rebroadcast to every
    /// active player.
    /// </summary>
    public static void ParsePlayerDiedMessage(NetConnection sender)
    {
        try
        {
            string victim = netServerBuffer.ReadString();
            string killer = netServerBuffer.ReadString();
            int bounty = netServerBuffer.ReadInt32();
            int px = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int pz = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            Globals.refToMain.WriteToEventLog(killer + " killed " + victim + ".");
            Arena.ProcessPlayerKill(GetPlayerPID(killer));
            SendPlayerDiedMessage(victim, killer, bounty, px, pz);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing player died message for " + sender.RemoteEndpoint.ToString());
        }//End of try catch
    }//End of ParsePlayerDiedMessage

    /// <summary>
    /// Relays the shot unreliably to the rest of the sender's zone and adds to the fitness of the
    /// weapon used.
    /// </summary>
    public static void ParsePlayerFiredMessage(NetConnection sender)
    {
        try
        {
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            float px = netServerBuffer.ReadFloat();
            float pz = netServerBuffer.ReadFloat();
            float weaponYaw = netServerBuffer.ReadFloat();
            // selectedWeapon is 0–4 and is passed unchanged to IncrementWeaponFitness.
            int selectedWeapon = netServerBuffer.ReadRangedInteger(0, 4);
            int damage = netServerBuffer.ReadRangedInteger(0, 32000);
            float dronePX = netServerBuffer.ReadFloat();
            float dronePZ = netServerBuffer.ReadFloat();
            float droneAimYaw = netServerBuffer.ReadFloat();

            //Send out to all others in zone
            SendPlayerFiredMessageToZone(senderPID, playerList[senderPID].zoneID, px, pz, weaponYaw, selectedWeapon, damage, dronePX, dronePZ, droneAimYaw);
            
            //Increment weapon fitness for fire fitness function
            playerList[senderPID].IncrementWeaponFitness(selectedWeapon);
            
            //Don't do anything with the firing unless it causes damage. Attacking player sends attack message for recipient to perform damage
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing player fired message for " + sender.RemoteEndpoint.ToString());
        }
    }//End of ParsePlayerFiredMessage

    /// <summary>
    /// Launch and target are ranged zone coordinates. Unlike ordinary shots, the relay is reliable,
    /// and no weapon fitness is recorded.
    /// </summary>
    public static void ParsePlayerFiredWarheadMsg(NetConnection sender)
    {
        try
        {
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            // Read warhead level
            int level = netServerBuffer.ReadRangedInteger(0, 256);
            // Read Launch Position
            int px = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int pz = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            // Read Target Position
            int tx = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);
            int tz = netServerBuffer.ReadRangedInteger(zoneMin, zoneMax);

            //Send out to all others in zone
            SendPlayerFiredWarheadMsgToZone(senderPID, playerList[senderPID].zoneID, level, px, pz, tx, tz);

            //Don't do anything with the firing unless it causes damage. Attacking player sends attack message for recipient to perform damage
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception parsing player fired Warhead message for " + sender.RemoteEndpoint.ToString());
        }
    }// End of ParsePlayerFiredWarheadMsg

    //This is to get a player into view, to update player detailed information
    public static void SendDetailedUpdate(int from, int to)
    {
        // Uses the same message type as SendZoneDetailedUpdateToPlayer with an entry count of 1;
        // this version's entry also carries the three weapon offsets.
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerDetailedUpdate);
            buff.WriteRangedInteger(0, 128, 1);//Just one update in message
            buff.WriteRangedInteger(0, 128, from);
            buff.Write(playerList[from].name);
            buff.WriteRangedInteger(0, 256, playerList[from].level);
            buff.WriteRangedInteger(0, 128, playerList[from].shipIndex);
            buff.WriteRangedInteger(0, 128, playerList[from].zoneID);
            buff.Write(playerList[from].alive);
            buff.Write(playerList[from].dronePurchased);
            buff.Write(playerList[from].weaponOffset_0);
            buff.Write(playerList[from].weaponOffset_1);
            buff.Write(playerList[from].weaponOffset_2);
            // ReliableInOrder10 keeps these single-player updates ordered among themselves,
            // separately from the zone snapshots on channel 11.
            netServer.SendMessage(buff, playerList[to].netConnection, NetChannel.ReliableInOrder10);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception  sending detailed update for player " + from.ToString() + " to player " + to.ToString());
        }
    }//End of SendDetailedUpdate

    /// <summary>
    /// Sends one message listing every other active player in the zone. The count written is the
    /// zone total minus one, which matches the entries only when the recipient is active and in
    /// that zone. Example: with 4 players in zone 3, the recipient among them, the count is 3 and
    /// the loop writes exactly those 3.
    /// </summary>
    public static void SendZoneDetailedUpdateToPlayer(int zoneID, int playerID)
    {
        int numPlayersInZone = GetNumberOfPlayersInZone(zoneID);

        //Don't send if no other players in zone, otherwise will send numPlayersInZone - 1 players
        if (numPlayersInZone > 1)
        {
            try
            {
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerDetailedUpdate);
                buff.WriteRangedInteger(0, 128, numPlayersInZone - 1);

                //Find other players
                for (int i = 0; i < playerList.Count; i++)
                {
                    //Find active players in same zone and don't include recipient player
                    if (playerList[i].active && i != playerID && playerList[i].zoneID == zoneID)
                    {
                        buff.WriteRangedInteger(0, 128, i);
                        buff.Write(playerList[i].name);
                        buff.WriteRangedInteger(0, 256, playerList[i].level);
                        buff.WriteRangedInteger(0, 128, playerList[i].shipIndex);
                        buff.WriteRangedInteger(0, 128, playerList[i].zoneID);
                        buff.Write(playerList[i].alive);
                        buff.Write(playerList[i].dronePurchased);
                    }
                }//End of for last player
                netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableInOrder11);
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Exception sending detailed zone update to player " + playerID.ToString());
            }
        }//End of if there are other players
    }//End of SendZoneDetailedUpdateToPlayer

    /// <summary>
    /// Sends each other active player's three CPPN slots as separate messages, so 3 other players
    /// in the zone cost 9 messages.
    /// </summary>
    public static void SendZoneCPPNUpdateToPlayer(int zoneID, int playerID)
    {
        int numPlayersInZone = GetNumberOfPlayersInZone(zoneID);

        if (numPlayersInZone > 1)
        {
            for (int i = 0; i < playerList.Count; i++)
            {
                //Find players in zone but not are recipient player
                if (playerList[i].active && i != playerID && playerList[i].zoneID == zoneID)
                {
                    SendPlayerCPPNUpdateToOtherPlayer(i, 0, playerID);
                    SendPlayerCPPNUpdateToOtherPlayer(i, 1, playerID);
                    SendPlayerCPPNUpdateToOtherPlayer(i, 2, playerID);
                }//End of if active and in zone
            }//End of for
        }//End of if other players in zone
    }//End of SendZoneCPPNUpdateToPlayer

    /// <summary>
    /// zoneID is used only to count players; recipients are chosen by the shooter's stored zone.
    /// Each recipient gets its own buffer, sent unreliably, so a lost shot message is not resent.
    /// </summary>
    public static void SendPlayerFiredMessageToZone(int playerID, int zoneID, float px, float pz, float weaponYaw, int selectedWeapon, int damage, float dronePX, float dronePZ, float droneAimYaw)
    {
        int numPlayersInZone = GetNumberOfPlayersInZone(zoneID);
        if (numPlayersInZone > 1)
        {
            // Send to all other players in zone
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i].active && i != playerID && playerList[i].zoneID == playerList[playerID].zoneID)
                {
                    try
                    {
                        NetBuffer outBuffer = netServer.CreateBuffer();
                        outBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerFired);
                        outBuffer.WriteRangedInteger(0, 128, playerID);
                        outBuffer.Write(px);
                        outBuffer.Write(pz);
                        outBuffer.Write(weaponYaw);
                        outBuffer.WriteRangedInteger(0, 4, selectedWeapon);
                        outBuffer.WriteRangedInteger(0, 32000, damage);
                        outBuffer.Write(dronePX);
                        outBuffer.Write(dronePZ);
                        outBuffer.Write(droneAimYaw);
                        netServer.SendMessage(outBuffer, playerList[i].netConnection, NetChannel.Unreliable);
                    }
                    catch
                    {
                        Globals.refToMain.WriteToErrorLog(" *Exception sending fired message from " + playerList[playerID].name);
                    }
                }//End of if zones match
            }//End of for
        }//End of if multiple players in zone
    }//End of SendPlayerFiredMessageToZone

    /// <summary>
    /// Same recipient rule as SendPlayerFiredMessageToZone, but sent on a reliable channel.
    /// </summary>
    public static void SendPlayerFiredWarheadMsgToZone(int playerID, int zoneID, int level, int px, int pz, int tx, int tz)
    {
        int numPlayersInZone = GetNumberOfPlayersInZone(zoneID);
        if (numPlayersInZone > 1)
        {
            // Send to all other players in zone
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i].active && i != playerID && playerList[i].zoneID == playerList[playerID].zoneID)
                {
                    try
                    {
                        NetBuffer outBuffer = netServer.CreateBuffer();
                        outBuffer.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerFiredWarhead);
                        outBuffer.WriteRangedInteger(0, 128, playerID);
                        outBuffer.WriteRangedInteger(0, 256, level);
                        outBuffer.WriteRangedInteger(zoneMin, zoneMax, px);
                        outBuffer.WriteRangedInteger(zoneMin, zoneMax, pz);
                        outBuffer.WriteRangedInteger(zoneMin, zoneMax, tx);
                        outBuffer.WriteRangedInteger(zoneMin, zoneMax, tz);
                        netServer.SendMessage(outBuffer, playerList[i].netConnection, NetChannel.ReliableUnordered);
                    }
                    catch
                    {
                        Globals.refToMain.WriteToErrorLog(" *Exception sending fired message from " + playerList[playerID].name);
                    }
                }//End of if zones match
            }//End of for
        }//End of if multiple players in zone
    }// End of SendPlayerFiredWarheadMsgToZone

    /// <summary>
    /// Sends one CPPN slot of pid to every other active player in pid's current zone; nothing is
    /// sent when pid is alone there.
    /// </summary>
    public static void SendCPPNUpdateForPlayerToZone(int pid, int slot)
    {
        int numPlayersInZone = GetNumberOfPlayersInZone(playerList[pid].zoneID);
        if (numPlayersInZone > 1)
        {
            for (int i = 0; i < playerList.Count; i++)
            {
                if (playerList[i].active && i != pid && playerList[i].zoneID == playerList[pid].zoneID)
                {
                    SendPlayerCPPNUpdateToOtherPlayer(pid, slot, i);
                }
            }//End of for
        }
    }//End of SendCPPNUpdateForPlayerToZone

    /// <summary>
    /// Compact form for other players: node activations plus connection endpoints and weights only,
    /// without id, generation, fitness or historical markings.
    /// </summary>
    public static void SendPlayerCPPNUpdateToOtherPlayer(int senderID, int slot, int recipientID)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerCppnUpdate);
            buff.WriteRangedInteger(0, 128, senderID);
            buff.WriteRangedInteger(0, 2, slot);
            // Node and connection counts must be at most 64 to fit this range, the same limit
            // ParsePlayerCPPNUpdate reads with.
            buff.WriteRangedInteger(0, 64, playerList[senderID].cppnArray[slot].nodes.Count);
            buff.WriteRangedInteger(0, 64, playerList[senderID].cppnArray[slot].connections.Count);
            //Don't send node id, automatically sorted by id and each node id is increasing
            for (int i = 0; i < playerList[senderID].cppnArray[slot].nodes.Count; i++)
            {
                buff.WriteRangedInteger(0, 16, playerList[senderID].cppnArray[slot].nodes[i].activationFunction);
            }
            for (int i = 0; i < playerList[senderID].cppnArray[slot].connections.Count; i++)
            {
                buff.WriteRangedInteger(0, 64, playerList[senderID].cppnArray[slot].connections[i].from);
                buff.WriteRangedInteger(0, 64, playerList[senderID].cppnArray[slot].connections[i].to);
                buff.Write(playerList[senderID].cppnArray[slot].connections[i].weight);
            }//End of for last connection
            netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending CPPN messge from " + playerList[senderID].name + " for CPPN " + slot.ToString() + " to player " + recipientID.ToString());
        }
    }//End of SendPlayerCPPNUpdateToOtherPlayer

    /// <summary>
    /// Sends all three of the player's stored CPPN slots back to that player in full form.
    /// </summary>
    public static void SendCPPNsFromDatabaseToPlayer(int recipientID)
    {
        SendCPPNFromDatabaseToPlayer(recipientID, 0);
        SendCPPNFromDatabaseToPlayer(recipientID, 1);
        SendCPPNFromDatabaseToPlayer(recipientID, 2);
    }//End of SendCPPNsFromDatabaseToPlayer

    /// <summary>
    /// Full form, including header fields and historical markings, sent to the owner. The layout
    /// after the slot matches what ParsePlayerCPPNUpdate reads after its slot.
    /// </summary>
    public static void SendCPPNFromDatabaseToPlayer(int playerID, int slot)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playerCppnUpdate);
            buff.WriteRangedInteger(0, 2, slot);
            buff.Write(playerList[playerID].cppnArray[slot].id);
            buff.Write(playerList[playerID].cppnArray[slot].parentID);
            buff.Write(playerList[playerID].cppnArray[slot].generation);
            buff.Write(playerList[playerID].cppnArray[slot].fitness);
            buff.Write(playerList[playerID].cppnArray[slot].shotsFired);
            buff.WriteRangedInteger(0, 64, playerList[playerID].cppnArray[slot].nodes.Count);
            buff.WriteRangedInteger(0, 64, playerList[playerID].cppnArray[slot].connections.Count);
            for(int i = 0; i < playerList[playerID].cppnArray[slot].nodes.Count; i++)
            {
                buff.WriteRangedInteger(0, 16, playerList[playerID].cppnArray[slot].nodes[i].activationFunction);
                //Sends historical innovation number for crossover
                buff.Write(playerList[playerID].cppnArray[slot].nodes[i].historicalMarking);
            }
            for(int i = 0; i < playerList[playerID].cppnArray[slot].connections.Count; i++)
            {
                buff.WriteRangedInteger(0, 64, playerList[playerID].cppnArray[slot].connections[i].from);
                buff.WriteRangedInteger(0, 64, playerList[playerID].cppnArray[slot].connections[i].to);
                buff.Write(playerList[playerID].cppnArray[slot].connections[i].weight);
                //Sends historical innovation number for crossover
                buff.Write(playerList[playerID].cppnArray[slot].connections[i].historicalMarking);
            }//End of for last connection
            netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception  sending saved CPPN to " + playerList[playerID].name + " for CPPN " + slot.ToString());
        }
    }//End of SendCPPNFromDatabaseToPlayer

    /// <summary>
    /// Evolves a new CPPN for each request and sends it with the requested position. Unlike the
    /// stored-CPPN form, no fitness or shotsFired is included.
    /// </summary>
    public static void SendWeaponDropReply(int playerID, int px, int pz)
    {
        try
        {
            CPPN cppn = new CPPN();
            cgNEATManager.EvolveNewCPPN(cppn);

            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.weaponDropReply);
            buff.WriteRangedInteger(zoneMin, zoneMax, px);
            buff.WriteRangedInteger(zoneMin, zoneMax, pz);

            buff.Write(cppn.id);
            buff.Write(cppn.parentID);
            buff.Write(cppn.generation);
            buff.WriteRangedInteger(0, 64, cppn.nodes.Count);
            buff.WriteRangedInteger(0, 64, cppn.connections.Count);
            for (int i = 0; i < cppn.nodes.Count; i++)
            {
                buff.WriteRangedInteger(0, 16, cppn.nodes[i].activationFunction);
                //Sends historical innovation number for crossover
                buff.Write(cppn.nodes[i].historicalMarking);
            }
            for (int i = 0; i < cppn.connections.Count; i++)
            {
                buff.WriteRangedInteger(0, 64, cppn.connections[i].from);
                buff.WriteRangedInteger(0, 64, cppn.connections[i].to);
                buff.Write(cppn.connections[i].weight);
                //Sends historical innovation number for crossover
                buff.Write(cppn.connections[i].historicalMarking);
            }//End of for last connection
            netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending weapon drop reply to " + playerList[playerID].name + Environment.NewLine);
        }

    }//End of SendWeaponDropReply

    /// <summary>
    /// Sends one new station to every active player currently in the zone; players who arrive later
    /// get it from SendFullSpawnAlienStationsMessage.
    /// </summary>
    public static void SendSpawnAlienStationMessage(int zoneID, int stationID, int level, int px, int pz)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].zoneID == zoneID)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnAlienStation);
                    buff.WriteRangedInteger(0, 128, stationID);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending spawn Alien Station message to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpawnAlienStationMessage

    /// <summary>
    /// The field layout matches one entry of SendFullSpawnAliensMessage after its index, so ranges
    /// such as the archetype limit and Zone's orbital distance bounds must agree between the two.
    /// </summary>
    public static void SendSpawnAlienMessage(int zoneID, int alienID, int level, int archetype, bool elite, AICombatType aiCombatType, int orbitalDirection, int orbitalDistance, int cppnID, int px, int pz)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].zoneID == zoneID)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnAlien);
                    buff.WriteRangedInteger(0, 128, alienID);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.WriteRangedInteger(0, Zone.maxAlienArchetype, archetype);
                    buff.Write(elite);
                    buff.WriteRangedInteger(0, 16, (int)aiCombatType);
                    buff.WriteRangedInteger(-1, 1, orbitalDirection);
                    buff.WriteRangedInteger(Zone.minOrbitalDistance, Zone.maxOrbitalDistance, orbitalDistance);
                    buff.WriteRangedInteger(0, 24, cppnID);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending spawn Alien message to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpawnAlienMessage

    /// <summary>
    /// Pirate counterpart of SendSpawnAlienMessage, using Zone.maxPirateArchetype for the archetype
    /// range.
    /// </summary>
    public static void SendSpawnPirateMessage(int zoneID, int pirateID, int level, int archetype, bool elite, AICombatType aiCombatType, int orbitalDirection, int orbitalDistance, int cppnID, int px, int pz)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].zoneID == zoneID)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnPirate);
                    buff.WriteRangedInteger(0, 128, pirateID);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.WriteRangedInteger(0, Zone.maxPirateArchetype, archetype);
                    buff.Write(elite);
                    buff.WriteRangedInteger(0, 16, (int)aiCombatType);
                    buff.WriteRangedInteger(-1, 1, orbitalDirection);
                    buff.WriteRangedInteger(Zone.minOrbitalDistance, Zone.maxOrbitalDistance, orbitalDistance);
                    buff.WriteRangedInteger(0, 24, cppnID);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending spawn Pirate message to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpawnPirateMessage

    /// <summary>
    /// type is encoded as 1–3 and patrolDirection as 0–1, the same ranges as one entry of
    /// SendFullSpawnGeonoidsMessage.
    /// </summary>
    public static void SendSpawnGeonoidMessage(int zoneID, int geonoidID, int level, int type, int patrolDirection, int px, int pz)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].zoneID == zoneID)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnGeonoid);
                    buff.WriteRangedInteger(0, 128, geonoidID);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.WriteRangedInteger(1, 3, type);
                    buff.WriteRangedInteger(0, 1, patrolDirection);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending spawn Geonoid message to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpawnGeonoidMessage

    /// <summary>
    /// Sends every active geonoid in the zone to one player. The count comes from
    /// currentGeonoidCount and must equal the number of active entries in geonoidList, because the
    /// client reads exactly that many. Nothing is sent when the player is inactive, in another
    /// zone, or the count is 0.
    /// </summary>
    public static void SendFullSpawnGeonoidsMessage(int zoneID, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].zoneID == zoneID)
        {
            //Only send if number of geonoids is not 0
            if (ZoneManager.zoneList[zoneID].currentGeonoidCount > 0)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.fullZoneGeonoidSpawn);
                    buff.WriteRangedInteger(0, 128, ZoneManager.zoneList[zoneID].currentGeonoidCount);
                    // Each entry starts with its array index, so gaps left by inactive entries do
                    // not renumber the rest.
                    for (int i = 0; i < ZoneManager.zoneList[zoneID].geonoidList.Length; i++)
                    {
                        if (ZoneManager.zoneList[zoneID].geonoidList[i].active)
                        {
                            buff.WriteRangedInteger(0, 128, i);
                            buff.WriteRangedInteger(0, 1024, ZoneManager.zoneList[zoneID].geonoidList[i].level);
                            buff.WriteRangedInteger(1, 3, ZoneManager.zoneList[zoneID].geonoidList[i].type);
                            buff.WriteRangedInteger(0, 1, ZoneManager.zoneList[zoneID].geonoidList[i].patrolDirection);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].geonoidList[i].px);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].geonoidList[i].pz);
                        }
                    }
                    netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending full zone spawn Geonoids to " + playerList[playerID].name);
                }
            }
        }
    }//End of SendFullSpawnGeonoidsMessage

    /// <summary>
    /// Alien station snapshot: the count comes from currentAlienStationCount, and each entry is
    /// index, level and position.
    /// </summary>
    public static void SendFullSpawnAlienStationsMessage(int zoneID, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].zoneID == zoneID)
        {
            //Only send if number of alien stations is not 0
            if (ZoneManager.zoneList[zoneID].currentAlienStationCount > 0)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.fullZoneAlienStationSpawn);
                    buff.WriteRangedInteger(0, 128, ZoneManager.zoneList[zoneID].currentAlienStationCount);
                    for (int i = 0; i < ZoneManager.zoneList[zoneID].alienStationList.Length; i++)
                    {
                        if (ZoneManager.zoneList[zoneID].alienStationList[i].active)
                        {
                            buff.WriteRangedInteger(0, 128, i);
                            buff.WriteRangedInteger(0, 1024, ZoneManager.zoneList[zoneID].alienStationList[i].level);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].alienStationList[i].px);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].alienStationList[i].pz);
                        }
                    }
                    netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending full zone spawn Alien Stations to " + playerList[playerID].name);
                }
            }
        }
    }//End of SendFullSpawnAlienStationsMessage

    /// <summary>
    /// Alien snapshot; each entry is the index followed by the same fields SendSpawnAlienMessage
    /// writes.
    /// </summary>
    public static void SendFullSpawnAliensMessage(int zoneID, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].zoneID == zoneID)
        {
            //Only send if number of Aliens is not 0
            if (ZoneManager.zoneList[zoneID].currentAlienCount > 0)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.fullZoneAlienSpawn);
                    buff.WriteRangedInteger(0, 128, ZoneManager.zoneList[zoneID].currentAlienCount);
                    for (int i = 0; i < ZoneManager.zoneList[zoneID].alienList.Length; i++)
                    {
                        if (ZoneManager.zoneList[zoneID].alienList[i].active)
                        {
                            buff.WriteRangedInteger(0, 128, i);
                            buff.WriteRangedInteger(0, 1024, ZoneManager.zoneList[zoneID].alienList[i].level);
                            buff.WriteRangedInteger(0, Zone.maxAlienArchetype, ZoneManager.zoneList[zoneID].alienList[i].archetype);
                            buff.Write(ZoneManager.zoneList[zoneID].alienList[i].elite);
                            buff.WriteRangedInteger(0, 16, (int)ZoneManager.zoneList[zoneID].alienList[i].combatType);
                            buff.WriteRangedInteger(-1, 1, ZoneManager.zoneList[zoneID].alienList[i].orbitalDirection);
                            buff.WriteRangedInteger(Zone.minOrbitalDistance, Zone.maxOrbitalDistance, ZoneManager.zoneList[zoneID].alienList[i].orbitalDistance);
                            buff.WriteRangedInteger(0, 24, ZoneManager.zoneList[zoneID].alienList[i].cppnID);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].alienList[i].px);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].alienList[i].pz);
                        }
                    }
                    netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending full zone spawn Aliens to " + playerList[playerID].name);
                }
            }
        }
    }//End of SendFullSpawnAliensMessage

    /// <summary>
    /// Pirate snapshot; each entry is the index followed by the same fields SendSpawnPirateMessage
    /// writes.
    /// </summary>
    public static void SendFullSpawnPiratesMessage(int zoneID, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].zoneID == zoneID)
        {
            //Only send if number of Pirates is not 0
            if (ZoneManager.zoneList[zoneID].currentPirateCount > 0)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.fullZonePirateSpawn);
                    buff.WriteRangedInteger(0, 128, ZoneManager.zoneList[zoneID].currentPirateCount);
                    for (int i = 0; i < ZoneManager.zoneList[zoneID].pirateList.Length; i++)
                    {
                        if (ZoneManager.zoneList[zoneID].pirateList[i].active)
                        {
                            buff.WriteRangedInteger(0, 128, i);
                            buff.WriteRangedInteger(0, 1024, ZoneManager.zoneList[zoneID].pirateList[i].level);
                            buff.WriteRangedInteger(0, Zone.maxPirateArchetype, ZoneManager.zoneList[zoneID].pirateList[i].archetype);
                            buff.Write(ZoneManager.zoneList[zoneID].pirateList[i].elite);
                            buff.WriteRangedInteger(0, 16, (int)ZoneManager.zoneList[zoneID].pirateList[i].combatType);
                            buff.WriteRangedInteger(-1, 1, ZoneManager.zoneList[zoneID].pirateList[i].orbitalDirection);
                            buff.WriteRangedInteger(Zone.minOrbitalDistance, Zone.maxOrbitalDistance, ZoneManager.zoneList[zoneID].pirateList[i].orbitalDistance);
                            buff.WriteRangedInteger(0, 24, ZoneManager.zoneList[zoneID].pirateList[i].cppnID);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].pirateList[i].px);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].pirateList[i].pz);
                        }
                    }
                    netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending full zone spawn Pirates to " + playerList[playerID].name);
                }
            }
        }
    }//End of SendFullSpawnPiratesMessage

    /// <summary>
    /// Pirate station counterpart of SendSpawnAlienStationMessage, with the same layout.
    /// </summary>
    public static void SendSpawnPirateStationMessage(int zoneID, int stationID, int level, int px, int pz)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].zoneID == zoneID)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnPirateStation);
                    buff.WriteRangedInteger(0, 128, stationID);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending Spawn Pirate Station Message to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpawnPirateStationMessage

    /// <summary>
    /// Sent to every active player in the zone; color is encoded as 1–5.
    /// </summary>
    public static void SendSpawnVortexMessage(int zoneID, int px, int pz, int color)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].zoneID == zoneID)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnVortex);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    buff.WriteRangedInteger(1, 5, color);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending spawn Vortex message to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpawnVortexMessage

    /// <summary>
    /// Sent only to active players in the zone whose connection status is Connected.
    /// ReliableInOrder7 keeps blob updates in order; health is a full int and attackerID a ranged
    /// -1–128 value.
    /// </summary>
    public static void SendSpaceBlobStatusMessage(int zoneID, int level, int color, int health, int px, int pz, float vx, float vz, int attackerID)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            // zoneID is tested first; the Connected test reads netConnection of any slot that is
            // active and in the zone.
            if (playerList[i].zoneID == zoneID && playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Connected)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.updateBlob);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.WriteRangedInteger(0, 2, color);
                    buff.Write(health);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    buff.Write(vx);
                    buff.Write(vz);
                    buff.WriteRangedInteger(-1, 128, attackerID);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableInOrder7);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending Space Blob update to " + playerList[i].name);
                }
            }
        }
    }//End of SendSpaceBlobStatusMessage

    /// <summary>
    /// Super elite counterpart on its own ordered channel, ReliableInOrder6; cppnIndex is 0–24.
    /// </summary>
    public static void SendSuperEliteStatusMessage(int zoneID, int level, int health, int cppnIndex, int px, int pz, float vx, float vz, int attackerID)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].zoneID == zoneID && playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Connected)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.updateSuperElite);
                    buff.WriteRangedInteger(0, 1024, level);
                    buff.Write(health);
                    buff.WriteRangedInteger(0, 24, cppnIndex);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    buff.Write(vx);
                    buff.Write(vz);
                    buff.WriteRangedInteger(-1, 128, attackerID);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableInOrder6);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending SuperElite update to " + playerList[i].name);
                }
            }
        }
    }//End of SendSuperEliteStatusMessage

    /// <summary>
    /// Pirate station snapshot; the count comes from currentPirateStationCount.
    /// </summary>
    public static void SendFullSpawnPirateStationsMessage(int zoneID, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].zoneID == zoneID)
        {
            //Only send if number of pirate stations is not 0
            if (ZoneManager.zoneList[zoneID].currentPirateStationCount > 0)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.fullZonePirateStationSpawn);
                    buff.WriteRangedInteger(0, 128, ZoneManager.zoneList[zoneID].currentPirateStationCount);
                    for (int i = 0; i < ZoneManager.zoneList[zoneID].pirateStationList.Length; i++)
                    {
                        if (ZoneManager.zoneList[zoneID].pirateStationList[i].active)
                        {
                            buff.WriteRangedInteger(0, 128, i);
                            buff.WriteRangedInteger(0, 1024, ZoneManager.zoneList[zoneID].pirateStationList[i].level);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].pirateStationList[i].px);
                            buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].pirateStationList[i].pz);
                        }
                    }
                    netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending full zone spawn Pirate Stations to " + playerList[playerID].name);
                }
            }
        }
    }//End of SendFullSpawnPirateStationsMessage

    /// <summary>
    /// Unlike the other snapshots, this one is sent with no count check, carrying whatever
    /// position, timer and color the zone's vortex holds.
    /// </summary>
    public static void SendFullSpawnVortexMsg(int zoneID, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].zoneID == zoneID)
        {
            try
            {
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.fullZoneVortexSpawn);
                buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].vortex.px);
                buff.WriteRangedInteger(zoneMin, zoneMax, ZoneManager.zoneList[zoneID].vortex.pz);
                buff.Write(ZoneManager.zoneList[zoneID].vortex.timer);
                buff.WriteRangedInteger(1, 5, ZoneManager.zoneList[zoneID].vortex.color);
                netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Exception sending full zone spawn Vortex message to " + playerList[playerID].name);
            }
        }
    }//End of SendFullSpawnVortexMsg

    /// <summary>
    /// Scans every slot, so one disconnect event also frees any other slots whose connections have
    /// dropped.
    /// </summary>
    private static void RemoveInactivePlayers()
    {
        //Now remove any players whose connections were lost 
        for (int i = 0; i < playerList.Count; i++)
        {
            // Only active slots are tested, so each slot is deactivated once even if several
            // disconnect events arrive.
            if (playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Disconnected)
            {
                DeactivatePlayer(i);
            }//End of find player in list
        }//End of for
    }//End of RemoveInactivePlayers

    /// <summary>
    /// Order: tell the others, save, queue the weapons for evolution, then mark the slot free. The
    /// announcement runs while the slot is still active, which is why SendPlayerLeftGameMessage
    /// excludes playerIndex itself.
    /// </summary>
    private static void DeactivatePlayer(int playerIndex)
    {
        SendPlayerLeftGameMessage(playerIndex);
        DataBaseManager.SavePlayerToDatabase(playerList[playerIndex]);
        //Add weapons to evolution queue
        cgNEATManager.AddToWeaponQueue(playerList[playerIndex]);
        // -1 is outside every zone, so zone comparisons and GetNumberOfPlayersInZone no longer
        // match this slot.
        playerList[playerIndex].zoneID = -1;
        playerList[playerIndex].active = false;
    }//End of DeactivatePlayer

    /// <summary>
    /// Sends the leaving player's ID and name to every other active slot, each in its own try.
    /// </summary>
    private static void SendPlayerLeftGameMessage(int playerIndex)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && i != playerIndex)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerLeftGame);
                    buff.WriteRangedInteger(0, 128, playerIndex);
                    buff.Write(playerList[playerIndex].name);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending player left game message to " + playerList[i].name);
                }
            }
        }
    }//End of SendPlayerLeftGameMessage

    /// <summary>
    /// Builds one text block for the status tab from the server name and IP, zone info, banned
    /// names, banned IPs and the reserve list.
    /// </summary>
    private static void RefreshServerStatus()
    {
        Globals.refToMain.WriteToStatusLog("Server : " + Globals.serverName + Environment.NewLine + "IP: " + Globals.serverIP + Environment.NewLine + Environment.NewLine +
            ZoneManager.ToStringZoneInfo() + Environment.NewLine + Environment.NewLine +
            BanList.ToStringBannedNames() + Environment.NewLine + Environment.NewLine +
            BanList.ToStringBannedIPs() + Environment.NewLine + Environment.NewLine +
            ReserveList.ToStringReserveList());
    }//End of RefreshServerStatus

    /// <summary>
    /// Lists the ToString of every active slot under a header showing the stats folder path.
    /// </summary>
    private static void RefreshPlayerStatus()
    {
        string players = "Players online: " + Environment.NewLine +
            "Stats folder: " + DataBaseManager.playerStatsDirectory + Environment.NewLine + Environment.NewLine;
        foreach (Player p in playerList)
        {
            if (p.active)
            {
                players = players + p.ToString() + Environment.NewLine;
            }
        }//End of for
        Globals.refToMain.WriteToPlayersLog(players);
    }//End of RefreshPlayerStatus

    /// <summary>
    /// Writes cgNEATManager's statistics text to the cgNEAT tab.
    /// </summary>
    private static void RefreshcgNEATStatus()
    {
        Globals.refToMain.WriteToCgNeatLog("cgNEAT Status" + Environment.NewLine + Environment.NewLine + cgNEATManager.ToStringStats());
    }//End of RefreshcgNEATStatus

    /// <summary>
    /// Each connected active player gets its own message describing the others in its zone, so a
    /// zone of n players costs n messages of n-1 entries per tick.
    /// </summary>
    public static void SendPlayerPositionUpdates()
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Connected)
            {
                SendPlayerPositionUpdate(i);
            }//End of server sends information to client.
        }
    }//End of SendPlayerPositionUpdates

    /// <summary>
    /// The count is the zone total minus one, correct because the recipient is active in that zone.
    /// Entries are chosen by p.id, which must equal the slot index. The layout is what
    /// ParsePlayerPositionUpdate reads, prefixed by each player's ID, sent on UnreliableInOrder13
    /// so a lost update is not resent.
    /// </summary>
    public static void SendPlayerPositionUpdate(int recipientID)
    {
        int zoneID = playerList[recipientID].zoneID;
        int numPlayersInZone = GetNumberOfPlayersInZone(zoneID);

        //Don't send if no other players in zone, otherwise will send numPlayersInZone - 1 players
        if (numPlayersInZone > 1)
        {
            try
            {
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerPositionUpdate);
                buff.WriteRangedInteger(0, 128, numPlayersInZone - 1);

                foreach (Player p in playerList)
                {
                    //If player is active and in the same zone as recipient player and the 2 player IDs are not the same
                    if (p.active && p.zoneID == zoneID && p.id != recipientID)
                    {
                        buff.WriteRangedInteger(0, 128, p.id);
                        buff.WriteRangedInteger(zoneMin, zoneMax, p.px);
                        buff.WriteRangedInteger(zoneMin, zoneMax, p.pz);
                        buff.Write(p.vx);
                        buff.Write(p.vz);
                        buff.Write(p.yaw);
                        buff.Write(p.weaponYaw);
                        buff.WriteRangedInteger(zoneMin, zoneMax, p.dronepx);
                        buff.WriteRangedInteger(zoneMin, zoneMax, p.dronepz);
                        buff.Write(p.dronevx);
                        buff.Write(p.dronevz);
                        buff.Write(p.dronetargetpx);
                        buff.Write(p.dronetargetpz);
                        buff.Write(p.droneTheta);
                        buff.WriteRangedInteger(0, 2, p.droneState);
                        buff.Write(p.teleportCharging);
                    }//End of if player is in same zone and is not recipient player
                }//End of foreach player
                netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.UnreliableInOrder13);
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Exception sending other player position update to player " + playerList[recipientID].name);
            }
        }
    }//End of SendPlayerPositionUpdate

    /// <summary>
    /// Status counterpart of SendPlayerPositionUpdates on the 1000 ms tick.
    /// </summary>
    public static void SendPlayerStatusUpdates()
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Connected)
            {
                SendPlayerStatusUpdate(i);
            }//End of server sends information to client.
        }
    }//End of SendPlayerStatusUpdates

    /// <summary>
    /// Same count rule as SendPlayerPositionUpdate; each other player gets six ranged health values
    /// on UnreliableInOrder14.
    /// </summary>
    public static void SendPlayerStatusUpdate(int recipientID)
    {
        int zoneID = playerList[recipientID].zoneID;
        int numPlayersInZone = GetNumberOfPlayersInZone(zoneID);

        //Don't send if no other players in zone, otherwise will send numPlayersInZone - 1 players
        if (numPlayersInZone > 1)
        {
            try
            {
                NetBuffer buff = netServer.CreateBuffer();
                buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerStatusUpdate);
                buff.WriteRangedInteger(0, 128, numPlayersInZone - 1);

                foreach (Player p in playerList)
                {
                    //If player is active and in the same zone as recipient player and the player IDs are not the same
                    if (p.active && p.zoneID == zoneID && p.id != recipientID)
                    {
                        buff.WriteRangedInteger(0, 128, p.id);
                        buff.WriteRangedInteger(healthMin, healthMax, p.currentShield);
                        buff.WriteRangedInteger(healthMin, healthMax, p.maxShield);
                        buff.WriteRangedInteger(healthMin, healthMax, p.currentArmor);
                        buff.WriteRangedInteger(healthMin, healthMax, p.maxArmor);
                        buff.WriteRangedInteger(healthMin, healthMax, p.currentHull);
                        buff.WriteRangedInteger(healthMin, healthMax, p.maxHull);
                    }//End of if player is in same zone and is not recipient player
                }//End of foreach player
                netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.UnreliableInOrder14);
            }
            catch
            {
                Globals.refToMain.WriteToErrorLog(" *Exception sending other player status update message to player " + playerList[recipientID].name);
            }
        }
    }//End of SendPlayerStatusUpdate

    /// <summary>
    /// Goes to every active player, sender included, unreliably, so a lost chat line is not resent.
    /// </summary>
    public static void SendChatMessage(int pid, string name, string message)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.chatMessage);
                    buff.WriteRangedInteger(0, 128, pid);
                    buff.Write(name);
                    buff.Write(message);
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.Unreliable);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending chat message to " + playerList[i].name);
                }
            }//End of if player is active
        }//End of send to each player.
    }//End of SendChatMessage

    /// <summary>
    /// The entry count is written as a full int. Each entry has name, level (0–256), kills and
    /// arenaScore, taken from LeaderBoard's own list rather than from playerList.
    /// </summary>
    public static void SendLeaderBoardReply(int playerID)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.leaderBoardReply);
            //Write number of players (for iteration)
            int num = LeaderBoard.playerList.Count;
            buff.Write(num);
            for (int i = 0; i < num; i++)
            {
                buff.Write(LeaderBoard.playerList[i].name);
                buff.WriteRangedInteger(0, 256, LeaderBoard.playerList[i].level);
                buff.Write(LeaderBoard.playerList[i].kills);
                buff.Write(LeaderBoard.playerList[i].arenaScore);
            }//End of for
            netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending leader board reply to " + playerList[playerID].name);
        }
    }//End of SendLeaderBoardReply

    /// <summary>
    /// Every active player receives the death with its bounty and position, not only players in the
    /// victim's zone.
    /// </summary>
    public static void SendPlayerDiedMessage(string victim, string killer, int bounty, int px, int pz)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerDied);
                    buff.Write(victim);
                    buff.Write(killer);
                    buff.Write(bounty);
                    buff.WriteRangedInteger(zoneMin, zoneMax, px);
                    buff.WriteRangedInteger(zoneMin, zoneMax, pz);
                    buff.Write(false);// the client reads whether the killer was infected; this server tracks no infection
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending death message to " + playerList[i].netConnection);
                }
            }//End of if player is active
        }//End of for
    }//End of SendPlayerDiedMessage

    /// <summary>
    /// 128 is the top of the 0–128 range used for player IDs and lies above every slot index 0–31,
    /// so it cannot collide with a player.
    /// </summary>
    public static void BroadCast(string message)
    {
        //This is the id of the Server console.
        SendChatMessage(128, "Server Console", message);
    }//End of BroadCast method

    /// <summary>
    /// Zeroes all 28 counters, then adds one for each active slot in its zone; an active slot's
    /// zoneID indexes the array directly, so it must be 0–27.
    /// </summary>
    public static void UpdatePlayersInEachZoneCount()
    {
        for (int i = 0; i < playersInEachZoneCount.Length; i++)
        {
            playersInEachZoneCount[i] = 0;
        }

        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active)
            {
                playersInEachZoneCount[playerList[i].zoneID]++;
            }
        }
    }//End of UpdatePlayersInEachZoneCount

    /// <summary>
    /// Recounts on every request, then writes all 28 counts as 0–64 values, sent unreliably to the
    /// requester.
    /// </summary>
    public static void SendPlayersInEachZoneReply(int recipientID)
    {
        UpdatePlayersInEachZoneCount();
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.playersInEachZoneReply);

            for (int i = 0; i < playersInEachZoneCount.Length; i++)
            {
                buff.WriteRangedInteger(0, 64, playersInEachZoneCount[i]);
            }//End of for
            netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.Unreliable);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending players in each zone reply to player " + playerList[recipientID].name);
        }
    }//End of SendPlayersInEachZoneReply

    /// <summary>
    /// Invites by name. An unknown name gets a rejection signed "Server"; otherwise the name is
    /// resolved to a slot case-insensitively and the invite is forwarded with the sender's ID and
    /// name.
    /// </summary>
    public static void ParseSquadronInviteMsg()
    {
        try
        {
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            string recipientName = netServerBuffer.ReadString();

            // ReadRangedInteger(0, 128) never yields a negative, but it can yield 32–128, beyond
            // the 32 slots, and this check rejects those values.
            if (senderPID < 0 || senderPID >= playerList.Count)
            {
                Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron invite message.");
            }
            else if(PlayerExists(recipientName) == false)
            {
                SendSquadronInviteRejectMsg(senderPID, "Server", " Player does not exist.");
            }
            else
            {
                int recpid = GetPlayerPID(recipientName);
                SendSquadronInviteMsg(senderPID, recpid);
            }//End of if error checks
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron invite message.");
        }//End of try catch
    }//End of ParseSquadronInviteMsg

    /// <summary>
    /// Forwards the sender's ID and stored name to the invited player.
    /// </summary>
    public static void SendSquadronInviteMsg(int pidFrom, int pidTo)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronInvite);
            buff.WriteRangedInteger(0, 128, pidFrom);
            buff.Write(playerList[pidFrom].name);
            netServer.SendMessage(buff, playerList[pidTo].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending squadron invite from player " + playerList[pidFrom].name + " to player " + playerList[pidTo].name);
        }
    }//End of SendSquadronInviteMsg

    /// <summary>
    /// Forwards an acceptance from the first ID to the second after both pass the slot range check.
    /// </summary>
    public static void ParseSquadronInviteAcceptMsg()
    {
        try
        {
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            int recipientPID = netServerBuffer.ReadRangedInteger(0, 128);

            if (senderPID < 0 || senderPID >= playerList.Count || recipientPID < 0 || recipientPID >= playerList.Count)
            {
                Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron accept message.");
            }
            else
            {
                SendSquadronInviteAcceptMsg(senderPID, recipientPID);
            }//End of if error checks
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron accept message.");
        }//End of try catch
    }//End of ParseSquadronInviteAcceptMsg

    public static void SendSquadronInviteAcceptMsg(int pidFrom, int pidTo)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronInviteAccept);
            buff.WriteRangedInteger(0, 128, pidFrom);
            buff.Write(playerList[pidFrom].name);
            netServer.SendMessage(buff, playerList[pidTo].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending squadron accept from player " + playerList[pidFrom].name + " to player " + playerList[pidTo].name);
        }
    }//End of SendSquadronInviteAcceptMsg

    /// <summary>
    /// The rejection goes to recipientPID and names the sender; the reason text is passed through
    /// unchanged.
    /// </summary>
    public static void ParseSquadronInviteRejectMsg()
    {
        try
        {
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            int recipientPID = netServerBuffer.ReadRangedInteger(0, 128);
            string reason = netServerBuffer.ReadString();

            if (senderPID < 0 || senderPID >= playerList.Count || recipientPID < 0 || recipientPID >= playerList.Count)
            {
                Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron reject message.");
            }
            else
            {
                SendSquadronInviteRejectMsg(recipientPID, playerList[senderPID].name, reason);
            }//End of if error checks
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron reject message.");
        }//End of try catch
    }//End of ParseSquadronInviteRejectMsg

    /// <summary>
    /// name is the rejecting player, or "Server" when the invited name does not exist.
    /// </summary>
    public static void SendSquadronInviteRejectMsg(int pidTo, string name, string reason)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronInviteDeny);
            buff.Write(name);
            buff.Write(reason);
            netServer.SendMessage(buff, playerList[pidTo].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending squadron reject message to " + playerList[pidTo].name);
        }
    }//End of SendSquadronInviteRejectMsg

    /// <summary>
    /// Tells recipientPID that newPlayerPID joined, including the new player's stored name.
    /// </summary>
    public static void ParseSquadronPlayerJoinedMsg()
    {
        try
        {
            int recipientPID = netServerBuffer.ReadRangedInteger(0, 128);
            int newPlayerPID = netServerBuffer.ReadRangedInteger(0, 128);

            if (recipientPID < 0 || recipientPID >= playerList.Count || newPlayerPID < 0 || newPlayerPID >= playerList.Count)
            {
                Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron player joined message.");
            }
            else
            {
                SendSquadronPlayerJoinedMsg(recipientPID, newPlayerPID);
            }//End of if error checks
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron player joined message.");
        }//End of try catch
    }//End of ParseSquadronPlayerJoinedMsg

    public static void SendSquadronPlayerJoinedMsg(int recipientID, int newPlayerID)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronPlayerJoined);
            buff.WriteRangedInteger(0, 128, newPlayerID);
            buff.Write(playerList[newPlayerID].name);
            netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending squadron player joined message to " + playerList[recipientID].name);
        }
    }//End of SendSquadronPlayerJoinedMsg

    /// <summary>
    /// The field order is recipient then sender, the same order ParseSquadronChatMsg uses.
    /// </summary>
    public static void ParseSquadronPlayerLeftMsg()
    {
        try
        {
            int recipientPID = netServerBuffer.ReadRangedInteger(0, 128);
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);

            if (recipientPID < 0 || recipientPID >= playerList.Count || senderPID < 0 || senderPID >= playerList.Count)
            {
                Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron player left message.");
            }
            else
            {
                SendSquadronPlayerLeftMsg(recipientPID, senderPID);
            }//End of if error checks
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron player joined message.");
        }//End of try catch
    }//End of ParseSquadronPlayerLeftMsg

    public static void SendSquadronPlayerLeftMsg(int recipientID, int senderID)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronPlayerLeft);
            buff.WriteRangedInteger(0, 128, senderID);
            netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending squadron player left message to " + playerList[recipientID].name);
        }
    }//End of SendSquadronPlayerLeftMsg

    /// <summary>
    /// Only the recipient is range-checked here; the sender's name is looked up by slot in
    /// SendSquadronChatMsg.
    /// </summary>
    public static void ParseSquadronChatMsg()
    {
        try
        {
            int recipientPID = netServerBuffer.ReadRangedInteger(0, 128);
            int senderPID = netServerBuffer.ReadRangedInteger(0, 128);
            string message = netServerBuffer.ReadString();

            if (recipientPID < 0 || recipientPID >= playerList.Count)
            {
                Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron chat message.");
            }
            else
            {
                SendSquadronChatMsg(recipientPID, senderPID, message);
            }//End of if error checks
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Recieved invalid squadron chat message.");
        }//End of try catch
    }//End of ParseSquadronChatMsg

    /// <summary>
    /// The sender is identified to the recipient by stored name, not by ID.
    /// </summary>
    public static void SendSquadronChatMsg(int recipientID, int senderID, string message)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.squadronChat);
            buff.Write(playerList[senderID].name);
            buff.Write(message);
            netServer.SendMessage(buff, playerList[recipientID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending squadron chat message to " + playerList[recipientID].name);
        }
    }//End of SendSquadronChatMsg

    /// <summary>
    /// Broadcast form. While the arena is in progress, the seconds count down to its end; otherwise
    /// they count down to its start. Only active slots with a Connected status receive it.
    /// </summary>
    public static void SendArenaUpdate(int seconds)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Connected)
            {
                if (Arena.arenaPhase == ArenaPhase.inProgress)
                {
                    SendArenaEndMsg(seconds, i);
                }
                else
                {
                    SendArenaBeginMsg(seconds, i);
                }
            }//End of if connected correctly
        }
    }//End of SendArenaUpdate

    /// <summary>
    /// Single-player form with the same phase test, used when a player joins.
    /// </summary>
    public static void SendArenaUpdate(int seconds, int playerID)
    {
        if (playerList[playerID].active && playerList[playerID].netConnection.Status == NetConnectionStatus.Connected)
        {
            if (Arena.arenaPhase == ArenaPhase.inProgress)
            {
                SendArenaEndMsg(seconds, playerID);
            }
            else
            {
                SendArenaBeginMsg(seconds, playerID);
            }
        }//End of if connected correctly
    }//End of SendArenaUpdate

    /// <summary>
    /// The seconds value is written as a full int.
    /// </summary>
    public static void SendArenaBeginMsg(int secondsUntilArenaBegins, int playerID)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.arenaBeginMsg);
            buff.Write(secondsUntilArenaBegins);
            netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending Arena Begin Msg to " + playerList[playerID].name);
        }
    }//End of SendArenaBeginMsg

    public static void SendArenaEndMsg(int secondsUntilArenaEnds, int playerID)
    {
        try
        {
            NetBuffer buff = netServer.CreateBuffer();
            buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.arenaEndMsg);
            buff.Write(secondsUntilArenaEnds);
            netServer.SendMessage(buff, playerList[playerID].netConnection, NetChannel.ReliableUnordered);
        }
        catch
        {
            Globals.refToMain.WriteToErrorLog(" *Exception sending Arena End Msg to " + playerList[playerID].name);
        }
    }//End of SendArenaEndMsg

    /// <summary>
    /// A negative playerID means no winner and sends "none" in place of a name. The ID itself is
    /// written as a full int, so -1 can be carried.
    /// </summary>
    public static void SendArenaWinnerMsg(int playerID)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].active && playerList[i].netConnection.Status == NetConnectionStatus.Connected)
            {
                try
                {
                    NetBuffer buff = netServer.CreateBuffer();
                    buff.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.arenaWinnerMsg);
                    buff.Write(playerID);
                    if (playerID < 0)
                    {
                        buff.Write("none");
                    }
                    else
                    {
                        buff.Write(playerList[playerID].name);
                    }
                    netServer.SendMessage(buff, playerList[i].netConnection, NetChannel.ReliableUnordered);
                }
                catch
                {
                    Globals.refToMain.WriteToErrorLog(" *Exception sending Arena Winner Msg.");
                }
            }//End of if connected correctly
        }//End of for
    }//End of SendArenaWinnerMsg

    /// <summary>
    /// Returns 0 for any zone outside ZoneManager.zoneList, including -1, so the callers' "more
    /// than one player" checks send nothing for such zones.
    /// </summary>
    public static int GetNumberOfPlayersInZone(int queryZone)
    {
        if (queryZone < 0 || queryZone >= ZoneManager.zoneList.Length)
        {
            return 0;
        }

        int num = 0;
        foreach (Player p in playerList)
        {
            if (p.active && p.zoneID == queryZone)
            {
                num++;
            }
        }//End of for
        return num;
    }//End of GetNumberOfPlayersInZone

    /// <summary>
    /// Counts active slots; used by the login capacity checks and the advertise message.
    /// </summary>
    public static int GetNumberOfPlayersOnline()
    {
        int num = 0;
        foreach (Player p in playerList)
        {
            if (p.active)
            {
                num++;
            }
        }//End of for
        return num;
    }//End of GetNumberOfPlayersOnline

    /// <summary>
    /// Case-insensitive, and it includes inactive slots.
    /// </summary>
    public static bool PlayerExists(string name)
    {
        foreach (Player p in playerList)
        {
            if (p.name.ToLower() == name.ToLower())
            {
                return true;
            }
        }
        return false;
    }//End of PlayerExists

    /// <summary>
    /// Case-insensitive match over all slots, active or not; the first match wins and -1 means
    /// none.
    /// </summary>
    public static int GetPlayerPID(string name)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].name.ToLower() == name.ToLower())
            {
                return i;
            }
        }
        return -1;
    }//End of GetPlayerPID

    /// <summary>
    /// Case-insensitive like GetPlayerPID; returns 0 when no slot matches.
    /// </summary>
    public static ulong GetPlayerSteamID(string name)
    {
        foreach (Player p in playerList)
        {
            if (p.name.ToLower() == name.ToLower())
            {
                return p.steamID;
            }
        }
        return 0;
    }//End of GetPlayerSteamID
}//End of GALLAVOServer class
