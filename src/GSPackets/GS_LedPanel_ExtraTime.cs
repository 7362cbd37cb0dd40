/*
 * Fieldless event that tells the LED panel to show extra time.
 */
namespace GSPackets
{
    public class GS_LedPanel_ExtraTime
    {
    }
}
