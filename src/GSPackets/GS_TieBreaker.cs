/*
 * Tie-break flag plus the ids of the players taking part in it.
 */
namespace GSPackets
{
    public class GS_TieBreaker
    {
        public bool isTieBreaker { get; set; }
        public byte[] PlayersIdsForTieBreak { get; set; }
    }
}
