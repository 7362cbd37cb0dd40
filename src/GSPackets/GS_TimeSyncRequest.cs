/*
 * Time-sync request that carries a single millisecond timestamp as an unsigned integer.
 */
namespace GSPackets
{
    public class GS_TimeSyncRequest
    {
        public uint TimeMs { get; set; }
    }
}
