/*
 * Generic event that pairs an id with an event type encoded as a byte.
 */
namespace GSPackets
{
    public class GS_EventDataType
    {
        public byte Id { get; set; }
        public byte EventDataType { get; set; }
    }
}
