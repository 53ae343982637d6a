/*
 * InitConstant must run first: it caches DataController, subscribes ShowMission to the global
 * mission-change delegate and sets isInit, which OnEnable and OnDestroy check. ShowMission shows
 * either the mission or the no-mission object and, for an active mission, fills icon, texts and
 * progress from player data and the mission list. UpdateEachSecond, called from outside, rewrites
 * only the countdown.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission part of the jobs panel: the current collection mission, its progress and the time left
/// before CounterMission picks a new one (read from the due time CounterMission saves).
/// </summary>
public class MissionController : MonoBehaviour
{
    /// <summary>
    /// The due time is stored as DateTime.ToBinary in a decimal string, read back with long.Parse.
    /// </summary>
    private const string KEY_COUNTER_MISSION = "KEY_COUNTER_MISSION";

    [SerializeField]
    private GameObject objMission;
    [SerializeField]
    private GameObject objNoMission;
    [SerializeField]
    private Image imgItemMission;
    [SerializeField]
    private Text txtTitle;
    [SerializeField]
    private Text txtDescription;
    [SerializeField]
    private Text txtChat;
    [SerializeField]
    private Text txtProcess;
    [SerializeField]
    private Text txtTimeLeft;

    private DataController dataController;
    /// <summary>
    /// Before InitConstant, dataController is null and nothing is subscribed, so OnEnable and
    /// OnDestroy skip their work.
    /// </summary>
    private bool isInit;

    public void InitConstant()
    {
        dataController = DataController.instance;
        EventGlobalManager.Instance.delegateMissionChange += ShowMission;
        isInit = true;
        ShowMission();
    }

    private void OnEnable()
    {
        if (isInit)
        {
            ShowMission();
        }
    }

    private void OnDestroy()
    {
        if (isInit)
        {
            EventGlobalManager.Instance.delegateMissionChange -= ShowMission;
        }
    }

    public void UpdateEachSecond()
    {
        if (!HasMission() || !PlayerPrefs.HasKey(KEY_COUNTER_MISSION))
        {
            return;
        }

        // Example: due 90 minutes from now gives 01:30:00.
        TimeSpan timeLeft = DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(KEY_COUNTER_MISSION))) - DateTime.Now;
        if (timeLeft.TotalSeconds < 0)
        {
            timeLeft = TimeSpan.Zero;
        }
        // TotalHours, not Hours, so 26 hours left shows 26:00:00, not 02:00:00.
        txtTimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
    }

    private bool HasMission()
    {
        DataPlayer dataPlayer = dataController.UserProfile.dataPlayer;
        // An index outside the mission list counts as no mission, keeping ShowMission's lookup in
        // range.
        return dataPlayer.isActiveMission && dataPlayer.currentIndexMission >= 0
            && dataPlayer.currentIndexMission < dataController.dataInput.listDataMissions.Count;
    }

    private void ShowMission()
    {
        bool hasMission = HasMission();
        objMission.SetActive(hasMission);
        objNoMission.SetActive(!hasMission);
        if (!hasMission)
        {
            return;
        }

        DataPlayer dataPlayer = dataController.UserProfile.dataPlayer;
        ShopDataMission dataMission = dataController.dataInput.listDataMissions[dataPlayer.currentIndexMission];
        imgItemMission.sprite = dataController.dataResource.listIconMissions[(int)dataMission.itemMission];
        txtTitle.text = dataMission.tittle;
        txtDescription.text = dataMission.description;
        txtChat.text = dataMission.chatList[0];

        int amountNeeded = dataController.GetAmountNeededMissionCollection();
        // A negative needed amount shows the bare count; otherwise the count is capped, so 7
        // collected of 5 shows 5/5.
        txtProcess.text = amountNeeded < 0
            ? dataPlayer.currentMissionAmountCollection.ToString()
            : string.Format("{0}/{1}", Mathf.Min(dataPlayer.currentMissionAmountCollection, amountNeeded), amountNeeded);
        // Fills the countdown at once instead of waiting for the next tick.
        UpdateEachSecond();
    }
}
