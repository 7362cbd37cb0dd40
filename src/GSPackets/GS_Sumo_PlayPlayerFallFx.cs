/*
 * Sumo fall effect at a position sent as three floats and rebuilt into a Vector3 by Position.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_Sumo_PlayPlayerFallFx
    {
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
