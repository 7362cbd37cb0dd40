/*
 * Fieldless server message; its arrival alone is the player-joined signal.
 */
namespace GSPackets
{
    public class GS_PlayerJoined
    {
        
    }
}
