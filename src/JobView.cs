/*
 * Drives each job row's widgets for JobController: text, icons, rewards, the show animation, the
 * claim button and the countdown. UpdateEachSecond is called from outside once a second and counts
 * down rows that aren't available. When a countdown runs out, it marks the row available through
 * the controller and calls controller.InitState, which reruns the row setters. Claim clicks go to
 * controller.ClaimJobReward. InitConstant must run first, because the time key format and the
 * controller both come from it.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Job rows of the jobs panel. A claimed job waits in a queue: with N rows the whole queue spans
/// N * 2 hours, and ResetTimeSpan receives the part of it already counted, as JobController
/// computes it. The end of each wait is kept in PlayerPrefs under the row's key.
/// </summary>
public class JobView : MonoBehaviour
{
    private const int HOURS_EACH_JOB = 2;
    private const float TIME_ANIM_SHOW = 0.3f;

    [SerializeField]
    private JobSlot[] listSlots;

    private JobController controller;
    private string keyTimeSaveFormat;

    public void InitConstant(string keyTimeSaveFormat, JobController controller)
    {
        this.keyTimeSaveFormat = keyTimeSaveFormat;
        this.controller = controller;
        for (int i = 0; i < listSlots.Length; i++)
        {
            int index = i;
            // Copies i so that each listener keeps its own row; a for loop shares one variable, so
            // capturing i would give every button the final value.
            listSlots[i].btnClaim.onClick.AddListener(() => OnClickClaim(index));
        }
    }

    public void UpdateEachSecond()
    {
        // Stops at the shorter of the slot array and the current job list.
        int numberJob = Mathf.Min(listSlots.Length, DataController.instance.UserProfile.dataPlayer.listCurrentIndexJob.Count);
        for (int i = 0; i < numberJob; i++)
        {
            // Rows that are already claimable have no countdown.
            if (controller.GetAvailableJob(i))
            {
                continue;
            }

            TimeSpan timeLeft = GetTimeLeft(i);
            if (timeLeft.TotalSeconds <= 0)
            {
                // Returns after the first finished row, so other rows that finish in the same
                // second are handled on later ticks.
                OnWaitDone(i);
                return;
            }
            ShowTimeWait(i, timeLeft);
        }
    }

    public void SetIcon(int index, Sprite icon)
    {
        listSlots[index].imgIcon.sprite = icon;
    }

    public void SetReward(int index, JobBasicReward[] rewards)
    {
        RewardAds.RewardElement[] rewardElements = listSlots[index].rewardElements;
        int count = 0;
        for (int i = 0; i < rewards.Length && count < rewardElements.Length; i++)
        {
            // Rewards with zero quantity take no element, so the shown rewards pack to the front
            // and the leftover elements are hidden below. For example, quantities 0, 5 and 3 fill
            // elements 0 and 1.
            if (rewards[i].quantity == 0)
            {
                continue;
            }
            TypeGift typeReward = rewards[i].TypeReward;
            rewardElements[count].gameObject.SetActive(true);
            rewardElements[count].SetIcon(DataController.instance.dataResource.listIconReward[(int)typeReward]);
            rewardElements[count].SetAmount(rewards[i].Quantity);
            count++;
        }
        for (int i = count; i < rewardElements.Length; i++)
        {
            rewardElements[i].gameObject.SetActive(false);
        }
    }

    public void AnimState(int index, float delay)
    {
        Transform root = listSlots[index].root;
        // Kills any running tweens on the row first, so a replay restarts from scale zero instead
        // of competing with the earlier tween.
        root.DOKill();
        root.localScale = Vector3.zero;
        root.DOScale(1f, TIME_ANIM_SHOW).SetDelay(delay);
    }

    public void SetUnlockState(int index, bool isAvailable)
    {
        listSlots[index].objAvailable.SetActive(isAvailable);
        listSlots[index].objWaiting.SetActive(!isAvailable);
        if (!isAvailable)
        {
            TimeSpan timeLeft = GetTimeLeft(index);
            // An end time that has passed, or a missing one, shows 00:00:00 instead of a negative
            // time.
            ShowTimeWait(index, timeLeft.TotalSeconds > 0 ? timeLeft : TimeSpan.Zero);
        }
    }

    public void SetState(int index, bool isDone, string process)
    {
        listSlots[index].txtProcess.text = process;
        listSlots[index].btnClaim.interactable = isDone;
    }

    public void SetTittleAndContent(int index, string title, string content)
    {
        listSlots[index].txtTitle.text = title;
        listSlots[index].txtContent.text = content;
    }

    public void ResetTimeSpan(int index, TimeSpan countedSpan)
    {
        int numberJob = DataController.instance.UserProfile.dataPlayer.listCurrentIndexJob.Count;
        TimeSpan queueSpan = new TimeSpan(numberJob * HOURS_EACH_JOB, 0, 0);
        // With 3 jobs the queue spans 6 hours; if countedSpan is 1.5 hours, the row ends 4.5 hours
        // from now.
        DateTime timeEnd = DateTime.Now + (queueSpan - countedSpan);
        // Stored as DateTime.ToBinary text, which GetTimeLeft parses back; the key is
        // keyTimeSaveFormat filled in with the row index.
        PlayerPrefs.SetString(string.Format(keyTimeSaveFormat, index), timeEnd.ToBinary().ToString());
    }

    private TimeSpan GetTimeLeft(int index)
    {
        string key = string.Format(keyTimeSaveFormat, index);
        if (!PlayerPrefs.HasKey(key))
        {
            // A row with no saved end time counts as finished, so UpdateEachSecond frees it on its
            // next tick.
            return TimeSpan.Zero;
        }
        return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))) - DateTime.Now;
    }

    private void ShowTimeWait(int index, TimeSpan timeLeft)
    {
        // Hours come from TotalHours, so a wait longer than a day shows, for example, 26:05:09
        // instead of wrapping around.
        listSlots[index].txtTimeWait.text = string.Format("{0:00}:{1:00}:{2:00}", (int)timeLeft.TotalHours, timeLeft.Minutes, timeLeft.Seconds);
    }

    private void OnWaitDone(int index)
    {
        // Marks the row claimable again, refreshes its icon from the job's target, then lets the
        // controller redraw all rows.
        controller.SetAvailableStateJob(index, true);
        DataController dataController = DataController.instance;
        DataJob job = dataController.dataInput.listJobs[dataController.UserProfile.dataPlayer.listCurrentIndexJob[index]];
        SetIcon(index, dataController.dataResource.listIconJob[DataConfig.HASH_ID_JOB_BASE[(int)job.targetJob]]);
        controller.InitState();
    }

    private void OnClickClaim(int index)
    {
        AudioAssistant.Shot("UI_OK_Back");
        controller.ClaimJobReward(index);
    }
}
