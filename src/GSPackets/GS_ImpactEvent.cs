/*
 * Impact on a player or on another object, as IsPlayer says, with the target's id, its position as
 * three floats joined by Position, and an angle.
 */
namespace GSPackets
{
    public class GS_ImpactEvent
    {
        public byte Id { get; set; }
        public bool IsPlayer { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public UnityEngine.Vector3 Position => new UnityEngine.Vector3(PositionX, PositionY, PositionZ);
        public float Angle { get; set; }
        
    }
}
