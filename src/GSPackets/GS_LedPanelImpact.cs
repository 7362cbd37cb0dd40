/*
 * LED panel impact with an id and a position sent as three floats, rebuilt into a Vector3 by
 * Position.
 */
using UnityEngine;

namespace GSPackets
{
    public class GS_LedPanelImpact
    {
        public byte Id { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }
        public float PositionZ { get; set; }
        public Vector3 Position => new Vector3(PositionX, PositionY, PositionZ);
    }
}
