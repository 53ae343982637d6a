/*
 * Connects the game's reward-video event to the Android activity and sends the results back as
 * game events. A ShowRewardVideo event stores the requested type, then either shows a fixed popup
 * or calls the activity, depending on the build's channel. WatchVideoFinished later returns that
 * stored type.
 */
using UnityEngine;

public class CallAndroid : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened instance.
    /// </summary>
    public static CallAndroid Instance;
    public Channel channel;
    /// <summary>
    /// Stays -1 until the first ShowRewardVideo event arrives, and only changes when a new request
    /// comes in.
    /// </summary>
    private int showRewardVideoType = -1;

    private void Awake()
    {
        Instance = this;
        EventManager.Instance.AddEvent(EventType.ShowRewardVideo, new EventDelegateCallBack(ShowRewardVideo));
    }

    public Channel GetChannel()
    {
        return channel;
    }

    private void ShowRewardVideo(EventInfo eventInfo)
    {
        showRewardVideoType = (int)eventInfo.value;
        // The first channel case has no video and only shows the popup; the other two call the
        // same Java method.
        switch (channel)
        {
            case Channel.Oppo:
                DataController.instance.popUpManager.ShowComfirm("暂无广告", null);
                break;
            case Channel.Mi:
                CallAndroidFunction("ShowRewardVideo");
                break;
            case Channel.Vivo:
                CallAndroidFunction("ShowRewardVideo");
                break;
        }
    }

    void CallAndroidFunction(string functionName)
    {
        // Reaches the current activity through UnityPlayer and calls a parameterless Java method
        // by name.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                jo.Call(functionName);
            }
        }
    }

    public void WatchVideoFinished()
    {
        // Sends back the type stored by the latest request, or -1 if no request came before.
        EventManager.Instance.DispathEvent(new EventInfo(EventType.WatchVideoFinished, showRewardVideoType));
    }

    public void LoadRewardVideoFailed()
    {
        DataController.instance.popUpManager.ShowComfirm("暂无广告", null);
    }

    protected void Update()
    {
    }

    public void ExitGame()
    {
        CallAndroidFunction("ExitGame");
    }

    protected void OnDestroy()
    {
        EventManager.Instance.RemoveEvent(EventType.ShowRewardVideo, new EventDelegateCallBack(ShowRewardVideo));
    }
}
