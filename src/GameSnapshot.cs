/*
 * Holds the full state of one tick as three byte-keyed maps for players, balls and pickables.
 * Reconstruct builds the next tick's snapshot by applying a GameSnapshotDelta to copies of these
 * maps. Serialize and Deserialize write and read the whole snapshot as a tick id followed by three
 * count-prefixed lists of id and state.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;
using UnityEngine;

[System.Serializable]
public class GameSnapshot
{
    public uint TickId;

    /// <summary>
    /// The tick id multiplied by TimeData.TickRateMs, computed in uint arithmetic.
    /// </summary>
    public uint TimeMs => TickId * TimeData.TickRateMs;

    public Dictionary<byte, PlayerItemState> PlayersStates = new Dictionary<byte, PlayerItemState>();
    public Dictionary<byte, BallItemState> BallsStates = new Dictionary<byte, BallItemState>();
    public Dictionary<byte, PickableItemState> PickabalesStates = new Dictionary<byte, PickableItemState>();

    /// <summary>
    /// Returns a snapshot with the given tick and empty maps.
    /// </summary>
    public static GameSnapshot SnapshotZero(uint tickId)
    {
        return new GameSnapshot()
        {
            TickId = tickId
        };
    }

    /// <summary>
    /// Empties the maps in place, so any other holder of the same dictionary instances sees them
    /// cleared too. TickId is left unchanged.
    /// </summary>
    public void Clear()
    {
        PlayersStates.Clear();
        BallsStates.Clear();
        PickabalesStates.Clear();
    }

    /// <summary>
    /// Dictionary.Add throws if the id is already present, so each id can be added only once per
    /// snapshot; the two adders below behave the same way.
    /// </summary>
    public void AddPlayerState(byte id, PlayerItemState state)
    {
        PlayersStates.Add(id, state);
    }

    public void AddBallState(byte id, BallItemState state)
    {
        BallsStates.Add(id, state);
    }

    public void AddPickableState(byte id, PickableItemState state)
    {
        PickabalesStates.Add(id, state);
    }

    /// <summary>
    /// Expects to be called on the snapshot whose TickId equals delta.DeltaTickId; nothing here
    /// checks that. Each map is copied first so this snapshot stays unchanged, and then removals,
    /// additions and changes are applied in that order. An added id that still exists makes Add
    /// throw, and a changed id absent from the copy throws KeyNotFoundException.
    /// </summary>
    public GameSnapshot Reconstruct(GameSnapshotDelta delta)
    {
        GameSnapshot newSnapshot = new GameSnapshot()
        {
            TickId = delta.TickId
        };


        // Copying the dictionary gives the new snapshot its own map, so the removals below do not
        // touch this one.
        newSnapshot.PlayersStates = new Dictionary<byte, PlayerItemState>(PlayersStates);
        foreach (byte playerId in delta.Players_Removed)
        {
            newSnapshot.PlayersStates.Remove(playerId);
        }

        foreach (var keyValue in delta.Players_Added)
        {
            newSnapshot.PlayersStates.Add(keyValue.Key, keyValue.Value);
        }

        foreach (var keyValue in delta.Players_Changed)
        {
            // The state is read out, updated by ReconstructState and written back, so the update
            // reaches the map even when the state is a value type.
            PlayerItemState playerState = newSnapshot.PlayersStates[keyValue.Key];
            playerState.ReconstructState(keyValue.Value);

            newSnapshot.PlayersStates[keyValue.Key] = playerState;
        }


        newSnapshot.BallsStates = new Dictionary<byte, BallItemState>(BallsStates);
        foreach (byte ballId in delta.Balls_Removed)
        {
            newSnapshot.BallsStates.Remove(ballId);
        }

        foreach (var keyValue in delta.Balls_Added)
        {
            newSnapshot.BallsStates.Add(keyValue.Key, keyValue.Value);
        }

        foreach (var keyValue in delta.Balls_Changed)
        {
            BallItemState ballState = newSnapshot.BallsStates[keyValue.Key];
            ballState.ReconstructState(keyValue.Value);

            newSnapshot.BallsStates[keyValue.Key] = ballState;
        }


        newSnapshot.PickabalesStates = new Dictionary<byte, PickableItemState>(PickabalesStates);
        foreach (byte pickableId in delta.Pickables_Removed)
        {
            newSnapshot.PickabalesStates.Remove(pickableId);
        }

        foreach (var keyValue in delta.Pickables_Added)
        {
            newSnapshot.PickabalesStates.Add(keyValue.Key, keyValue.Value);
        }

        foreach (var keyValue in delta.Pickables_Changed)
        {
            PickableItemState pickableState = newSnapshot.PickabalesStates[keyValue.Key];
            pickableState.ReconstructState(keyValue.Value);

            newSnapshot.PickabalesStates[keyValue.Key] = pickableState;
        }

        return newSnapshot;
    }

    /// <summary>
    /// Counts are cast to byte, so each map can carry at most 255 entries on the wire.
    /// </summary>
    public static void Serialize(NetDataWriter writer, GameSnapshot variable)
    {
        writer.Put(variable.TickId);

        writer.Put((byte)variable.PlayersStates.Count);
        foreach (var keyValue in variable.PlayersStates)
        {
            byte playerId = keyValue.Key;
            writer.Put(playerId);
            PlayerItemState.Serialize(writer, keyValue.Value);
        }

        writer.Put((byte)variable.BallsStates.Count);
        foreach (var keyValue in variable.BallsStates)
        {
            byte ballId = keyValue.Key;
            writer.Put(ballId);
            BallItemState.Serialize(writer, keyValue.Value);
        }

        writer.Put((byte)variable.PickabalesStates.Count);
        foreach (var keyValue in variable.PickabalesStates)
        {
            byte pickableId = keyValue.Key;
            writer.Put(pickableId);
            PickableItemState.Serialize(writer, keyValue.Value);
        }
    }

    /// <summary>
    /// Reads the three sections in the order Serialize wrote them; a repeated id overwrites the
    /// earlier entry instead of throwing.
    /// </summary>
    public static GameSnapshot Deserialize(NetDataReader reader)
    {
        GameSnapshot result = new GameSnapshot();

        result.TickId = reader.GetUInt();

        byte playersStatesCount = reader.GetByte();
        for (int i = 0; i < playersStatesCount; i++)
        {
            byte playerId = reader.GetByte();
            PlayerItemState playerItemState = PlayerItemState.Deserialize(reader);
            result.PlayersStates[playerId] = playerItemState;
        }

        byte ballsStatesCount = reader.GetByte();
        for (int i = 0; i < ballsStatesCount; i++)
        {
            byte ballId = reader.GetByte();
            BallItemState ballItemState = BallItemState.Deserialize(reader);
            result.BallsStates[ballId] = ballItemState;
        }

        byte pickablesStatesCount = reader.GetByte();
        for (int i = 0; i < pickablesStatesCount; i++)
        {
            byte pickableId = reader.GetByte();
            PickableItemState pickableItemState = PickableItemState.Deserialize(reader);
            result.PickabalesStates[pickableId] = pickableItemState;
        }

        return result;
    }

    /// <summary>
    /// Prints only the tick id and the player states.
    /// </summary>
    public override string ToString()
    {
        string result = string.Empty;

        result += $"TickId : {TickId}\n";

        foreach (var keyValue in PlayersStates)
        {
            result += $"Player {{{keyValue.Key}}} => \n";
            result += $"{{\n{keyValue.Value.ToString()}\n}}\n";
        }

        return result;
    }

}
