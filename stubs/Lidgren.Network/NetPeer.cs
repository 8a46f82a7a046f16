// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Lidgren.Network
{
    /// <summary>
    /// What NetServer and NetClient share: one UDP socket, a thread that receives and keeps the
    /// connections alive, and the queue of messages that ReadMessage drains.
    /// </summary>
    public abstract class NetPeer
    {
        /// <summary>
        /// The first byte of every datagram.
        /// </summary>
        internal enum PacketKind
        {
            Discovery, DiscoveryResponse, Connect, ConnectResponse, Data, Ack, Disconnect, Ping, Pong
        }

        private class Incoming
        {
            public NetMessageType type;
            public byte[] bytes;
            public NetConnection sender;
        }

        internal readonly NetConfiguration config;
        internal readonly object sync = new object();
        internal readonly Dictionary<IPEndPoint, NetConnection> connections = new Dictionary<IPEndPoint, NetConnection>();
        private readonly Queue<Incoming> incoming = new Queue<Incoming>();
        private readonly bool[] enabled = { true, true, false, true, false }; // by NetMessageType
        private Socket socket;
        private Thread thread;
        private volatile bool running;

        internal NetPeer(NetConfiguration config)
        {
            this.config = config;
        }

        /// <summary>
        /// Seconds on a steady clock.
        /// </summary>
        internal static double Now
        {
            get { return Stopwatch.GetTimestamp() / (double)Stopwatch.Frequency; }
        }

        public bool IsListening
        {
            get { return running; }
        }

        public void SetMessageTypeEnabled(NetMessageType type, bool enabled)
        {
            lock (sync)
                this.enabled[(int)type] = enabled;
        }

        public void Start()
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            socket.EnableBroadcast = true;
            socket.Bind(new IPEndPoint(IPAddress.Any, config.Port));
            running = true;
            thread = new Thread(Run) { IsBackground = true, Name = "Lidgren.Network" };
            thread.Start();
        }

        public NetBuffer CreateBuffer()
        {
            return new NetBuffer();
        }

        /// <summary>
        /// Tells every connection goodbye and closes the socket, which frees the port.
        /// </summary>
        public void Shutdown(string reason)
        {
            if (!running)
                return;
            lock (sync)
            {
                foreach (NetConnection connection in new List<NetConnection>(connections.Values))
                    connection.End(reason, true);
                running = false;
            }
            socket.Close();
            if (thread != Thread.CurrentThread)
                thread.Join();
        }

        /// <summary>
        /// Takes the next message, if any, into the caller's buffer (read from position 0).
        /// </summary>
        internal bool ReadNext(NetBuffer into, out NetMessageType type, out NetConnection sender)
        {
            lock (sync)
            {
                if (incoming.Count == 0)
                {
                    type = NetMessageType.DebugMessage;
                    sender = null;
                    return false;
                }
                Incoming message = incoming.Dequeue();
                into.Reset(message.bytes);
                type = message.type;
                sender = message.sender;
                return true;
            }
        }

        internal void Enqueue(NetMessageType type, byte[] bytes, NetConnection sender)
        {
            if (enabled[(int)type])
                incoming.Enqueue(new Incoming { type = type, bytes = bytes, sender = sender });
        }

        internal NetBuffer NewPacket(PacketKind kind)
        {
            NetBuffer packet = new NetBuffer();
            packet.WriteRangedInteger(0, 255, (int)kind);
            return packet;
        }

        internal void SendPacket(IPEndPoint to, byte[] bytes)
        {
            try
            {
                socket.SendTo(bytes, to);
            }
            catch (SocketException)
            {
                // A datagram that can't go out is a lost datagram; reliable ones are resent.
            }
        }

        private void Run()
        {
            byte[] receiveBuffer = new byte[65536];
            while (running)
            {
                try
                {
                    if (socket.Poll(20000, SelectMode.SelectRead))
                    {
                        EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                        int count = socket.ReceiveFrom(receiveBuffer, ref from);
                        byte[] bytes = new byte[count];
                        Buffer.BlockCopy(receiveBuffer, 0, bytes, 0, count);
                        lock (sync)
                            Receive(new NetBuffer(bytes), (IPEndPoint)from);
                    }
                    lock (sync)
                    {
                        double now = Now;
                        foreach (NetConnection connection in new List<NetConnection>(connections.Values))
                            connection.Heartbeat(now);
                    }
                }
                catch (Exception)
                {
                    // A closed socket ends the loop through running; a malformed datagram is dropped.
                }
            }
        }

        private void Receive(NetBuffer packet, IPEndPoint from)
        {
            PacketKind kind = (PacketKind)packet.ReadRangedInteger(0, 255);
            NetConnection connection;
            connections.TryGetValue(from, out connection);
            if (connection != null)
                connection.lastHeard = Now;

            switch (kind)
            {
                case PacketKind.Discovery:
                    if (this is NetServer && packet.ReadString() == config.appId)
                    {
                        NetBuffer reply = NewPacket(PacketKind.DiscoveryResponse);
                        reply.Write(config.appId);
                        SendPacket(from, reply.ToArray());
                    }
                    break;

                case PacketKind.DiscoveryResponse:
                    if (this is NetClient && packet.ReadString() == config.appId)
                    {
                        NetBuffer endpoint = new NetBuffer();
                        endpoint.Write(from);
                        Enqueue(NetMessageType.ServerDiscovered, endpoint.ToArray(), null);
                    }
                    break;

                case PacketKind.Connect:
                    if (!(this is NetServer) || packet.ReadString() != config.appId)
                        break;
                    if (connection == null)
                    {
                        if (connections.Count >= config.MaxConnections)
                        {
                            NetBuffer refusal = NewPacket(PacketKind.Disconnect);
                            refusal.Write("Server full");
                            SendPacket(from, refusal.ToArray());
                            break;
                        }
                        connection = new NetConnection(this, from);
                        connections.Add(from, connection);
                        if (enabled[(int)NetMessageType.ConnectionApproval])
                            Enqueue(NetMessageType.ConnectionApproval, packet.ReadRemaining(), connection);
                        else
                            connection.Approve();
                    }
                    else if (connection.Status == NetConnectionStatus.Connected)
                    {
                        // Our answer was lost: the client is still asking.
                        connection.SendPacket(NewPacket(PacketKind.ConnectResponse));
                    }
                    break;

                case PacketKind.ConnectResponse:
                    if (connection != null && connection.Status != NetConnectionStatus.Connected)
                        connection.SetConnected();
                    break;

                case PacketKind.Data:
                    if (connection != null && connection.Status == NetConnectionStatus.Connected)
                        connection.ReceiveData(packet);
                    break;

                case PacketKind.Ack:
                    if (connection != null)
                        connection.unacked.Remove(packet.ReadInt32());
                    break;

                case PacketKind.Disconnect:
                    if (connection != null)
                        connection.End(packet.ReadString(), false);
                    break;

                case PacketKind.Ping:
                    if (connection != null)
                    {
                        NetBuffer pong = NewPacket(PacketKind.Pong);
                        pong.Write(packet.ReadUInt64());
                        connection.SendPacket(pong);
                    }
                    break;

                case PacketKind.Pong:
                    if (connection != null)
                        connection.ReceivePong(packet.ReadUInt64());
                    break;
            }
        }
    }
}
