/*
 * Server packet that wraps a single GameSnapshot value for clients.
 */
namespace GSPackets
{
    public class GS_GameSnapshot
    {
        public GameSnapshot GameSnapshot { get; set; }
    }
}
