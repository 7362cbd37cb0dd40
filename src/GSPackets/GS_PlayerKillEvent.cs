/*
 * Kill event naming the ball id and the place it happened; three floats are sent and Position
 * combines them.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_PlayerKillEvent
    {
        public byte BallId { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
