/*
 * Runs the lobby's special-offer cycle and keeps its state in PlayerPrefs. Init restores an offer
 * still on display, or picks the first offer allowed to show and starts its countdown. When that
 * countdown ends, sales are blocked and a one-hour availability counter runs; its end reopens
 * sales for the next Init. UpdateEachSecond passes the remaining time to the lobby view while a
 * pack is showing, and the special button reopens the current offer's panel.
 */
using TMPro;
using UnityEngine;

#region Special Offer

public class SpecialOfferManager : MonoBehaviour
{
    [SerializeField]
    AbsSpecialOfferController[] listSpecialOffer;

    [SerializeField]
    LobbyScreenView lobbyView;

    //Private prefs

    const string KEY_COUNTER_SPECIAL_OFFER = "KEY_COUNTER_SPECIAL_OFFER";

    const string KEY_SPECIAL_HAVE_SHOWING_PACK = "KEY_SPECIAL_HAVE_SHOWING_PACK";

    const string KEY_SPECIAL_CURRENT_OFFER = "KEY_SPECIAL_CURRENT_OFFER";

    const string KEY_IS_AVAILABLE_TO_SALE = "KEY_IS_AVAILABLE_TO_SALE";

    const string KEY_COUNTER_AVAILABLE = "KEY_COUNTER_AVAILABLE";

    const string KEY_SAVE_CURRENT_INDEX_SALE = "KEY_SAVE_CURRENT_INDEX_SALE";

    private CounterRegen counterSalePack;
    private CounterRegen counterAvailable;

    /// <summary>
    /// Index into listSpecialOffer; it defaults to 0.
    /// </summary>
    private int CurrentOffer
    {
        get => PlayerPrefs.GetInt(KEY_SPECIAL_CURRENT_OFFER, 0);
        set => PlayerPrefs.SetInt(KEY_SPECIAL_CURRENT_OFFER, value);
    }

    public int CurrentIndexSale
    {
        get => PlayerPrefs.GetInt(KEY_SAVE_CURRENT_INDEX_SALE, 0);
        set => PlayerPrefs.SetInt(KEY_SAVE_CURRENT_INDEX_SALE, value);
    }

    public bool IsHavingPack
    {
        get => PlayerPrefs.GetInt(KEY_SPECIAL_HAVE_SHOWING_PACK, 0) == 1;
        set => PlayerPrefs.SetInt(KEY_SPECIAL_HAVE_SHOWING_PACK, value ? 1 : 0);
    }

    /// <summary>
    /// Stored inverted, with 0 meaning available, so a missing key counts as available.
    /// </summary>
    public bool IsSaleAvailable
    {
        get => PlayerPrefs.GetInt(KEY_IS_AVAILABLE_TO_SALE, 0) == 0;
        set => PlayerPrefs.SetInt(KEY_IS_AVAILABLE_TO_SALE, value ? 0 : 1);
    }

    private void OnCountAvaialableDone(int amount, bool doneInGame)
    {
        this.IsSaleAvailable = true;
    }

    /// <summary>
    /// The availability counter and the click subscription are set up before the early return, so
    /// the button and the reopening timer work even while sales are blocked.
    /// </summary>
    public void Init()
    {
        // Created with a 100-hour default span; OnCountSpecialDone later changes the span to one
        // hour.
        counterAvailable = CounterRegen.CreateACounter(KEY_COUNTER_AVAILABLE, timer: new System.TimeSpan(100, 0, 0),
            onDoneCount: OnCountAvaialableDone);
        EventMainMenuManager.instance.delegateOnClickSpecial += OpenCurrentOffer;

        if (!IsSaleAvailable) return;


        counterSalePack = CounterRegen.CreateACounter(KEY_COUNTER_SPECIAL_OFFER, timer: new System.TimeSpan(100, 0, 0),
            onDoneCount: OnCountSpecialDone);
        if (this.IsHavingPack)
        {
            AbsSpecialOfferController offerController = listSpecialOffer[CurrentOffer];

            // The saved offer's panel pops up only when timePlayGame is divisible by 3, zero
            // included.
            if (ResultCollection.Instance.timePlayGame % 3 == 0)
                EventMainMenuManager.instance.OnClickOpenExtraPanel((int)offerController.indexUI, false);
            EventMainMenuManager.instance.OnSetSalePack(offerController.GetIdPack(),
                offerController.GetIndexSpecialPackByLevel());
            lobbyView.SetStateSpecialObject(true);
            return;
        }

        lobbyView.SetStateSpecialObject(false);
        ShowNewOffer();
    }


