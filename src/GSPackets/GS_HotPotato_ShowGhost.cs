/*
 * Hot potato event that shows the ghost for the player with the given id.
 */
namespace GSPackets
{
    public class GS_HotPotato_ShowGhost
    {
        public byte Id { get; set; }
    }
}
