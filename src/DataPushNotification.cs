/*
 * Holds one push notification's settings: id, priority, allowed push times, type, and localization
 * keys. The title and message resolve these keys through Localization.Get on every read, and their
 * setters discard any value.
 */
using System;
using SimpleDateTimeStruct;
using Sirenix.OdinInspector;
using UnityEngine;

[System.Serializable]
public class DataPushNotification : ScriptableObject
{
    public int id;

    public KeyLocalizationConfig keyLocalizationTitle;
    public KeyLocalizationConfig keyLocalizationMessage;

    public string title
    {
        get { return Localization.Get(keyLocalizationTitle.ToString()); }
        private set { }
    }

    public string message
    {
        get { return Localization.Get(keyLocalizationMessage.ToString()); }
        private set { }
    }
    public int priority;

    public Vector2[] timeCanPush;

    public TypeNotify typeNotify;
}
