using System;

public static class MathUtils
{
    /// <summary>
    /// True when value is within 10^-decimals of zero.
    /// </summary>
    public static bool ApproximatelyZero(float value, int decimals = 3)
    {
        return Math.Abs(value) < Math.Pow(10, -decimals);
    }
}
