/*
 * Singleton holding public delegate fields that code elsewhere assigns or combines. Each On...
 * method invokes its delegate only when it is set, so raising an event that nobody listens to does
 * nothing, and the instance is created the first time it is accessed.
 */
using System;
using UnityEngine;

public class EventGlobalManager
{
    private static EventGlobalManager instance;

    public static EventGlobalManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new EventGlobalManager();
            }
            return instance;
        }
    }

    public Action delegateExtraScreenClose;
    public Action<TimeSpan> delegateOnCounterShow;
    public Action<bool> delegateSetStateCounterEnergy;
    /// <summary>
    /// This is the one delegate here that returns a value. With several handlers combined, the
    /// value of the last handler is returned.
    /// </summary>
    public Func<TypeGift, Transform> delegateGetRewardTrans;
    public Action delegateMissionChange;

    /// <summary>
    /// Starts as an empty delegate rather than null, so callers can invoke it without a null check.
    /// </summary>
    public Action<AdsType, ShowResult> OnCompletedShowVideoReward = delegate { };

    public void OnExtraScreenClose()
    {
        if (delegateExtraScreenClose != null)
        {
            delegateExtraScreenClose();
        }
    }

    public void OnCounterShow(TimeSpan timeSpan)
    {
        if (delegateOnCounterShow != null)
        {
            delegateOnCounterShow(timeSpan);
        }
    }

    public void OnStateCounterEnergyChange(bool isCounter)
    {
        if (delegateSetStateCounterEnergy != null)
        {
            delegateSetStateCounterEnergy(isCounter);
        }
    }

    public Transform OnGetRewardTransform(TypeGift typeGift)
    {
        if (delegateGetRewardTrans != null)
        {
            return delegateGetRewardTrans(typeGift);
        }
        // Null means that no provider is assigned.
        return null;
    }

    public void OnMissionChange()
    {
        if (delegateMissionChange != null)
        {
            delegateMissionChange();
        }
    }
}
