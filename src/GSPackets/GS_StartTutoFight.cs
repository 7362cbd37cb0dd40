/*
 * Fieldless event; its arrival alone starts the tutorial fight.
 */
namespace GSPackets
{
    public class GS_StartTutoFight
    {
        
    }
}
