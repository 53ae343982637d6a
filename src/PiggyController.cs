/*
 * Runs the piggy-bank feature's logic on top of the persisted PiggyProfile and the tier table
 * loaded from DataController. The state is derived on each query from player level, the stored
 * cooldown start time and server time. It is locked below the tier's unlock level, cooling down
 * while fewer than the tier's cooldown hours have passed, and collecting percent otherwise.
 * Currency gains add percent until it reaches 100. ClaimReward then pays gems and starts a
 * cooldown, and events posted at each step let the UI react.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PiggyController : Singleton<PiggyController>
{
    private StatePiggy statePiggy;

    /// <summary>
    /// Tier table indexed by CurrentlevelPiggy; LoadDataPiggy replaces it with the loaded list.
    /// </summary>
    private List<DataPiggyBank> m_dataPiggy = new List<DataPiggyBank>();
    public List<DataPiggyBank> dataPiggy
    {
        get
        {
            return m_dataPiggy;
        }
    }

    /// <summary>
    /// Recomputed on each read through GetStatePiggy; the backing field only caches the last
    /// answer.
    /// </summary>
    public StatePiggy StatePiggy
    {
        get {
            statePiggy = GetStatePiggy();
            return statePiggy;
        }
    }

    private bool isPiggyFullPercent;
    /// <summary>
    /// Also recomputed on each read: true once the stored percent reaches 100, so 100.3 also counts
    /// as full.
    /// </summary>
    public bool IsPiggyFullPercent
    {
        get {
            float currentPercent = DataController.instance.PiggyProfile.CurrentPercentToReward;
            if (currentPercent >= 100) {
                isPiggyFullPercent = true;
            } else {
                isPiggyFullPercent = false;
            }
            return isPiggyFullPercent;
        }
    }

    [HideInInspector]
    public float rememberValuPercent;


    protected override void OnAwake()
    {
        base.OnAwake();
    }

    public void Init()
    {
        // The table must be loaded before SetState and the unlock condition below, because both
        // index it.
        LoadDataPiggy();
        SetState();
        // Waits until the player reaches the current tier's unlock level; a nonzero flag is then
        // forced to 1, which means "unlock not yet shown" until OnPiggyUnLocked sets it to 0.
        StartCoroutine(Helper.StartAction(() =>
        {
            if (DataController.instance.PiggyProfile.PiggyFeatureUnLock != 0)
            {
                DataController.instance.PiggyProfile.PiggyFeatureUnLock = 1;
                this.PostEvent(EventID.PIGGY_UNLOCKED);
                if (PiggyIconValue.instance != null)
                {
                    PiggyIconValue.instance.ActiveContent(true);
                }
            }
        },
            () => { return DataController.instance.UserProfile.dataPlayer.level >= m_dataPiggy[DataController.instance.PiggyProfile.CurrentlevelPiggy].levelUnlock; }));
    }

    void LoadDataPiggy()
    {
        m_dataPiggy = DataController.instance.dataInput.listPiggyBanks;
    }

    public void SetState()
    {
        switch (GetStatePiggy())
        {
            case StatePiggy.PiggyLock:
                PiggyLockHandle();
                break;
            case StatePiggy.PiggyCoolDowning:
                PiggyCoolDowningHandle();
                break;
            case StatePiggy.PiggyCollectPercent:
                PiggyCollectPercentHandle();
                break;
        }
    }

    void PiggyLockHandle()
    {
    }

    /// <summary>
    /// Restarts the countdown from the stored start time, so it resumes after a reload. With a
    /// cooldown of 2 hours the total is 7200 s; if 5000 s have already passed, counting begins at
    /// 5000.
    /// </summary>
    void PiggyCoolDowningHandle()
    {
        int level = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        string timeStartCoolDown = DataController.instance.PiggyProfile.TimeStartCoolDown;
        DateTime startTimeCoolDown = DateTime.Parse(timeStartCoolDown);
        DateTime currentTime = Singleton<TimeServer>.Instance.CurrentTime;
        float totalTimeCoolDown = m_dataPiggy[level].cooldown * 3600;
        float timeCoolDowned = TimeManager.CaculateTime(startTimeCoolDown, currentTime);

        if (PiggyIconValue.instance != null)
        {
            PiggyIconValue.instance.ActiveContent(false);
        }
        // The first delegate adds unscaled frame time, so pausing through Time.timeScale does not
        // stall it. The second delegate ends the wait once the total is reached, and
        // OnCoolDownDone then clears the start time.
        StartCoroutine(Helper.StartThread(() =>
        {
            timeCoolDowned += Time.unscaledDeltaTime;
        },
            () =>
            {
                return timeCoolDowned >= totalTimeCoolDown;
            },
            OnCoolDownDone, 0.01f));
        // A flag of 1 marks a cooldown in progress. The detail and end-game screens set it back to
        // -1 once the state has left cooldown.
        DataController.instance.PiggyProfile.PiggyHasCoolDowned = 1;
    }

    void PiggyCollectPercentHandle()
    {
        if (PiggyIconValue.instance != null)
        {
            PiggyIconValue.instance.ActiveContent(true);
        }
        if (IsPiggyFullPercent)
        {
            OnPiggyFullPercent();
        }
    }

    /// <summary>
    /// Checks in order: locked, then cooling down, then collecting. A stored start time later than
    /// the server time skips the cooldown check and yields collecting.
    /// </summary>
    public StatePiggy GetStatePiggy()
    {
        int currentPlayerLevel = DataController.instance.UserProfile.dataPlayer.level;
        int currentLevelPiggy = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        if (currentPlayerLevel < m_dataPiggy[currentLevelPiggy].levelUnlock)
            return StatePiggy.PiggyLock;

        string timeStartCoolDown = DataController.instance.PiggyProfile.TimeStartCoolDown;
        // OnCoolDownDone clears this value, so an empty start time means no cooldown is running.
        if (timeStartCoolDown != string.Empty)
        {
            DateTime startTimeCoolDown = DateTime.Parse(timeStartCoolDown);
            DateTime currentTimeSever = Singleton<TimeServer>.Instance.CurrentTime;
            if (currentTimeSever >= startTimeCoolDown)
            {
                float timeCoolDowned = TimeManager.CaculateTime(startTimeCoolDown, currentTimeSever);
                if (timeCoolDowned < m_dataPiggy[currentLevelPiggy].cooldown * 3600)
                {
                    return StatePiggy.PiggyCoolDowning;
                }
            }
        }
        return StatePiggy.PiggyCollectPercent;
    }

    /// <summary>
    /// Each currency becomes percent by dividing the amount by the tier's gain-per-percent times a
    /// player-level multiple. For example, 50 coins with a multiple of 2 and goldGain1Percent of 5
    /// add 50 / (2 × 5) = 5 percent. Nothing is added outside the collecting state or once the bank
    /// is full, but a single gain can push the total past 100.
    /// </summary>
    public void CollectPercentPiggy(TypeCollectPiggy typeCollect, float valueCollect)
    {
        if (IsPiggyFullPercent)
        {
            // if piggy full percent then coin, gem or fuel can not contribute to the percent.
            return;
        }
        if (StatePiggy == StatePiggy.PiggyCollectPercent)
        {
            int currentPlayerLevel = DataController.instance.UserProfile.dataPlayer.level;
            int currentLevelPiggy = DataController.instance.PiggyProfile.CurrentlevelPiggy;
            float currentPercentToReward = DataController.instance.PiggyProfile.CurrentPercentToReward;
            switch (typeCollect)
            {
                case TypeCollectPiggy.Diamod:
                    currentPercentToReward
                        += valueCollect / (m_dataPiggy[currentLevelPiggy].GetDiamondMultiple(currentPlayerLevel) * m_dataPiggy[currentLevelPiggy].gemGain1percent);
                    break;
                case TypeCollectPiggy.Coin:
                    currentPercentToReward
                        += valueCollect / (m_dataPiggy[currentLevelPiggy].GetCoinMultiple(currentPlayerLevel) * m_dataPiggy[currentLevelPiggy].goldGain1Percent);
                    break;
                case TypeCollectPiggy.Fuel:
                    currentPercentToReward 
                        += valueCollect / (m_dataPiggy[currentLevelPiggy].GetFuelRewardMultiple(currentPlayerLevel) * m_dataPiggy[currentLevelPiggy].fuelGain1Percent);
                    break;
                case TypeCollectPiggy.GoldCash:
                    currentPercentToReward
                        += valueCollect / (m_dataPiggy[currentLevelPiggy].GetGoldCashRewardMultiple(currentPlayerLevel) * m_dataPiggy[currentLevelPiggy].goldCashGain1percent);
                    break;
            }
            DataController.instance.PiggyProfile.CurrentPercentToReward = currentPercentToReward;

            // Full is announced only on the gain that crosses 100, because later calls return
            // early.
            if (IsPiggyFullPercent)
            {
                OnPiggyFullPercent();
            }
        }
    }

    /// <summary>
    /// The start time must be stored before PiggyCoolDowningHandle, which parses it to start the
    /// countdown. The percent resets to 0 so the next cycle starts empty.
    /// </summary>
    public void ClaimReward()
    {
        DataController.instance.PiggyProfile.CurrentPercentToReward = 0;
        DataController.instance.PiggyProfile.TimeStartCoolDown = Singleton<TimeServer>.Instance.CurrentTime.ToString();
        int levelPick = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        // Pays the current tier's gemValue, truncated to an integer.
        DataController.instance.UserProfile.UpdateDiamond((int)m_dataPiggy[levelPick].gemValue);

        PiggyCoolDowningHandle();
        this.PostEvent(EventID.PIGGY_CLAIMED);
        
    }

    /// <summary>
    /// Sets the unlock flag to 1, the value the detail screen treats as an unlock not yet shown.
    /// </summary>
    public void UpgradePiggy()
    {
        DataController.instance.PiggyProfile.PiggyFeatureUnLock = 1;
    }

    /// <summary>
    /// Only changes the tier index. nextLevel must be a valid index into the table, which every
    /// later query reads.
    /// </summary>
    public void UpgradePiggy(int nextLevel)
    {
        DataController.instance.PiggyProfile.CurrentlevelPiggy = nextLevel;
    }

    void OnPiggyFullPercent()
    {
        this.PostEvent(EventID.PIGGY_FULLPERCENT);
    }

    void OnCoolDownDone()
    {
        DataController.instance.PiggyProfile.TimeStartCoolDown = string.Empty;
        this.PostEvent(EventID.PIGGY_COOL_DOWN_DONE);
        if (PiggyIconValue.instance != null)
        {
            PiggyIconValue.instance.ActiveContent(true);
        }
    }

    public void OnPiggyUnLocked()
    {
        this.PostEvent(EventID.PIGGY_UNLOCKED);
        DataController.instance.PiggyProfile.PiggyFeatureUnLock = 0;
    }

    /// <summary>
    /// Stops every coroutine on this object, including the unlock watcher and any running
    /// countdown, so Init must run again to restart them.
    /// </summary>
    public void OnSyncData()
    {
        StopAllCoroutines();
    }
}
