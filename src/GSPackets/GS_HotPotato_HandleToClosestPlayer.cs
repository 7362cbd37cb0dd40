/*
 * Hot potato handoff to the player with this id, at a position sent as three floats and joined by
 * Position.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_HotPotato_HandleToClosestPlayer
    {
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
        public byte Id { get; set; }
    }
}
