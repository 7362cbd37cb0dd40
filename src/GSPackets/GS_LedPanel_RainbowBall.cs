/*
 * Fieldless event that tells the LED panel to show the rainbow ball.
 */
namespace GSPackets
{
    public class GS_LedPanel_RainbowBall
    {
        
    }
}
