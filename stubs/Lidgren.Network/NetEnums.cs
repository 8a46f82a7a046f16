// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

namespace Lidgren.Network
{
    /// <summary>
    /// What a message read by ReadMessage is.
    /// </summary>
    public enum NetMessageType
    {
        Data,
        StatusChanged,
        ConnectionApproval,
        ServerDiscovered,
        DebugMessage
    }

    public enum NetConnectionStatus
    {
        Disconnected,
        Connected
    }

    /// <summary>
    /// Reliable channels are resent until acknowledged; in-order channels drop or hold back
    /// messages that arrive out of order.
    /// </summary>
    public enum NetChannel
    {
        Unreliable,
        UnreliableInOrder1, UnreliableInOrder2, UnreliableInOrder3, UnreliableInOrder4, UnreliableInOrder5,
        UnreliableInOrder6, UnreliableInOrder7, UnreliableInOrder8, UnreliableInOrder9, UnreliableInOrder10,
        UnreliableInOrder11, UnreliableInOrder12, UnreliableInOrder13, UnreliableInOrder14, UnreliableInOrder15,
        ReliableUnordered,
        ReliableInOrder1, ReliableInOrder2, ReliableInOrder3, ReliableInOrder4, ReliableInOrder5,
        ReliableInOrder6, ReliableInOrder7, ReliableInOrder8, ReliableInOrder9, ReliableInOrder10,
        ReliableInOrder11, ReliableInOrder12, ReliableInOrder13, ReliableInOrder14, ReliableInOrder15
    }
}
