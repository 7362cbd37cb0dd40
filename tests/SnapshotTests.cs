/*
 * Round-trips game snapshots through LiteNetLib writers and readers, and checks the interpolator.
 * A snapshot holds per-tick dictionaries of player, ball and pickable states keyed by byte id. It
 * can be written whole, or as a delta against an older snapshot that lists changed, added and
 * removed entries and is applied with Reconstruct. The builders fill the fields with distinct
 * non-default values, so a field lost on the way shows up. The Assert helpers compare floats
 * within tolerances rather than exactly.
 */
using System.Collections.Generic;
using LiteNetLib.Utils;
using UnityEngine;
using Xunit;

public class SnapshotTests
{
    /// <summary>
    /// Only the X position, the yaw and the kick direction's X vary between calls; every other
    /// field is fixed.
    /// </summary>
    private static PlayerItemState Player(float x, float yaw, float directionX)
    {
        return new PlayerItemState
        {
            PositionX = x, PositionY = 1.25f, PositionZ = -3.5f,
            RotationX = 10f, RotationY = yaw, RotationZ = 5f,
            Scale = 1.5f,
            VelocityX = 2.5f, VelocityY = -1f, VelocityZ = 0.75f,
            PlayerState = (byte)PlayerState.Rolling, SpeedState = (byte)SpeedState.High, IsAlive = true,
            PlayerKickState = new PlayerKickState
            {
                KickState = (byte)KickStateValues.KickAim, Direction = new Vector2(directionX, -0.25f), HitHole = true, TargetBallType = 1, TargetBallId = 0x12
            },
            Effects = (byte)PlayerEffect.Fire
        };
    }

    private static BallItemState Ball(float x, byte owner)
    {
        return new BallItemState
        {
            PositionX = x, PositionY = 0.5f, PositionZ = 2f, RotationY = 45f, Scale = 1f, VelocityZ = -4.5f, SpeedState = 1, Owner = owner
        };
    }

    private static PickableItemState Pickable(float x, float yaw)
    {
        return new PickableItemState { PositionX = x, PositionY = 0.2f, PositionZ = 1f, RotationX = 12.34f, RotationY = yaw, RotationZ = 359.5f };
    }

    /// <summary>
    /// Positions, scale, velocities and the kick direction are compared within 0.01, and rotations
    /// within 0.001. Bytes and flags must match exactly.
    /// </summary>
    private static void AssertPlayer(PlayerItemState expected, PlayerItemState actual)
    {
        Assert.Equal(expected.PositionX, actual.PositionX, 0.01f);
        Assert.Equal(expected.PositionY, actual.PositionY, 0.01f);
        Assert.Equal(expected.PositionZ, actual.PositionZ, 0.01f);
        Assert.Equal(expected.RotationX, actual.RotationX, 0.001f);
        Assert.Equal(expected.RotationY, actual.RotationY, 0.001f);
        Assert.Equal(expected.RotationZ, actual.RotationZ, 0.001f);
        Assert.Equal(expected.Scale, actual.Scale, 0.01f);
        Assert.Equal(expected.VelocityX, actual.VelocityX, 0.01f);
        Assert.Equal(expected.VelocityY, actual.VelocityY, 0.01f);
        Assert.Equal(expected.VelocityZ, actual.VelocityZ, 0.01f);
        Assert.Equal(expected.PlayerState, actual.PlayerState);
        Assert.Equal(expected.SpeedState, actual.SpeedState);
        Assert.Equal(expected.IsAlive, actual.IsAlive);
        Assert.Equal(expected.Effects, actual.Effects);
        Assert.Equal(expected.PlayerKickState.KickState, actual.PlayerKickState.KickState);
        Assert.Equal(expected.PlayerKickState.Direction.x, actual.PlayerKickState.Direction.x, 0.01f);
        Assert.Equal(expected.PlayerKickState.Direction.y, actual.PlayerKickState.Direction.y, 0.01f);
        Assert.Equal(expected.PlayerKickState.HitHole, actual.PlayerKickState.HitHole);
        Assert.Equal(expected.PlayerKickState.TargetBallType, actual.PlayerKickState.TargetBallType);
        Assert.Equal(expected.PlayerKickState.TargetBallId, actual.PlayerKickState.TargetBallId);
    }

