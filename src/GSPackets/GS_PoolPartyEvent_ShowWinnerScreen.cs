/*
 * Shows the winner screen for the player ids listed in Ids.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_ShowWinnerScreen
    {
        public byte[] Ids { get; set; }
    }
}
