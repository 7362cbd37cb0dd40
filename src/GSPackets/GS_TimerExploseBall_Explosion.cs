/*
 * Explosion of the timed ball with this id; its position travels as three floats and is joined
 * into a Vector3 by Position.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_TimerExploseBall_Explosion
    {
        public byte Id { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
