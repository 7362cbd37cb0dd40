/*
 * Ends the kicked state of a player or other object, given by id.
 */
namespace GSPackets
{
    public class GS_StopGettingKickedEvent
    {
        public byte Id { get; set; }
        public bool IsPlayer { get; set; }
    }
}