    private static void AssertBall(BallItemState expected, BallItemState actual)
    {
        Assert.Equal(expected.PositionX, actual.PositionX, 0.01f);
        Assert.Equal(expected.PositionY, actual.PositionY, 0.01f);
        Assert.Equal(expected.PositionZ, actual.PositionZ, 0.01f);
        Assert.Equal(expected.RotationY, actual.RotationY, 0.001f);
        Assert.Equal(expected.Scale, actual.Scale, 0.01f);
        Assert.Equal(expected.VelocityZ, actual.VelocityZ, 0.01f);
        Assert.Equal(expected.SpeedState, actual.SpeedState);
        Assert.Equal(expected.Owner, actual.Owner);
    }

    private static void AssertPickable(PickableItemState expected, PickableItemState actual)
    {
        Assert.Equal(expected.PositionX, actual.PositionX, 0.01f);
        Assert.Equal(expected.PositionY, actual.PositionY, 0.01f);
        Assert.Equal(expected.PositionZ, actual.PositionZ, 0.01f);
        // Pickable rotations get a looser 0.02 tolerance than player rotations.
        Assert.Equal(expected.RotationX, actual.RotationX, 0.02f);
        Assert.Equal(expected.RotationY, actual.RotationY, 0.02f);
        Assert.Equal(expected.RotationZ, actual.RotationZ, 0.02f);
    }

    /// <summary>
    /// Key sets are compared before each loop, so a missing id fails as a mismatch before the loop
    /// tries to index into actual with it.
    /// </summary>
    private static void AssertSnapshot(GameSnapshot expected, GameSnapshot actual)
    {
        Assert.Equal(expected.TickId, actual.TickId);
        Assert.Equal(expected.PlayersStates.Keys, actual.PlayersStates.Keys);
        foreach (var keyValue in expected.PlayersStates)
        {
            AssertPlayer(keyValue.Value, actual.PlayersStates[keyValue.Key]);
        }
        Assert.Equal(expected.BallsStates.Keys, actual.BallsStates.Keys);
        foreach (var keyValue in expected.BallsStates)
        {
            AssertBall(keyValue.Value, actual.BallsStates[keyValue.Key]);
        }
        Assert.Equal(expected.PickabalesStates.Keys, actual.PickabalesStates.Keys);
        foreach (var keyValue in expected.PickabalesStates)
        {
            AssertPickable(keyValue.Value, actual.PickabalesStates[keyValue.Key]);
        }
    }

    [Fact]
    public void FullSnapshotReadsBackWhatWasWritten()
    {
        var snapshot = new GameSnapshot { TickId = 1234 };
        snapshot.AddPlayerState(0, Player(12.34f, 90f, 0.5f));
        var second = Player(-7.5f, 270f, -1f);
        // The second player is also dead and has kick state 0, so the round trip covers both
        // values of these fields.
        second.IsAlive = false;
        second.PlayerKickState.KickState = 0;
        snapshot.AddPlayerState(3, second);
        snapshot.AddBallState(0x00, Ball(4.56f, 0));
        snapshot.AddBallState(0x11, Ball(-8f, 3));
        snapshot.AddPickableState(0x10, Pickable(1.5f, 180.4f));

        var writer = new NetDataWriter();
        GameSnapshot.Serialize(writer, snapshot);
        var read = GameSnapshot.Deserialize(new NetDataReader(writer.CopyData()));

        AssertSnapshot(snapshot, read);
        // TimeMs follows from the tick at 16 ms per tick: 1234 times 16 gives 19744.
        Assert.Equal(1234u * 16u, read.TimeMs);
    }

