/*
 * Ball model update: a ball id plus the integer list of its modifiers.
 */
namespace GSPackets
{
    public class GS_Ball_Property_UpdateModel
    {
        public byte BallId { get; set; }
        public int[] Modifiers { get; set; }
    }
}
