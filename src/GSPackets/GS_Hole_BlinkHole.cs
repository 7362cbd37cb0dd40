/*
 * Blinks the hole with this id, with a blink Count carried as a byte.
 */
namespace GSPackets
{
    public class GS_Hole_BlinkHole
    {
        public byte Id { get; set; }
        public byte Count { get; set; }
    }
}
