/*
 * Holds the base data for a purchasable shop pack: its prices, amounts, reward type and purchase
 * limit. It also keeps a persisted count of how many times the pack was bought. Subclasses
 * override the amount, price and package matching.
 */
using UnityEngine;


public class ShopDataBasePack : ScriptableObject
{
    /// <summary>
    /// With a limit of 1, IsAllowShow returns false after the first recorded purchase.
    /// </summary>
    public int limitedAmount = -1;//-1 = no limit, else have max purchase
    public KeyLocalizationConfig keyLocalizationPackName;
    public string PackName
    {
        get { return Localization.Get(keyLocalizationPackName.ToString()); }
        // The setter is empty, so any assignment is discarded and the name always comes from
        // localization.
        private set { }
    }
    public ShopPackId idPack;
    public TradeType tradeType;
    public GoodType goodType;
    public TypeGift idGoodRewardType;
    public IdDrone idDroneBonus;
    public ConsumType consumType;
    public int packageStringIndex;
    public int[] amounts;
    public float[] prices;
    public bool isSale = false;
    const string TIME_BUY_PACK_ITEM = "TIME_BUY_PACK_ITEM_{0}";

    /// <summary>
    /// Stored in PlayerPrefManager under a key built from the numeric idPack, so packs with the
    /// same idPack share one count.
    /// </summary>
    public int TimeBuyThisItem
    {
        get => PlayerPrefManager.GetInt(string.Format(TIME_BUY_PACK_ITEM, (int)idPack));
        set => PlayerPrefManager.SetInt(string.Format(TIME_BUY_PACK_ITEM, (int)idPack), value);
    }
    public virtual int GetAmount()
    {
        return amounts[0];
    }
    public virtual float GetPriceFloat()
    {
        return prices[0];
    }
    public virtual bool IsOwnThisIdPackage(int idPackage)
    {
        return packageStringIndex == idPackage;
    }
    public virtual bool IsAllowShow()
    {
        if (limitedAmount != -1)
        {
            if (TimeBuyThisItem >= limitedAmount)
            {
                return false;
            }
        }

        // Fuel rewards are hidden from a player who already has unlimited energy, even when the
        // purchase limit has not been reached.
        if ((idGoodRewardType == TypeGift.UNLIMITED_FUEL || idGoodRewardType == TypeGift.FUEL || idGoodRewardType == TypeGift.MAX_FUEL) && DataController.instance.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            return false;
        }

        return true;
    }
}