    private void OnDestroy()
    {
        EventMainMenuManager.instance.delegateOnClickSpecial -= OpenCurrentOffer;
    }

    void OpenCurrentOffer()
    {
        AbsSpecialOfferController offerController = listSpecialOffer[CurrentOffer];
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)offerController.indexUI, false);
    }

    /// <summary>
    /// Clears the showing pack, resets the offer index to 0 and hides the lobby object.
    /// </summary>
    public void OnCurrentPackBought()
    {
        this.IsHavingPack = false;
        this.CurrentOffer = 0;

        lobbyView.SetStateSpecialObject(false);
    }

    #region Counter

    /// <summary>
    /// Only runs while a pack is showing; otherwise the counter is not read.
    /// </summary>
    public void UpdateEachSecond()
    {
        if (!IsHavingPack) return;

        ShowCounter(counterSalePack.DeltaTimeSpan());
    }

    /// <summary>
    /// Hours use TotalHours, so spans over a day keep counting up: 1 day, 3 h, 5 min and 9 s shows
    /// as 27:05:09.
    /// </summary>
    public void ShowCounter(System.TimeSpan spaner)
    {
        string finalString = string.Format("{0:00}:{1:00}:{2:00}", (int)spaner.TotalHours, spaner.Minutes,
            spaner.Seconds);

        lobbyView.ShowSpecialCountDown(finalString);

        EventMainMenuManager.instance.OnSpecialTimeChange(spaner);
    }

    /// <summary>
    /// Ends the offer, blocks sales and restarts the availability counter at one hour; when that
    /// finishes, OnCountAvaialableDone marks sales available again.
    /// </summary>
    public void OnCountSpecialDone(int amount, bool doneInGame)
    {
        IsHavingPack = false;
        lobbyView.SetStateSpecialObject(false);
        IsSaleAvailable = false;
        var availableSpan = new System.TimeSpan(1, 0, 0);
        counterAvailable.ChangeDefaultSpan(availableSpan);
        counterAvailable.ResetTimeSpan();

        EventMainMenuManager.instance.OnNewSpecialOfferCountDone();
    }

    #endregion

    #region OfferLogic

    /// <summary>
    /// Takes the first offer in array order whose IsAllowShow is true, saves its index and sale
    /// index, and restarts the countdown with that offer's span. If no offer qualifies, nothing
    /// changes and IsHavingPack stays false.
    /// </summary>
    void ShowNewOffer()
    {
        for (int i = 0; i < listSpecialOffer.Length; i++)
        {
            AbsSpecialOfferController offer = listSpecialOffer[i];
            if (offer.IsAllowShow())
            {
                CurrentOffer = i;
                CurrentIndexSale = offer.GetIndexSpecialPackByLevel();
                lobbyView.SetStateSpecialObject(true);
                System.TimeSpan timeSpan = offer.GetTimeSpanCountDown();
                counterSalePack.ChangeDefaultSpan(timeSpan);
                counterSalePack.ResetTimeSpan();
                EventMainMenuManager.instance.OnClickOpenExtraPanel((int)offer.indexUI, false);
                EventMainMenuManager.instance.OnSetSalePack(offer.GetIdPack(), CurrentIndexSale);

                this.IsHavingPack = true;
                break;
            }
        }
    }

    #endregion
}

#endregion
