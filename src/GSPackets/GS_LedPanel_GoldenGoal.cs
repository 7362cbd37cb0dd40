/*
 * Fieldless event that tells the LED panel to show golden goal.
 */
namespace GSPackets
{
    public class GS_LedPanel_GoldenGoal
    {
    }
}
