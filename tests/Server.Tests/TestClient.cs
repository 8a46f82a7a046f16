using System;
using System.Net;
using System.Threading;
using Lidgren.Network;
using Xunit;

/// <summary>
/// A game client for the tests: a NetClient of the Lidgren.Network stand-in that writes each
/// message field by field as the client's NetworkManager writes it, and reads the server's replies.
/// </summary>
public class TestClient : IDisposable
{
    public NetClient net;
    public int playerID = -1;

    /// <summary>
    /// Calls step until it returns true, for at most five seconds.
    /// </summary>
    public static void WaitFor(Func<bool> step, string what = "")
    {
        DateTime end = DateTime.UtcNow.AddSeconds(5);
        while (!step())
        {
            Assert.True(DateTime.UtcNow < end, "timed out " + what);
            Thread.Sleep(5);
        }
    }

    public TestClient()
    {
        net = new NetClient(new NetConfiguration(Globals.appId));
        net.Start();
        NetBuffer hail = net.CreateBuffer();
        hail.Write("Hail from test");
        net.Connect(new IPEndPoint(IPAddress.Loopback, Globals.gameServerPort), hail.ToArray());
        WaitFor(() => net.Status == NetConnectionStatus.Connected);
    }

    /// <summary>
    /// A message of the given type; the messages a joined player sends carry its ID next.
    /// </summary>
    public NetBuffer Message(GALLAVOMessageType type, bool withID = true)
    {
        NetBuffer b = new NetBuffer();
        b.WriteRangedInteger(0, 128, (int)type);
        if (withID)
        {
            b.WriteRangedInteger(0, 128, playerID);
        }
        return b;
    }

    public void Send(NetBuffer b)
    {
        net.SendMessage(b, NetChannel.ReliableUnordered);
    }

    /// <summary>
    /// Skips other messages until a data message of the given type, and returns it read past its
    /// type; null when none came within the time and none was required.
    /// </summary>
    public NetBuffer Receive(int type, int milliseconds = 5000, bool required = true)
    {
        DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
        NetBuffer b = net.CreateBuffer();
        NetMessageType mt;
        while (DateTime.UtcNow < end)
        {
            if (net.ReadMessage(b, out mt))
            {
                if (mt == NetMessageType.Data && b.ReadRangedInteger(0, 128) == type)
                {
                    return b;
                }
            }
            else
            {
                Thread.Sleep(2);
            }
        }
        Assert.False(required, "no message " + type);
        return null;
    }

    /// <summary>
    /// Sends the login request (51) and returns the reply (52): 1 and its text when logged in.
    /// </summary>
    public int Login(string name, ulong steamID, out string reply, float version = -1)
    {
        NetBuffer b = Message(GALLAVOMessageType.gameServerLoginRequestWithSteam, false);
        b.Write(name);
        b.Write(steamID);
        b.Write(version < 0 ? Globals.version : version);
        Send(b);
        NetBuffer r = Receive(52);
        Assert.NotNull(r);
        int result = r.ReadRangedInteger(0, 1);
        reply = r.ReadString();
        return result;
    }

    /// <summary>
    /// Logs in, sends the character data request (53) and reads the reply (54): the message of the
    /// day and this player's ID.
    /// </summary>
    public string Join(string name, ulong steamID, int zoneID)
    {
        string reply;
        Assert.True(Login(name, steamID, out reply) == 1, reply);
        NetBuffer b = Message(GALLAVOMessageType.gameServerCharacterDataRequestSteam, false);
        b.Write(name);
        b.Write(steamID);
        b.Write(zoneID);
        Send(b);
        NetBuffer r = Receive(54);
        Assert.NotNull(r);
        string motd = r.ReadString();
        playerID = r.ReadRangedInteger(0, 128);
        return motd;
    }

    /// <summary>
    /// Leaves and waits until the server has let the slot go (and saved the account).
    /// </summary>
    public void Leave()
    {
        int id = playerID;
        net.Disconnect("test done");
        if (id >= 0)
        {
            WaitFor(() => !GALLAVOServer.playerList[id].active);
        }
        playerID = -1;
    }

    public void Dispose()
    {
        if (playerID >= 0)
        {
            Leave();
        }
        net.Shutdown("test done");
    }
}
