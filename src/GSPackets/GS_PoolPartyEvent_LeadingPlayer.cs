/*
 * Names, by id, the player who is currently in the lead.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_LeadingPlayer
    {
        public byte Id { get; set; }
    }
}
