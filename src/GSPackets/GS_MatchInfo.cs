/*
 * Match setup from the server: scene name, per-player info and mode id.
 */
namespace GSPackets
{
    public class GS_MatchInfo
    {
        public string SceneName { get; set; }
        public PlayerMatchInfo[] PlayersInfo { get; set; }
        public int ModeId { get; set; }
    }
}
