/*
 * Fieldless event; its type alone tells clients to disable players at game end.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_PlayerEndGameDisable
    {
        
    }
}
