using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Lidgren.Network;
using Xunit;

/// <summary>
/// The multiplayer jobs on the shared running game, against a game server played by the test: a
/// NetServer of the Lidgren.Network stand-in on the game's port that reads and writes each message
/// field by field as the server's GALLAVOServer does (002_Properties/src/GALLAVOServer.cs).
/// </summary>
[Collection("Game")]
public class MultiplayerTests
{
    readonly GameFixture game;

    public MultiplayerTests(GameFixture game)
    {
        this.game = game;
    }

    /// <summary>
    /// The server side of one client: approves it and keeps its data messages, read past their
    /// type, in arrival order.
    /// </summary>
    class TestServer : IDisposable
    {
        public NetServer net;
        public NetConnection client;
        public List<KeyValuePair<int, NetBuffer>> received = new List<KeyValuePair<int, NetBuffer>>();

        public TestServer()
        {
            NetConfiguration config = new NetConfiguration("GALLAVO");
            config.Port = 50005;
            net = new NetServer(config);
            net.SetMessageTypeEnabled(NetMessageType.ConnectionApproval, true);
            net.Start();
        }

        public void Pump()
        {
            NetBuffer b = net.CreateBuffer();
            NetMessageType type;
            NetConnection sender;
            while (net.ReadMessage(b, out type, out sender))
            {
                if (type == NetMessageType.ConnectionApproval)
                {
                    sender.Approve();
                    client = sender;
                }
                else if (type == NetMessageType.Data)
                {
                    received.Add(new KeyValuePair<int, NetBuffer>(b.ReadRangedInteger(0, 128), b));
                    b = net.CreateBuffer();
                }
            }
        }

        public void Send(NetBuffer b)
        {
            net.SendMessage(b, client, NetChannel.ReliableUnordered);
        }

        public void Dispose()
        {
            net.Shutdown("test done");
        }
    }

