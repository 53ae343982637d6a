using System;

namespace SimpleDateTimeStruct
{
    /// <summary>
    /// A date and time Unity can serialise, kept as DateTime ticks. DataPushNotification names this
    /// namespace; no script reads the struct yet.
    /// </summary>
    [Serializable]
    public struct SimpleDateTime
    {
        public long ticks;
    }
}
