/*
 * Shows or hides the block on the hole with the given id.
 */
namespace GSPackets
{
    public class GS_Hole_BlockHole
    {
        public byte Id { get; set; }
        public bool Show { get; set; }
    }
}
