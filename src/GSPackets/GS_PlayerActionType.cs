/*
 * Player action that pairs an id with an action type encoded as a byte.
 */
namespace GSPackets
{
    public class GS_PlayerActionType
    {
        public byte Id { get; set; }
        public byte PlayerActionType { get; set; }
    }
}
