/*
 * Fieldless event; its arrival alone signals a round reset.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_ResetRound
    {
        
    }
}
