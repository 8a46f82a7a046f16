// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

namespace Lidgren.Network
{
    /// <summary>
    /// Listens on the configured port, answers discovery for its application identifier and
    /// takes connections from clients.
    /// </summary>
    public class NetServer : NetPeer
    {
        public NetServer(NetConfiguration config)
            : base(config)
        {
        }

        public bool ReadMessage(NetBuffer into, out NetMessageType type, out NetConnection sender)
        {
            return ReadNext(into, out type, out sender);
        }

        public void SendMessage(NetBuffer message, NetConnection recipient, NetChannel channel)
        {
            recipient.SendMessage(message, channel);
        }
    }
}