    [Fact]
    public void DeltaCarriesOnlyTheChangesAndRebuildsTheNewSnapshot()
    {
        var oldSnapshot = new GameSnapshot { TickId = 10 };
        oldSnapshot.AddPlayerState(1, Player(0f, 0f, 0.5f));
        oldSnapshot.AddPlayerState(2, Player(5f, 0f, 0.5f));
        oldSnapshot.AddBallState(0x00, Ball(1f, 1));
        oldSnapshot.AddBallState(0x01, Ball(2f, 2));
        oldSnapshot.AddPickableState(0x10, Pickable(3f, 90f));

        var newSnapshot = new GameSnapshot { TickId = 12 };
        // Player 1 moves, turns and changes state; player 2 is removed and player 4 is added. Ball
        // 0x00 changes only its owner, from 1 to 4, while ball 0x01 is identical. So the changed
        // lists should each hold just one id.
        var moved = Player(3.25f, 30f, -0.75f);
        moved.PlayerState = (byte)PlayerState.Standing;
        newSnapshot.AddPlayerState(1, moved);
        newSnapshot.AddPlayerState(4, Player(-2f, 180f, 0f));
        newSnapshot.AddBallState(0x00, Ball(1f, 4));
        newSnapshot.AddBallState(0x01, Ball(2f, 2));
        newSnapshot.AddPickableState(0x10, Pickable(3.5f, 120f));

        var delta = GameSnapshotDelta.GetDelta(oldSnapshot, newSnapshot);

        Assert.Equal(new byte[] { 1 }, delta.Players_Changed.Keys);
        Assert.Equal(new List<byte> { 2 }, delta.Players_Removed);
        Assert.Equal(new byte[] { 4 }, delta.Players_Added.Keys);
        Assert.Equal(new byte[] { 0x00 }, delta.Balls_Changed.Keys);
        // The per-item delta for the identical ball reports no change, consistent with 0x01 being
        // absent from Balls_Changed.
        Assert.False(BallItemStateDelta.GetDelta(oldSnapshot.BallsStates[0x01], newSnapshot.BallsStates[0x01]).HasChanged);
        Assert.Equal(new byte[] { 0x10 }, delta.Pickables_Changed.Keys);

        var writer = new NetDataWriter();
        GameSnapshotDelta.Serialize(writer, delta);
        var read = GameSnapshotDelta.Deserialize(new NetDataReader(writer.CopyData()));

        // The decoded delta carries the new tick, 12, and the base tick, 10. Applying it to the
        // old snapshot must give back the new snapshot field by field.
        Assert.Equal(12u, read.TickId);
        Assert.Equal(10u, read.DeltaTickId);
        AssertSnapshot(newSnapshot, oldSnapshot.Reconstruct(read));
    }

    /// <summary>
    /// The ball's Z is twice the player's X and the pickable's Y equals it, so one number checks
    /// interpolation of all three item types. IsAlive and Owner default to false and 0, so the
    /// second snapshot's values show which side these unblended fields come from.
    /// </summary>
    private static GameSnapshot Snapshot(uint tickId, float playerX, float yaw, bool alive = false, byte owner = 0)
    {
        var snapshot = new GameSnapshot { TickId = tickId };
        snapshot.AddPlayerState(1, new PlayerItemState { PositionX = playerX, RotationY = yaw, Scale = 1f, IsAlive = alive });
        snapshot.AddBallState(0x00, new BallItemState { PositionZ = playerX * 2f, Scale = 1f, Owner = owner });
        snapshot.AddPickableState(0x10, new PickableItemState { PositionY = playerX, RotationY = yaw });
        return snapshot;
    }

    [Fact]
    public void InterpolatorBlendsBetweenSnapshotsAndExtrapolatesPastTheNewest()
    {
        var interpolator = new GameStateInterpolator();
        interpolator.AddState(Snapshot(10, 0f, 0f));
        interpolator.AddState(Snapshot(20, 10f, 90f, true, 1));

        // At 16 ms per tick, 240 ms is tick 15, halfway between ticks 10 and 20. So X goes from 0
        // to 10 and gives 5, yaw from 0 to 90 gives 45, and ball Z from 0 to 20 gives 10.
        var between = interpolator.Get(240);
        Assert.Equal(5f, between.PlayersStates[1].PositionX, 0.001f);
        Assert.Equal(45f, between.PlayersStates[1].RotationY, 0.01f);
        Assert.Equal(10f, between.BallsStates[0x00].PositionZ, 0.001f);
        Assert.Equal(45f, between.PickabalesStates[0x10].RotationY, 0.001f);

        // 400 ms is tick 25, half a span past the newest snapshot, so each value keeps its rate: X
        // reaches 15, yaw 135 and ball Z 30. IsAlive and Owner are not blended but taken from the
        // newest snapshot.
        var beyond = interpolator.Get(400);
        Assert.Equal(15f, beyond.PlayersStates[1].PositionX, 0.001f);
        Assert.Equal(135f, beyond.PlayersStates[1].RotationY, 0.01f);
        Assert.True(beyond.PlayersStates[1].IsAlive);
        Assert.Equal(30f, beyond.BallsStates[0x00].PositionZ, 0.001f);
        Assert.Equal(1, beyond.BallsStates[0x00].Owner);

        // A known tick returns its stored snapshot. An unknown tick returns an empty snapshot
        // stamped with that tick instead of null.
        Assert.Equal(10f, interpolator.GetByTickId(20).PlayersStates[1].PositionX);
        var unknown = interpolator.GetByTickId(15);
        Assert.Equal(15u, unknown.TickId);
        Assert.Empty(unknown.PlayersStates);

        // Reserve hands out an empty snapshot that is already stored, here at the first position
        // of packets.
        var slot = interpolator.Reserve();
        Assert.Empty(slot.PlayersStates);
        Assert.Same(slot, interpolator.packets[0]);
    }
}
