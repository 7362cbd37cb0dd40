/*
 * Death event naming the player who died and the player who made the kill.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_PlayerDie
    {
        public byte DiedId { get; set; }
        public byte KillerId { get; set; }
    }
}
