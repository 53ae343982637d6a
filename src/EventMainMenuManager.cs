/*
 * Each On... method invokes its matching delegate field only when something is assigned, passing
 * its arguments through unchanged, so the menu can raise an event before any listener exists. The
 * static instance is set only by Init, so it stays null until Init has run, and a later Init on
 * another object replaces it. The delegates are public fields, so a listener that assigns with =
 * instead of += replaces every earlier listener.
 */
using System;
using UnityEngine;

/// <summary>
/// Event hub of the menu scene: each On... method raises its delegate for whoever listens.
/// </summary>
public class EventMainMenuManager : MonoBehaviour
{
    /// <summary>
    /// GarageController and ExchangeController reach OnCarChange and OnGoToShop through this field,
    /// so it must be set before either of them calls it.
    /// </summary>
    public static EventMainMenuManager instance;

    public Action<int, bool> delegateOnClickOpenExtraPanel;
    public Action delegateGoToShop;
    public Action delegateOnClickSpecial;
    public Action delegateOnAvatarChange;
    public Action<int, int> delegateSetSalePack;
    public Action<TimeSpan> delegateOnSpecialTimeChange;
    public Action delegateOnSpecialOfferCountDone;
    public Action delegateOnStateAvailableDailyRewardChange;
    public Action<TimeSpan> delegateOnDailyRewardTimeChange;
    public Action<int> delegateChangeTabIndex;
    public Action delegateOnCarChange;
    public Action delegateOnUpdateNewMap;

    public void Init()
    {
        instance = this;
    }

    /// <summary>
    /// The index and the priority flag go to the listener as given, and nothing here checks them.
    /// </summary>
    public void OnClickOpenExtraPanel(int index, bool isHighPriority)
    {
        if (delegateOnClickOpenExtraPanel != null)
        {
            delegateOnClickOpenExtraPanel(index, isHighPriority);
        }
    }

    public void OnGoToShop()
    {
        if (delegateGoToShop != null)
        {
            delegateGoToShop();
        }
    }

    public void OnClickSpecialButton()
    {
        if (delegateOnClickSpecial != null)
        {
            delegateOnClickSpecial();
        }
    }

    public void OnAvatarChange()
    {
        if (delegateOnAvatarChange != null)
        {
            delegateOnAvatarChange();
        }
    }

    /// <summary>
    /// The pack id and sale index are passed on with no range check.
    /// </summary>
    public void OnSetSalePack(int idPack, int indexSale)
    {
        if (delegateSetSalePack != null)
        {
            delegateSetSalePack(idPack, indexSale);
        }
    }

    public void OnSpecialTimeChange(TimeSpan timeSpan)
    {
        if (delegateOnSpecialTimeChange != null)
        {
            delegateOnSpecialTimeChange(timeSpan);
        }
    }

    public void OnNewSpecialOfferCountDone()
    {
        if (delegateOnSpecialOfferCountDone != null)
        {
            delegateOnSpecialOfferCountDone();
        }
    }

    public void OnDailyRewardStateChange()
    {
        if (delegateOnStateAvailableDailyRewardChange != null)
        {
            delegateOnStateAvailableDailyRewardChange();
        }
    }

    public void OnDailyRewardTimeChange(TimeSpan timeSpan)
    {
        if (delegateOnDailyRewardTimeChange != null)
        {
            delegateOnDailyRewardTimeChange(timeSpan);
        }
    }

    public void OnChangeTabIndex(int index)
    {
        if (delegateChangeTabIndex != null)
        {
            delegateChangeTabIndex(index);
        }
    }

    public void OnCarChange()
    {
        if (delegateOnCarChange != null)
        {
            delegateOnCarChange();
        }
    }

    public void OnUpdateNewMap()
    {
        if (delegateOnUpdateNewMap != null)
        {
            delegateOnUpdateNewMap();
        }
    }
}
