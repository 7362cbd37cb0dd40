/*
 * Holds vote tallies per mode and encodes them by hand with LiteNetLib. VoteDict maps each mode id
 * to the list of voter ids, and GS_UpdateVote carries one such map. Serialize and Deserialize must
 * stay in the same field order.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;

namespace GSPackets
{
    public class VoteDict
    {
        public Dictionary<int, List<byte>> ModeVotes = new Dictionary<int, List<byte>>();

        /// <summary>
        /// Wire order: a mode-count byte, then for each mode an int id, a voter-count byte and one
        /// byte per voter; {2: [0, 3]} writes 1, 2, 2, 0, 3.
        /// </summary>
        public static void Serialize(NetDataWriter writer, VoteDict variable)
        {
            // Counts are cast to byte, so they must stay within 0 to 255; 256 modes or voters
            // would be written as 0.
            writer.Put((byte)variable.ModeVotes.Count);
            foreach (var entry in variable.ModeVotes)
            {
                writer.Put(entry.Key);
                writer.Put((byte)entry.Value.Count);
                for (int i = 0; i < entry.Value.Count; i++)
                {
                    writer.Put(entry.Value[i]);
                }
            }
        }

        /// <summary>
        /// Reads fields in exactly the order Serialize writes them; a repeated mode key makes
        /// Dictionary.Add throw.
        /// </summary>
        public static VoteDict Deserialize(NetDataReader reader)
        {
            var toReturn = new VoteDict();
            var modeCount = reader.GetByte();
            for (int i = 0; i < modeCount; i++)
            {
                var modeId = reader.GetInt();
                var voterCount = reader.GetByte();
                List<byte> voterIds = new List<byte>();
                for (int j = 0; j < voterCount; j++)
                {
                    voterIds.Add(reader.GetByte());
                }
                
                toReturn.ModeVotes.Add(modeId, voterIds);
            }

            return toReturn;
        }
    }
    public class GS_UpdateVote
    {
        public VoteDict VotesPerMode { get; set; }
    }
}