    /// <summary>
    /// Runs frames, reading the test server between them, until the server holds a message of the
    /// type; returns it and drops it and everything before it.
    /// </summary>
    NetBuffer WaitFor(TestServer server, int type)
    {
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            server.Pump();
            int at = server.received.FindIndex(m => m.Key == type);
            if (at >= 0)
            {
                NetBuffer b = server.received[at].Value;
                server.received.RemoveRange(0, at + 1);
                return b;
            }
        }
        throw new Exception("message " + type + " never came: " + StateManager.gameState + " " + NetworkManager.networkState + " " + StatusLine());
    }

    /// <summary>
    /// Whole frames through Tick: RunOneFrame also runs EndRun, whose network shutdown would end
    /// the connection every frame.
    /// </summary>
    void Frames(int count)
    {
        game.Do(() =>
        {
            for (int i = 0; i < count; i++)
            {
                game.game.Tick();
            }
        });
    }

    static string StatusLine()
    {
        StringBox box = (StringBox)typeof(MainMenuScreen).GetField("statusMsg", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        return box.text;
    }

    /// <summary>
    /// The multiplayer menu's LAN button, up to the login request, which carries the user's name,
    /// ID and the game version in the order the server reads them.
    /// </summary>
    void LanLoginRequest(TestServer server)
    {
        game.Do(() =>
        {
            StateManager.BeginStateAtMpMenu();
            MpMenuScreen.ConnectToLanServer();
        });
        NetBuffer request = WaitFor(server, (int)GALLAVOMessageType.gameServerLoginRequestWithSteam);
        Assert.Equal(SteamManager.steamName, request.ReadString());
        Assert.Equal(SteamManager.steamID, request.ReadUInt64());
        Assert.Equal(Globals.version, request.ReadFloat());
    }

    /// <summary>
    /// Accepts the login as the server does and answers the character data request with the
    /// message of the day and the player's slot.
    /// </summary>
    void Join(TestServer server, int slot)
    {
        LanLoginRequest(server);
        NetBuffer reply = server.net.CreateBuffer();
        reply.WriteRangedInteger(0, 128, 52);
        reply.WriteRangedInteger(0, 1, 1);
        reply.Write("Tester logged in through steam.");
        server.Send(reply);

        NetBuffer request = WaitFor(server, (int)GALLAVOMessageType.gameServerCharacterDataRequestSteam);
        Assert.Equal(SteamManager.steamName, request.ReadString());
        Assert.Equal(SteamManager.steamID, request.ReadUInt64());
        Assert.Equal(0, request.ReadInt32());

        NetBuffer data = server.net.CreateBuffer();
        data.WriteRangedInteger(0, 128, 54);
        data.Write("test motd");
        data.WriteRangedInteger(0, 128, slot);
        server.Send(data);
        WaitFor(server, (int)GALLAVOMessageType.playerDetailedUpdate);
    }

    [Fact]
    public void LanButtonLogsInAndEntersZoneZeroOnline()
    {
        using (TestServer server = new TestServer())
        {
            Join(server, 3);

            Assert.Equal(NetworkState.connected, NetworkManager.networkState);
            Assert.Equal(State.inSpaceMP, StateManager.gameState);
            Assert.Equal(3, Globals.player.playerID);
            Assert.Equal("test motd", NetworkManager.serverMOTD);
            game.Do(() => StateManager.BeginStateAtMainMenu());
        }
    }

    [Fact]
    public void LoginRefusalShowsOnTheStatusLine()
    {
        using (TestServer server = new TestServer())
        {
            LanLoginRequest(server);
            NetBuffer reply = server.net.CreateBuffer();
            reply.WriteRangedInteger(0, 128, 52);
            reply.WriteRangedInteger(0, 1, 0);
            reply.Write(" wrong version, check for updates at updates.example.");
            server.Send(reply);
            Frames(20);

            Assert.Equal(NetworkState.offline, NetworkManager.networkState);
            Assert.Equal(" wrong version, check for updates at updates.example.", StatusLine());
            game.Do(() => StateManager.BeginStateAtMainMenu());
        }
    }

    [Fact]
    public void ClientReturnsToMainMenuWhenServerGoesAway()
    {
        using (TestServer server = new TestServer())
        {
            Join(server, 0);
            server.net.Shutdown("Server shutdown");
            for (int i = 0; i < 100 && StateManager.gameState != State.atMainMenu; i++)
            {
                Frames(1);
            }

            Assert.Equal(State.atMainMenu, StateManager.gameState);
            Assert.Equal("Disconnected from game server", StatusLine());
        }
    }

    /// <summary>
    /// Chat goes out as the server's ParseChatMessage reads it, and another player's position and
    /// chat come in as the server's SendPlayerPositionUpdates and SendChatMessage write them.
    /// </summary>
    [Fact]
    public void ChatAndPositionsTravelInTheServersFieldOrder()
    {
        using (TestServer server = new TestServer())
        {
            Join(server, 0);
            game.Do(() => NetworkManager.SendChatMessage("hello"));
            NetBuffer chat = WaitFor(server, (int)GALLAVOMessageType.chatMessage);
            Assert.Equal(0, chat.ReadRangedInteger(0, 128));
            Assert.Equal("hello", chat.ReadString());

            NetBuffer b = server.net.CreateBuffer();
            b.WriteRangedInteger(0, 128, 11);
            b.WriteRangedInteger(0, 128, 1);
            b.WriteRangedInteger(0, 128, 5);
            b.WriteRangedInteger(-1000000, 1000000, -1234);
            b.WriteRangedInteger(-1000000, 1000000, 5678);
            for (int i = 0; i < 4; i++) b.Write(1.5f);
            b.WriteRangedInteger(-1000000, 1000000, 10);
            b.WriteRangedInteger(-1000000, 1000000, 20);
            for (int i = 0; i < 5; i++) b.Write(0.5f);
            b.WriteRangedInteger(0, 2, 2);
            b.Write(true);
            server.Send(b);
            NetBuffer said = server.net.CreateBuffer();
            said.WriteRangedInteger(0, 128, 20);
            said.WriteRangedInteger(0, 128, 5);
            said.Write("Other");
            said.Write("hi there");
            server.Send(said);
            Frames(10);

            OtherPlayer other = Globals.otherPlayerList[5];
            Assert.Equal(-1234f, other.lastPositionSent.X);
            Assert.Equal(5678f, other.lastPositionSent.Z);
            Assert.Equal(1.5f, other.currentWeaponYaw);
            Assert.Equal((DroneState)2, other.drone.droneState);
            Assert.True(other.teleportCharging);
            List<ChatLogEntry> lines = (List<ChatLogEntry>)typeof(ChatLog).GetField("chatLog", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Contains(lines, l => l.text.Contains("Other") && l.text.Contains("hi there"));
            game.Do(() => StateManager.BeginStateAtMainMenu());
        }
    }

    /// <summary>
    /// A PvP death costs the victim 1 percent of its credits, told to the server as its
    /// ParsePlayerDiedMessage reads it; the server's died message (SendPlayerDiedMessage) scores
    /// the kill for the killer, who asks for the weapon drop and spawns the server's reply.
    /// </summary>
    [Fact]
    public void PvpDeathCostsCreditsAndTheKillerGetsTheDrop()
    {
        using (TestServer server = new TestServer())
        {
            Join(server, 0);
            game.Do(() =>
            {
                Globals.otherPlayerList[5].name = "Other";
                Globals.player.credits = 1234;
                Globals.player.Die(Globals.otherPlayerList[5]);
            });
            NetBuffer died = WaitFor(server, (int)GALLAVOMessageType.playerDied);
            Assert.Equal(1222, Globals.player.credits);
            Assert.Equal(Globals.player.name, died.ReadString());
            Assert.Equal("Other", died.ReadString());
            Assert.Equal(12, died.ReadInt32());

            int kills = Globals.player.playerKills;
            game.Do(() => Globals.player.level = 1);
            NetBuffer b = server.net.CreateBuffer();
            b.WriteRangedInteger(0, 128, 16);
            b.Write("Other");
            b.Write(Globals.player.name);
            b.Write(500);
            b.WriteRangedInteger(-1000000, 1000000, 100);
            b.WriteRangedInteger(-1000000, 1000000, 200);
            b.Write(false);
            server.Send(b);
            NetBuffer request = WaitFor(server, (int)GALLAVOMessageType.weaponDropRequest);
            Assert.Equal(kills + 1, Globals.player.playerKills);
            Assert.Equal(0, request.ReadRangedInteger(0, 128));
            Assert.Equal(100, request.ReadRangedInteger(-1000000, 1000000));
            Assert.Equal(200, request.ReadRangedInteger(-1000000, 1000000));

            CPPN weapon = Globals.player.weaponArray[0].cppn;
            NetBuffer drop = server.net.CreateBuffer();
            drop.WriteRangedInteger(0, 128, 48);
            drop.WriteRangedInteger(-1000000, 1000000, 100);
            drop.WriteRangedInteger(-1000000, 1000000, 200);
            drop.Write(4321);
            drop.Write(weapon.id);
            drop.Write(1);
            drop.WriteRangedInteger(0, 64, weapon.nodes.Count);
            drop.WriteRangedInteger(0, 64, weapon.connections.Count);
            foreach (Node n in weapon.nodes)
            {
                drop.WriteRangedInteger(0, 16, n.activationFunction);
                drop.Write(n.historicalMarking);
            }
            foreach (Connection c in weapon.connections)
            {
                drop.WriteRangedInteger(0, 64, c.from);
                drop.WriteRangedInteger(0, 64, c.to);
                drop.Write(c.weight);
                drop.Write(c.historicalMarking);
            }
            server.Send(drop);
            Frames(10);
            Assert.Contains(Globals.weaponPickupList, w => w.active && w.cppn.id == 4321);
            game.Do(() => StateManager.BeginStateAtMainMenu());
        }
    }

    /// <summary>
    /// Kills and blob hits go out as the server's ParseAlienDestroyed and hit parsers read them, and
    /// the blob lives and dies by the status that the server's SendSpaceBlobStatusMessage writes.
    /// </summary>
    [Fact]
    public void KillsAndBlobHitsTravelInTheServersFieldOrder()
    {
        using (TestServer server = new TestServer())
        {
            Join(server, 2);
            game.Do(() =>
            {
                Globals.alienShipList[0].id = 7;
                Globals.alienShipList[0].Die();
            });
            NetBuffer kill = WaitFor(server, (int)GALLAVOMessageType.killAlien);
            Assert.Equal(0, kill.ReadRangedInteger(0, 128));
            Assert.Equal(7, kill.ReadRangedInteger(0, 128));

            SpaceBlob blob = Globals.spaceBlobList[0];
            server.Send(BlobStatus(server, 500, -1));
            Frames(10);
            Assert.True(blob.active);
            Assert.Equal(500, blob.health);

            game.Do(() => blob.TakeDamage(7, Globals.player));
            NetBuffer hit = WaitFor(server, (int)GALLAVOMessageType.hitBlob);
            Assert.Equal(2, hit.ReadRangedInteger(-1, 128));
            Assert.Equal(0, hit.ReadRangedInteger(0, 128));
            Assert.Equal(7, hit.ReadRangedInteger(0, 128000));

            int blobKills = Globals.player.blobKills;
            server.Send(BlobStatus(server, 0, 2));
            Frames(10);
            Assert.False(blob.active);
            Assert.Equal(blobKills + 1, Globals.player.blobKills);

            // Archetype 1 is a mononoid.
            NetBuffer spawn = server.net.CreateBuffer();
            spawn.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.spawnGeonoid);
            spawn.WriteRangedInteger(0, 128, 0);
            spawn.WriteRangedInteger(0, 1024, 5);
            spawn.WriteRangedInteger(1, 3, 1);
            spawn.WriteRangedInteger(0, 1, 0);
            spawn.WriteRangedInteger(-1000000, 1000000, 100);
            spawn.WriteRangedInteger(-1000000, 1000000, 200);
            server.Send(spawn);
            Frames(10);
            Assert.Equal(GeonoidType.mononoid, Globals.geonoidList[0].type);

            // Another player's shot spares an alien ship still warping in.
            AlienShip alien = Globals.alienShipList.Find(a => !a.active);
            game.Do(() => GallavoClient1._2.SpawnManager.SpawnAlienShip(new Microsoft.Xna.Framework.Vector3(3000, 0, 4000), 0, 1, false, null));
            int hull = alien.ship.currentHull;
            NetBuffer fire = server.net.CreateBuffer();
            fire.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.otherPlayerFired);
            fire.WriteRangedInteger(0, 128, 5);
            fire.Write(3000f);
            fire.Write(4000f);
            fire.Write(0f);
            fire.WriteRangedInteger(0, 4, 0);
            fire.WriteRangedInteger(0, 32000, 30000);
            for (int i = 0; i < 3; i++) fire.Write(0f);
            server.Send(fire);
            Frames(10);
            Assert.Contains(Globals.otherPlayerProjectileList, p => p.ownerID == 5 && p.damage == 30000);
            Assert.True(alien.active);
            Assert.Equal(hull, alien.ship.currentHull);
            game.Do(() => StateManager.BeginStateAtMainMenu());
        }
    }

    static NetBuffer BlobStatus(TestServer server, int health, int lastHit)
    {
        NetBuffer b = server.net.CreateBuffer();
        b.WriteRangedInteger(0, 128, (int)GALLAVOMessageType.updateBlob);
        b.WriteRangedInteger(0, 1024, 3);
        b.WriteRangedInteger(0, 2, 1);
        b.Write(health);
        b.WriteRangedInteger(-1000000, 1000000, 100);
        b.WriteRangedInteger(-1000000, 1000000, 200);
        b.Write(0f);
        b.Write(0f);
        b.WriteRangedInteger(-1, 128, lastHit);
        return b;
    }

    /// <summary>
    /// Both programs send message types by number: every name the server's enum shares with the
    /// client's has the same number.
    /// </summary>
    [Fact]
    public void MessageTypeNumbersMatchTheServers()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "002_Properties")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        string enums = File.ReadAllText(Path.Combine(dir, "002_Properties", "src", "Enums.cs"));
        string body = enums.Substring(enums.IndexOf("enum GALLAVOMessageType"));
        body = body.Substring(0, body.IndexOf('}'));

        int shared = 0;
        foreach (Match m in Regex.Matches(body, @"^\s*(\w+)\s*=\s*(\d+)", RegexOptions.Multiline))
        {
            GALLAVOMessageType type;
            if (Enum.TryParse(m.Groups[1].Value, out type))
            {
                Assert.Equal(int.Parse(m.Groups[2].Value), (int)type);
                shared++;
            }
        }
        Assert.Equal(Enum.GetValues(typeof(GALLAVOMessageType)).Length, shared);
    }
}
