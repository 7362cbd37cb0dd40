/*
 * Tests the client clock that syncs to server time and the ping calculator that measures, in
 * ticks, how old received game states are; the asserts take a tick as 16 ms, since AverageDelay
 * equals the average times 16.
 */
using System.Threading;
using Xunit;

public class ClockTests
{
    [Fact]
    public void ClientClockRunsOnServerTimeAndDelaysStatesByPingAndTwoTicks()
    {
        var clock = new TimeDataClient();
        clock.Init();
        uint sentAt = clock.TimeMs;
        Thread.Sleep(20);

        clock.Sync(sentAt, 50000);

        Assert.InRange(clock.RTT, 20u, 5000u);
        Assert.True(clock.TimeMs >= 50000 + clock.RTT / 2);

        // The tick gaps here are 3, 5 and -1; the asserts expect the negative gap to be ignored,
        // leaving latest at 5 and the average at 4 from the other two.
        clock.GameStateReceived(100, 97);
        clock.GameStateReceived(100, 95);
        clock.GameStateReceived(100, 101);
        Assert.Equal(5u, clock.PingCalculator.latest);
        Assert.Equal(4u, clock.PingCalculator.average);

        uint delayed = clock.TimeStateDelay;
        uint now = clock.TimeMs;
        // Expected gap: 4 ticks of average ping at 16 ms plus two ticks (32 ms), 96 ms in all,
        // with 50 ms of slack for time passing between the two reads.
        Assert.InRange(now - delayed, 4u * 16u + 32u, 4u * 16u + 32u + 50u);
    }

    [Fact]
    public void PingKeepsLatestMinMaxAndAverageOfItsWindow()
    {
        var ping = new PingCalculator();
        ping.SetTickDiff(3);
        ping.SetTickDiff(5);

        Assert.Equal(5u, ping.latest);
        Assert.Equal(3u, ping.min);
        Assert.Equal(5u, ping.max);
        Assert.Equal(4u, ping.average);
        Assert.Equal(4u * 16u, ping.AverageDelay);
    }

    [Fact]
    public void PingForgetsAnExtremeThatLeavesTheWindow()
    {
        var ping = new PingCalculator();
        // One 10 followed by a hundred 2s: the 10 must have left the window, so max, min and
        // average all fall to 2.
        ping.SetTickDiff(10);
        for (int i = 0; i < 100; i++)
        {
            ping.SetTickDiff(2);
        }

        Assert.Equal(2u, ping.max);
        Assert.Equal(2u, ping.min);
        Assert.Equal(2u, ping.average);
    }

    [Fact]
    public void PingClearStartsAfresh()
    {
        var ping = new PingCalculator();
        ping.SetTickDiff(1);
        ping.SetTickDiff(9);
        ping.Clear();
        ping.SetTickDiff(4);

        Assert.Equal(4u, ping.min);
        Assert.Equal(4u, ping.max);
        Assert.Equal(4u, ping.average);
        Assert.Equal(1, ping.m_Entries.Count);
    }
}
