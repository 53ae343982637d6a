/*
 * Shortens numbers to at most one decimal plus K, M, B or T for each three dropped digits, and
 * rounds session seconds to an int.
 */
using UnityEngine;

public static class Utils
{
    private static readonly string[] SUFFIXES_BIG_NUMBER = { "", "K", "M", "B", "T" };

    public static string RoundBigNumber(long value)
    {
        return RoundBigNumber(new FastString(8), value);
    }

    public static string RoundBigNumber(FastString fastString, long value)
    {
        fastString.Clear();
        if (value < 0)
        {
            fastString.Append('-');
            value = -value;
        }

        int indexSuffix = 0;
        long tenths = 0;
        while (value >= 1000 && indexSuffix < SUFFIXES_BIG_NUMBER.Length - 1)
        {
            // Only the last dropped group's hundreds digit survives, truncated: 1,560,000 gives
            // 1.5M and 1,050 gives 1K. Past T the loop stops, so 1,500,000,000,000,000 gives
            // 1500T.
            tenths = value % 1000 / 100;
            value /= 1000;
            indexSuffix++;
        }

        fastString.Append(value);
        if (tenths > 0)
        {
            fastString.Append('.');
            fastString.Append(tenths);
        }
        fastString.Append(SUFFIXES_BIG_NUMBER[indexSuffix]);
        return fastString.ToString();
    }

    public static int RoundTimeSession(float seconds)
    {
        return Mathf.RoundToInt(seconds);
    }
}
