/*
 * Spike-ball retract event for the ball with the given id.
 */
namespace GSPackets
{
    public class GS_SpikeBall_Retract
    {
        public byte BallId { get; set; }
    }
}
