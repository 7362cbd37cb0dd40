/*
 * Reports that the idol with the given id was picked up.
 */
namespace GSPackets
{
    public class GS_Idol_Picked_Up
    {
        public byte Id { get; set; }
    }
}
