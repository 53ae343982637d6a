using UnityEngine;

/// <summary>
/// Continue offer that proposes one gem mini pack sized to cover the diamonds still missing.
/// </summary>
public class BuyGemContinueController : AbsExtraScreenController {
    private BuyGemContinueView buyGemView;
    private ShopDataMiniPack choosePack;

    public override void InitConstant() {
        base.InitConstant();
        buyGemView = GetComponent<BuyGemContinueView>();
        buyGemView.InitConstant(this);
    }

    public override void InitState() {
        base.InitState();

        // diamondGrab is the shortfall. For example, need 50 and own 20 gives 30. It is zero or
        // negative when the player already has enough.
        int diamondNeed = ResultCollection.Instance.GetDiamondNeed();
        int diamondGrab = diamondNeed - dataController.UserProfile.dataPlayer.diamond;
        var listMiniPacks = dataController.dataInput.listMiniPacks;

        bool isSet = false;
        // Takes the first diamond pack in list order that covers the shortfall, not the smallest
        // one, so the order of listMiniPacks decides which pack is offered.
        for (int i = 0; i < listMiniPacks.Count; i++) {
            choosePack = listMiniPacks[i];

            if (choosePack.idGoodRewardType != TypeGift.DIAMOND) {
                continue;
            }

            if (choosePack.GetAmount() >= diamondGrab) {
                // Check giá trị diamond có lớn hơn diamond cần lấy hay ko
                // Nếu lớn hơn thì select item này, còn ko thì để item lớn nhất
                isSet = true;
                break;
            }
        }

        // Fallback is the last entry in the list, whatever its reward type.
        if (!isSet) {
            choosePack = listMiniPacks[listMiniPacks.Count - 1];
        }

        buyGemView.SetGemReceived(choosePack.GetAmount().ToString());
    }

    public void OnBuyPack() {
        Billing.Store.RequestPurchase(StringHelper.listPackageIdConsumable[choosePack.packageStringIndex], OnStorePaid);
    }

    /// <summary>
    /// Closes through BackObj, whose hide delegate charges the continue price and resumes the run.
    /// </summary>
    private void OnStorePaid(string id) {
        dataController.UserProfile.UpdateReward(choosePack.idGoodRewardType, choosePack.GetAmount());
        GetComponent<BackObj>().DoOff();
    }

    /// <summary>
    /// Completions for any other pack index are ignored; only the offered pack closes this screen.
    /// </summary>
    private void OnBuyPackDone(int indexPack) {
        if (choosePack == null) {
            return;
        }

        if (indexPack != choosePack.packageStringIndex) {
            return;
        }

        gameObject.SetActive(false);
    }
}
