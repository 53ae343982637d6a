/*
 * Picks one of the special-offer tiers (index 0 to 2) from the player's level and saved
 * PlayerPrefs state, shows that tier's old and new diamond prices in the view, and sells it for
 * diamonds. InitConstant wires up the view and the main-menu events, stores the chosen tier as
 * LastIndexSave, marks it as shown and stamps today's date, then calls InitState to fill in the
 * prices. GetIndexSpecialPackByLevel is run again from several methods. Once the date has been
 * stamped, it uses the saved-date branches instead of the level thresholds.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOffUnlimitController : AbsSpecialOfferController
{
    private SpecialOfferUnlimitView view;

    private SpecialOfferManager manager;

    [SerializeField] private ShopDataSpecialPack gemPacks;
    /// <summary>
    /// The {0} placeholder takes the tier index, so index 2 is recorded under
    /// "KEY_SHOWED_INDEX_SPECIAL_OFFER_2".
    /// </summary>
    private const string KEY_SHOWED_INDEX_SPECIAL_OFFER = "KEY_SHOWED_INDEX_SPECIAL_OFFER_{0}";
    private const string KEY_SAVED_DATE_TIME            = "UNLIMITED_ENERGY_KEY_SAVED_DATE_TIME";
    private const string KEY_LAST_INDEX_SAVE            = "UNLIMITED_ENERGY_KEY_LAST_INDEX_SAVE";

    public override void InitConstant()
    {
        base.InitConstant();
        view = GetComponent<SpecialOfferUnlimitView>();
        view.InitConstant(this);
        view.SetContentChat(gemPacks.Description);
        manager = UISceneMenuController.instance.specialOfferController;
        EventMainMenuManager.instance.delegateOnSpecialTimeChange += ShowTimeCountDown;
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone += OnSpecialOfferCountDone;

        // The tier is computed before SaveToday. On the first run it therefore comes from the
        // level thresholds, and on a later day it comes from the new-day step-up.
        var indexAppropriate = GetIndexSpecialPackByLevel();

        LastIndexSave = indexAppropriate;
        AudioAssistant.Shot("mascot_show");
        if (!IsIndexShowed(indexAppropriate))
        {
            SetIndexShowed(indexAppropriate);
        }

        SaveToday();
        InitState();
    }

    void OnDestroy() { }

    int LastIndexSave
    {
        // Defaults to tier 0 when nothing has been saved yet.
        get => PlayerPrefs.GetInt(KEY_LAST_INDEX_SAVE, 0);
        set => PlayerPrefs.SetInt(KEY_LAST_INDEX_SAVE, value);
    }

    bool IsHasDaySave => PlayerPrefs.HasKey(KEY_SAVED_DATE_TIME);

    void OnSpecialOfferCountDone() { gameObject.SetActive(false); }

    /// <summary>
    /// Stored as the DateTime.ToBinary value written as a decimal string, which GetSavedDate parses
    /// back.
    /// </summary>
    void SaveToday() { PlayerPrefs.SetString(KEY_SAVED_DATE_TIME, DateTime.Now.ToBinary().ToString()); }

    /// <summary>
    /// Reads the stored tier, not the recomputed one. The two can differ when
    /// GetIndexSpecialPackByLevel gives a different answer.
    /// </summary>
    public override int GetIndexPack() { return gemPacks.specialPackInfor[LastIndexSave].packageStringIndex; }

    DateTime GetSavedDate()
    {
        var savedTimeString = PlayerPrefs.GetString(KEY_SAVED_DATE_TIME);
        // long.Parse throws if the key is missing. Callers reach this only after IsHasDaySave is
        // true.
        return DateTime.FromBinary(long.Parse(savedTimeString));
    }

    public override int GetIdPack() { return (int) gemPacks.idPack; }

    public override void InitState()
    {
        base.InitState();
        view.InitState();
        string oldPrice = null;

        // The price strings are the number followed by a fixed suffix. percentSaleOff is shown
        // exactly as stored.
        if (oldPrice == null) oldPrice = $"{gemPacks.GetPriceFloat()}钻石";


        view.SetOldPrice(oldPrice);
        var indexAppropriate = GetIndexSpecialPackByLevel();
        string newPriceString = null;

        if (newPriceString == null) newPriceString = $"{gemPacks.specialPackInfor[indexAppropriate].newPrice}钻石";
        view.SetOfferNewPrice(newPriceString, gemPacks.specialPackInfor[indexAppropriate].percentSaleOff);
    }


    bool IsIndexShowed(int index) { return PlayerPrefs.GetInt(string.Format(KEY_SHOWED_INDEX_SPECIAL_OFFER, index), 0) == 1; }

    void SetIndexShowed(int index) { PlayerPrefs.SetInt(string.Format(KEY_SHOWED_INDEX_SPECIAL_OFFER, index), 1); }

    public override int GetIndexSpecialPackByLevel()
    {
        int levelCurrent = DataController.instance.UserProfile.dataPlayer.level;

        // With no saved date, the tier comes from the level alone: below 15 gives 0, 15 to 24
        // gives 1, and 25 or above gives 2.
        if (!IsHasDaySave)
        {
            if (levelCurrent < 15)
            {
                return 0;
            }

            if (levelCurrent >= 15 && levelCurrent < 25)
            {
                return 1;
            }

            return 2;
        }

        // On a new calendar day the last tier steps up by one, up to a maximum of 2. For example,
        // 1 becomes 2 and 2 stays 2.
        if (IsNewDay())
        {
            var indexPackLastShow = LastIndexSave;
            if (indexPackLastShow < 2)
            {
                indexPackLastShow++;
            }

            return indexPackLastShow;
        }

        // Later on the same day, tier 1 is promoted to 2 once the level reaches 25. Any other
        // saved tier is returned unchanged.
        if (LastIndexSave == 1)
        {
            return levelCurrent < 25 ? 1 : 2;
        }

        return LastIndexSave;
    }

    public void OnClickBuy()
    {
        // The tier is recomputed on each access here, so the lookup, the price and the loop below
        // all follow the current level and date state.
        var idPackage  = StringHelper.listPackageIdNonConsumable[gemPacks.specialPackInfor[GetIndexSpecialPackByLevel()].packageStringIndex];
        var diamondNow = dataController.UserProfile.dataPlayer.diamond;
        var numCoin2   = (int)gemPacks.specialPackInfor[GetIndexSpecialPackByLevel()].newPrice;
        Console.WriteLine("diamind = " + diamondNow + " num = " + numCoin2);

        if (diamondNow < numCoin2)
        {
            AudioAssistant.Shot("crashed_countdown");
            dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_not_enough_gem.ToString()), null);
            return;
        }

        // Diamonds are deducted before the reward loop runs. If no pack in the list matches, the
        // diamonds are still spent.
        dataController.UserProfile.UpdateDiamond(-numCoin2);
        OnBuyDone(GetIndexPack());

        // Only the first real-money, non-consumable pack that owns this package index is credited,
        // because of the break below.
        for (int i = 0; i < dataController.dataInput.listSpecialPacks.Count; i++)
        {
            var gemPack = dataController.dataInput.listSpecialPacks[i];
            if (gemPack.tradeType != TradeType.REAL_MONEY || gemPack.consumType != ConsumType.NON_CONSUMABLE)
                continue;
            if (!gemPack.IsOwnThisIdPackage(gemPacks.specialPackInfor[GetIndexSpecialPackByLevel()].packageStringIndex))
                continue;

            gemPack.TimeBuyThisItem++;
            dataController.UserProfile.UpdateReward(gemPack.idGoodRewardType, gemPack.GetAmount());

            if (gemPack.IsHaveBonus)
            {
                dataController.UserProfile.UpdateReward(TypeGift.COIN, gemPack.AmountCoinBonus);
            }

            break;
        }
    }

    void OnBuyDone(int id)
    {
        // Returns early when id does not match the current pack index.
        if (GetIndexPack() != id) return;
        manager.OnCurrentPackBought();
        // The event effect and the deactivation are skipped when the panel is already hidden.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        view.ShowHeartFx();
        gameObject.SetActive(false);
    }

    void ShowTimeCountDown(TimeSpan spanner)
    {
        // Uses TotalHours, so spans longer than a day keep counting hours. For example, 1 day 2 h
        // 5 min 3 s shows as "26:05:03".
        string timeShow = $"{(int) spanner.TotalHours:00}:{spanner.Minutes:00}:{spanner.Seconds:00}";
        view.ShowCounter(timeShow);
    }


    public override TimeSpan GetTimeSpanCountDown()
    {
        var indexAppropriate = GetIndexSpecialPackByLevel();

        var packageAppropriate = gemPacks.specialPackInfor[indexAppropriate];

        return new TimeSpan(packageAppropriate.hourAvailable, packageAppropriate.minuteAvailable, packageAppropriate.secondAvailable);
    }

    public override bool IsAllowShow()
    {
        // Players who already have unlimited energy never see the offer.
        if (DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            return false;
        }

        int indexAppropriate = GetIndexSpecialPackByLevel();

        // A tier that InitConstant has already marked as shown is never offered again. Otherwise
        // the offer needs zero fuel, or a saved date from an earlier day. The && short-circuit
        // keeps IsNewDay from being called when no date is saved.
        return !IsIndexShowed(indexAppropriate) && (DataController.instance.UserProfile.dataPlayer.fuel == 0 || IsHasDaySave && IsNewDay());
    }

    bool IsNewDay()
    {
        var timeSave        = GetSavedDate();
        var timeCurrent     = DateTime.Now;
        // Compares local calendar dates only. Any date change counts, including setting the clock
        // back.
        var isDifferenceDay = timeSave.Date.CompareTo(timeCurrent.Date) != 0;

        return isDifferenceDay;
    }
}
