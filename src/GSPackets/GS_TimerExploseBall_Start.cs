/*
 * Starts the explosion timer of the ball with the given id.
 */
namespace GSPackets
{
    public class GS_TimerExploseBall_Start
    {
        public byte Id { get; set; }
    }
}
