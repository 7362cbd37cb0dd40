/*
 * Wall collision by a player or other object, as IsPlayer says, with its force.
 */
namespace GSPackets
{
    public class GS_WallCollisionEvent
    {
        public byte Id { get; set; }
        public bool IsPlayer { get; set; }
        public float Force { get; set; }
    }
}
