/*
 * Adds Score points to the player with the given id.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_AddScore
    {
        public byte Id { get; set; }
        public int Score { get; set; }
    }
}
