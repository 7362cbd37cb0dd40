/*
 * Reports that the idol with the given id was dropped.
 */
namespace GSPackets
{
    public class GS_Idol_Droped
    {
        public byte Id { get; set; }
    }
}
