/*
 * Runs the daily watch-video screen, showing level-scaled rewards for one video, progress toward
 * the daily limit, and a chest whose rewards come once that limit is reached. InitConstant wires
 * the view and subscribes to countdown, availability and watch-finished events, which OnDestroy
 * removes. A finished Daily video grants the amounts from the last SetUpReward, counts the watch
 * and checks the chest. Opening the chest grants rolled box rewards, resets the daily count and
 * rebuilds the screen through InitState.
 */
using System;
using UnityEngine;

public class WatchVideoDailyController : AbsExtraScreenController
{
    private WatchVideoDailyView watchVideoDailyView;
    private DataVideoReward data;
    private int numberElement;
    /// <summary>
    /// Filled by SetUpReward in data.reward order and read back by position in OnWatchVideoDone. It
    /// is sized by numberElement, which is set only in InitConstant, so the reward count must stay
    /// the same.
    /// </summary>
    private int[] valueRewards;

    public override void InitConstant()
    {
        base.InitConstant();
        watchVideoDailyView = this.GetComponent<WatchVideoDailyView>();
        data = UISceneMenuController.instance.watchVideoDailyManager.GetData;
        numberElement = data.reward.Count;
        // The view is set up before the event hooks and InitState, which both write into it.
        watchVideoDailyView.InitConstant(numberElement, this);
        
        EventMainMenuManager.instance.delegateOnDailyRewardTimeChange += ShowCountDown;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange += OnCounterDone;

        watchVideoDailyView.SetStateBoxAnim(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
        InitState();

        EventManager.Instance.AddEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);  
    }

    public void OnDestroy()
    {
        EventMainMenuManager.instance.delegateOnDailyRewardTimeChange -= ShowCountDown;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange -= OnCounterDone;

        EventManager.Instance.RemoveEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }

    public override void InitState()
    {
        base.InitState();
        data = UISceneMenuController.instance.watchVideoDailyManager.GetData;
        SetupTimeWatch();

        // The float cast avoids integer division: 2 of 5 watches gives 0.4 rather than 0.
        watchVideoDailyView.SetStateComplete((float) dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday / DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY);
        watchVideoDailyView.SetStateWatchVideo(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow);

        watchVideoDailyView.SetStateRewardShow(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
        SetUpReward();

        // Opens the chest right away if the daily limit is already reached when the screen
        // refreshes.
        CheckOpenChest();
    }

    private void OnCounterDone()
    {
        SetUpReward();
        watchVideoDailyView.SetStateWatchVideo(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow);
        watchVideoDailyView.SetStateRewardShow(UISceneMenuController.instance.watchVideoDailyManager.IsChestOpenned);
    }

    private void SetUpReward()
    {
        int level = dataController.UserProfile.dataPlayer.level;
        valueRewards = new int[numberElement];
        int i = 0;
        foreach (var item in data.reward)
        {
            // Base amount times the level factor, truncated: 100 with factor 1.5 shows 150.
            valueRewards[i] = (int) (item.Value * data.GetFactorReward(item.Key, level));
            watchVideoDailyView.SetIcon(i, dataController.dataResource.listIconReward[(int) item.Key]);
            watchVideoDailyView.SetValue(i, valueRewards[i]);
            i++;
        }

        // When watching isn't allowed, the text states how many watches remain, for example 2 with
        // a limit of 5 and 3 done; otherwise it shows the reward's own ad description.
        watchVideoDailyView.SetDecription(
            !UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow
            ? string.Format(Localization.Get(KeyLocalizationConfig.video_reward_watch_box_chest.ToString()), DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY - dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday)
            : data.adDescription);

        WatchBoxData dataWatchBox = dataController.dataInput.listWatchBoxData[dataController.UserProfile.dataPlayer.currentIndexDataWatchBox];
        string quantityTemplate = "{0}-{1}";
        for (int j = 0; j < dataWatchBox.listReward.Length; j++)
        {
            WatchBoxReward reward = dataWatchBox.listReward[j];
            Sprite sprite = dataController.dataResource.listIconReward[(int) reward.TypeReward];
            // The chest preview shows the min-max range, like 10-20, not a rolled amount.
            // TypeReward may show a diamond icon in place of fuel.
            watchVideoDailyView.SetRewardElementBox(j, sprite, string.Format(quantityTemplate, reward.quantityMin, reward.quantityMax));
        }
    }

    private void SetupTimeWatch()
    {
        string timeWatch = string.Format("{0}/{1}", dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday, DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY);
        watchVideoDailyView.SetTimeWatch(timeWatch);
    }

    public void OnClickWatchVideo()
    {
        EventManager.Instance.DispathEvent(new EventInfo(EventType.ShowRewardVideo, RewardVideoType.Daily));
    }

    private void ShowCountDown(TimeSpan spaner)
    {
        // TotalHours keeps counting past a day, so 26 hours shows as 26:05:09 rather than
        // wrapping.
        string timeCounter = string.Format("{0:00}:{1:00}:{2:00}", (int) spaner.TotalHours, spaner.Minutes, spaner.Seconds);
        watchVideoDailyView.SetTimeCounter(timeCounter);
    }

    private void OnWatchVideoFinished(EventInfo eventInfo)
    {
        // Other reward video types are ignored, and this path always reports Finished.
        if ((RewardVideoType) eventInfo.value == RewardVideoType.Daily)
        {
            OnVideoRewardClose(ShowResult.Finished);
        }
    }

    private void OnVideoRewardClose(ShowResult result)
    {
        switch (result)
        {
            // Failed and Skipped both end in the empty fail handler.
            case ShowResult.Failed:
            {
                OnWatchVideoFail();
            }
                break;
            case ShowResult.Finished:
            {
                OnWatchVideoDone();
            }
                break;
            case ShowResult.Skipped:
            {
                OnWatchVideoFail();
            }
                break;
        }
    }

    private void OnWatchVideoDone()
    {
        int i = 0;
        foreach (var item in data.reward)
        {
            // valueRewards[i] pairs with the item by enumeration order, so it must come from the
            // same data.reward as the last SetUpReward.
            dataController.UserProfile.UpdateReward(item.Key, valueRewards[i]);
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[(int) item.Key], dataController.dataResource.listFxIconReward[(int) item.Key],
                watchVideoDailyView.GetTransform(i).position, EventGlobalManager.Instance.OnGetRewardTransform(item.Key).position);

            i++;
        }

        // The count is raised before the progress bar, counter text and chest check, so the watch
        // that hits the limit opens the chest.
        dataController.UserProfile.UpdateTimeWatchVideoDailyToday(1);
        watchVideoDailyView.ShowHeartFx();

        UISceneMenuController.instance.watchVideoDailyManager.OnWatchVideoRewardDone();
        watchVideoDailyView.SetStateWatchVideo(false);

        watchVideoDailyView.SetStateComplete((float) dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday / DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY);

        SetupTimeWatch();

        CheckOpenChest();
    }

