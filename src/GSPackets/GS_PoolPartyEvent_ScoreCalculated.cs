/*
 * Fieldless event; its arrival alone signals that scores were calculated.
 */
namespace GSPackets
{
    public class GS_PoolPartyEvent_ScoreCalculated
    {
    }
}
