/*
 * Spawns the given player id at a position sent as three floats; Position builds a new Vector3 on
 * each read.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_SpawnPlayer
    {
        public byte PlayerId { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
