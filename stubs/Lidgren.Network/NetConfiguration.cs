// Stand-in for the Lidgren.Network library, which no registry serves: only the members
// the game client and server call, over plain UDP.

namespace Lidgren.Network
{
    /// <summary>
    /// Peers talk only to peers with the same application identifier.
    /// </summary>
    public class NetConfiguration
    {
        internal readonly string appId;

        public NetConfiguration(string appId)
        {
            this.appId = appId;
        }

        public int MaxConnections { get; set; } = 32;

        /// <summary>
        /// The UDP port to bind; 0 picks a free one.
        /// </summary>
        public int Port { get; set; }
    }
}
