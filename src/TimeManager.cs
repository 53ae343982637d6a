/*
 * Converts a DateTime span to float seconds, negative when end comes first. Formats seconds as
 * HH:MM:SS after clamping negatives to zero, so 3725 gives 01:02:05.
 */
using System;

public static class TimeManager
{
    public static float CaculateTime(DateTime start, DateTime end)
    {
        return (float)(end - start).TotalSeconds;
    }

    public static string ShowTime(long seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        long hours = seconds / 3600;
        long minutes = seconds % 3600 / 60;
        return string.Format("{0:00}:{1:00}:{2:00}", hours, minutes, seconds % 60);
    }
}
