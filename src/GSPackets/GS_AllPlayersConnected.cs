/*
 * All-players-connected notice: receiving peer id plus parallel player-id and skin-index arrays.
 */
namespace GSPackets
{
    public class GS_AllPlayersConnected
    {
        public int LocalPeerId { get; set; }
        public int[] PlayerIds { get; set; }
        public int[] SkinIndex { get; set; }
    }
}
