using System;
using UnityEngine;

/// <summary>
/// Offers to trade gems for the coins a purchase is short of: one gem buys coinPerGem coins, and
/// a part gem counts as a whole one. Without enough gems it offers the shop instead.
/// </summary>
[Serializable]
public class ExchangeController
{
    [SerializeField]
    private int coinPerGem = 100;

    public void ShowPopUpExchange(long price, TypeGift type)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        long amountMissing = price - userProfile.dataPlayer.coin;
        if (amountMissing <= 0)
        {
            return;
        }

        int gemNeed = (int)((amountMissing + coinPerGem - 1) / coinPerGem);
        string question = string.Format(Localization.Get("pop_up_ask_exchange_coin"), gemNeed, amountMissing);
        DataController.instance.popUpManager.ShowAskQuestion(question, () => Exchange(gemNeed, amountMissing, type), null);
    }

    private void Exchange(int gemNeed, long amount, TypeGift type)
    {
        UserProfileController userProfile = DataController.instance.UserProfile;
        if (userProfile.dataPlayer.diamond < gemNeed)
        {
            DataController.instance.popUpManager.ShowAskQuestion(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()), EventMainMenuManager.instance.OnGoToShop, null);
            return;
        }

        userProfile.UpdateDiamond(-gemNeed);
        userProfile.UpdateReward(type, (int)amount);
    }
}
