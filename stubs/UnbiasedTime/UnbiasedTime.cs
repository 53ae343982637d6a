// Stand-in for the UnbiasedTime plug-in: a clock singleton that answers the machine's local time.
using System;

public class UnbiasedTime
{
    static UnbiasedTime instance;

    public static UnbiasedTime Instance => instance ??= new UnbiasedTime();

    public DateTime Now => DateTime.Now;
}
