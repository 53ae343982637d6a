/// <summary>
/// Callback signature taking an EventInfo, plus two enums; in EventID, SHOW_RATE_GAME and OPEN_SHOP
/// jump to the explicit values 10 and 100.
/// </summary>
public delegate void EventDelegateCallBack(EventInfo e);

public enum EventID
{
    None,
    GET_ROCKET_DFA_FAKE,
    SET_ROCKET_DFA_FAKE,
    PIGGY_COOL_DOWN_DONE,
    PIGGY_CLAIMED,
    PIGGY_UNLOCKED,
    PIGGY_FULLPERCENT,
    PIGGY_DISABLE_NOTIFY,
    RELOAD_NOTY_PIGGY,
    SHOW_RATE_GAME = 10,
    OPEN_SHOP = 100
}

public enum EventType
{
    ShowRewardVideo,
    WatchVideoFinished
}
