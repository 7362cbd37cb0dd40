/*
 * Tells clients that the tile with the given id begins to fall.
 */
namespace GSPackets
{
    using UnityEngine;
    public class GS_Tile_StartFalling
    {
        public byte TileId { get; set; }
    }
}
