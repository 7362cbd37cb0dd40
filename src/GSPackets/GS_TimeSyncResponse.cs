/*
 * Time-sync reply that pairs a client timestamp with a server timestamp, both in milliseconds.
 */
namespace GSPackets
{
    public class GS_TimeSyncResponse
    {
        public uint ClientTimeMs { get; set; }
        public uint ServerTimeMs { get; set; }
    }
}
