/*
 * Opens a vote among the mode ids listed in ModesIds.
 */
namespace GSPackets
{
    public class GS_ShowVoteEvent
    {
        public int[] ModesIds { get; set; }
    }
}
