/*
 * Server packet that wraps a single GameSnapshotDelta value for clients.
 */
namespace GSPackets
{
    public class GS_GameSnapshotDelta
    {
        public GameSnapshotDelta GameSnapshotDelta { get; set; }
    }
}