    private void CheckOpenChest()
    {
        if (dataController.UserProfile.dataPlayer.timeWatchVideoDailyToday >= DataConfig.LIMIT_TIME_WATCH_DAILY_VIDEO_PER_DAY)
        {
            watchVideoDailyView.OpenChestAnim();
            // Invoke finds the method by name, so renaming SetOpenChest breaks this without a
            // compile error. The 1.6 second delay leaves time for the chest animation.
            Invoke("SetOpenChest", 1.6f);
        }
    }

    private void SetOpenChest()
    {
        FunctionHelper.ShowDebug("open chest");
        UISceneMenuController.instance.watchVideoDailyManager.SetOpennedChest();

        WatchBoxData dataWatchBox = dataController.dataInput.listWatchBoxData[dataController.UserProfile.dataPlayer.currentIndexDataWatchBox];
        for (int i = 0; i < dataWatchBox.listReward.Length; i++)
        {
            WatchBoxReward reward = dataWatchBox.listReward[i];
            // Quantity is rolled on each read, so the amount granted here is read once per reward.
            dataController.UserProfile.UpdateReward(reward.TypeReward, reward.Quantity);

            Sprite sprite = dataController.dataResource.listIconReward[(int) reward.TypeReward];
            dataController.SpawnCurrency(sprite, dataController.dataResource.listFxIconReward[(int) reward.TypeReward], watchVideoDailyView.GetPositionOpenChestReward().position,
                EventGlobalManager.Instance.OnGetRewardTransform(reward.TypeReward).position);
        }

        // The count resets before InitState, so the rebuilt view and its chest check see the new
        // count.
        dataController.UserProfile.ResetTimeWatchVideoDaily();
        InitState();
    }

    /// <summary>
    /// Failed or skipped videos grant nothing and leave the watch count unchanged.
    /// </summary>
    private void OnWatchVideoFail()
    {
    }
}
