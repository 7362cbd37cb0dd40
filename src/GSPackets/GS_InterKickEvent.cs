/*
 * Kick event naming a player id, with the position sent as three floats and joined into a Vector3
 * by Position.
 */
namespace GSPackets
{
    using UnityEngine;
    public class GS_InterKickEvent
    {
        public byte PlayerId { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
