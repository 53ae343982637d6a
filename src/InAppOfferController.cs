/*
 * Buys the configured non-consumable product through Billing.Store and grants it in the paid
 * callback, then refreshes the lobby and hides the panel. OnClickBuy picks the product id, and
 * OnStorePaid chooses the grant from the same package field. The piggy tier is read from
 * PiggyProfile at both steps.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extra panel that sells one store product: the next piggy tier (piggyupgrade01 plus the current
/// tier), car 17 or the crew pack. A paid answer grants it and closes the panel.
/// </summary>
public class InAppOfferController : AbsExtraScreenController
{
    [SerializeField] private InAppPackageNonConsumableIndex package;
    [SerializeField] private Button btnBuyOffer;

    public override void InitConstant()
    {
        base.InitConstant();
        btnBuyOffer.onClick.AddListener(OnClickBuy);
    }

    private void OnClickBuy()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // The enum value indexes listPackageIdNonConsumable. For the piggy offer the current tier
        // is added, so tier 2 picks the id two places after piggyupgrade01.
        int index = (int)package;
        if (package == InAppPackageNonConsumableIndex.piggyupgrade01)
        {
            index += dataController.PiggyProfile.CurrentlevelPiggy;
        }

        Billing.Store.RequestPurchase(StringHelper.listPackageIdNonConsumable[index], OnStorePaid);
    }

    private void OnStorePaid(string productId)
    {
        switch (package)
        {
            case InAppPackageNonConsumableIndex.piggyupgrade01:
                // Grants the tier after the current one, matching the offset that OnClickBuy
                // added.
                Singleton<PiggyController>.Instance.UpgradePiggy(dataController.PiggyProfile.CurrentlevelPiggy + 1);
                break;
            case InAppPackageNonConsumableIndex.car8_Bonus:
                dataController.UserProfile.UnlockACar((int)IdVehicle.VEHICLE8);
                break;
            case InAppPackageNonConsumableIndex.crewPack1:
                // Each special pack whose ids include this package counts one more purchase and
                // pays its reward amount.
                foreach (ShopDataSpecialPack pack in dataController.dataInput.listSpecialPacks)
                {
                    if (pack.IsOwnThisIdPackage((int)package))
                    {
                        pack.TimeBuyThisItem++;
                        dataController.UserProfile.UpdateReward(pack.idGoodRewardType, pack.GetAmount());
                    }
                }

                dataController.UserProfile.UpdateBought3DronePack();
                break;
        }

        // The lobby state is rebuilt so that it shows the grant before the panel closes.
        UISceneMenuController.instance.listMainScreenController[(int)TabIndex.LOBBY].InitState();
        SetActivePanel(false);
    }
}
