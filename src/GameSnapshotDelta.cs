/*
 * Describes the change between two snapshots. For each of players, balls and pickables it keeps a
 * map of added full states, a list of removed ids and a map of per-entity deltas. GetDelta
 * compares an old and a new snapshot to fill these. Serialize writes the tick, a one-byte offset
 * back to the base tick, a presence mask and only the non-empty sections, and Deserialize reads
 * them back in the same order. Applying the result with GameSnapshot.Reconstruct to the base
 * snapshot rebuilds the new snapshot.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;

[System.Serializable]
public class GameSnapshotDelta
{
    /// <summary>
    /// TickId is the tick this delta produces, and DeltaTickId is the base tick it was computed
    /// against.
    /// </summary>
    public uint TickId;
    public uint DeltaTickId;

    /// <summary>
    /// Added entries carry full states because the base snapshot has no entry to diff those ids
    /// against.
    /// </summary>
    public Dictionary<byte, PlayerItemState> Players_Added = new Dictionary<byte, PlayerItemState>();
    /// <summary>
    /// GetDelta adds each old id to a removed list at most once, since it walks the old map's keys.
    /// </summary>
    public List<byte> Players_Removed = new List<byte>();
    public Dictionary<byte, PlayerItemStateDelta> Players_Changed = new Dictionary<byte, PlayerItemStateDelta>();

    public Dictionary<byte, BallItemState> Balls_Added = new Dictionary<byte, BallItemState>();
    public List<byte> Balls_Removed = new List<byte>();
    public Dictionary<byte, BallItemStateDelta> Balls_Changed = new Dictionary<byte, BallItemStateDelta>();

    public Dictionary<byte, PickableItemState> Pickables_Added = new Dictionary<byte, PickableItemState>();
    public List<byte> Pickables_Removed = new List<byte>();
    public Dictionary<byte, PickableItemStateDelta> Pickables_Changed = new Dictionary<byte, PickableItemStateDelta>();

    /// <summary>
    /// Walks the old snapshot's ids first. Ids still present in the new snapshot are diffed and
    /// kept only if the delta reports a change, and ids missing from the new snapshot go to the
    /// removed list. A second pass over the new snapshot collects the ids the old one lacks as
    /// added. Example: old players {1, 2} and new players {2, 3} give Removed [1], Added {3} and,
    /// if player 2 moved, Changed {2}.
    /// </summary>
    public static GameSnapshotDelta GetDelta(GameSnapshot oldState, GameSnapshot newState)
    {
        GameSnapshotDelta result = new GameSnapshotDelta()
        {
            TickId = newState.TickId,
            DeltaTickId = oldState.TickId
        };

        // Removed and changed ids are both found in this pass because both start from an id the
        // old snapshot has.
        foreach (var keyValue in oldState.PlayersStates)
        {
            byte playerId = keyValue.Key;

            if (newState.PlayersStates.TryGetValue(playerId, out PlayerItemState newPlayerItemState))
            {
                PlayerItemStateDelta changedState = PlayerItemStateDelta.GetDelta(keyValue.Value, newPlayerItemState);

                // Unchanged entities are left out entirely, so an idle entity takes no space in
                // the delta.
                if (changedState.HasChanged)
                {
                    result.Players_Changed.Add(playerId, changedState);
                }
            }
            else
            {
                result.Players_Removed.Add(playerId);
            }
        }

        // An id counts as added only when the old snapshot has no entry for it, so no id is both
        // added and changed.
        foreach (byte playerId in newState.PlayersStates.Keys)
        {
            if (!oldState.PlayersStates.ContainsKey(playerId))
            {
                result.Players_Added.Add(playerId, newState.PlayersStates[playerId]);
            }
        }

        // Balls repeat the player logic with BallItemStateDelta, whose HasChanged is false only
        // when all twelve fields matched or fell within tolerance.
        foreach (var keyValue in oldState.BallsStates)
        {
            byte ballId = keyValue.Key;

            if (newState.BallsStates.TryGetValue(ballId, out BallItemState newBallItemState))
            {
                BallItemStateDelta changedState = BallItemStateDelta.GetDelta(keyValue.Value, newBallItemState);

                if (changedState.HasChanged)
                {
                    result.Balls_Changed.Add(ballId, changedState);
                }
            }
            else
            {
                result.Balls_Removed.Add(ballId);
            }
        }

        foreach (byte ballId in newState.BallsStates.Keys)
        {
            if (!oldState.BallsStates.ContainsKey(ballId))
            {
                result.Balls_Added.Add(ballId, newState.BallsStates[ballId]);
            }
        }

        // Pickables follow the same pattern with PickableItemStateDelta.
        foreach (var keyValue in oldState.PickabalesStates)
        {
            byte pickableId = keyValue.Key;

            if (newState.PickabalesStates.TryGetValue(pickableId, out PickableItemState newPickableItemState))
            {
                PickableItemStateDelta changedState = PickableItemStateDelta.GetDelta(keyValue.Value, newPickableItemState);

                if (changedState.HasChanged)
                {
                    result.Pickables_Changed.Add(pickableId, changedState);
                }
            }
            else
            {
                result.Pickables_Removed.Add(pickableId);
            }
        }

        foreach (byte pickableId in newState.PickabalesStates.Keys)
        {
            if (!oldState.PickabalesStates.ContainsKey(pickableId))
            {
                result.Pickables_Added.Add(pickableId, newState.PickabalesStates[pickableId]);
            }
        }

        return result;

    }

    public static void Serialize(NetDataWriter writer, GameSnapshotDelta variable)
    {
        writer.Put(variable.TickId);
        // The base tick is sent as a one-byte offset, so it must be at most 255 ticks behind
        // TickId. TickId 1000 with DeltaTickId 990 writes 10, and Deserialize rebuilds 990 from
        // 1000 - 10.
        writer.Put((byte)(variable.TickId - variable.DeltaTickId));

        // A set bit means the section is empty and is not written at all. Bits 0 to 8 cover the
        // nine sections in the order they follow, and bits 9 to 15 stay 0.
        ushort nullableMask = 0x0;
        // Counts are read once so that the mask and the sections written below agree.
        int playersAddedLenght = variable.Players_Added.Count;
        int playersRemovedLenght = variable.Players_Removed.Count;
        int playersChangedLenght = variable.Players_Changed.Count;
        int ballsAddedLenght = variable.Balls_Added.Count;
        int ballsRemovedLenght = variable.Balls_Removed.Count;
        int ballsChangedLenght = variable.Balls_Changed.Count;
        int pickablesAddedLenght = variable.Pickables_Added.Count;
        int pickablesRemovedLenght = variable.Pickables_Removed.Count;
        int pickablesChangedLenght = variable.Pickables_Changed.Count;

        // Example: a delta with only changed balls ends with mask 0x01df, where all nine section
        // bits except bit 5 are set.
        if (playersAddedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0000_0001;
        }

        if (playersRemovedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0000_0010;
        }

        if (playersChangedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0000_0100;
        }

        if (ballsAddedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0000_1000;
        }

        if (ballsRemovedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0001_0000;
        }

        if (ballsChangedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0010_0000;
        }

        if (pickablesAddedLenght == 0)
        {
            nullableMask |= 0b0000_0000_0100_0000;
        }

        if (pickablesRemovedLenght == 0)
        {
            nullableMask |= 0b0000_0000_1000_0000;
        }

        if (pickablesChangedLenght == 0)
        {
            nullableMask |= 0b0000_0001_0000_0000;
        }

        // The reader cannot find section boundaries any other way, so the mask must come before
        // every section.
        writer.Put(nullableMask);

        // Each present section is a count byte, at most 255, followed by its entries; added and
        // changed entries write the id and then the state or delta.
        if (playersAddedLenght != 0)
        {
            writer.Put((byte)playersAddedLenght);
            foreach (var keyValue in variable.Players_Added)
            {
                writer.Put(keyValue.Key);
                PlayerItemState.Serialize(writer, keyValue.Value);
            }
        }

        // Removed sections carry only ids.
        if (playersRemovedLenght != 0)
        {
            writer.Put((byte)playersRemovedLenght);
            foreach (var item in variable.Players_Removed)
            {
                writer.Put(item);
            }
        }

        if (playersChangedLenght != 0)
        {
            writer.Put((byte)playersChangedLenght);
            foreach (var keyValue in variable.Players_Changed)
            {
                writer.Put(keyValue.Key);
                PlayerItemStateDelta.Serialize(writer, keyValue.Value);
            }
        }

        if (ballsAddedLenght != 0)
        {
            writer.Put((byte)ballsAddedLenght);
            foreach (var keyValue in variable.Balls_Added)
            {
                writer.Put(keyValue.Key);
                BallItemState.Serialize(writer, keyValue.Value);
            }
        }

        if (ballsRemovedLenght != 0)
        {
            writer.Put((byte)ballsRemovedLenght);
            foreach (var item in variable.Balls_Removed)
            {
                writer.Put(item);
            }
        }

        // Each ball delta written here carries its own 16-bit field mask from
        // BallItemStateDelta.Serialize.
        if (ballsChangedLenght != 0)
        {
            writer.Put((byte)ballsChangedLenght);
            foreach (var keyValue in variable.Balls_Changed)
            {
                writer.Put(keyValue.Key);
                BallItemStateDelta.Serialize(writer, keyValue.Value);
            }
        }

        if (pickablesAddedLenght != 0)
        {
            writer.Put((byte)pickablesAddedLenght);
            foreach (var keyValue in variable.Pickables_Added)
            {
                writer.Put(keyValue.Key);
                PickableItemState.Serialize(writer, keyValue.Value);
            }
        }

        if (pickablesRemovedLenght != 0)
        {
            writer.Put((byte)pickablesRemovedLenght);
            foreach (var item in variable.Pickables_Removed)
            {
                writer.Put(item);
            }
        }

        if (pickablesChangedLenght != 0)
        {
            writer.Put((byte)pickablesChangedLenght);
            foreach (var keyValue in variable.Pickables_Changed)
            {
                writer.Put(keyValue.Key);
                PickableItemStateDelta.Serialize(writer, keyValue.Value);
            }
        }
    }

    /// <summary>
    /// Reads fields strictly in Serialize's order; reordering one side alone misaligns every read
    /// after it. Sections whose bit is set are skipped and leave their collections empty.
    /// </summary>
    public static GameSnapshotDelta Deserialize(NetDataReader reader)
    {
        GameSnapshotDelta result = new GameSnapshotDelta();

        result.TickId = reader.GetUInt();
        // Subtracting the offset byte from TickId in uint arithmetic recovers the base tick.
        result.DeltaTickId = result.TickId - reader.GetByte();

        ushort nullableMask = reader.GetUShort();
        if ((nullableMask & 0b0000_0000_0000_0001) == 0)
        {
            byte playersAddedLength = reader.GetByte();
            for (int i = 0; i < playersAddedLength; i++)
            {
                byte playerId = reader.GetByte();
                PlayerItemState playerItemState = PlayerItemState.Deserialize(reader);
                // The indexer is used, so a repeated id keeps the last entry read.
                result.Players_Added[playerId] = playerItemState;
            }
        }

        if ((nullableMask & 0b0000_0000_0000_0010) == 0)
        {
            byte playersRemovedLength = reader.GetByte();
            for (int i = 0; i < playersRemovedLength; i++)
            {
                byte playerId = reader.GetByte();
                result.Players_Removed.Add(playerId);
            }
        }

        if ((nullableMask & 0b0000_0000_0000_0100) == 0)
        {
            byte playersChangedLength = reader.GetByte();
            for (int i = 0; i < playersChangedLength; i++)
            {
                byte playerId = reader.GetByte();
                PlayerItemStateDelta playerItemStateDelta = PlayerItemStateDelta.Deserialize(reader);
                result.Players_Changed[playerId] = playerItemStateDelta;
            }
        }

        if ((nullableMask & 0b0000_0000_0000_1000) == 0)
        {
            byte ballsAddedLength = reader.GetByte();
            for (int i = 0; i < ballsAddedLength; i++)
            {
                byte ballId = reader.GetByte();
                BallItemState ballItemState = BallItemState.Deserialize(reader);
                result.Balls_Added[ballId] = ballItemState;
            }
        }

        if ((nullableMask & 0b0000_0000_0001_0000) == 0)
        {
            byte ballsRemovedLength = reader.GetByte();
            for (int i = 0; i < ballsRemovedLength; i++)
            {
                byte ballId = reader.GetByte();
                result.Balls_Removed.Add(ballId);
            }
        }

        if ((nullableMask & 0b0000_0000_0010_0000) == 0)
        {
            byte ballsChangedLength = reader.GetByte();
            for (int i = 0; i < ballsChangedLength; i++)
            {
                byte ballId = reader.GetByte();
                // BallItemStateDelta.Deserialize consumes exactly the fields its own mask lists,
                // which leaves the reader at the next id.
                BallItemStateDelta ballItemStateDelta = BallItemStateDelta.Deserialize(reader);
                result.Balls_Changed[ballId] = ballItemStateDelta;
            }
        }

        if ((nullableMask & 0b0000_0000_0100_0000) == 0)
        {
            byte pickablesAddedLength = reader.GetByte();
            for (int i = 0; i < pickablesAddedLength; i++)
            {
                byte pickableId = reader.GetByte();
                PickableItemState pickableItemState = PickableItemState.Deserialize(reader);
                result.Pickables_Added[pickableId] = pickableItemState;
            }
        }

        if ((nullableMask & 0b0000_0000_1000_0000) == 0)
        {
            byte pickablesRemovedLength = reader.GetByte();
            for (int i = 0; i < pickablesRemovedLength; i++)
            {
                byte pickableId = reader.GetByte();
                result.Pickables_Removed.Add(pickableId);
            }
        }

        if ((nullableMask & 0b0000_0001_0000_0000) == 0)
        {
            byte pickablesChangedLength = reader.GetByte();
            for (int i = 0; i < pickablesChangedLength; i++)
            {
                byte pickableId = reader.GetByte();
                PickableItemStateDelta pickableItemStateDelta = PickableItemStateDelta.Deserialize(reader);
                result.Pickables_Changed[pickableId] = pickableItemStateDelta;
            }
        }

        return result;
    }

    /// <summary>
    /// Prints only the player sections; ball and pickable sections are omitted.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;

        result += $"TickId : {TickId}\n";
        result += $"DeltaTickId : {DeltaTickId}\n";

        foreach (var keyValue in Players_Added)
        {
            result += $"Player Added {{{keyValue.Key}}} => \n";
            result += $"{{\n{keyValue.Value.ToString()}\n}}\n";
        }

        foreach (var keyValue in Players_Changed)
        {
            result += $"Player Changed {{{keyValue.Key}}} => \n";
            result += $"{{\n{keyValue.Value.ToString()}\n}}\n";
        }

        foreach (var playerId in Players_Removed)
        {
            result += $"Player Removed {{{playerId}}} => \n";
        }

        return result;
    }
}
