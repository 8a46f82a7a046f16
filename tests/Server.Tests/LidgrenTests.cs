/*
 * Runs a NetServer and a NetClient over loopback on a free port and follows one connection through
 * its life: discovery, approval of a hail, data both ways on reliable channels, round-trip timing,
 * disconnect and shutdown. A separate test round-trips ranged integers through a single buffer.
 * Messages are polled: WaitFor repeats a ReadMessage until one of the wanted type turns up, within
 * five seconds, and any other messages read along the way are dropped. Connect is the shared
 * handshake that both connection tests build on, and each of them shuts down both peers at the
 * end.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Lidgren.Network;
using Xunit;

/// <summary>
/// The Lidgren.Network stand-in over loopback: discovery, approval with a hail, reliable data
/// both ways, disconnect, and the packing rules the game's messages rest on.
/// </summary>
public class LidgrenTests
{
    private static int FreePort()
    {
        // Binding UDP port 0 on loopback lets the OS choose a free port, which is read back and
        // released when the probe is disposed.
        using (UdpClient probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
    }

    /// <summary>
    /// Calls step until it returns true, for at most five seconds.
    /// </summary>
    private static void WaitFor(Func<bool> step)
    {
        DateTime end = DateTime.UtcNow.AddSeconds(5);
        while (!step())
        {
            // The deadline is checked only after a step returns false, so a step that succeeds at
            // once never times out.
            Assert.True(DateTime.UtcNow < end, "timed out");
            Thread.Sleep(5);
        }
    }

    private static NetServer StartServer(int port)
    {
        NetConfiguration config = new NetConfiguration("GALLAVO");
        config.Port = port;
        NetServer server = new NetServer(config);
        // With approval enabled, an incoming connect arrives as a message, so Connect can read the
        // hail and approve it itself.
        server.SetMessageTypeEnabled(NetMessageType.ConnectionApproval, true);
        server.Start();
        return server;
    }

    /// <summary>
    /// Discovers a server on loopback, connects with an approved hail and returns the server's
    /// side of the connection.
    /// </summary>
    private static NetConnection Connect(NetServer server, NetClient client, int port)
    {
        NetBuffer serverBuffer = server.CreateBuffer();
        NetBuffer clientBuffer = client.CreateBuffer();
        NetMessageType type;
        NetConnection sender = null, connected = null;

        // Discovery targets the port. The ServerDiscovered message carries the server's endpoint,
        // which is read first from the buffer.
        client.DiscoverLocalServers(port);
        WaitFor(() => client.ReadMessage(clientBuffer, out type) && type == NetMessageType.ServerDiscovered);
        IPEndPoint endpoint = clientBuffer.ReadIPEndPoint();
        Assert.Equal(port, endpoint.Port);

        NetBuffer hail = client.CreateBuffer();
        hail.Write("Hail from test");
        client.Connect(endpoint, hail.ToArray());

        // The approval message carries the hail string, and the connection stays Disconnected
        // until Approve is called.
        WaitFor(() => server.ReadMessage(serverBuffer, out type, out sender) && type == NetMessageType.ConnectionApproval);
        Assert.Equal("Hail from test", serverBuffer.ReadString());
        Assert.Equal(NetConnectionStatus.Disconnected, sender.Status);
        sender.Approve();

        // After approval, both sides receive StatusChanged. The server reports the same connection
        // object it approved.
        WaitFor(() => server.ReadMessage(serverBuffer, out type, out connected) && type == NetMessageType.StatusChanged);
        Assert.Same(sender, connected);
        Assert.Equal(NetConnectionStatus.Connected, connected.Status);
        WaitFor(() => client.ReadMessage(clientBuffer, out type) && type == NetMessageType.StatusChanged);
        Assert.Equal(NetConnectionStatus.Connected, client.Status);
        return connected;
    }

    [Fact]
    public void ClientDiscoversConnectsExchangesDataAndDisconnects()
    {
        int port = FreePort();
        NetServer server = StartServer(port);
        NetClient client = new NetClient(new NetConfiguration("GALLAVO"));
        client.Start();
        NetBuffer serverBuffer = server.CreateBuffer();
        NetBuffer clientBuffer = client.CreateBuffer();
        NetMessageType type;
        NetConnection sender = null;

        NetConnection connection = Connect(server, client, port);

        // The reader must take the ranged integer, the string and the unsigned 64-bit value in the
        // order they were written.
        NetBuffer request = new NetBuffer();
        request.WriteRangedInteger(0, 128, 7);
        request.Write("pilot");
        request.Write(76561197960287930UL);
        client.SendMessage(request, NetChannel.ReliableUnordered);
        WaitFor(() => server.ReadMessage(serverBuffer, out type, out sender) && type == NetMessageType.Data);
        Assert.Same(connection, sender);
        Assert.Equal(7, serverBuffer.ReadRangedInteger(0, 128));
        Assert.Equal("pilot", serverBuffer.ReadString());
        Assert.Equal(76561197960287930UL, serverBuffer.ReadUInt64());

        NetBuffer reply = server.CreateBuffer();
        reply.WriteRangedInteger(0, 128, 8);
        reply.Write(true);
        reply.Write(-12.5f);
        server.SendMessage(reply, sender, NetChannel.ReliableUnordered);
        WaitFor(() => client.ReadMessage(clientBuffer, out type) && type == NetMessageType.Data);
        Assert.Equal(8, clientBuffer.ReadRangedInteger(0, 128));
        Assert.True(clientBuffer.ReadBoolean());
        Assert.Equal(-12.5f, clientBuffer.ReadFloat());

        // Waits for the client's connection to report a positive average round-trip time.
        WaitFor(() => client.ServerConnection.AverageRoundtripTime > 0f);

        // A disconnect from the client must reach both sides as StatusChanged with the status
        // Disconnected.
        client.Disconnect("bye");
        WaitFor(() => client.ReadMessage(clientBuffer, out type) && type == NetMessageType.StatusChanged);
        Assert.Equal(NetConnectionStatus.Disconnected, client.Status);
        WaitFor(() => server.ReadMessage(serverBuffer, out type, out sender) && type == NetMessageType.StatusChanged);
        Assert.Equal(NetConnectionStatus.Disconnected, sender.Status);

        client.Shutdown("done");
        server.Shutdown("done");
        Assert.False(client.IsListening);

        // Shutdown frees the port, so a restarted server binds it again.
        StartServer(port).Shutdown("done");
    }

    [Fact]
    public void RangedIntegersReadBackAcrossTheirRanges()
    {
        // Each range writes its minimum, its maximum and r0/2 + r1/2. Halving before adding keeps
        // the full int range from overflowing: for int.MinValue and int.MaxValue this gives
        // -1073741824 + 1073741823 = -1.
        int[][] ranges = { new[] { 0, 128 }, new[] { 0, 512000 }, new[] { -1000000, 1000000 }, new[] { int.MinValue, int.MaxValue } };
        NetBuffer buffer = new NetBuffer();
        foreach (int[] r in ranges)
        {
            buffer.WriteRangedInteger(r[0], r[1], r[0]);
            buffer.WriteRangedInteger(r[0], r[1], r[1]);
            buffer.WriteRangedInteger(r[0], r[1], r[0] / 2 + r[1] / 2);
        }
        // A plain Int32 after the ranged values must read back as 42, which shows the ranged reads
        // consumed exactly the bits the writes used.
        buffer.Write(42);

        foreach (int[] r in ranges)
        {
            Assert.Equal(r[0], buffer.ReadRangedInteger(r[0], r[1]));
            Assert.Equal(r[1], buffer.ReadRangedInteger(r[0], r[1]));
            Assert.Equal(r[0] / 2 + r[1] / 2, buffer.ReadRangedInteger(r[0], r[1]));
        }
        Assert.Equal(42, buffer.ReadInt32());
    }

    [Fact]
    public void InOrderChannelDeliversLargeMessagesInOrder()
    {
        int port = FreePort();
        NetServer server = StartServer(port);
        NetClient client = new NetClient(new NetConfiguration("GALLAVO"));
        client.Start();
        NetConnection connection = Connect(server, client, port);

        for (int i = 0; i < 100; i++)
        {
            NetBuffer message = server.CreateBuffer();
            message.Write(i);
            // Every tenth message carries 5000 ints instead of 10, so large and small messages mix
            // on ReliableInOrder10.
            for (int j = 0; j < (i % 10 == 0 ? 5000 : 10); j++)
                message.Write(i * j);
            server.SendMessage(message, connection, NetChannel.ReliableInOrder10);
        }

        NetBuffer clientBuffer = client.CreateBuffer();
        NetMessageType type;
        List<int> received = new List<int>();
        WaitFor(() =>
        {
            // Each poll drains every waiting message and checks its i × j payload. The order of
            // arrival is checked after all 100 messages have come in.
            while (client.ReadMessage(clientBuffer, out type))
            {
                int i = clientBuffer.ReadInt32();
                for (int j = 0; j < (i % 10 == 0 ? 5000 : 10); j++)
                    Assert.Equal(i * j, clientBuffer.ReadInt32());
                received.Add(i);
            }
            return received.Count == 100;
        });
        for (int i = 0; i < 100; i++)
            Assert.Equal(i, received[i]);

        client.Shutdown("done");
        server.Shutdown("done");
    }
}
