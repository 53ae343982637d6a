/*
 * Base class for the reward-video popups. It loads its reward entry by adType, scales each reward
 * by player level and shows the rewards; when a Reward video finishes, it grants them and raises
 * the completion event. InitConstant runs InitData, SetUpReward and InitState in that order and
 * stays subscribed to WatchVideoFinished until the popup is destroyed. Subclasses change only the
 * sound, the reward display or the ending. CanShow favours lower priority numbers, and closing
 * without watching raises this popup's number, which moves it behind the others.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_VideoRewardController : AbsExtraScreenController
{

    /// <summary>
    /// Mapped through HASH_ADS_TYPE_TO_INDEX to choose this popup's entry in listDataReward.
    /// </summary>
    public AdsType adType;

    protected DataVideoReward data;
    [SerializeField]
    protected BackObj backObject;
    [SerializeField]
    protected Button btn_WatchAds;

    [SerializeField]
    protected Sprite spriteCantWatch;

    protected UI_VideoRewardView videoRewardView;
    /// <summary>
    /// The number of reward entries; it sets how many view slots exist and the size of
    /// valueRewards.
    /// </summary>
    protected int numberElement;
    /// <summary>
    /// Scaled amounts in the order data.reward enumerates them, index-matched to the view slots and
    /// granted in OnResultFinish.
    /// </summary>
    protected int[] valueRewards;
    public override void InitConstant()
    {
		Debug.Log("VideoRewardController InitConstant");
        base.InitConstant();
        videoRewardView = GetComponent<UI_VideoRewardView>();
        backObject.delegateOnThisPopUpHide += OnCloseVideoRewardPanel;
        btn_WatchAds.onClick.AddListener(OnWatchVideoReward);

        // The order matters: InitData creates numberElement and the view slots that SetUpReward
        // then fills.
        InitData();
        SetUpReward();
        InitState();

        EventManager.Instance.AddEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }

    public override void InitState()
    {
        base.InitState();
        // Each showing is counted once and resets the ads play timer.
        data.CountShowPopUp++;
        dataController.UserProfile.ResetTimePlayAds();
        SoundNPC();
    }

    protected virtual void InitData()
    {
        IndexCommon index = DataConfig.HASH_ADS_TYPE_TO_INDEX[adType];
        data = dataController.dataInput.listDataReward[(int)index];
        dataController = DataController.instance;

        numberElement = data.reward.Count;
        videoRewardView.InitConstant(numberElement, this);
    }

    public virtual void SoundNPC ()
    {

    }

    public virtual bool CanShow()
    {
        // A popup needs its own entry to be showable and a finished result to exist.
        if (!data.CanShow() || !ResultCollection.Instance.isHasResult )
        {
            return false;
            
        }

        List<DataVideoReward> listAllData = dataController.dataInput.listDataReward;
        // Any showable entry with a strictly lower priority number blocks this one, and equal
        // numbers do not. For example, with entries at 1 and 2 both showable, only the one at 1
        // gets true.
        for (int i = 0; i < listAllData.Count; i++)
        {
            if (listAllData[i].priority < data.priority)
            {
                if (listAllData[i].CanShow())
                {
                    return false;
                }
            }
        }
        return true;
    }

    public virtual void SetUpReward ()
    {
        int lvPlayer = dataController.UserProfile.dataPlayer.level;

        valueRewards = new int[numberElement];
        int count = 0;
        // The cast truncates the scaled float toward zero: a base of 7 with a factor of 1.5 gives
        // 10.
        foreach (KeyValuePair<TypeGift, int> item in data.reward)
        {
            valueRewards[count] = (int)(item.Value * data.GetFactorReward(item.Key, lvPlayer)); //Lấy số thưởng dựa vào hệ số tăng thưởng theo lv
            videoRewardView.SetIcon(count, dataController.dataResource.listIconReward[(int)item.Key]);
            videoRewardView.SetValue(count, valueRewards[count]);
            count++;
        }
        videoRewardView.SetDecription(data.adDescription);
    }

    public virtual void OnCloseVideoRewardPanel()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // Closing without a reward raises the priority number, so if another showable entry holds
        // the old number, this popup yields to it next time.
        data.priority++;

        // Bắt sự kiện đóng lại
        if (EventGlobalManager.Instance.OnCompletedShowVideoReward != null)
        {
            EventGlobalManager.Instance.OnCompletedShowVideoReward(adType, ShowResult.Skipped);
        }
    }

    public virtual void OnWatchVideoReward()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventManager.Instance.DispathEvent(new EventInfo(EventType.ShowRewardVideo, RewardVideoType.Reward));
    }



    public virtual void HandleAdsOpen()
    {

    }

    private void OnWatchVideoFinished(EventInfo eventInfo)
    {
        // Every popup opened once stays subscribed; only the one on screen asked for this video.
        if ((RewardVideoType)eventInfo.value == RewardVideoType.Reward && gameObject.activeInHierarchy)
        {
            HandleShowResult(ShowResult.Finished);
        }
    }

    public virtual void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                // Finished and Skipped each bump their own counter; Failed counts nothing and
                // closes the popup as a skip does.
                data.CountFinishPopUp++;
                OnResultFinish();
                break;
            case ShowResult.Skipped:
                data.CountClosePopUp++;
                OnResultSkip();
                break;
            case ShowResult.Failed:
                OnResultSkip();
                break;
        }
    }

    public virtual void OnResultFinish()
    {
        // The gray sprite and the disabled raycast keep the reward from being claimed twice from
        // the same popup.
        btn_WatchAds.GetComponent<Image>().sprite = spriteCantWatch;
        btn_WatchAds.GetComponent<Image>().raycastTarget = false;
        int count = 0;
        // Relies on data.reward enumerating in the same order as in SetUpReward, because count
        // indexes both valueRewards and the view slots.
        foreach (KeyValuePair<TypeGift, int> item in data.reward)
        {
            dataController.UserProfile.UpdateReward(item.Key, valueRewards[count]);
            // Each reward flies from its slot's image position to the transform that
            // EventGlobalManager returns for that gift type.
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[(int)item.Key], dataController.dataResource.listFxIconReward[(int)item.Key], videoRewardView.GetTransform(count).position, EventGlobalManager.Instance.OnGetRewardTransform(item.Key).position, 3);
            count++;
        }
        StartCoroutine(DelayToShowPresent());
    }

    public virtual IEnumerator DelayToShowPresent ()
    {
        // Completion is raised 1.5 real seconds after the grant, and only when a handler is
        // attached.
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        // Bắt sự kiện Đóng lại
        EventGlobalManager.Instance.OnCompletedShowVideoReward?.Invoke(adType, ShowResult.Finished);
    }

    public virtual void OnResultSkip()
    {
        gameObject.SetActive(false);
    }

    public virtual void OnResultFail()
    {
        gameObject.SetActive(false);
    }


    protected void OnDestroy()
    {
        EventManager.Instance.RemoveEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }

}
