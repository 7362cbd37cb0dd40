/*
 * Team assignment sent as parallel player-id and team-id byte arrays; GetTeams pairs them into a
 * map.
 */
using System.Collections.Generic;
using System.Linq;

namespace GSPackets
{
    public class GS_TeamSetupData
    {
        public byte[] PlayersIds { get; set; }
        public byte[] TeamsIds { get; set; }

        public Dictionary<byte, byte> GetTeams()
        {
            // Zip stops at the shorter array, and a repeated player id makes ToDictionary throw.
            return PlayersIds.Zip(TeamsIds, (k, v) => new {k, v}).ToDictionary(x => x.k, x => x.v);
        }
    }
}
