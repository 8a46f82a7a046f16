/*
 * Connection stages from offline through server authentication and character data to connected.
 */
using Lidgren.Network;

    public enum NetworkState
    {
        offline,
        waitingForGameServerAuthentication,
        waitingForCharacterData, 
        connected
    }
