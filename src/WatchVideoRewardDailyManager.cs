/*
 * Runs the daily rewarded-video cycle with two flags stored through PlayerPrefManager and two
 * CounterRegen countdowns. After a watch, a cooldown of some minutes blocks the next video.
 * Opening the chest starts a countdown of some hours, and when it ends a random watch-box entry is
 * picked and the chest closes. InitConstant must run before any other call, since it caches
 * DataController and creates the counters; every state change is announced through
 * EventMainMenuManager.
 */
using System;
using UnityEngine;

public class WatchVideoRewardDailyManager : MonoBehaviour
{
    /// <summary>
    /// Stored values are read only under these exact keys.
    /// </summary>
    const string KEY_WATCH_VIDEO_DAILY_COUNTER = "KEY_WATCH_VIDEO_DAILY_COUNTER";
    const string KEY_COUNT_DOWN_OPEN_CHEST = "KEY_COUNT_DOWN_OPEN_CHEST";
    const string KEY_IS_CHEST_OPENNED = "KEY_IS_CHEST_OPENNED";
    const string KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY = "KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY";
    CounterRegen counterWatchVideo;
    /// <summary>
    /// Exists only while a chest is open, created at init or by SetOpennedChest.
    /// </summary>
    CounterRegen counterNewChest;

    DataController dataController;

    public void InitConstant()
    {
        dataController = DataController.instance;
        GetDailyDataRandom();
        counterWatchVideo = CounterRegen.CreateACounter(KEY_WATCH_VIDEO_DAILY_COUNTER, new TimeSpan(0, DataConfig.MINUTES_WAIT_WATCH_VIDEO_REWARD, 0), SetVideoRewardAvailable, null);

        if (IsChestOpenned)
        {
            counterNewChest = CounterRegen.CreateACounter(KEY_COUNT_DOWN_OPEN_CHEST, new TimeSpan(DataConfig.TIME_COUTDOWN_CHEST_REWARD, 00, 00), OnCountDownChestDone, null);
        }
    }

    void OnCountDownChestDone(int amount, bool isInGame)
    {
        // Integer Random.Range excludes the upper bound, so the index lies in 0 to Count-1.
        int randomIndex = UnityEngine.Random.Range(0, dataController.dataInput.listWatchBoxData.Count);
        dataController.UserProfile.SetCurrentIndexDataWatchBox(randomIndex);
        IsChestOpenned = false;
        EventMainMenuManager.instance.OnDailyRewardStateChange();
    }

    public bool IsChestOpenned
    {
        get
        {
            // Default 0 means the chest starts closed.
            return PlayerPrefManager.GetInt(KEY_IS_CHEST_OPENNED, 0) == 1;
        }

        set
        {
            PlayerPrefManager.SetInt(KEY_IS_CHEST_OPENNED, value? 1:0);
        }
    }

    bool IsAvailableWatchVideo
    {
        get
        {
            // Default 1 means a video is available until the first watch clears the flag.
            return PlayerPrefManager.GetInt(KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY, 1) == 1;
        }

        set
        {
            PlayerPrefManager.SetInt(KEY_GET_STATE_AVAIALBLE_VIDEO_DAILY, value ? 1 : 0);
        }
    }

    
    public void UpdateEachSecond()
    {
        // Counts are pushed only while a timer runs, and the chest countdown takes priority over
        // the video cooldown.
        if(!IsAvailableWatchVideo || IsChestOpenned)
        {
            ShowCounter(IsChestOpenned ? counterNewChest.DeltaTimeSpan() : counterWatchVideo.DeltaTimeSpan());
        }
    }

    public bool GetStateAllowShow
    {
        get
        {
            // Requires all three: chest closed, cooldown finished, and today's watch count below
            // the daily limit.
            return !IsChestOpenned && IsAvailableWatchVideo && dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday < DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY;
        }
    }

    public void SetOpennedChest()
    {
        IsChestOpenned = true;
        // Covers a chest opened in this session when none was open at init.
        if(counterNewChest == null)
        {
            counterNewChest = CounterRegen.CreateACounter(KEY_COUNT_DOWN_OPEN_CHEST, new TimeSpan(DataConfig.TIME_COUTDOWN_CHEST_REWARD, 00, 00), OnCountDownChestDone, null);
        }
        counterNewChest.ResetTimeSpan();
        EventMainMenuManager.instance.OnDailyRewardStateChange();

    }
    DataVideoReward data;
    public void GetDailyDataRandom()
    {
        data = dataController.dataInput.listRewardDaily[UnityEngine.Random.Range(0, dataController.dataInput.listRewardDaily.Count)];
    }

    void ShowCounter(TimeSpan timeSpan)
    {
        EventMainMenuManager.instance.OnDailyRewardTimeChange(timeSpan);
    }

    public DataVideoReward GetData
    {
        get
        {
            return data;
        }
    }


    /// <summary>
    /// Listeners are notified before the next entry is drawn, so GetData read during that event
    /// still returns the entry just watched.
    /// </summary>
    public void OnWatchVideoRewardDone()
    {
        IsAvailableWatchVideo = false;
        counterWatchVideo.ResetTimeSpan();
        EventMainMenuManager.instance.OnDailyRewardStateChange();
        GetDailyDataRandom();
    }


    void SetVideoRewardAvailable(int amount, bool fromGame)
    {
        // The guard avoids redrawing data and re-notifying when a video is already available.
        if (!IsAvailableWatchVideo)
        {
            GetDailyDataRandom();
            IsAvailableWatchVideo = true;
            EventMainMenuManager.instance.OnDailyRewardStateChange();
        }
    }
}
