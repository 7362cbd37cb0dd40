/*
 * Dodgeball impact update that pairs a ball id with a team byte.
 */
namespace GSPackets
{
    public class GS_DodgeBall_UpdateImpact
    {
        public byte BallId { get; set; }
        public byte Team { get; set; }
    }
}
