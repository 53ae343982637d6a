/*
 * Builds and updates the gem shop screen for four kinds of pack and a separate freeze pack.
 * InitConstant instantiates the requested number of each pack prefab under its own parent and
 * keeps them in per-kind lists. Every later call picks one of those instances by its zero-based
 * index and passes the data on, so InitConstant must run first and each index must be below the
 * count it was given. The freeze pack is created by InitConstantFreezePack, which must run before
 * its state or price calls. UpdateLayout briefly switches the size fitter off and back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GemShopView : MonoBehaviour
{
    [SerializeField] private ShopElementBigPack          shopBigPackElement;
    [SerializeField] private ShopElementMiniPack         shopSmallPackElement;
    [SerializeField] private ShopElementSpecialPack      shopSpeacialPackElement;
    [SerializeField] private ShopElementMiddlePack       shopMiddlePackElement;
    [SerializeField] private FreezerPackController       prefabFreezePackController;
    /// <summary>
    /// Created by InitConstantFreezePack and null until then, so InitStateFreezePack and
    /// InitPriceFreezePack depend on that call having run.
    /// </summary>
    private                  FreezerPackController       freezePackController;
    [SerializeField] private Transform                   transParentBigPack;
    [SerializeField] private Transform                   transParentSmallPack;
    [SerializeField] private Transform                   transParentSpecialPack;
    [SerializeField] private Transform                   transParentMiddlePack;
    /// <summary>
    /// Switched off and back on by the UpdateLayout coroutine.
    /// </summary>
    [SerializeField] private ContentSizeFitter           layoutFiler;
    /// <summary>
    /// Its position is the start point for the currency that ShowCurrency spawns.
    /// </summary>
    [SerializeField] private Transform                   contentShowReward;
    [SerializeField] private ContentScaler              contentScaler;
    /// <summary>
    /// Handle to the running layout coroutine, kept so that a new UpdateLayout call can stop the
    /// previous one.
    /// </summary>
    private                  Coroutine                   coUpdateLayout;
    private                  GemShopController           controller;
    /// <summary>
    /// Filled by InitConstant in creation order; the index passed to every per-pack method is a
    /// position in these lists.
    /// </summary>
    private List<ShopElementBigPack>    listBigPackElement    = new List<ShopElementBigPack>();
    private List<ShopElementMiniPack>    listMiniPackElement    = new List<ShopElementMiniPack>();
    private List<ShopElementSpecialPack> listSpecialPackElement = new List<ShopElementSpecialPack>();
    private List<ShopElementMiddlePack>  listMiddlePackElement  = new List<ShopElementMiddlePack>();
    public void InitConstant(GemShopController controller, int numberBigPack, int numberMiniPack, int numberSpecialPack,
        int numberMiddlePack)
    {
        this.controller = controller;
        // The scaler is initialised before any pack instance is created.
        contentScaler.Init();
        // None of the loops clears its list, so calling InitConstant again appends new instances
        // after the existing ones.
        for (int i = 0; i < numberBigPack; i++)
        {
            ShopElementBigPack packElement = Instantiate(shopBigPackElement);
            // Passing false keeps the prefab's local position, rotation and scale under the new
            // parent instead of preserving its world placement.
            packElement.transform.SetParent(transParentBigPack, false);
            listBigPackElement.Add(packElement);
        }

        for (int i = 0; i < numberMiniPack; i++)
        {
            ShopElementMiniPack packElement = Instantiate(shopSmallPackElement);
            packElement.transform.SetParent(transParentSmallPack, false);
            listMiniPackElement.Add(packElement);
        }

        for (int i = 0; i < numberSpecialPack; i++)
        {
            ShopElementSpecialPack packElement = Instantiate(shopSpeacialPackElement);
            packElement.transform.SetParent(transParentSpecialPack, false);
            listSpecialPackElement.Add(packElement);
        }

        for (int i = 0; i < numberMiddlePack; i++)
        {
            ShopElementMiddlePack packElement = Instantiate(shopMiddlePackElement);
            packElement.transform.SetParent(transParentMiddlePack, false);
            listMiddlePackElement.Add(packElement);
        }
    }

    public void InitConstantBigPack(int index, GemShopController controller, Sprite backGround, string tittleName,
        string Description, KeyLocalizationConfig keyTitleName, KeyLocalizationConfig keyDes)
    {
        System.Console.WriteLine("InitConstantBigPack index = " + index + " tieltName == " + tittleName);
        // Sends the static content to the instance at index; an index outside the list throws
        // ArgumentOutOfRangeException.
        listBigPackElement[index]
            .InitConstant(index, controller, backGround, tittleName, Description, keyTitleName, keyDes);
    }

    public void InitConstantMiniPack(int index, GemShopController controller, Sprite avatar, TypeGift typeGift)
    {
        listMiniPackElement[index].InitConstant(index, controller, avatar, typeGift);
    }

    public void InitConstantSpecialPack(int index, GemShopController controller, Sprite backGround, Sprite sprReward,
        string tittleName, string Description,
        KeyLocalizationConfig keyTitleName, KeyLocalizationConfig keyDes, bool isOneTimeOffer)
    {
        listSpecialPackElement[index].InitConstant(index, controller, backGround, sprReward, tittleName, Description,
            keyTitleName, keyDes, isOneTimeOffer);
    }

    public void InitConstantMiddlePack(int index, GemShopController controller, Sprite avatar)
    {
        listMiddlePackElement[index].InitConstant(index, controller, avatar);
    }

    public void InitConstantFreezePack(GemShopController controller)
    {
        // The freeze pack is created under the special-pack parent, next to the special pack
        // instances.
        freezePackController = Instantiate(prefabFreezePackController, transParentSpecialPack);
        freezePackController.InitConstant(controller);
    }

    public void SetActiveSalePack(int index, string percentSale)
    {
        // The sale percentage arrives as a ready-made string and is passed on unchanged.
        listSpecialPackElement[index].SetActiveStateSale(percentSale);
    }

    public void SetDeactiveSalePack(int index)
    {
        listSpecialPackElement[index].SetDeactiveStateSale();
    }

    public void SetAmountReceivedMini(int index, int amount)
    {
        // The raw count is formatted with Utils.RoundBigNumber before the element receives it.
        listMiniPackElement[index].SetAmountReceive(Utils.RoundBigNumber(amount));
    }

    public void SetAmountReceivedMiddle(int index, int amount)
    {
        listMiddlePackElement[index].SetAmountReceive(Utils.RoundBigNumber(amount));
    }

    public void SetAmountReceivedSpecial(int index, int amount, bool isHaveBonus, int amountCoinBonus)
    {
        // The main amount and the bonus amount are each formatted with Utils.RoundBigNumber;
        // isHaveBonus is passed alongside them.
        listSpecialPackElement[index].SetAmountReceive(Utils.RoundBigNumber(amount), isHaveBonus,
            Utils.RoundBigNumber(amountCoinBonus));
    }

    public void SetStateBigAvailable(int index, bool isAllow)
    {
        listBigPackElement[index].SetStateActive(isAllow);
    }

    public void SetStateMiniAvailable(int index, bool isAllow)
    {
        listMiniPackElement[index].SetStateActive(isAllow);
    }

    public void SetStateMiddleAvailable(int index, bool isAllow)
    {
        listMiddlePackElement[index].SetStateActive(isAllow);
    }

    public void SetStateSpecialAvailable(int index, bool isAllow)
    {
        listSpecialPackElement[index].SetStateActive(isAllow);
    }

    public void UpdateLayout()
    {
        // Stopping the earlier coroutine first means repeated calls restart the cycle, and only
        // one toggle runs at a time.
        if (coUpdateLayout != null)
            StopCoroutine(coUpdateLayout);
        coUpdateLayout = StartCoroutine(I_UpdateLayout());
    }

    private IEnumerator I_UpdateLayout()
    {
        // The fitter stays disabled across the Yielders.Get(0.1f) yield and is then enabled again.
        layoutFiler.enabled = false;
        yield return Yielders.Get(0.1f);
        layoutFiler.enabled = true;
    }

    public void SetBigLimitedAmount(int index, bool isHaveLimit, string amount)
    {
        listBigPackElement[index].SetLimitAmount(isHaveLimit, amount);
    }

    public void ShowCurrency(Sprite Spr, GameObject fxObj, TypeGift typeGift)
    {
        // Spawns the currency effect from the reward content position towards the transform that
        // EventGlobalManager returns for typeGift.
        DataController.instance.SpawnCurrency(Spr, fxObj, contentShowReward.position,
            EventGlobalManager.Instance.OnGetRewardTransform(typeGift).position, 3);
    }

    public void InitStateFreezePack()
    {
        // Needs freezePackController, which only InitConstantFreezePack creates.
        freezePackController.InitState();
    }

    public void InitPriceFreezePack(string price)
    {
        freezePackController.InitPrice(price);
    }

    public void InitPriceBig(int index, string price)
    {
        listBigPackElement[index].InitPrice(price);
    }

    public void InitPriceMini(int index, string price)
    {
        listMiniPackElement[index].InitPrice(price);
    }

    public void InitPriceMiddle(int index, string price)
    {
        listMiddlePackElement[index].InitPrice(price);
    }

    public void InitPriceSpecial(int index, string price)
    {
        listSpecialPackElement[index].InitPrice(price);
    }
}
