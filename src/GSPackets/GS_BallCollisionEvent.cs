/*
 * Ball collision of a player or other object, with the collision force.
 */
namespace GSPackets
{
    public class GS_BallCollisionEvent
    {
        public byte Id { get; set; }
        public bool IsPlayer { get; set; }
        public float Force { get; set; }
    }
}
