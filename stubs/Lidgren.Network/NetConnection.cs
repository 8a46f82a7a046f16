// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

using System.Collections.Generic;
using System.Diagnostics;
using System.Net;

namespace Lidgren.Network
{
    /// <summary>
    /// One end of a link between a client and the server. All of its state is guarded by the
    /// owning peer's lock.
    /// </summary>
    public class NetConnection
    {
        private const double ConnectInterval = 0.5;
        private const double ResendInterval = 0.2;
        private const double PingInterval = 1.0;
        private const double Timeout = 10.0;

        internal class Unacked
        {
            public byte[] packet;
            public double sent;
        }

        private readonly NetPeer peer;
        private readonly IPEndPoint remoteEndpoint;
        private NetConnectionStatus status = NetConnectionStatus.Disconnected;
        private bool ended;
        private float averageRoundtripTime;

        internal double lastHeard = NetPeer.Now;
        private double lastSent;
        private double lastPing;

        /// <summary>
        /// A client's connect request, resent until the server answers.
        /// </summary>
        internal byte[] connectPacket;

        private int nextReliable;
        private int nextUnreliable;
        private int expectedReliable;
        internal readonly Dictionary<int, Unacked> unacked = new Dictionary<int, Unacked>();
        private readonly Dictionary<int, byte[]> early = new Dictionary<int, byte[]>();
        private readonly int[] lastInOrder = new int[(int)NetChannel.ReliableUnordered];

        internal NetConnection(NetPeer peer, IPEndPoint remoteEndpoint)
        {
            this.peer = peer;
            this.remoteEndpoint = remoteEndpoint;
            for (int i = 0; i < lastInOrder.Length; i++)
                lastInOrder[i] = -1;
        }

        public IPEndPoint RemoteEndpoint
        {
            get { return remoteEndpoint; }
        }

        public NetConnectionStatus Status
        {
            get { return status; }
        }

        /// <summary>
        /// Seconds, averaged over the pings.
        /// </summary>
        public float AverageRoundtripTime
        {
            get { return averageRoundtripTime; }
        }

        /// <summary>
        /// Accepts a connection the server was asked to approve.
        /// </summary>
        public void Approve()
        {
            lock (peer.sync)
            {
                if (ended || status == NetConnectionStatus.Connected)
                    return;
                SendPacket(peer.NewPacket(NetPeer.PacketKind.ConnectResponse));
                SetConnected();
            }
        }

        /// <summary>
        /// Ends the connection at once; the linger time is not kept.
        /// </summary>
        public void Disconnect(string reason, float linger)
        {
            lock (peer.sync)
                End(reason, true);
        }

        public override string ToString()
        {
            return "[NetConnection to " + remoteEndpoint + "]";
        }

        internal void SetConnected()
        {
            status = NetConnectionStatus.Connected;
            connectPacket = null;
            peer.Enqueue(NetMessageType.StatusChanged, StatusText("Connected"), this);
        }

        /// <summary>
        /// Ends the connection (telling the other side if asked) and reports Disconnected.
        /// </summary>
        internal void End(string reason, bool tell)
        {
            if (ended)
                return;
            if (tell)
            {
                NetBuffer packet = peer.NewPacket(NetPeer.PacketKind.Disconnect);
                packet.Write(reason);
                SendPacket(packet);
            }
            ended = true;
            status = NetConnectionStatus.Disconnected;
            NetConnection current;
            if (peer.connections.TryGetValue(remoteEndpoint, out current) && current == this)
                peer.connections.Remove(remoteEndpoint);
            peer.Enqueue(NetMessageType.StatusChanged, StatusText(reason), this);
        }

        private static byte[] StatusText(string text)
        {
            NetBuffer buffer = new NetBuffer();
            buffer.Write(text);
            return buffer.ToArray();
        }

        internal void SendPacket(NetBuffer packet)
        {
            lastSent = NetPeer.Now;
            peer.SendPacket(remoteEndpoint, packet.ToArray());
        }

        internal void SendMessage(NetBuffer message, NetChannel channel)
        {
            lock (peer.sync)
            {
                if (status != NetConnectionStatus.Connected)
                    return;
                bool reliable = channel >= NetChannel.ReliableUnordered;
                int sequence = reliable ? nextReliable++ : nextUnreliable++;
                NetBuffer packet = peer.NewPacket(NetPeer.PacketKind.Data);
                packet.WriteRangedInteger(0, 255, (int)channel);
                packet.Write(sequence);
                packet.WriteBytes(message.ToArray());
                if (reliable)
                    unacked[sequence] = new Unacked { packet = packet.ToArray(), sent = NetPeer.Now };
                SendPacket(packet);
            }
        }

        /// <summary>
        /// Reliable messages are acknowledged and delivered in the order sent (which keeps every
        /// reliable channel in order); unreliable in-order ones older than the last are dropped.
        /// </summary>
        internal void ReceiveData(NetBuffer packet)
        {
            NetChannel channel = (NetChannel)packet.ReadRangedInteger(0, 255);
            int sequence = packet.ReadInt32();
            byte[] message = packet.ReadRemaining();

            if (channel >= NetChannel.ReliableUnordered)
            {
                NetBuffer ack = peer.NewPacket(NetPeer.PacketKind.Ack);
                ack.Write(sequence);
                SendPacket(ack);
                if (sequence < expectedReliable)
                    return;
                // Unlike Lidgren, where ReliableUnordered delivers on arrival and each ordered
                // channel waits only for itself, here one sequence spans every reliable channel,
                // so one lost message holds back all of them.
                early[sequence] = message;
                while (early.TryGetValue(expectedReliable, out message))
                {
                    early.Remove(expectedReliable++);
                    peer.Enqueue(NetMessageType.Data, message, this);
                }
            }
            else if (channel == NetChannel.Unreliable)
            {
                peer.Enqueue(NetMessageType.Data, message, this);
            }
            else if (sequence > lastInOrder[(int)channel])
            {
                lastInOrder[(int)channel] = sequence;
                peer.Enqueue(NetMessageType.Data, message, this);
            }
        }

        internal void ReceivePong(ulong pingTimestamp)
        {
            float roundtrip = (float)((Stopwatch.GetTimestamp() - (long)pingTimestamp) / (double)Stopwatch.Frequency);
            averageRoundtripTime = averageRoundtripTime == 0f ? roundtrip : averageRoundtripTime * 0.8f + roundtrip * 0.2f;
        }

        /// <summary>
        /// Called often by the peer's thread: asks to connect, resends, pings and times out.
        /// </summary>
        internal void Heartbeat(double now)
        {
            if (now - lastHeard > Timeout)
            {
                End("Connection timed out", true);
                return;
            }
            if (connectPacket != null && now - lastSent > ConnectInterval)
            {
                lastSent = now;
                peer.SendPacket(remoteEndpoint, connectPacket);
            }
            if (status != NetConnectionStatus.Connected)
                return;
            foreach (Unacked message in unacked.Values)
            {
                if (now - message.sent > ResendInterval)
                {
                    message.sent = now;
                    peer.SendPacket(remoteEndpoint, message.packet);
                }
            }
            if (now - lastPing > PingInterval)
            {
                lastPing = now;
                NetBuffer ping = peer.NewPacket(NetPeer.PacketKind.Ping);
                ping.Write((ulong)Stopwatch.GetTimestamp());
                SendPacket(ping);
            }
        }
    }
}
