// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace Lidgren.Network
{
    /// <summary>
    /// Finds a server and keeps one connection to it.
    /// </summary>
    public class NetClient : NetPeer
    {
        private NetConnection serverConnection;

        public NetClient(NetConfiguration config)
            : base(config)
        {
        }

        public NetConnection ServerConnection
        {
            get { return serverConnection; }
        }

        public NetConnectionStatus Status
        {
            get { return serverConnection == null ? NetConnectionStatus.Disconnected : serverConnection.Status; }
        }

        public bool ReadMessage(NetBuffer into, out NetMessageType type)
        {
            NetConnection sender;
            return ReadNext(into, out type, out sender);
        }

        /// <summary>
        /// Asks the server at host:port to answer; the answer is read as ServerDiscovered.
        /// </summary>
        public void DiscoverKnownServer(string host, int port)
        {
            IPAddress address = Dns.GetHostAddresses(host).First(a => a.AddressFamily == AddressFamily.InterNetwork);
            SendDiscovery(new IPEndPoint(address, port));
        }

        /// <summary>
        /// Asks servers on this machine: the broadcast goes to the loopback range only.
        /// </summary>
        public void DiscoverLocalServers(int port)
        {
            SendDiscovery(new IPEndPoint(IPAddress.Parse("127.255.255.255"), port));
        }

        private void SendDiscovery(IPEndPoint to)
        {
            NetBuffer packet = NewPacket(PacketKind.Discovery);
            packet.Write(config.appId);
            SendPacket(to, packet.ToArray());
        }

        /// <summary>
        /// Asks the server for a connection; the hail is what the server reads on approval.
        /// </summary>
        public void Connect(IPEndPoint server, byte[] hail)
        {
            lock (sync)
            {
                NetBuffer packet = NewPacket(PacketKind.Connect);
                packet.Write(config.appId);
                packet.WriteBytes(hail);
                serverConnection = new NetConnection(this, server);
                serverConnection.connectPacket = packet.ToArray();
                connections[server] = serverConnection;
            }
        }

        public void SendMessage(NetBuffer message, NetChannel channel)
        {
            if (serverConnection != null)
                serverConnection.SendMessage(message, channel);
        }

        public void Disconnect(string reason)
        {
            if (serverConnection != null)
                serverConnection.Disconnect(reason, 0f);
        }
    }
}
