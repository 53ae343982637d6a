/*
 * Pairs a notification type with its push time; sorting orders these earliest first, since only
 * times are compared.
 */
using System;

public class TimePushNotify : IComparable<TimePushNotify>
{
    public TypeNotify typeNotify;
    public DateTime timePush;

    public TimePushNotify(TypeNotify typeNotify, DateTime timePush)
    {
        this.typeNotify = typeNotify;
        this.timePush = timePush;
    }

    public int CompareTo(TimePushNotify other)
    {
        return timePush.CompareTo(other.timePush);
    }
}
