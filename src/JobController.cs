/*
 * Shows the player's current jobs, lets a finished job be claimed and puts each claimed slot on a
 * cooldown kept in PlayerPrefs. A slot is available while its keyAvailableJob flag is 0; claiming
 * sets it to 1, pays the rewards, asks the profile for a new job index and redraws every slot. A
 * shared start time under keyGeneralTimeSave is written when a job is claimed with no slot cooling
 * down, and each SetAvailableStateJob(true) moves it two hours later. InitConstant must run first,
 * since it caches the view and the job index list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JobController : AbsExtraScreenController {
    [SerializeField]
    MissionController missionController;

    private JobView jobView;
    /// <summary>
    /// Taken from the profile in InitConstant; slot i shows listJobs[listIndexJob[i]].
    /// </summary>
    private List<int> listIndexJob;

    const string keyTimeSave = "KeyJobTimeSave{0}";
    const string keyGeneralTimeSave = "KeyGeneralTimeSave";
    const float delayShowAnim = 0.3f;

    public override void InitConstant() {
        base.InitConstant();
        jobView = GetComponent<JobView>();
        listIndexJob = dataController.UserProfile.dataPlayer.listCurrentIndexJob;
        jobView.InitConstant(keyTimeSave, this);
        if(missionController != null) {
            missionController.InitConstant();
        }
        SetUpJob();
        InitState();
    }

    public override void UpdateEachSecond() {
        base.UpdateEachSecond();
        if(missionController != null) {
            missionController.UpdateEachSecond();
        }
        jobView.UpdateEachSecond();
    }

    /// <summary>
    /// Unavailable slots show the waiting sprite instead of the job icon, whose index comes from
    /// HASH_ID_JOB_BASE keyed by the job's target.
    /// </summary>
    private void SetUpJob() {
        for (int i = 0; i < listIndexJob.Count; i++) {
            var isAvaliable = GetAvailableJob(i);
            var job = dataController.dataInput.listJobs[listIndexJob[i]];
            var indexPic = DataConfig.HASH_ID_JOB_BASE[(int)job.targetJob];
            jobView.SetIcon(i, isAvaliable ?
                dataController.dataResource.listIconJob[indexPic] : dataController.dataResource.sprJobWaiting);
           
            jobView.SetReward(i, job.jobReward);
        }

    }


    public override void InitState() {
        for (int i = 0;i < listIndexJob.Count;i++) {
            // Each slot's animation starts delayShowAnim later than the previous one: 0.3 s, 0.6
            // s, 0.9 s.
            jobView.AnimState(i, (i + 1) * delayShowAnim);
            var isAvaliable = GetAvailableJob(i);
            jobView.SetUnlockState(i, isAvaliable);
            var job = dataController.dataInput.listJobs[listIndexJob[i]];
            var isDone = job.IsDoneJob();
            if (isAvaliable) {
                jobView.SetState(i, isDone,job.GetProcess());
            }
            job = dataController.dataInput.listJobs[listIndexJob[i]];
            jobView.SetTittleAndContent(i, job.titleJob, job.descriptionJob);
        }
        base.InitState();
    }

    /// <summary>
    /// A slot with no stored flag counts as available.
    /// </summary>
    public bool GetAvailableJob(int index) {

        return PlayerPrefs.GetInt(string.Format("keyAvailableJob{0}", index), 0) == 0;
    }
    /// <summary>
    /// Freeing a slot moves the shared start time two hours later; this needs a time already saved
    /// under keyGeneralTimeSave for GetTimeSave to parse.
    /// </summary>
    public void SetAvailableStateJob(int index,bool isAvailable) {
        PlayerPrefs.SetInt(string.Format("keyAvailableJob{0}", index),isAvailable? 0: 1);
        if (isAvailable) {
            var newTimeSave = GetTimeSave() + new TimeSpan(2, 0, 0);
            SetTimeStartCount(newTimeSave);
        }
    }

    /// <summary>
    /// Stored as the string of DateTime.ToBinary; GetTimeSave parses it back with FromBinary.
    /// </summary>
    private void SetTimeStartCount(DateTime timer) {
        PlayerPrefs.SetString(keyGeneralTimeSave, timer.ToBinary().ToString());
    }

    /// <summary>
    /// Counts the slots that are cooling down, those whose flag is 1.
    /// </summary>
    private int NumberOfJobCouting() {
        int count = 0;

        for (int i = 0;i < listIndexJob.Count;i++) {
            if (!GetAvailableJob(i))
                count++;
        }
        return count;
    }

    TimeSpan GetTimeSpanCounted() {
        return DateTime.Now - GetTimeSave();
    }


    private DateTime GetTimeSave() {
        return DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(keyGeneralTimeSave)));
    }

    public void ClaimJobReward(int index) {
        var job = dataController.dataInput.listJobs[listIndexJob[index]];
        // Claiming needs both a finished job and an available slot.
        if (!job.IsDoneJob())
            return;

        if (!GetAvailableJob(index))
            return;

        // The shared clock restarts only when no slot is cooling down, so it marks the start of
        // the current run of cooldowns.
        if(NumberOfJobCouting() == 0) {
            SetTimeStartCount(DateTime.Now);
        }

        SetAvailableStateJob(index, false);
        // Two hours for each slot still available after this claim, plus the time since the shared
        // start. Example: with 3 slots and this the first claim, (3−1)×2 gives 4 h plus roughly
        // zero elapsed.
        var timeReset = new TimeSpan((listIndexJob.Count - NumberOfJobCouting()) * 2, 0, 0) + GetTimeSpanCounted();
        jobView.ResetTimeSpan(index, timeReset);

        for (int i = 0; i < job.jobReward.Length; i++) {
            JobBasicReward reward = job.jobReward[i];
            // The skip reads the raw quantity field, while the amount paid comes from Quantity,
            // which applies the level factor.
            if (reward.quantity == 0)
                continue;
            // TypeReward may turn FUEL into DIAMOND, and that converted type also picks the icon
            // and effect.
            dataController.UserProfile.UpdateReward(reward.TypeReward, reward.Quantity);
            int indexReward = (int)reward.TypeReward;
            Sprite rewardSprite = dataController.dataResource.listIconReward[indexReward];
            GameObject rewardFx = dataController.dataResource.listFxIconReward[indexReward];
            dataController.SpawnCurrency(rewardSprite, rewardFx, this.transform.position,
            EventGlobalManager.Instance.OnGetRewardTransform(reward.TypeReward).position, 3);
        }

        // The profile replaces this slot's job, and then every slot is rebuilt and redrawn.
        dataController.UserProfile.UpdateDataIndexJob(index);
        SetUpJob();
        InitState();
    }
}
