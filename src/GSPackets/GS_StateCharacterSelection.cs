/*
 * Character-selection state: each player id with the skin index stored at the same array position.
 */
namespace GSPackets
{
    public class GS_StateCharacterSelection
    {
        public int[] PlayerIds { get; set; }
        public int[] SkinIndex { get; set; }
    }
}
