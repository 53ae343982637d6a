/// <summary>
/// Pairs an event type with an untyped payload for EventManager.DispathEvent.
/// </summary>
public class EventInfo
{
    public EventType type;
    public object value;

    public EventInfo(EventType type, object value)
    {
        this.type = type;
        this.value = value;
    }
}
