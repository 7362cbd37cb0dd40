/*
 * Closed state for the trap door with the given id.
 */
namespace GSPackets
{
    public class GS_TrapDoor_UpdateState
    {
        public byte Id { get; set; }
        public bool Closed { get; set; }
    }
}
