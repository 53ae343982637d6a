/*
 * A singleton whose current time is the device's local clock.
 */
using System;

public class TimeServer : Singleton<TimeServer>
{
    public DateTime CurrentTime
    {
        get
        {
            return DateTime.Now;
        }
    }
}
