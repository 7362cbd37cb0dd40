/*
 * Marks the player with the given id as being kicked.
 */
namespace GSPackets
{
    public class GS_PlayerGettingKickedEvent
    {
        public byte PlayerId { get; set; }
    }
}
