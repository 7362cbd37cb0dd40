/*
 * Keeps recent snapshots in a CircularBuffer created with size 40 and produces a snapshot for any
 * time by interpolating between two stored ticks or extrapolating past them. AddState and Reserve
 * both take a slot from packets.MoveNext() and reuse that slot object. GetByTickId looks up a
 * stored tick, and Get writes its blended result into one cached snapshot that each call
 * overwrites.
 */
using UnityEngine;

public class GameStateInterpolator
{
    public CircularBuffer<GameSnapshot> packets = new CircularBuffer<GameSnapshot>(40);
    /// <summary>
    /// Get returns this same instance every time and clears it first, so callers must copy what
    /// they need before the next call; its TickId is never set here.
    /// </summary>
    public GameSnapshot cachedInterpolatedPacket = new GameSnapshot();

    private GameSnapshot prevPacket;
    private GameSnapshot nextPacket;

    /// <summary>
    /// The slot takes the snapshot's dictionary instances by reference, not copies, so later
    /// changes to those maps show up in the buffer, and clearing this slot in Reserve would empty
    /// them.
    /// </summary>
    public void AddState(GameSnapshot snapshot)
    {
        var packetSlot = packets.MoveNext();

        packetSlot.TickId = snapshot.TickId;
        packetSlot.PlayersStates = snapshot.PlayersStates;
        packetSlot.BallsStates = snapshot.BallsStates;
        packetSlot.PickabalesStates = snapshot.PickabalesStates;
    }

    /// <summary>
    /// Returns a recycled slot with its maps emptied for the caller to fill in place; its TickId
    /// keeps the old tick until the caller sets it.
    /// </summary>
    public GameSnapshot Reserve()
    {
        var packetSlot = packets.MoveNext();

        packetSlot.Clear();

        return packetSlot;
    }

    /// <summary>
    /// Tick 0 and ticks not in the buffer both yield a new empty snapshot with that tick id. Used
    /// as the old state in GameSnapshotDelta.GetDelta, it puts every entity into the added lists.
    /// </summary>
    public GameSnapshot GetByTickId(uint tickId)
    {
        if (tickId == 0u)
        {
            return GameSnapshot.SnapshotZero(tickId);
        }

        for (int i = 0; i < packets.Count; i++)
        {
            if (packets[i].TickId == tickId)
            {
                return packets[i];
            }
        }

        return GameSnapshot.SnapshotZero(tickId);
    }

