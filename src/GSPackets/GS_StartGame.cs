/*
 * Fieldless server message; its arrival alone signals that the game starts.
 */
namespace GSPackets
{
    public class GS_StartGame
    {
        
    }
}
