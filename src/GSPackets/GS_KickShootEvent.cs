/*
 * Kick-shot event at a position sent as three floats; Position builds the Vector3 from them.
 */
namespace GSPackets
{
    using UnityEngine;
    public class GS_KickShootEvent
    {
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