    /// <summary>
    /// Takes prevPacket as the first buffer index whose time is at or before timeMs, then searches
    /// downward from the index after it for the first packet at or after timeMs. Entities present
    /// only in the later packet are skipped, and entities missing from it are copied unchanged from
    /// the earlier one.
    /// </summary>
    public GameSnapshot Get(uint timeMs)
    {
        int prevIndex = 0;
        prevPacket = null;
        // Find Prev Packet
        for (int i = 0; i < packets.Count; i++)
        {
            if (packets[i].TimeMs <= timeMs)
            {
                prevPacket = packets[i];
                prevIndex = i;
                break;
            }
        }

        if (prevPacket == null)
        {
            // No stored packet is at or before timeMs, so the slot at index 0 is returned directly
            // instead of the cached snapshot.
            return packets[0];
        }

        nextPacket = null;
        for (int i = prevIndex + 1; i >= 0; i--)
        {
            if (timeMs <= packets[i].TimeMs)
            {
                nextPacket = packets[i];
                break;
            }
        }

        cachedInterpolatedPacket.Clear();

        if (nextPacket == null)
        {
            // With no later packet the pair shifts back: the found packet becomes the newer end
            // and the one at prevIndex + 1 becomes the older.
            nextPacket = prevPacket;
            prevPacket = packets[prevIndex + 1];

            // Extrapolation
            float timeDelta = nextPacket.TimeMs - prevPacket.TimeMs;
            // Example: older at 100 ms, newer at 150 ms and timeMs 175 give factor 25 / 50 = 0.5;
            // equal times give 0, which holds the newer state.
            float factor = timeDelta == 0 ? 0 : (timeMs - nextPacket.TimeMs) / timeDelta;

            foreach (var keyValue in prevPacket.PlayersStates)
            {
                byte playerId = keyValue.Key;
                PlayerItemState prevPlayer = keyValue.Value;
                if (!nextPacket.PlayersStates.TryGetValue(playerId, out PlayerItemState newPlayer))
                {
                    cachedInterpolatedPacket.PlayersStates[playerId] = prevPlayer;
                    continue;
                }
                cachedInterpolatedPacket.PlayersStates[playerId] = PlayerItemState.Extrapolate(prevPlayer, newPlayer, factor);
            }

            foreach (var keyValue in prevPacket.BallsStates)
            {
                byte ballId = keyValue.Key;
                BallItemState prevBall = keyValue.Value;
                if (!nextPacket.BallsStates.TryGetValue(ballId, out BallItemState newBall))
                {
                    cachedInterpolatedPacket.BallsStates[ballId] = prevBall;
                    continue;
                }
                cachedInterpolatedPacket.BallsStates[ballId] = BallItemState.Extrapolate(prevBall, newBall, factor);
            }

            foreach (var keyValue in prevPacket.PickabalesStates)
            {
                byte pickableId = keyValue.Key;
                PickableItemState prevPickable = keyValue.Value;
                if (!nextPacket.PickabalesStates.TryGetValue(pickableId, out PickableItemState newPickable))
                {
                    cachedInterpolatedPacket.PickabalesStates[pickableId] = prevPickable;
                    continue;
                }
                cachedInterpolatedPacket.PickabalesStates[pickableId] = PickableItemState.Extrapolate(prevPickable, newPickable, factor);
            }
        }
        else
        {
            // Interpolation

            float snapDeltaTime = nextPacket.TimeMs - prevPacket.TimeMs;
            // Example: packets at 100 ms and 150 ms with timeMs 120 give factor 20 / 50 = 0.4;
            // equal times give 1, which takes the later state.
            float factor = snapDeltaTime == 0 ? 1 : (timeMs - prevPacket.TimeMs) / snapDeltaTime;

            foreach (var keyValue in prevPacket.PlayersStates)
            {
                byte playerId = keyValue.Key;
                PlayerItemState prevPlayer = keyValue.Value;
                if (!nextPacket.PlayersStates.TryGetValue(playerId, out PlayerItemState newPlayer))
                {
                    cachedInterpolatedPacket.PlayersStates[playerId] = prevPlayer;
                    continue;
                }
                cachedInterpolatedPacket.PlayersStates[playerId] = PlayerItemState.Interpolate(prevPlayer, newPlayer, factor);
            }

            foreach (var keyValue in prevPacket.BallsStates)
            {
                byte ballId = keyValue.Key;
                BallItemState prevBall = keyValue.Value;
                if (!nextPacket.BallsStates.TryGetValue(ballId, out BallItemState newBall))
                {
                    cachedInterpolatedPacket.BallsStates[ballId] = prevBall;
                    continue;
                }
                cachedInterpolatedPacket.BallsStates[ballId] = BallItemState.Interpolate(prevBall, newBall, factor);
            }

            foreach (var keyValue in prevPacket.PickabalesStates)
            {
                byte pickableId = keyValue.Key;
                PickableItemState prevPickable = keyValue.Value;
                if (!nextPacket.PickabalesStates.TryGetValue(pickableId, out PickableItemState newPickable))
                {
                    cachedInterpolatedPacket.PickabalesStates[pickableId] = prevPickable;
                    continue;
                }
                cachedInterpolatedPacket.PickabalesStates[pickableId] = PickableItemState.Interpolate(prevPickable, newPickable, factor);
            }
        }


        return cachedInterpolatedPacket;
    }
}
