/*
 * Tells clients that the tile with the given id has fallen.
 */
namespace GSPackets
{
    using UnityEngine;
    public class GS_Tile_Fell
    {
        public byte TileId { get; set; }
    }
}
