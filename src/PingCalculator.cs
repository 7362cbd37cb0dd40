/// <summary>
/// Keeps a rolling window of up to 100 tick-difference samples and updates latest, min, max and a
/// running-sum average each time SetTickDiff adds one. The sum and extremes are kept in step with
/// the window, so the average needs no rescan and min and max need one only when an extreme leaves.
/// </summary>
public class PingCalculator
{
    /// <summary>
    /// Window of recent samples, capacity 100; public, so outside code can read or change it
    /// directly.
    /// </summary>
    public CircularList<uint> m_Entries = new CircularList<uint>(100);
    /// <summary>
    /// Running total of the values in m_Entries; the average divides it by the entry count.
    /// </summary>
    private uint m_Sum;

    public uint latest { get; private set; }
    public uint max { get; private set; }
    public uint min { get; private set; } = uint.MaxValue;
    public uint average { get; private set; }

    /// <summary>
    /// Turns the average from ticks into milliseconds by multiplying by TimeData.TickRateMs.
    /// </summary>
    public uint AverageDelay => average * TimeData.TickRateMs;

    public void SetTickDiff(uint value)
    {
        latest = value;
        var count = m_Entries.Count;

        // Once the window is full, element 0 is treated as the sample that Add will displace: it
        // leaves the sum below and can force a min/max rescan.
        if (count == m_Entries.Capacity)
        {
            var outgoing = m_Entries[0];

            // The scan over the staying samples runs only when the outgoing value was the current
            // min or max.
            if (outgoing == min || outgoing == max)
            {
                min = uint.MaxValue;
                max = 0;
                for (int i = 1; i < m_Entries.Capacity; i++)
                {
                    var v = m_Entries[i];
                    if (v < min)
                    {
                        min = m_Entries[i];
                    }

                    if (v > max)
                    {
                        max = m_Entries[i];
                    }
                }
            }

            m_Sum -= outgoing;
        }

        if (value > max)
        {
            max = value;
        }
        if (value < min)
        {
            min = value;
        }

        m_Entries.Add(value);
        count = m_Entries.Count;
        m_Sum += value;
        // Integer division: samples 3 and 4 give sum 7 and count 2, so the average is 3.
        average = (uint) (m_Sum / count);
    }

    public void Clear()
    {
        m_Entries.Clear();
        m_Sum = 0;
        latest = 0;
        max = 0;
        min = uint.MaxValue;
        average = 0;
    }
}
