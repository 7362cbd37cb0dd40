/*
 * Asks clients to display a score gain; carries the player id and the amount.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_DisplayAddScore
    {
        public byte Id { get; set; }
        public int Score { get; set; }
    }
}
