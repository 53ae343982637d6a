/*
 * Serializable wrapper that holds an array of push notification data entries.
 */
using System;

[Serializable]
public class ListDataPushNotification
{
    public DataPushNotification[] notifies;
}
