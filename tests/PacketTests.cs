/*
 * Covers the packet helpers: ball and pickable id generators, array pairing in the score and team
 * packets, LiteNetLib serialization of votes and match info, the match-info singleton, and the
 * position vector built from three packet floats. The generator examples put the type in an id's
 * high four bits and a per-type counter in the low four. The generators keep static state, so each
 * test that uses them resets them first.
 */
using System.Collections.Generic;
using GSPackets;
using LiteNetLib.Utils;
using UnityEngine;
using Xunit;

public class PacketTests
{
    [Fact]
    public void BallIdsCarryTheTypeAndReuseFreedIds()
    {
        BallIdGenerator.Reset();

        // SpikeBall ids count from 0x00 and NeutralBall ids from 0x10, each type with its own
        // counter.
        Assert.Equal(0x00, BallIdGenerator.GetBallId(PreSpawnBallType.SpikeBall));
        Assert.Equal(0x01, BallIdGenerator.GetBallId(PreSpawnBallType.SpikeBall));
        Assert.Equal(0x10, BallIdGenerator.GetBallId(PreSpawnBallType.NeutralBall));
        Assert.Equal(0x11, BallIdGenerator.GetBallId(PreSpawnBallType.NeutralBall));

        // Freeing 0x11 makes the next NeutralBall request return 0x11 again instead of 0x12.
        // GetBallType reads only the high nibble, so 0x2F gives ExplosiveBall.
        BallIdGenerator.RemoveBallId(PreSpawnBallType.NeutralBall, 0x11);
        Assert.Equal(0x11, BallIdGenerator.GetBallId(PreSpawnBallType.NeutralBall));
        Assert.Equal(PreSpawnBallType.NeutralBall, BallIdGenerator.GetBallType(0x11));
        Assert.Equal(PreSpawnBallType.ExplosiveBall, BallIdGenerator.GetBallType(0x2F));
    }

    [Fact]
    public void BallIdsFindAFreeOneAfterFifteen()
    {
        BallIdGenerator.Reset();
        // Sixteen requests use every FootBall id from 0x50 to 0x5F. Freeing 0x53 leaves it as the
        // only gap, so the next request has to find and return it.
        for (int i = 0; i < 16; i++)
        {
            BallIdGenerator.GetBallId(PreSpawnBallType.FootBall);
        }
        BallIdGenerator.RemoveBallId(PreSpawnBallType.FootBall, 0x53);

        Assert.Equal(0x53, BallIdGenerator.GetBallId(PreSpawnBallType.FootBall));
    }

    [Fact]
    public void PickableIdsNumberPerTypeAndWrapAfterSixteen()
    {
        PickabaleIdGenerator.Reset();
        // An id taken without a type comes from the 0x0_ range. The Idol request in between takes
        // 0x10 without moving that counter, so the next plain id is 0x01.
        Assert.Equal(0x00, PickabaleIdGenerator.GetId());
        Assert.Equal(0x10, PickabaleIdGenerator.GetId(PickabaleType.Idol));
        Assert.Equal(0x01, PickabaleIdGenerator.GetId());
        // The loop takes 0x02 through 0x0F, so the following plain request wraps back to 0x00.
        for (int i = 2; i < 16; i++)
        {
            PickabaleIdGenerator.GetId();
        }

        Assert.Equal(0x00, PickabaleIdGenerator.GetId());
        Assert.Equal(PickabaleType.Jinx, PickabaleIdGenerator.GetType(0x3A));
    }

    [Fact]
    public void ScoreAndTeamPacketsPairTheirArrays()
    {
        var score = new GS_UpdateScore { PlayersIds = new byte[] { 1, 4 }, PlayersScores = new[] { 7, -2 } };
        var teams = new GS_TeamSetupData { PlayersIds = new byte[] { 0, 2 }, TeamsIds = new byte[] { 1, 2 } };

        // The arrays pair by index, so id 1 maps to 7 and id 4 maps to -2.
        Assert.Equal(new Dictionary<byte, int> { { 1, 7 }, { 4, -2 } }, score.GetScores());
        Assert.Equal(new Dictionary<byte, byte> { { 0, 1 }, { 2, 2 } }, teams.GetTeams());
    }

    [Fact]
    public void VotesWriteTheBytesTheCommentGivesAndReadBack()
    {
        var votes = new VoteDict();
        votes.ModeVotes[2] = new List<byte> { 0, 3 };

        var writer = new NetDataWriter();
        VoteDict.Serialize(writer, votes);
        // In order, the bytes are: one byte for the number of modes (1); the mode key 2 as a
        // four-byte little-endian int; one byte for the voter count (2); then the voter ids 0 and
        // 3.
        Assert.Equal(new byte[] { 1, 2, 0, 0, 0, 2, 0, 3 }, writer.CopyData());

        var read = VoteDict.Deserialize(new NetDataReader(writer.CopyData()));
        Assert.Equal(new[] { 2 }, read.ModeVotes.Keys);
        Assert.Equal(new List<byte> { 0, 3 }, read.ModeVotes[2]);
    }

    [Fact]
    public void PlayerMatchInfoReadsBackAndTheHolderKeepsTheMatch()
    {
        var writer = new NetDataWriter();
        PlayerMatchInfo.Serialize(writer, new PlayerMatchInfo { PlayerId = 3, Name = "Ana", SkinId = 2 });
        var info = PlayerMatchInfo.Deserialize(new NetDataReader(writer.CopyData()));
        Assert.Equal(3, info.PlayerId);
        Assert.Equal("Ana", info.Name);
        Assert.Equal(2, info.SkinId);

        var holder = new GameObject("MatchInfoHolder").AddComponent<MatchInfoHolder>();
        // Adding the component makes it the static Instance.
        Assert.Same(holder, MatchInfoHolder.Instance);
        holder.SetMatchInfo("Beach_01", default(LoadingSceneMode), new List<PlayerMatchInfo> { info }, 5);
        Assert.Equal("Beach_01", holder.GetMatchInfo().SceneName);
        Assert.Equal(5, holder.GetMatchInfo().ModeId);
        Assert.Same(info, holder.GetMatchInfo().PlayersInfos[0]);
        // Clear drops the stored match, so GetMatchInfo returns null afterwards.
        holder.Clear();
        Assert.Null(holder.GetMatchInfo());
        Object.Destroy(holder.gameObject);
    }

    [Fact]
    public void PacketPositionJoinsItsThreeFloats()
    {
        var impact = new GS_ImpactEvent { PositionX = 1f, PositionY = -2f, PositionZ = 3.5f };

        // The expected string is Vector3's ToString with two decimals per component.
        Assert.Equal("(1.00, -2.00, 3.50)", impact.Position.ToString());
    }
}
