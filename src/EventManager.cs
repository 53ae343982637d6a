/*
 * Registry like EventDispatcher, but keyed by EventType. Each type holds a chain of
 * EventDelegateCallBack, and each callback receives the whole EventInfo.
 */
using System.Collections.Generic;

public class EventManager
{
    private static EventManager instance;

    public static EventManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventManager();
            }
            return instance;
        }
    }

    private Dictionary<EventType, EventDelegateCallBack> dicEvents = new Dictionary<EventType, EventDelegateCallBack>();

    public void AddEvent(EventType type, EventDelegateCallBack callBack)
    {
        EventDelegateCallBack current;
        dicEvents.TryGetValue(type, out current);
        // For a new type the chain starts from null. Duplicate callbacks stack, and each copy runs
        // once per dispatch.
        dicEvents[type] = current + callBack;
    }

    public void RemoveEvent(EventType type, EventDelegateCallBack callBack)
    {
        EventDelegateCallBack current;
        if (!dicEvents.TryGetValue(type, out current))
        {
            return;
        }

        // Removing a callback that is not in the chain leaves the chain unchanged. An emptied
        // chain removes its key.
        current -= callBack;
        if (current == null)
        {
            dicEvents.Remove(type);
        }
        else
        {
            dicEvents[type] = current;
        }
    }

    public void DispathEvent(EventInfo eventInfo)
    {
        EventDelegateCallBack callBack;
        if (dicEvents.TryGetValue(eventInfo.type, out callBack))
        {
            // Listeners get the whole EventInfo and read its type and value themselves.
            callBack(eventInfo);
        }
    }
}
