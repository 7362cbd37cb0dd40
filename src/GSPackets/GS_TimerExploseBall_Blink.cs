/*
 * Blink step of the timed explosive ball with the given id.
 */
namespace GSPackets
{
    public class GS_TimerExploseBall_Blink
    {
        public byte Id { get; set; }
    }
}
