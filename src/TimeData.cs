using UnityEngine;
using System.Diagnostics;

/// <summary>
/// Millisecond clock built on a Stopwatch that starts at construction. Init restarts it, Clear
/// stops and zeroes it, and the static tick constants set a 16 ms tick, or 0.016 s.
/// </summary>
public class TimeData
{
    public static uint TickRateMs = 16;
    public static float TickRate = 0.016f;

    protected Stopwatch _stopwatch = Stopwatch.StartNew();

    public virtual void Init()
    {
        _stopwatch.Restart();
    }

    public virtual uint TimeMs
    {
        get
        {
            // Truncated to uint, so the value wraps after about 49.7 days of running.
            return (uint)_stopwatch.ElapsedMilliseconds;
        }
    }

    public virtual void Clear()
    {
        _stopwatch.Stop();
        _stopwatch.Reset();
    }
}
