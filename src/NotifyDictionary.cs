/*
 * Serializable SerializableDictionary mapping TypeNotify to ListDataPushNotification.
 */
using System;

[Serializable]
public class NotifyDictionary : SerializableDictionary<TypeNotify, ListDataPushNotification>
{
}
