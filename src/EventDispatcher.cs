/*
 * Event bus keyed by EventID. Listeners are chained into one multicast Action<object> per id,
 * PostEvent calls that chain with a payload, and RemoveListener drops the id once its chain is
 * empty.
 */
using System;
using System.Collections.Generic;

public class EventDispatcher
{
    private static EventDispatcher instance;

    /// <summary>
    /// The instance is created on first access and then kept in the static field.
    /// </summary>
    public static EventDispatcher Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventDispatcher();
            }
            return instance;
        }
    }

    private Dictionary<EventID, Action<object>> dicListeners = new Dictionary<EventID, Action<object>>();

    public void RegisterListener(EventID eventID, Action<object> callback)
    {
        Action<object> current;
        dicListeners.TryGetValue(eventID, out current);
        // For a new id TryGetValue leaves current null, and null plus callback is just callback.
        // Registering the same callback twice makes it run twice per post.
        dicListeners[eventID] = current + callback;
    }

    public void PostEvent(EventID eventID, object param)
    {
        Action<object> callback;
        if (dicListeners.TryGetValue(eventID, out callback))
        {
            // Posting an id that has no listeners does nothing.
            callback(param);
        }
    }

    public void RemoveListener(EventID eventID, Action<object> callback)
    {
        Action<object> current;
        if (!dicListeners.TryGetValue(eventID, out current))
        {
            return;
        }

        current -= callback;
        if (current == null)
        {
            dicListeners.Remove(eventID);
        }
        else
        {
            dicListeners[eventID] = current;
        }
    }
}
