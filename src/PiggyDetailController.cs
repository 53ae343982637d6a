/*
 * Controls the piggy detail screen. It first settles the persisted unlock and cooldown flags, then
 * drives PiggyDetailView according to PiggyController's current state. InitState sets up the full
 * view with animations. ReLoadUI repeats the flag handling but has no locked case and passes
 * false, so the view keeps whatever animation its caller is playing. ReLoad reruns InitState when
 * a cooldown finishes, but only while the screen is active in the hierarchy.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class PiggyDetailController : AbsExtraScreenController
{
    private PiggyDetailView view;
    private Action<object> onCoolDownDone;

    public void Awake()
    {
        // The handler is kept in a field so OnDestroy removes the same delegate instance that was
        // registered.
        onCoolDownDone = (sender) => ReLoad();
        this.RegisterListener(EventID.PIGGY_COOL_DOWN_DONE, onCoolDownDone);
    }

    public void OnDestroy()
    {
        this.RemoveListener(EventID.PIGGY_COOL_DOWN_DONE, onCoolDownDone);
    }

    public void ReLoad()
    {
        if (gameObject.activeInHierarchy)
        {
            InitState();
            this.PostEvent(EventID.PIGGY_DISABLE_NOTIFY);
        }
    }

    public override void InitConstant()
    {
        base.InitConstant();
        view = GetComponent<PiggyDetailView>();
        InitState();
    }

    public override void InitState()
    {
        // A flag of 1 means the unlock has not been shown yet. OnPiggyUnLocked posts the event and
        // sets the flag to 0, so this branch runs once per unlock.
        if (DataController.instance.PiggyProfile.PiggyFeatureUnLock == 1)
        {
            Singleton<PiggyController>.Instance.OnPiggyUnLocked();
        }
        // Once the cooldown has ended, a pending flag of 1 is reset to -1.
        if (Singleton<PiggyController>.Instance.StatePiggy != StatePiggy.PiggyCoolDowning)
        {
            if (DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
            {
                DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
            }
        }
        this.PostEvent(EventID.PIGGY_DISABLE_NOTIFY);

        view.Init(this);
        int level = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        view.SetValueReward(Singleton<PiggyController>.Instance.dataPiggy[level].gemValue);
        switch (Singleton<PiggyController>.Instance.GetStatePiggy())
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

    public void ReLoadUI()
    {
        if (DataController.instance.PiggyProfile.PiggyFeatureUnLock == 1)
        {
            Singleton<PiggyController>.Instance.OnPiggyUnLocked();
            // Unlike InitState, this path also spawns the heart effect when the unlock is first
            // shown.
            view.SpawnFxHeart();
        }
        if (Singleton<PiggyController>.Instance.StatePiggy != StatePiggy.PiggyCoolDowning)
        {
            if (DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
            {
                DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
            }
        }
        this.PostEvent(EventID.PIGGY_DISABLE_NOTIFY);

        view.Init(this);
        int level = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        view.SetValueReward(Singleton<PiggyController>.Instance.dataPiggy[level].gemValue);
        // The locked state has no case here, so the view keeps its current panels in that state.
        switch (Singleton<PiggyController>.Instance.GetStatePiggy())
        {
            case StatePiggy.PiggyCoolDowning:
                PiggyCoolDowningHandle(false);
                break;
            case StatePiggy.PiggyCollectPercent:
                PiggyCollectPercentHandle(false);
                break;
        }
    }

    void PiggyLockHandle()
    {
        view.ActivePanelUnLock(false);
        view.SetTimeCoolDown(0, false);
        view.SetBtnUpgrade(0);
        view.SetValuePercent(0);
        view.skeletonAnimation_Pig.AnimationState.SetAnimation(0, view.sleepAnim, true);
    }

    void PiggyCoolDowningHandle(bool isPlayAnim = true)
    {
        view.ActivePanelUnLock(true);
        int level = DataController.instance.PiggyProfile.CurrentlevelPiggy;
        string timeStartCoolDown = DataController.instance.PiggyProfile.TimeStartCoolDown;
        DateTime startTimeCoolDown = DateTime.Parse(timeStartCoolDown);
        DateTime currentTime = Singleton<TimeServer>.Instance.CurrentTime;
        // Cooldown hours times 3600 give seconds. The view counts down the remainder, total minus
        // elapsed.
        float totalTimeCoolDown = Singleton<PiggyController>.Instance.dataPiggy[level].cooldown * 3600;
        float timeCoolDowned = TimeManager.CaculateTime(startTimeCoolDown, currentTime);
        if (isPlayAnim)
        {
            view.SetValuePercent(DataController.instance.PiggyProfile.CurrentPercentToReward);
        }
        view.SetTimeCoolDown(totalTimeCoolDown - timeCoolDowned, true, isPlayAnim);
        view.SetBtnUpgrade(0, isPlayAnim);
    }

    void PiggyCollectPercentHandle(bool isPlayAnim = true)
    {
        view.ActivePanelUnLock(true);
        if (isPlayAnim)
        {
            view.SetValuePercent(DataController.instance.PiggyProfile.CurrentPercentToReward);
        }
        view.SetTimeCoolDown(0, false, isPlayAnim);
        // The button receives the stored percent: claim at 100 or more, upgrade or disabled below
        // that.
        view.SetBtnUpgrade(DataController.instance.PiggyProfile.CurrentPercentToReward, isPlayAnim);
    }
}
