/*
 * Big pack asset with a localized description, and a price that can depend on the number of
 * purchases.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataBigPack", fileName = "BigPackShop_1.asset")]
public class ShopDataBigPack : ShopDataBasePack
{
    public KeyLocalizationConfig keyLocalizationDes;
    public string Description
    {
        get { return Localization.Get(keyLocalizationDes.ToString()); }
        private set { }
    }
    public Avatar_index_Big avatarBig;

    public override float GetPriceFloat()
    {
        float priceResult;
        if (idGoodRewardType == TypeGift.MAX_FUEL)
        {
            // Each recorded purchase moves to the next entry: none bought uses prices[0], one
            // bought uses prices[1].
            priceResult = prices[TimeBuyThisItem];
        }
        else
        {
            priceResult = prices[0];
        }
        return priceResult;
    }
}
