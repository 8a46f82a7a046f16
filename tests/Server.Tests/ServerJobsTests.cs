/*
 * Drives a running game server from xUnit in two ways. The window's private handlers are found by
 * reflection and run on the window's thread through fixture.OnForm, and TestClient connections
 * exchange Lidgren messages like game clients. Results are checked in the form's controls, in the
 * files under Globals.IOPath, in static server state such as GALLAVOServer.playerList, and in the
 * master server's list. All tests share one server through the "Server" collection, which xUnit
 * runs one test at a time. Tests that change shared settings or ban lists put them back, with
 * finally blocks or later commands, so the tests after them can still log in.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Lidgren.Network;
using Xunit;

/// <summary>
/// The server's jobs, run as the operator (through the handlers the window's controls call, on the
/// window's thread) and as game clients (TestClient) would run them.
/// </summary>
[Collection("Server")]
public class ServerJobsTests
{
    /// <summary>
    /// The one server fixture that xUnit hands to every test in the "Server" collection; it owns
    /// mainForm and runs code on its thread.
    /// </summary>
    private readonly ServerFixture fixture;
    /// <summary>
    /// Seeded from the clock so each run starts from a different number; account folders are named
    /// by this ID (see the Accounts check in the login test), so fresh IDs keep a run from loading
    /// accounts an earlier run saved.
    /// </summary>
    private static ulong nextSteamID = (ulong)DateTime.UtcNow.Ticks;

    public ServerJobsTests(ServerFixture fixture)
    {
        this.fixture = fixture;
    }

    /// <summary>
    /// Pre-increment, so the seed itself is never handed out: a seed of 1000 yields 1001, then
    /// 1002.
    /// </summary>
    private static ulong NewSteamID()
    {
        return ++nextSteamID;
    }

    /// <summary>
    /// Returns the whole text of a server data file, so tests assert on what was persisted rather
    /// than on memory. folder may itself be a nested path such as Accounts/&lt;id&gt;, which
    /// Path.Combine joins.
    /// </summary>
    private static string DataFile(string folder, string name)
    {
        return File.ReadAllText(Path.Combine(Globals.IOPath, folder, name));
    }

    /// <summary>
    /// Reads a form field by name, public or private, so tests reach controls the form does not
    /// expose. A wrong name leaves GetField null and GetValue then throws; a wrong T fails the
    /// cast. Only reading the field is safe off the window's thread, so callers wrap property
    /// access in OnForm.
    /// </summary>
    private T Control<T>(string field)
    {
        return (T)typeof(MainForm).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(fixture.mainForm);
    }

    /// <summary>
    /// Calls the handler a control calls, on the window's thread.
    /// </summary>
    private void Click(string handler)
    {
        // Only non-public instance methods are searched, which matches the form's event handlers.
        MethodInfo m = typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance);
        // Handlers take (sender, EventArgs); null and EventArgs.Empty are enough for those used
        // here. OnForm waits until the handler has returned.
        fixture.OnForm(() => m.Invoke(fixture.mainForm, new object[] { null, EventArgs.Empty }));
    }

    /// <summary>
    /// Types a command into the console box, sends it and returns what the result label says.
    /// </summary>
    private string Console(string command)
    {
        // The three steps run in order: text in, send, then read the label the send handler just
        // set.
        fixture.OnForm(() => Control<TextBox>("commandTextBox").Text = command);
        Click("CommandSendButton_Click");
        return fixture.OnForm(() => Control<Label>("commandResultLabel").Text);
    }

    /// <summary>
    /// Selects an entry of a list box; a handler that finds nothing selected opens a message box.
    /// </summary>
    private void Select(string listBox, string item)
    {
        // Assigning an item the box does not hold leaves SelectedIndex at -1. The assert then
        // fails the test at once instead of letting the next handler open a message box that would
        // block.
        fixture.OnForm(() => Control<ListBox>(listBox).SelectedItem = item);
        // Catches a list that stores the entry differently, for instance lowercased, before any
        // handler runs.
        Assert.NotEqual(-1, fixture.OnForm(() => Control<ListBox>(listBox).SelectedIndex));
    }

    private bool Listed(string listBox, string item)
    {
        // Items.Contains uses string equality, so the case must match: the reserve and ban lists
        // show names lowercased, which is why tests look for "console pilot".
        return fixture.OnForm(() => Control<ListBox>(listBox).Items.Contains(item));
    }

    /// <summary>
    /// Downloads the master server's list as plain text. Tests search it for "name,ip," fragments
    /// to see whether this server is advertised.
    /// </summary>
    private static string MasterServerList()
    {
        using (WebClient web = new WebClient())
        {
            return web.DownloadString("http://lobby.example/serverlist?action=getlist");
        }
    }

    [Fact]
    public void ConsoleCommandsReachTheServer()
    {
        using (TestClient client = new TestClient())
        {
            // The console commands below need at least one player online to check the chat relay
            // and the kick.
            client.Join("Console Pilot", NewSteamID(), 0);

            Assert.Equal("command sent", Console("say hello pilots"));
            // Chat arrives on the client as message type 20; fields are read back in the order
            // they were written.
            NetBuffer chat = client.Receive(20);
            // The sender field reads 128, the top of its range and so no player slot, next to the
            // name "Server Console".
            Assert.Equal(128, chat.ReadRangedInteger(0, 128));
            Assert.Equal("Server Console", chat.ReadString());
            // The text comes back with a space after its last word.
            Assert.Equal("hello pilots ", chat.ReadString());

            Console("reserve Console Pilot");
            // The name is stored lowercased: "Console Pilot" appears as "console pilot" both in
            // the file and in the list box.
            Assert.Contains("console pilot", DataFile("ServerConfig", "ReserveList.txt"));
            Assert.True(Listed("lBoxReserveList", "console pilot"));
            Console("unreserve Console Pilot");
            Assert.DoesNotContain("console pilot", DataFile("ServerConfig", "ReserveList.txt"));
            Assert.False(Listed("lBoxReserveList", "console pilot"));

            // Bans of a name and an IP that nobody online holds only touch the lists and their
            // files.
            Console("banplayer Nobody");
            Console("banip 10.9.8.7");
            Assert.Contains("nobody", DataFile("ServerConfig", "BannedNames.txt"));
            Assert.Contains("10.9.8.7", DataFile("ServerConfig", "BannedIPs.txt"));
            Console("unbanplayer Nobody");
            Console("unbanip 10.9.8.7");
            Assert.DoesNotContain("nobody", DataFile("ServerConfig", "BannedNames.txt"));
            // A name written to the file by hand, in capitals, is unbanned too.
            File.AppendAllText(Path.Combine(Globals.IOPath, "ServerConfig", "BannedNames.txt"), "Rogue\n");
            // Reloads the ban list from the file so the hand-written "Rogue" line is in memory
            // before it is unbanned.
            BanList.Initialize();
            Console("unbanplayer Rogue");
            Assert.DoesNotContain("Rogue", DataFile("ServerConfig", "BannedNames.txt"));
            // Checks the IP unban from above; it was left until after the name cases.
            Assert.DoesNotContain("10.9.8.7", DataFile("ServerConfig", "BannedIPs.txt"));

            // Kept so the rename can be undone at the end of this block; ServerConfig.txt and the
            // master list would otherwise keep the test name.
            string name = Globals.serverName;
            Console("servername Console Test Server");
            Assert.Equal("Console Test Server", fixture.OnForm(() => Control<TextBox>("tBoxServerName").Text));
            // The saved config starts with the name entry, so the new name is on its first line.
            Assert.StartsWith("name Console Test Server", DataFile("ServerConfig", "ServerConfig.txt"));
            Assert.Contains("Console Test Server,127.0.0.1,", MasterServerList());
            Console("servername " + name);

            Console("maxplayers 9");
            Assert.Equal(9, Globals.maxPlayers);
            // The console command also updates the combo box, so the form and Globals stay in
            // step.
            Assert.Equal("9", fixture.OnForm(() => Control<ComboBox>("cBoxMaxPlayers").SelectedItem));
            // 3 has no entry in the box: Apply answers "Invalid max player limit!" and falls back to 8.
            Console("maxplayers 3");
            MethodInfo apply = typeof(MainForm).GetMethod("buttonApplyChanges_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            // BeginInvoke and not OnForm: Apply opens a modal message box for the bad value, and a
            // call that waits for the handler would wait on that box forever. The call is queued,
            // and the test returns to watch for the box.
            fixture.mainForm.BeginInvoke((Action)(() => apply.Invoke(fixture.mainForm, new object[] { null, EventArgs.Empty })));
            // Index 0 is the main window, so a second open form means the message box is up.
            TestClient.WaitFor(() => fixture.OnForm(() => Application.OpenForms.Count) > 1, "message box");
            fixture.OnForm(() => Application.OpenForms[1].Close());
            Assert.Equal(8, Globals.maxPlayers);
            // Puts the default back for later tests.
            Console("maxplayers 8");

            Console("serverip 127.0.0.1");
            // With a fixed address the master list shows it between commas.
            Assert.Contains(",127.0.0.1,", MasterServerList());
            // Back to automatic detection, the setting later tests expect.
            Console("serverip auto");

            Console("kickplayer Console Pilot");
            // Both the Lidgren connection and the server's slot must be gone. The connection can
            // close before the server marks the slot free.
            TestClient.WaitFor(() => client.net.Status == NetConnectionStatus.Disconnected);
            TestClient.WaitFor(() => !GALLAVOServer.playerList[client.playerID].active);
            // The slot was taken away by the kick, so the client no longer points at it.
            client.playerID = -1;

            using (TestClient cheat = new TestClient())
            {
                cheat.Join("Cheat", NewSteamID(), 0);
                // Banning an online player by name also bans the address it is connected from.
                Console("banplayer Cheat");
                TestClient.WaitFor(() => !GALLAVOServer.playerList[cheat.playerID].active);
                cheat.playerID = -1;
            }
            bool listed = Listed("lBoxIpBanList", "127.0.0.1");
            Console("unbanip 127.0.0.1");
            Console("unbanplayer Cheat");
            Assert.True(listed);

            int pool = cgNEATManager.maxSpawningPoolID;
            // Places one known genome in the archive as cppn0.txt, overwriting any file already
            // there.
            File.Copy(Path.Combine(Globals.IOPath, "SpawningPool", "cppn10.txt"), Path.Combine(Globals.IOPath, "Archive", "cppn0.txt"), true);
            // The archive counter of 1 matches the one file just placed.
            cgNEATManager.nextArchiveID = 1;
            Console("movearchivetospawningpool");
            // The archived genome gets the next pool number: with maxSpawningPoolID 10 it lands as
            // cppn11.txt and cgNEAT.txt records maxSpawningPoolID 11.
            Assert.True(File.Exists(Path.Combine(Globals.IOPath, "SpawningPool", "cppn" + (pool + 1) + ".txt")));
            Assert.Contains("maxSpawningPoolID " + (pool + 1), DataFile("cgNEAT", "cgNEAT.txt"));

            // Unknown commands are answered in the result label rather than ignored.
            Assert.Equal("invalid command", Console("frobnicate"));
        }
    }

    [Fact]
    public void KillAndStartRestartTheServerAndClosingSavesAndStops()
    {
        // kill stops the server thread; Join waits up to 10 s and returns false if it is still
        // running.
        Console("kill");
        Assert.True(GALLAVOServer.serverThread.Join(10000));
        // start creates a new server thread, which is why serverThread is read again afterwards.
        Assert.Equal("command sent", Console("start"));
        Assert.True(GALLAVOServer.serverThread.IsAlive);
        using (TestClient client = new TestClient())
        {
            // A full join proves the restarted server accepts players, not just that its thread
            // runs.
            client.Join("Restart Pilot", NewSteamID(), 0);
        }

        // What the window does when it closes, then the restart Apply Changes makes.
        File.Delete(Path.Combine(Globals.IOPath, "cgNEAT", "cgNEAT.txt"));
        // The handler is called directly, so the window stays open for the other tests while the
        // save and stop it performs still happen.
        MethodInfo closing = typeof(MainForm).GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance);
        // Cancel is false, as for a close the user asked for.
        fixture.OnForm(() => closing.Invoke(fixture.mainForm, new object[] { null, new FormClosingEventArgs(CloseReason.UserClosing, false) }));
        // The file was deleted first, so finding it again proves the closing handler wrote it.
        Assert.Contains("nextCPPNID", DataFile("cgNEAT", "cgNEAT.txt"));
        Assert.True(GALLAVOServer.serverThread.Join(10000));
        // After closing, the master list no longer carries this server's address.
        Assert.DoesNotContain(",127.0.0.1,", MasterServerList());
        // The server is started again, then the arena, so later tests find both running.
        GALLAVOServer.Initialize();
        Arena.Initialize();
        Assert.True(GALLAVOServer.serverThread.IsAlive);
    }

    [Fact]
    public void MainTabListsKeepTheirEntriesInTheirFiles()
    {
        fixture.OnForm(() =>
        {
            // These public methods touch the list boxes, so they run on the window's thread.
            fixture.mainForm.ReservePlayer("Main Tab Pilot");
            fixture.mainForm.BanPlayer("Main Tab Cheat");
            fixture.mainForm.BanIp("10.7.7.7");
        });
        // Reloading both lists from their files shows the entries were saved, not only held in
        // memory.
        BanList.Initialize();
        ReserveList.Initialize();
        Assert.True(ReserveList.PlayerIsOnReserveList("Main Tab Pilot"));
        Assert.True(BanList.PlayerIsOnBanList("Main Tab Cheat"));
        Assert.True(BanList.IPIsOnBanList("10.7.7.7"));

        // The boxes show names lowercased, so the lowercase text is selected.
        Select("lBoxReserveList", "main tab pilot");
        Click("RemoveSelectedNameFromReserveList");
        Select("lBoxBanList", "main tab cheat");
        Click("RemoveSelectedNameFromBanList");
        Select("lBoxIpBanList", "10.7.7.7");
        Click("RemoveSelectedIpFromBanList");
        // Reloaded again so the removals are checked in the files too.
        BanList.Initialize();
        ReserveList.Initialize();
        Assert.False(ReserveList.PlayerIsOnReserveList("Main Tab Pilot"));
        Assert.False(BanList.PlayerIsOnBanList("Main Tab Cheat"));
        Assert.False(BanList.IPIsOnBanList("10.7.7.7"));
    }

    [Fact]
    public void PlayersOnlineListKicksAndBans()
    {
        try
        {
        using (TestClient client = new TestClient())
        {
            client.Join("Listed Pilot", NewSteamID(), 0);
            // Fills the online list from the server's players; names keep their case here, unlike
            // the reserve and ban boxes.
            Click("UpdatePlayerListTextBox");
            Select("lBoxPlayerList", "Listed Pilot");
            // Reserving from the online list uses the selection just made.
            Click("AddSelectedPlayerToReserveList");
            Assert.True(ReserveList.PlayerIsOnReserveList("Listed Pilot"));

            // One handler kicks the selected player and bans both its name and its address.
            Click("KickAndBanSelectedPlayer");
            TestClient.WaitFor(() => client.net.Status == NetConnectionStatus.Disconnected);
            TestClient.WaitFor(() => !GALLAVOServer.playerList[client.playerID].active);
            client.playerID = -1;
            Assert.True(BanList.PlayerIsOnBanList("Listed Pilot"));
            Assert.True(BanList.IPIsOnBanList("127.0.0.1"));
            Assert.True(Listed("lBoxIpBanList", "127.0.0.1"));
        }
        }
        finally
        {
            BanList.UnBanName("Listed Pilot");
            BanList.UnBanIP("127.0.0.1");
            ReserveList.RemovePlayerFromReserveList("Listed Pilot");
        }
    }

    [Fact]
    public void StatusPlayersAndCgNeatTabsReport()
    {
        ulong id = NewSteamID();
        using (TestClient client = new TestClient())
        {
            client.Join("Stats Pilot", id, 0);

            // The three refreshes may fill their boxes later, so each is waited for instead of
            // read once.
            Click("RefreshStatusButton_Click");
            Click("RefreshPlayersButton_Click");
            Click("refreshNEATButton_Click");
            TestClient.WaitFor(() => fixture.OnForm(() => fixture.mainForm.statusTextBox.Text).Contains("0 Cygnus Alpha"));
            TestClient.WaitFor(() => fixture.OnForm(() => fixture.mainForm.playersTextBox.Text).Contains("Stats Pilot  [1]"));
            TestClient.WaitFor(() => fixture.OnForm(() => fixture.mainForm.cgNeatTextBox.Text).StartsWith("cgNEAT Status"));
        }

        Click("playerStatsButton_Click");
        // The stats file writes names with underscores for spaces: "Stats Pilot" becomes
        // "Stats_Pilot".
        Assert.Contains("Stats_Pilot level: 1", DataFile("Stats", "playerStats.txt"));

        Click("cgNEATStatsButton_Click");
        // Every test account is below level 21, and each is counted only when it loads.
        TestClient.WaitFor(() => fixture.OnForm(() => fixture.mainForm.cgNeatTextBox.Text).Contains("Level 1-20: " + Directory.GetDirectories(Path.Combine(Globals.IOPath, "Accounts")).Length));

        // An automatic address is set so the advertised entry can be matched against 127.0.0.1.
        Console("serverip auto");
        // Advertising posts the current name and address to the master list.
        Click("advertiseButton_Click");
        Assert.Contains(Globals.serverName + ",127.0.0.1,0,", MasterServerList());
    }

    [Fact]
    public void LoginRefusesEachCaseAndAcceptsTheRest()
    {
        ulong id = NewSteamID();
        string reply;
        using (TestClient first = new TestClient())
        using (TestClient second = new TestClient())
        {
            int max = Globals.maxPlayers;
            try
            {
                // With no room at all every login is refused as full.
                Globals.maxPlayers = 0;
                first.Login("Login Pilot", id, out reply);
                Assert.Equal(" server is full.", reply);

                // With every slot counted as reserved, a player not on the reserve list is turned
                // away with the reserved-slots reply.
                Globals.maxPlayers = Globals.reserveSlots;
                first.Login("Login Pilot", id, out reply);
                Assert.Equal(" server is full, only reserved slots are open.", reply);
                // Once on the reserve list the same login is accepted; Login returns 1, and the
                // reply is shown if the assert fails.
                ReserveList.AddPlayerToReserveList("Login Pilot");
                Assert.True(first.Login("Login Pilot", id, out reply) == 1, reply);
            }
            finally
            {
                // Restores the reserve list and player limit even when an assert above failed.
                ReserveList.RemovePlayerFromReserveList("Login Pilot");
                Globals.maxPlayers = max;
            }

            // A banned name is refused before any account is loaded; the ban is lifted in finally
            // so the later steps can log in.
            BanList.BanPlayer("Login Pilot");
            try
            {
                first.Login("Login Pilot", id, out reply);
                Assert.Equal(" that name is banned from this server.", reply);
            }
            finally
            {
                BanList.UnBanName("Login Pilot");
            }

            // The same for a banned address, which every TestClient here connects from.
            BanList.BanIP("127.0.0.1");
            try
            {
                first.Login("Login Pilot", id, out reply);
                Assert.Equal(" that IP is banned from this server.", reply);
            }
            finally
            {
                BanList.UnBanIP("127.0.0.1");
            }

            // A client version the server does not accept is refused; only the start of the reply
            // is fixed.
            first.Login("Login Pilot", id, out reply, 1.0f);
            Assert.StartsWith(" wrong version", reply);

            // A full join returns the message of the day the server sends.
            Assert.Equal(GALLAVOServer.motd, first.Join("Login Pilot", id, 0));
            // The join is announced to every player online, the new one too.
            Assert.Equal(first.playerID, first.Receive(17).ReadRangedInteger(0, 128));
            // The account folder is named by the login ID and exists once the join finishes.
            Assert.True(Directory.Exists(Path.Combine(Globals.IOPath, "Accounts", id.ToString())));
            // A second login with an ID already online is refused while the first connection holds
            // it.
            second.Login("Login Pilot", id, out reply);
            Assert.Equal(" account already logged in", reply);

            second.Join("Second Pilot", NewSteamID(), 0);
            // A later join is announced to players already online, with the new slot and name.
            NetBuffer joined = first.Receive(17);
            Assert.Equal(second.playerID, joined.ReadRangedInteger(0, 128));
            Assert.Equal("Second Pilot", joined.ReadString());
        }
    }

    [Fact]
    public void AccountIsSavedOnLeaveKickAndBackupAndLoadedAtLogin()
    {
        ulong id = NewSteamID();
        string character = Path.Combine("Accounts", id.ToString());
        using (TestClient client = new TestClient())
        {
            client.Join("Saved Pilot", id, 0);
            // The score update carries eleven ints, four uints and a final int. The asserts below
            // show where values land: the third int is credits (4321) and the fifth is alienKills
            // (7).
            NetBuffer scores = client.Message(GALLAVOMessageType.playerScores);
            foreach (int v in new int[] { 500, 3, 4321, 99, 7, 8, 9, 1, 2, 3, 4 })
            {
                scores.Write(v);
            }
            foreach (uint v in new uint[] { 5, 6, 70, 1 })
            {
                scores.Write(v);
            }
            scores.Write(0);
            client.Send(scores);
            // The server applies messages on its own thread, so the test waits for the credits
            // before saving.
            TestClient.WaitFor(() => GALLAVOServer.playerList[client.playerID].credits == 4321);

            // Saves every online player, as a backup does, writing character.txt in the account
            // folder.
            GALLAVOServer.SaveOnlineCharacters();
            Assert.Contains("credits 4321", DataFile(character, "character.txt"));
            client.Leave();
        }

        using (TestClient client = new TestClient())
        {
            // Same ID as before, so the join loads the saved account: credits and alien kills come
            // back from the file.
            client.Join("Saved Pilot", id, 0);
            Assert.Equal(4321, GALLAVOServer.playerList[client.playerID].credits);
            Assert.Equal(7, GALLAVOServer.playerList[client.playerID].alienKills);
            // The kick saves the character again; the file is checked once the slot is free.
            GALLAVOServer.KickPlayer("Saved Pilot");
            TestClient.WaitFor(() => !GALLAVOServer.playerList[client.playerID].active);
            client.playerID = -1;
        }
        Assert.Contains("credits 4321", DataFile(character, "character.txt"));
        Assert.Contains("alienKills 7", DataFile(character, "character.txt"));
    }

    /// <summary>
    /// Reads a full-zone list as the client does: the count, then that many entries.
    /// </summary>
    private static int ReadFullZoneList(NetBuffer b, Action<NetBuffer> readEntry)
    {
        // The wire format is bit-packed and read in order, so every field of every entry must be
        // read; skipping one would shift all later reads.
        int count = b.ReadRangedInteger(0, 128);
        for (int i = 0; i < count; i++)
        {
            // Each entry starts with its index, which the tests do not check.
            b.ReadRangedInteger(0, 128);
            readEntry(b);
        }
        // The count is returned so callers compare it with the server's own list counts.
        return count;
    }

    private static void ReadShip(NetBuffer b, int maxArchetype)
    {
        // Fields are read in the order the server writes them; maxArchetype differs for aliens and
        // pirates, which changes how many bits that field takes.
        b.ReadRangedInteger(0, 1024);
        b.ReadRangedInteger(0, maxArchetype);
        b.ReadBoolean();
        b.ReadRangedInteger(0, 16);
        // This field, written in the range -1 to 1, is never 0.
        Assert.NotEqual(0, b.ReadRangedInteger(-1, 1));
        Assert.InRange(b.ReadRangedInteger(Zone.minOrbitalDistance, Zone.maxOrbitalDistance), Zone.minOrbitalDistance, Zone.maxOrbitalDistance);
        b.ReadRangedInteger(0, 24);
        ReadPosition(b);
    }

    private static void ReadPosition(NetBuffer b)
    {
        // Two coordinates, each bounded by the zone's extent.
        b.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax);
        b.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax);
    }

    [Fact]
    public void JoinSendsTheZoneSnapshotWithCountsEqualToTheLists()
    {
        // Waits until zone 5 has filled all 50 geonoids, so the snapshot for it below has a known
        // length.
        TestClient.WaitFor(() => ZoneManager.zoneList[5].currentGeonoidCount == 50);
        using (TestClient client = new TestClient())
        using (TestClient other = new TestClient())
        {
            client.Join("Snapshot Pilot", NewSteamID(), 0);
            Zone zone = ZoneManager.zoneList[0];
            // A join into zone 0 sends that zone's lists as separate messages; each count must
            // equal the server's current count for the same list.
            Assert.Equal(zone.currentAlienStationCount, ReadFullZoneList(client.Receive(43), b => { b.ReadRangedInteger(0, 1024); ReadPosition(b); }));
            Assert.Equal(zone.currentPirateStationCount, ReadFullZoneList(client.Receive(44), b => { b.ReadRangedInteger(0, 1024); ReadPosition(b); }));
            Assert.Equal(zone.currentAlienCount, ReadFullZoneList(client.Receive(41), b => ReadShip(b, Zone.maxAlienArchetype)));
            Assert.Equal(zone.currentPirateCount, ReadFullZoneList(client.Receive(42), b => ReadShip(b, Zone.maxPirateArchetype)));
            NetBuffer vortex = client.Receive(45);
            ReadPosition(vortex);
            vortex.ReadFloat();
            // The last vortex field lies between 1 and 5.
            Assert.InRange(vortex.ReadRangedInteger(1, 5), 1, 5);
            Assert.NotNull(client.Receive(61));

            // Joining zone 5 adds a geonoid list of the 50 counted above.
            other.Join("Geonoid Pilot", NewSteamID(), 5);
            Assert.Equal(50, ReadFullZoneList(other.Receive(46), b => { b.ReadRangedInteger(0, 1024); Assert.InRange(b.ReadRangedInteger(1, 3), 1, 3); b.ReadRangedInteger(0, 1); ReadPosition(b); }));
        }
    }

    [Fact]
    public void WorldLoopRelaysAndAnswers()
    {
        using (TestClient a = new TestClient())
        using (TestClient b = new TestClient())
        {
            // Both players join zone 1 so each sees the other's updates.
            a.Join("Relay A", NewSteamID(), 1);
            b.Join("Relay B", NewSteamID(), 1);

            NetBuffer m = a.Message(GALLAVOMessageType.playerPositionUpdate);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 1234);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, -4321);
            for (int i = 0; i < 4; i++) m.Write(1.5f);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 0);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 0);
            for (int i = 0; i < 5; i++) m.Write(0f);
            m.WriteRangedInteger(0, 2, 1);
            m.Write(false);
            a.Send(m);
            // Positions go out every 50 ms, so the first may come before the update arrived.
            NetBuffer r = null;
            // Short receives that return null instead of failing let the loop skip position
            // messages sent before the update arrived. It stops at one whose first field is 1,
            // whose slot is a's and whose first coordinate is 1234.
            TestClient.WaitFor(() => { r = b.Receive(11, 100, false); return r != null && r.ReadRangedInteger(0, 128) == 1 && r.ReadRangedInteger(0, 128) == a.playerID && r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax) == 1234; });

            m = a.Message(GALLAVOMessageType.playerStatusUpdate);
            foreach (int v in new int[] { 10, 20, 30, 40, 50, 60 }) m.WriteRangedInteger(0, 512000, v);
            a.Send(m);
            // The same search for the status relay, where 10 is the first of the six values sent.
            TestClient.WaitFor(() => { r = b.Receive(12, 100, false); return r != null && r.ReadRangedInteger(0, 128) == 1 && r.ReadRangedInteger(0, 128) == a.playerID && r.ReadRangedInteger(0, 512000) == 10; });

            m = a.Message(GALLAVOMessageType.playerFired);
            m.Write(1f); m.Write(2f); m.Write(0.5f);
            m.WriteRangedInteger(0, 4, 2);
            m.WriteRangedInteger(0, 32000, 77);
            m.Write(0f); m.Write(0f); m.Write(0f);
            a.Send(m);
            r = b.Receive(14);
            Assert.Equal(a.playerID, r.ReadRangedInteger(0, 128));

            m = a.Message(GALLAVOMessageType.playerFiredWarhead);
            m.WriteRangedInteger(0, 256, 5);
            for (int i = 0; i < 4; i++) m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 100 * i);
            a.Send(m);
            Assert.Equal(a.playerID, b.Receive(15).ReadRangedInteger(0, 128));

            m = a.Message(GALLAVOMessageType.playerDetailedUpdate);
            m.Write("Relay A");
            m.WriteRangedInteger(0, 256, 12);
            m.WriteRangedInteger(0, 128, 1);
            m.WriteRangedInteger(0, 128, 1);
            m.Write(true); m.Write(false); m.Write(false);
            m.Write(0f); m.Write(0f); m.Write(0f);
            a.Send(m);
            r = b.Receive(13);
            Assert.Equal(1, r.ReadRangedInteger(0, 128));
            Assert.Equal(a.playerID, r.ReadRangedInteger(0, 128));
            Assert.Equal("Relay A", r.ReadString());
            Assert.Equal(12, r.ReadRangedInteger(0, 256));

            // A weapon the player found: one of the spawning pool's.
            CPPN c = new CPPN();
            // Genome 10 is loaded from the spawning pool and sent field by field: header, node and
            // connection counts, then each node and connection.
            c.LoadFromSpawningPool(10);
            m = a.Message(GALLAVOMessageType.playerCppnUpdate);
            m.WriteRangedInteger(0, 2, 0);
            m.Write(c.id); m.Write(c.parentID); m.Write(c.generation); m.Write(c.fitness); m.Write(c.shotsFired);
            m.WriteRangedInteger(0, 64, c.nodes.Count);
            m.WriteRangedInteger(0, 64, c.connections.Count);
            foreach (Node n in c.nodes)
            {
                m.WriteRangedInteger(0, 16, n.activationFunction);
                m.Write(n.historicalMarking);
            }
            foreach (Connection n in c.connections)
            {
                m.WriteRangedInteger(0, 64, n.from);
                m.WriteRangedInteger(0, 64, n.to);
                m.Write(n.weight);
                m.Write(n.historicalMarking);
            }
            a.Send(m);
            r = b.Receive(19);
            Assert.Equal(a.playerID, r.ReadRangedInteger(0, 128));
            Assert.Equal(0, r.ReadRangedInteger(0, 2));
            Assert.Equal(c.nodes.Count, r.ReadRangedInteger(0, 64));
            // The server also stores the genome in a's slot 0, the slot number written first.
            TestClient.WaitFor(() => GALLAVOServer.playerList[a.playerID].cppnArray[0].id == c.id);

            m = a.Message(GALLAVOMessageType.playerCppnPartialUpdate);
            m.WriteRangedInteger(0, 2, 0);
            m.Write(0);
            m.Write(0.75f);
            a.Send(m);
            // A partial update for the same slot is relayed on the same message type, 19.
            Assert.Equal(a.playerID, b.Receive(19).ReadRangedInteger(0, 128));

            m = a.Message(GALLAVOMessageType.chatMessage);
            m.Write("hi B");
            a.Send(m);
            r = b.Receive(20);
            Assert.Equal(a.playerID, r.ReadRangedInteger(0, 128));
            Assert.Equal("Relay A", r.ReadString());
            Assert.Equal("hi B", r.ReadString());
            // Chat is relayed to other players and also written to the window's chat log.
            TestClient.WaitFor(() => fixture.OnForm(() => fixture.mainForm.tBoxChatLog.Text).Contains("Relay A said: hi B"));

            m = a.Message(GALLAVOMessageType.squadronInvite);
            m.Write("Relay B");
            a.Send(m);
            // An invite names its target; the target hears from the inviter's slot.
            r = b.Receive(55);
            Assert.Equal(a.playerID, r.ReadRangedInteger(0, 128));
            m = b.Message(GALLAVOMessageType.squadronInviteAccept);
            // Accepting names the inviter by slot, and the inviter then learns the new member's
            // slot and name.
            m.WriteRangedInteger(0, 128, a.playerID);
            b.Send(m);
            r = a.Receive(56);
            Assert.Equal(b.playerID, r.ReadRangedInteger(0, 128));
            Assert.Equal("Relay B", r.ReadString());
            m = b.Message(GALLAVOMessageType.squadronChat, false);
            m.WriteRangedInteger(0, 128, a.playerID);
            m.WriteRangedInteger(0, 128, b.playerID);
            m.Write("squad hi");
            b.Send(m);
            r = a.Receive(60);
            Assert.Equal("Relay B", r.ReadString());
            Assert.Equal("squad hi", r.ReadString());

            m = a.Message(GALLAVOMessageType.weaponDropRequest);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 10);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 20);
            a.Send(m);
            // The weapon drop is answered to the sender only, echoing the requested position 10,
            // 20.
            r = a.Receive(48);
            Assert.Equal(10, r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax));
            Assert.Equal(20, r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax));
            r.ReadInt32(); r.ReadInt32(); r.ReadInt32();
            // The dropped weapon reports between 1 and 64 nodes.
            Assert.InRange(r.ReadRangedInteger(0, 64), 1, 64);

            // Computed first so the board reflects the two players now online.
            LeaderBoard.ComputeLeaderBoard();
            a.Send(a.Message(GALLAVOMessageType.leaderBoardRequest));
            r = a.Receive(50);
            Assert.Equal(2, r.ReadInt32());

            a.Send(a.Message(GALLAVOMessageType.playersInEachZoneRequest));
            r = a.Receive(22);
            // Per-zone counts in zone order: zone 0 holds no one and zone 1 holds both test
            // players.
            Assert.Equal(0, r.ReadRangedInteger(0, 64));
            Assert.Equal(2, r.ReadRangedInteger(0, 64));

            m = b.Message(GALLAVOMessageType.playerDied, false);
            // The victim's name comes first, then the killer's, matching the order a receives.
            m.Write("Relay B"); m.Write("Relay A"); m.Write(100);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 0);
            m.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 0);
            b.Send(m);
            r = a.Receive(16);
            Assert.Equal("Relay B", r.ReadString());
            Assert.Equal("Relay A", r.ReadString());
        }
    }

    [Fact]
    public void KillsAndHitsChangeTheZoneAndAreSentOn()
    {
        // Zones 2 and 6 must be full before entries are killed, so the refill afterwards is
        // certain to happen.
        TestClient.WaitFor(() => ZoneManager.zoneList[2].currentAlienCount == 100 && ZoneManager.zoneList[6].currentGeonoidCount == 50);
        using (TestClient a = new TestClient())
        using (TestClient b = new TestClient())
        {
            a.Join("Hunter A", NewSteamID(), 2);
            b.Join("Hunter B", NewSteamID(), 2);
            Zone zone = ZoneManager.zoneList[2];

            GALLAVOMessageType[] kills = { GALLAVOMessageType.killAlien, GALLAVOMessageType.killPirate, GALLAVOMessageType.killAlienStation, GALLAVOMessageType.killPirateStation };
            foreach (GALLAVOMessageType kill in kills)
            {
                NetBuffer m = a.Message(kill, false);
                // Each kill names zone 2 and entry 0, so one entry of each kind goes.
                m.WriteRangedInteger(0, 128, 2);
                m.WriteRangedInteger(0, 128, 0);
                a.Send(m);
            }
            NetBuffer geonoid = a.Message(GALLAVOMessageType.killGeonoid, false);
            geonoid.WriteRangedInteger(0, 128, 6);
            geonoid.WriteRangedInteger(0, 128, 0);
            a.Send(geonoid);
            // All five kills must land; the label names the wait if it times out.
            TestClient.WaitFor(() => !zone.alienList[0].active && !zone.pirateList[0].active && !zone.alienStationList[0].active && !zone.pirateStationList[0].active && !ZoneManager.zoneList[6].geonoidList[0].active, "kills");
            // The zone fills the slots again and tells the players in it.
            Assert.NotNull(b.Receive(32, 20000));
            Assert.NotNull(b.Receive(30, 1000));

            int health = zone.spaceBlob.health;
            // Hit fields: attacker slot (the range allows -1), zone 2, damage 5.
            NetBuffer hit = a.Message(GALLAVOMessageType.hitBlob, false);
            hit.WriteRangedInteger(-1, 128, a.playerID);
            hit.WriteRangedInteger(0, 128, 2);
            hit.WriteRangedInteger(0, 128000, 5);
            a.Send(hit);
            // Blob updates are broadcast repeatedly, so the loop reads until one names a as
            // attacker and shows the health 5 lower than before the hit.
            TestClient.WaitFor(() =>
            {
                NetBuffer r = b.Receive(38, 100, false);
                if (r == null) return false;
                r.ReadRangedInteger(0, 1024); r.ReadRangedInteger(0, 2);
                int h = r.ReadInt32();
                r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax); r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax);
                r.ReadFloat(); r.ReadFloat();
                return r.ReadRangedInteger(-1, 128) == a.playerID && h == health - 5;
            }, "blob");

            health = zone.superElite.health;
            hit = a.Message(GALLAVOMessageType.hitSuperElite, false);
            hit.WriteRangedInteger(-1, 128, a.playerID);
            hit.WriteRangedInteger(0, 128, 2);
            hit.WriteRangedInteger(0, 128000, 5);
            a.Send(hit);
            TestClient.WaitFor(() =>
            {
                NetBuffer r = b.Receive(40, 100, false);
                if (r == null) return false;
                r.ReadRangedInteger(0, 1024);
                int h = r.ReadInt32();
                r.ReadRangedInteger(0, 24);
                r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax); r.ReadRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax);
                r.ReadFloat(); r.ReadFloat();
                return r.ReadRangedInteger(-1, 128) == a.playerID && h == health - 5;
            }, "super elite");

            // At a low level's speed each tick moves the boss less than one unit; it still moves.
            AlienSuperElite boss = zone.superElite;
            // The timer and velocity are pinned so each tick moves the boss only a fraction of a
            // unit, here 0.01 on each axis.
            boss.changeDirectionTimer = float.MinValue;
            boss.vx = 0.01f;
            boss.vz = 0.01f;
            int x = boss.px;
            TestClient.WaitFor(() => boss.px != x, "super elite moves");
            // Sets the timer back so the boss resumes its normal changes of direction.
            boss.changeDirectionTimer = 0;
        }
    }

    [Fact]
    public void ArenaRunsItsCycleAndNamesTheWinner()
    {
        using (TestClient a = new TestClient())
        using (TestClient b = new TestClient())
        {
            a.Join("Arena A", NewSteamID(), 25);
            b.Join("Arena B", NewSteamID(), 25);

            // Setting the timer low pushes the arena into its next phase, which players are told
            // of with type 62.
            Arena.timer = 10;
            Assert.Equal(900, a.Receive(62).ReadInt32());

            NetBuffer died = b.Message(GALLAVOMessageType.playerDied, false);
            // The victim, b, comes first and the killer, a, second; a's arena score goes from 0 to
            // 1.
            died.Write("Arena B"); died.Write("Arena A"); died.Write(0);
            died.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 0);
            died.WriteRangedInteger(GALLAVOServer.zoneMin, GALLAVOServer.zoneMax, 0);
            b.Send(died);
            TestClient.WaitFor(() => GALLAVOServer.playerList[a.playerID].arenaScore == 1);

            // Ending the next phase names the top scorer as winner and then starts the next cycle
            // with type 61.
            Arena.timer = 10;
            NetBuffer winner = b.Receive(63);
            Assert.Equal(a.playerID, winner.ReadInt32());
            Assert.Equal("Arena A", winner.ReadString());
            Assert.Equal(300, b.Receive(61).ReadInt32());
        }
    }

    [Fact]
    public void LogsShowTheirLinesAndClear()
    {
        // The two arrays are parallel: each log box at the same index as its clear handler.
        string[] logs = { "tBoxChatLog", "tBoxConnectionLog", "tBoxErrorLog", "tboxEventLog" };
        string[] clears = { "buttonClearChatLog_Click", "buttonClearConnectionLog_Click", "buttonClearErrorLog_Click", "buttonClearEventLog_Click" };
        // Waits until startup has written to the event log, so the server's own lines are in place
        // before the test writes.
        TestClient.WaitFor(() => fixture.OnForm(() => fixture.mainForm.tboxEventLog.Text).Contains("Banned name list loaded."));
        // Called from the test thread; the writes may reach the boxes later, which is why each box
        // is polled.
        fixture.mainForm.WriteToChatLog("chat line");
        fixture.mainForm.WriteToConnectionLog("connection line");
        fixture.mainForm.WriteToErrorLog("error line");
        fixture.mainForm.WriteToEventLog("event line");
        for (int i = 0; i < logs.Length; i++)
        {
            TextBox box = Control<TextBox>(logs[i]);
            // Every test line ends with " line", so one search fits all four boxes.
            TestClient.WaitFor(() => fixture.OnForm(() => box.Text).Contains(" line"));
            Click(clears[i]);
            // After clearing, the test line must be gone from that box.
            Assert.DoesNotContain(" line", fixture.OnForm(() => box.Text));
        }
    }
}
