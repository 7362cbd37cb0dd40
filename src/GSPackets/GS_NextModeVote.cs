/*
 * Next-mode vote result: scene name, mode id, per-player info and one player id.
 */
namespace GSPackets
{
    public class GS_NextModeVote
    {
        public string SceneName { get; set; }
        public PlayerMatchInfo[] PlayersInfo { get; set; }
        public int ModeId { get; set; }
        public byte PlayerId { get; set; }
    }
}
