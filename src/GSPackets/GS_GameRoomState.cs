/*
 * Server packet that carries the room's game state encoded as one byte.
 */
namespace GSPackets
{
    public class GS_GameRoomState
    {
        public byte GameState { get; set; }
    }
}
