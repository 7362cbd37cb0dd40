/*
 * Spawn effect event whose world position travels as three floats and is rebuilt into a Vector3 by
 * Position.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_PlayerSpawnFx
    {
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
