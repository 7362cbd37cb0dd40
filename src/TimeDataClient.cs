/*
 * Client clock that estimates server time. Sync stores the server time plus half the round trip as
 * a base and restarts the stopwatch, so TimeMs is that base plus the time elapsed since.
 * TimeStateDelay lags behind it by the ping calculator's average delay plus two ticks, and
 * GameStateReceived feeds tick gaps to the calculator. Init must run first because it creates the
 * PingCalculator.
 */
using UnityEngine;

public class TimeDataClient : TimeData
{
    uint lastServerTimeMS;
    /// <summary>
    /// Two ticks, so 32 ms at the default 16 ms tick.
    /// </summary>
    uint interpolationDelayMs = TickRateMs * 2;

    public uint RTT { get; private set; }

    public override uint TimeMs
    {
        get
        {
            return (uint)_stopwatch.ElapsedMilliseconds + lastServerTimeMS;
        }
    }

    public uint TimeStateDelay
    {
        get
        {
            uint delayMs = PingCalculator.AverageDelay + interpolationDelayMs;
            // Clamped at zero so the unsigned subtraction cannot wrap early in a session.
            return TimeMs > delayMs ? TimeMs - delayMs : 0;
        }
    }

    public PingCalculator PingCalculator;

    public override void Init()
    {
        base.Init();
        PingCalculator = new PingCalculator();
    }

    public override void Clear()
    {
        base.Clear();
        lastServerTimeMS = 0;
        PingCalculator.Clear();
    }

    public void Sync(uint clientTime, uint serverTime)
    {
        // clientTime must come from this same clock. For example, a request sent at 1000 and
        // answered at 1080 gives an RTT of 80; with a server time of 5000 the base becomes 5040.
        RTT = TimeMs - clientTime; // roundTripTimeMs
        lastServerTimeMS = serverTime + (RTT / 2); // lastServerTimeMS = serverTime + halfRTT;
        _stopwatch.Restart();
    }

    public void GameStateReceived(uint currentTickId, uint lastReceivedTickId)
    {
        // States whose last tick is ahead of the current one are ignored, which keeps the unsigned
        // difference from wrapping. For example, current 100 and last 97 give a gap of 3.
        if (lastReceivedTickId > currentTickId)
            return;

        PingCalculator.SetTickDiff(currentTickId - lastReceivedTickId);
    }
}
