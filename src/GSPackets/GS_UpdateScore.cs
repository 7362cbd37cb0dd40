/*
 * Score update sent as parallel id and score arrays plus an event-type byte; GetScores zips them
 * into a map.
 */
using System.Collections.Generic;
using System.Linq;

namespace GSPackets
{
    public class GS_UpdateScore
    {
        public byte[] PlayersIds { get; set; }
        public int[] PlayersScores { get; set; }
        public byte UpdateScoreEventType { get; set; }
        public Dictionary<byte, int> GetScores()
        {
            // Entries beyond the shorter array are dropped, and a repeated player id makes
            // ToDictionary throw.
            return PlayersIds.Zip(PlayersScores, (k, v) => new {k, v}).ToDictionary(x => x.k, x => x.v);
        }
    }
}
