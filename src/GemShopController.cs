/*
 * Runs the gem shop screen: it takes four pack lists from dataController.dataInput, feeds each
 * pack's sprites and text to GemShopView by list index, then pushes availability, prices, amounts
 * and limit labels to the same slots. InitConstant must run before InitState, because it fills the
 * lists and adds the sale and rewarded-video listeners that OnDestroy removes. GEM packs are paid
 * from the diamond balance inside the OnClickBuy handlers. REAL_MONEY packs go through
 * Billing.Store, whose callback maps the returned id to a table index and grants the owning pack.
 * One special pack at a time can be on sale, tracked in currentSalePack and currentIndexSale.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GemShopController : AbsMainMenuController
{
    private GemShopView shopView;
    /// <summary>
    /// These four fields hold the list references taken from dataController.dataInput in
    /// InitConstant. Each view call names a pack by its position in one of these lists, so list
    /// order fixes the slot a pack is drawn in.
    /// </summary>
    private List<ShopDataBigPack> listBigPacks;
    private List<ShopDataMiniPack> listMiniPacks;
    private List<ShopDataSpecialPack> listSpecialPacks;
    private List<ShopDataMiddlePack> listMiddlePacks;

    /// <summary>
    /// -1 means no special pack is on sale. Otherwise it holds the idPack value that SetActiveSale
    /// received, which OnClickBuySpecial and SetDeactiveSale compare against each special pack's
    /// idPack cast to int.
    /// </summary>
    private int currentSalePack = -1;
    /// <summary>
    /// Index into the sale pack's specialPackInfor. It is only read while currentSalePack matches a
    /// pack, so the stale value left after a sale ends is ignored.
    /// </summary>
    private int currentIndexSale;

    /// <summary>
    /// Set after InitConstant has added its listeners. OnDestroy checks it to skip removing the
    /// sale-pack and video listeners when InitConstant never ran.
    /// </summary>
    private bool isRegistEventInitInApp;

    private void OnDestroy()
    {
        // This removal runs even if InitConstant never ran. In C#, removing a handler that was
        // never added leaves a delegate unchanged.
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone -= this.SetDeactiveSale;

        if (!isRegistEventInitInApp)
        {
            return;
        }

        EventMainMenuManager.instance.delegateSetSalePack -= this.SetActiveSale;
        EventManager.Instance.RemoveEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }
    /// <summary>
    /// Cached in InitConstant and read only by OnClickBuyBigPack. The other buy handlers read
    /// dataController.UserProfile.dataPlayer on each click.
    /// </summary>
    DataPlayer dataPlayer;
    public override void InitConstant()
    {
        Debug.Log("GemShopController InitConstant");
        this.shopView = this.GetComponent<GemShopView>();
        // The base call comes after shopView is set and before any dataController field is read
        // below.
        base.InitConstant();
        this.dataPlayer = dataController.UserProfile.dataPlayer;
        this.listBigPacks = dataController.dataInput.listBigPacks;
        this.listMiniPacks = dataController.dataInput.listMiniPacks;
        this.listSpecialPacks = dataController.dataInput.listSpecialPacks;
        this.listMiddlePacks = dataController.dataInput.listMiddlePacks;

        // The four counts go to the view before any per-pack call, and every later call addresses
        // a slot by its index in the matching list.
        shopView.InitConstant(this, listBigPacks.Count, listMiniPacks.Count, listSpecialPacks.Count , listMiddlePacks.Count);

        InitConstantFreezePack();
        this.InitConstantBigPack();
        this.InitConstantMiniPack();
        this.InitConstantMiddlePack();
        this.InitConstantSpecialPack();

        // These handlers are added only here. A second InitConstant call would add SetActiveSale
        // and SetDeactiveSale again, and OnDestroy removes each handler once.
        EventMainMenuManager.instance.delegateSetSalePack += SetActiveSale;
        EventMainMenuManager.instance.delegateOnSpecialOfferCountDone += SetDeactiveSale;
        this.isRegistEventInitInApp = true;
        EventManager.Instance.AddEvent(EventType.WatchVideoFinished, OnWatchVideoFinished);
    }

    private void InitConstantBigPack()
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack pack = listBigPacks[i];
            // avatarBig is cast to int and used as an index into listBigGemPackAvatar, so every
            // pack's value must fall inside that table's range.
            Sprite avatar = dataController.dataResource.listBigGemPackAvatar[(int) pack.avatarBig];
            string packName = pack.PackName;
            string packDes = pack.Description;

            // Both the resolved name and description and their localization keys are passed,
            // together with index i, which identifies the slot.
            shopView.InitConstantBigPack(i, this, avatar, packName, packDes, pack.keyLocalizationPackName, pack.keyLocalizationDes);
        }
    }

    private void InitConstantFreezePack()
    {
        shopView.InitConstantFreezePack(this);
    }

    private void InitConstantMiniPack()
    {
        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack pack = listMiniPacks[i];
            // Mini packs pass no text, only the avatar and the reward type.
            Sprite avatar = dataController.dataResource.listMiniGemPackAvatar[(int) pack.avatarMini];
            shopView.InitConstantMiniPack(i, this, avatar, pack.idGoodRewardType);
        }
    }

    private void InitConstantMiddlePack()
    {
        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack pack = listMiddlePacks[i];
            Sprite avatar = dataController.dataResource.listMiddleGemPackAvatar[(int)pack.avatarMid];
            shopView.InitConstantMiddlePack(i, this, avatar);
        }
    }

    private void InitConstantSpecialPack()
    {
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack pack = listSpecialPacks[i];
            Sprite avatar = dataController.dataResource.listSpecialGemPackAvatar[(int) pack.avatarSpecial];
            string packName = pack.PackName;
            string packDes = pack.Description;
            // The reward type indexes listIconReward, the same table the purchase handlers use for
            // the reward effect, so it must be a valid index there.
            Sprite iconReward = dataController.dataResource.listIconReward[(int) pack.idGoodRewardType];

            // isOneTimeOffer is forwarded here and is not read anywhere else in this controller.
            shopView.InitConstantSpecialPack(i, this, avatar, iconReward, packName, packDes, pack.keyLocalizationPackName, pack.keyLocalizationDes, pack.isOneTimeOffer);
        }
    }

    /// <summary>
    /// Returns true at the first pack, in any of the four lists, that is flagged isSale and also
    /// passes IsAllowShow. A sale flag on a hidden pack does not count, and empty lists give false.
    /// It reads only the pack flags, not currentSalePack.
    /// </summary>
    public bool IsHaveSale()
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            if (listBigPacks[i].isSale && listBigPacks[i].IsAllowShow())
            {
                return true;
            }
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            if (listMiniPacks[i].isSale && listMiniPacks[i].IsAllowShow())
            {
                return true;
            }
        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            if (listSpecialPacks[i].isSale && listSpecialPacks[i].IsAllowShow())
            {
                return true;
            }
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            if (listMiddlePacks[i].isSale && listMiddlePacks[i].IsAllowShow())
            {
                return true;
            }
        }

        return false;
    }

    public override void InitState()
    {
        base.InitState();

        this.SetStateAvailablePack();

        this.UpdateAmountReceivedMini();
        this.UpdateAmountReceivedMiddle();
        this.UpdateAmountReceivedSpecial();

        this.shopView.InitStateFreezePack();

        // The price passes run after SetStateAvailablePack and can change availability again. Big
        // packs that pass IsAllowShow but are not GEM are hidden, and REAL_MONEY mini packs get
        // the index 3 rule applied again.
        this.InitPriceGemPackBig();
        this.InitPriceGemPackMini();
        this.InitPriceGemPackMiddle();

        this.ReInitSalePackSpecial();

        this.SetShowLimitAmount();
    }

    /// <summary>
    /// Sets one visibility flag per slot. Big packs show only when IsAllowShow holds and they are
    /// GEM-priced. A REAL_MONEY mini pack shows only at index 3, and only if IsAllowShow holds;
    /// other mini packs follow IsAllowShow. Middle and special packs follow IsAllowShow alone.
    /// Example: a REAL_MONEY mini pack at index 2 that IsAllowShow accepts is still hidden.
    /// </summary>
    private void SetStateAvailablePack()
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            bool isAvailable = listBigPacks[i].IsAllowShow() && listBigPacks[i].tradeType == TradeType.GEM;
            shopView.SetStateBigAvailable(i, isAvailable);
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            bool isAvailable = listMiniPacks[i].IsAllowShow();
            if (listMiniPacks[i].tradeType == TradeType.REAL_MONEY)
            {
                if (i == 3)
                {
                    // isAvailable && true is the same as isAvailable, so index 3 follows
                    // IsAllowShow.
                    shopView.SetStateMiniAvailable(i, isAvailable && true);
                }
                else
                {
                    shopView.SetStateMiniAvailable(i, false);

                }
            }
            else
            {
                shopView.SetStateMiniAvailable(i, isAvailable);
            }
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            bool isAvailable = listMiddlePacks[i].IsAllowShow();
            shopView.SetStateMiddleAvailable(i, isAvailable);
        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            bool isAvailable = listSpecialPacks[i].IsAllowShow();
            shopView.SetStateSpecialAvailable(i, isAvailable);
        }

        // UpdateLayout runs once here, after all four groups have their flags set.
        this.shopView.UpdateLayout();

        // Because the limit labels are refreshed here, each availability refresh after a purchase
        // also updates the big-pack limit labels. InitState calls SetShowLimitAmount a second time
        // at its end.
        SetShowLimitAmount();
    }

    /// <summary>
    /// Only big packs get a limit label. A limitedAmount of -1 hides it; otherwise the label shows
    /// remaining/limit, where remaining is limitedAmount minus TimeBuyThisItem.
    /// </summary>
    private void SetShowLimitAmount()
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack pack = listBigPacks[i];
            
            bool isShow = pack.limitedAmount != -1;
            // Example: limitedAmount 5 and TimeBuyThisItem 2 give "3/5". The text is built even
            // when hidden, so an unlimited pack that was never bought yields "-1/-1".
            string amountText = string.Format("{0}/{1}", pack.limitedAmount - pack.TimeBuyThisItem, pack.limitedAmount);
            shopView.SetBigLimitedAmount(i, isShow, amountText);
        }
    }

    /// <summary>
    /// Only packs that pass IsAllowShow are touched; hidden packs keep their previous label. For
    /// visible packs, GEM ones get a price label and any other trade type is hidden again.
    /// </summary>
    private void InitPriceGemPackBig()
    {
        string priceText = string.Empty;
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack pack = listBigPacks[i];
            // Writes to the standard output stream, not through Debug.Log.
            System.Console.WriteLine("Description = " + pack.Description + " index = " + i);
            if (pack.IsAllowShow())
            {
                switch (pack.tradeType)
                {
                    case TradeType.GEM:
                        // GetPriceFloat uses the default float format of the current culture, so
                        // 100f prints as 100, followed by the fixed suffix.
                        priceText = string.Format("{0}钻石", pack.GetPriceFloat());
                        shopView.InitPriceBig(i, priceText);
                        break;
                    default:
                        shopView.SetStateBigAvailable(i, false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Visible GEM mini packs get a price label. Visible REAL_MONEY mini packs have the index 3
    /// visibility rule applied again and all receive one fixed label. VIDEO_AD packs, and any trade
    /// type not listed, are left as they are.
    /// </summary>
    private void InitPriceGemPackMini()
    {
        string priceText = string.Empty;
        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack pack = listMiniPacks[i];
            if (pack.IsAllowShow())
            {
                switch (pack.tradeType)
                {
                    case TradeType.GEM:
                        priceText = string.Format("{0}钻石", pack.GetPriceFloat());
                        shopView.InitPriceMini(i, priceText);
                        break;
                    case TradeType.REAL_MONEY:
                        // At this point IsAllowShow already holds, so index 3 is shown outright,
                        // which matches the result from SetStateAvailablePack.
                        if (i == 3)
                        {
                            shopView.SetStateMiniAvailable(i, true);
                        }
                        else
                        {
                            shopView.SetStateMiniAvailable(i, false);
                        }

                        // Every REAL_MONEY mini pack gets this same fixed text, including the ones
                        // just hidden. No price is read.
                        priceText = "观看广告";
                        shopView.InitPriceMini(i, priceText);
                        break;
                    case TradeType.VIDEO_AD:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Middle packs get the GEM-style price label for every visible pack, whatever its tradeType.
    /// </summary>
    private void InitPriceGemPackMiddle()
    {
        string priceText = string.Empty;
        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack pack = listMiddlePacks[i];
            if (pack.IsAllowShow())
            {
                priceText = string.Format("{0}钻石", pack.GetPriceFloat());
                shopView.InitPriceMiddle(i, priceText);
            }
        }
    }

    /// <summary>
    /// priceText is never reassigned, so every REAL_MONEY label in all four groups, and the freeze
    /// pack label, is set to an empty string. REAL_MONEY big packs are also hidden.
    /// </summary>
    private void SetPriceRealMoney()
    {
        string priceText = string.Empty;
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack pack = listBigPacks[i];
            if (pack.IsAllowShow() && pack.tradeType == TradeType.REAL_MONEY)
            {
                shopView.InitPriceBig(i, priceText);
                shopView.SetStateBigAvailable(i, false);
            }
        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack pack = listMiniPacks[i];
            if (pack.IsAllowShow() && pack.tradeType == TradeType.REAL_MONEY)
            {
                shopView.InitPriceMini(i, priceText);
            }
        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack pack = listMiddlePacks[i];
            if (pack.IsAllowShow() && pack.tradeType == TradeType.REAL_MONEY)
            {
                shopView.InitPriceMiddle(i, priceText);
            }
        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack pack = listSpecialPacks[i];
            if (pack.IsAllowShow() && pack.tradeType == TradeType.REAL_MONEY)
            {
                shopView.InitPriceSpecial(i, priceText);
            }
        }

        shopView.InitPriceFreezePack(priceText);
    }

    private void ReInitSalePackSpecial()
    {
    }

    #region Event

    /// <summary>
    /// Handler for delegateSetSalePack. The sale is recorded before the search, so currentSalePack
    /// is set even when no special pack has that idPack. In that case the view is not changed, but
    /// OnClickBuySpecial still compares against the value. Only the first matching pack is marked.
    /// </summary>
    private void SetActiveSale(int idPack, int indexSale)
    {
        currentSalePack = idPack;
        currentIndexSale = indexSale;
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            if ((int)listSpecialPacks[i].idPack == idPack)
            {
                ShopDataSpecialPack pack = listSpecialPacks[i];
                // indexSale must be a valid index into this pack's specialPackInfor.
                // percentSaleOff is a string and is passed to the view as is.
                string valueSale = pack.specialPackInfor[indexSale].percentSaleOff;

                shopView.SetActiveSalePack(i, valueSale);
                return;
            }
        }
    }

    /// <summary>
    /// Handler for the special offer countdown. currentSalePack is reset to -1 only when some
    /// special pack has that id; if no pack matches, the value stays as it was.
    /// </summary>
    private void SetDeactiveSale()
    {
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            if ((int)listSpecialPacks[i].idPack == currentSalePack)
            {
                currentSalePack = -1;
                shopView.SetDeactiveSalePack(i);
                return;
            }
        }
    }

    #endregion

    #region Amount received

    /// <summary>
    /// Pushes GetAmount for each mini pack that passes IsAllowShow. Hidden packs keep their old
    /// amount in the view.
    /// </summary>
    public void UpdateAmountReceivedMini()
    {
        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            if (listMiniPacks[i].IsAllowShow())
            {
                int amount = listMiniPacks[i].GetAmount();
                shopView.SetAmountReceivedMini(i, amount);
            }
        }
    }

    public void UpdateAmountReceivedMiddle()
    {
        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            if (listMiddlePacks[i].IsAllowShow())
            {
                int amount = listMiddlePacks[i].GetAmount();
                shopView.SetAmountReceivedMiddle(i, amount);
            }
        }
    }

    /// <summary>
    /// Special packs also pass their bonus flag and coin amount. GrantPack and OnClickBuySpecial
    /// add that bonus as a separate COIN reward.
    /// </summary>
    public void UpdateAmountReceivedSpecial()
    {
        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack pack = listSpecialPacks[i];
            if (pack.IsAllowShow())
            {
                int amount = pack.GetAmount();
                shopView.SetAmountReceivedSpecial(i, amount, pack.IsHaveBonus, pack.AmountCoinBonus);
            }
        }
    }

    #endregion

    #region InAppPurchasing

    /// <summary>
    /// Starts a store purchase for a package id string. Nothing is granted here; OnStorePaid
    /// receives the id back and does the granting.
    /// </summary>
    private void RequestBuyItem(string id)
    {
        Billing.Store.RequestPurchase(id, OnStorePaid);
    }

    /// <summary>
    /// Resolves the paid id to a position in one of the two package id tables. The consumable table
    /// is checked first, so an id listed in both is treated as consumable. An id in neither gives
    /// -1 from Array.IndexOf, which goes to OnBoughtItemNonConsume, where IsOwnThisIdPackage
    /// decides whether any pack claims -1.
    /// </summary>
    private void OnStorePaid(string id)
    {
        int indexConsume = System.Array.IndexOf(StringHelper.listPackageIdConsumable, id);
        if (indexConsume >= 0)
        {
            OnBoughtItemConsume(indexConsume);
            return;
        }

        OnBoughtItemNonConsume(System.Array.IndexOf(StringHelper.listPackageIdNonConsumable, id));
    }

    /// <summary>
    /// Grant step shared by both store callbacks. It adds the main reward, adds the coin bonus only
    /// for special packs with IsHaveBonus set, and then counts the purchase. The GEM buy handlers
    /// repeat these steps inline.
    /// </summary>
    private void GrantPack(ShopDataBasePack pack)
    {
        dataController.UserProfile.UpdateReward(pack.idGoodRewardType, pack.GetAmount());
        ShopDataSpecialPack specialPack = pack as ShopDataSpecialPack;
        if (specialPack != null && specialPack.IsHaveBonus)
        {
            dataController.UserProfile.UpdateReward(TypeGift.COIN, specialPack.AmountCoinBonus);
        }

        // The incremented count feeds the remaining value in the big-pack limit label.
        pack.TimeBuyThisItem++;
    }

    /// <summary>
    /// This runs after a consumable store purchase finishes. It searches big, mini, middle and
    /// special packs in that order, and stops at the first real-money consumable pack that owns
    /// idPackDone. It grants that pack's reward, shows the reward effect and refreshes visibility.
    /// </summary>
    private void OnBoughtItemConsume(int idPackDone)
    {
        // A pack must be REAL_MONEY and CONSUMABLE before IsOwnThisIdPackage is asked, so a pack
        // of any other kind is never granted here even if it would claim the index. If no pack in
        // the four lists matches, nothing is granted.
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack pack = listBigPacks[i];
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.CONSUMABLE)
            {
                continue;
            }
            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                // The grant comes before SetStateAvailablePack, so the limit label it refreshes
                // shows the new purchase count.
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                // The reward type indexes both listIconReward and listFxIconReward, so the two
                // tables must keep the same order.
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack pack = listMiniPacks[i];
            
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack pack = listMiddlePacks[i];

            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack pack = listSpecialPacks[i];
            
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }
    }

    /// <summary>
    /// Same search as OnBoughtItemConsume, but over NON_CONSUMABLE REAL_MONEY packs. The index 6
    /// branch below runs only if none of the four lists has a pack that claims idPackDone.
    /// </summary>
    private void OnBoughtItemNonConsume(int idPackDone)
    {
        for (int i = 0; i < listBigPacks.Count; i++)
        {
            ShopDataBigPack pack = listBigPacks[i];
            
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.NON_CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        for (int i = 0; i < listMiniPacks.Count; i++)
        {
            ShopDataMiniPack pack = listMiniPacks[i];
            
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.NON_CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        for (int i = 0; i < listMiddlePacks.Count; i++)
        {
            ShopDataMiddlePack pack = listMiddlePacks[i];
            
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.NON_CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        for (int i = 0; i < listSpecialPacks.Count; i++)
        {
            ShopDataSpecialPack pack = listSpecialPacks[i];
            
            if (pack.tradeType != TradeType.REAL_MONEY || pack.consumType != ConsumType.NON_CONSUMABLE)
            {
                continue;
            }

            if (pack.IsOwnThisIdPackage(idPackDone))
            {
                GrantPack(pack);
                int index = (int)pack.idGoodRewardType;
                Sprite icon = DataController.instance.dataResource.listIconReward[index];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[index];
                shopView.ShowCurrency(icon, fx, pack.idGoodRewardType);
                this.SetStateAvailablePack();
                return;
            }

        }

        // Index 6 is the table position that OnClickBuyFreezePack requests. This branch records
        // the purchase in the profile, rebuilds the whole shop through InitState, sets
        // idDroneOpenned, and then opens the AFTER_FREEZE_PACK extra panel.
        if (idPackDone == 6)
        {
            dataController.UserProfile.UpdateBoughtTimeVoyager();
            InitState();
            ResultCollection.Instance.idDroneOpenned = (int)IdDrone.DRONE_FREEZE;
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.AFTER_FREEZE_PACK, false);
            return;
        }
    }

    #endregion

    #region OnClickButtonBuy
    /// <summary>
    /// indexPack is a position in listBigPacks. REAL_MONEY packs start a store purchase, with the
    /// id picked by consumType and packageStringIndex. VIDEO_AD packs do nothing.
    /// </summary>
    public void OnClickBuyBigPack(int indexPack)
    {
        ShopDataBigPack pack = listBigPacks[indexPack];
        switch (pack.tradeType)
        {
            case TradeType.GEM:
                // price holds the player's diamond balance, read from the cached dataPlayer, not
                // the pack's price.
                int price = dataPlayer.diamond;
                // The int cast truncates toward zero, so a price of 99.9 costs 99. The purchase
                // goes ahead when the balance is at least that amount; for example, 100 diamonds
                // buys a pack priced 100.
                int priceBuyPack = (int) pack.GetPriceFloat();
                bool isCanBuy = price >= priceBuyPack;
                if (!isCanBuy)
                {
                    // Notice not enough gem
                    AudioAssistant.Shot("crashed_countdown");
                    // The big pack handler shows the not-enough-gem text, while the mini, middle
                    // and special handlers show the ask-buy-gem text.
                    dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_not_enough_gem.ToString()));
                    return;
                }

                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                // UpdateDiamond receives a negative amount to deduct the price, and the deduction
                // happens before the reward is added.
                dataController.UserProfile.UpdateDiamond(-priceBuyPack);
                dataController.UserProfile.UpdateReward(pack.idGoodRewardType, pack.GetAmount());

                int indexReward = (int)pack.idGoodRewardType;
                Sprite spriteIcon = DataController.instance.dataResource.listIconReward[indexReward];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[indexReward];

                shopView.ShowCurrency(spriteIcon, fx, pack.idGoodRewardType);

                // The count is raised before SetStateAvailablePack, so the limit label is
                // refreshed from the new count.
                pack.TimeBuyThisItem++;
                this.SetStateAvailablePack();

                switch (pack.idGoodRewardType)
                {
                    case TypeGift.COIN:
                        break;
                    case TypeGift.FUEL:
                        break;
                    case TypeGift.GOLD_CASH:
                        break;
                    case TypeGift.MAX_FUEL:
                        break;
                    default:
                        break;
                }

                // Re-applies the big-pack price labels. This also hides again any visible big pack
                // that is not GEM-priced.
                this.InitPriceGemPackBig();
                break;

            case TradeType.REAL_MONEY:
                AudioAssistant.Shot("UI_setting_profile");
                // consumType chooses which id table packageStringIndex indexes, so the index must
                // be valid for that table.
                RequestBuyItem(pack.consumType == ConsumType.CONSUMABLE ? StringHelper.listPackageIdConsumable[pack.packageStringIndex] : StringHelper.listPackageIdNonConsumable[pack.packageStringIndex]);
                break;
            case TradeType.VIDEO_AD:
                break;
        }
    }

    /// <summary>
    /// Same flow as OnClickBuyBigPack for mini packs, except that the balance is read from
    /// UserProfile on each click. After a GEM purchase it refreshes both mini amounts and mini
    /// price labels.
    /// </summary>
    public void OnClickBuyMini(int indexPack)
    {
        ShopDataMiniPack pack = listMiniPacks[indexPack];
        switch (pack.tradeType)
        {
            case TradeType.GEM:
                int price = dataController.UserProfile.dataPlayer.diamond;
                int priceBuyPack = (int) pack.GetPriceFloat();
                bool isCanBuy = price >= priceBuyPack;
                if (!isCanBuy)
                {
                    // Notice not enough gem
                    AudioAssistant.Shot("crashed_countdown");
                    dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()));
                    return;
                }

                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                dataController.UserProfile.UpdateDiamond(-priceBuyPack);
                dataController.UserProfile.UpdateReward(pack.idGoodRewardType, pack.GetAmount());

                int indexReward = (int)pack.idGoodRewardType;
                Sprite spriteIcon = DataController.instance.dataResource.listIconReward[indexReward];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[indexReward];

                shopView.ShowCurrency(spriteIcon, fx, pack.idGoodRewardType);

                pack.TimeBuyThisItem++;
                this.SetStateAvailablePack();

                switch (pack.idGoodRewardType)
                {
                    case TypeGift.COIN:
                        break;
                    case TypeGift.FUEL:
                        break;
                    case TypeGift.GOLD_CASH:
                        break;
                    case TypeGift.MAX_FUEL:
                        break;
                    default:
                        break;
                }
                this.UpdateAmountReceivedMini();
                this.InitPriceGemPackMini();
                break;
            case TradeType.REAL_MONEY:
                AudioAssistant.Shot("UI_setting_profile");
                RequestBuyItem(pack.consumType == ConsumType.CONSUMABLE ? StringHelper.listPackageIdConsumable[pack.packageStringIndex] : StringHelper.listPackageIdNonConsumable[pack.packageStringIndex]);
                break;
            case TradeType.VIDEO_AD:
                break;
        }
    }
    /// <summary>
    /// This sound plays on every click before the switch. A REAL_MONEY click therefore plays it
    /// twice, and a GEM click plays it before the success or failure sound.
    /// </summary>
    public void OnClickBuyMiddle(int indexPack)
    {
        ShopDataMiddlePack pack = listMiddlePacks[indexPack];
        AudioAssistant.Shot("UI_setting_profile");
        switch (pack.tradeType)
        {
            case TradeType.GEM:
                int price = dataController.UserProfile.dataPlayer.diamond;
                int priceBuyPack = (int) pack.GetPriceFloat();
                bool isCanBuy = price >= priceBuyPack;
                if (!isCanBuy)
                {
                    // Notice not enough gem
                    AudioAssistant.Shot("crashed_countdown");
                    dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()));
                    return;
                }

                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                dataController.UserProfile.UpdateDiamond(-priceBuyPack);
                dataController.UserProfile.UpdateReward(pack.idGoodRewardType, pack.GetAmount());

                int indexReward = (int)pack.idGoodRewardType;
                Sprite spriteIcon = DataController.instance.dataResource.listIconReward[indexReward];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[indexReward];

                shopView.ShowCurrency(spriteIcon, fx, pack.idGoodRewardType);

                pack.TimeBuyThisItem++;
                this.SetStateAvailablePack();

                switch (pack.idGoodRewardType)
                {
                    case TypeGift.COIN:
                        break;
                    case TypeGift.FUEL:
                        break;
                    case TypeGift.GOLD_CASH:
                        break;
                    case TypeGift.MAX_FUEL:
                        break;
                    default:
                        break;
                }
                // A GEM purchase refreshes middle amounts and price labels, as the mini handler
                // does for mini packs.
                this.UpdateAmountReceivedMiddle();
                this.InitPriceGemPackMiddle();
                break;
            case TradeType.REAL_MONEY:
                AudioAssistant.Shot("UI_setting_profile");
                RequestBuyItem(pack.consumType == ConsumType.CONSUMABLE ? StringHelper.listPackageIdConsumable[pack.packageStringIndex] : StringHelper.listPackageIdNonConsumable[pack.packageStringIndex]);
                break;
            case TradeType.VIDEO_AD:
                break;
        }
    }

    public void OnClickBuySpecial(int indexPack)
    {
        ShopDataSpecialPack pack = listSpecialPacks[indexPack];
        // The pack counts as on sale only when its idPack equals currentSalePack. Sale data then
        // comes from specialPackInfor[currentIndexSale].
        bool isSale = currentSalePack == (int)pack.idPack;
        switch (pack.tradeType)
        {
            case TradeType.GEM:
                int price = dataController.UserProfile.dataPlayer.diamond;
                // Example: with currentSalePack 2, a pack with idPack 2, and currentIndexSale 1,
                // the price is (int)specialPackInfor[1].newPrice; without a sale it is
                // (int)GetPriceFloat().
                int priceBuyPack = !isSale ? (int) pack.GetPriceFloat() : (int) pack.specialPackInfor[currentIndexSale].newPrice;
                bool isCanBuy = price >= priceBuyPack;
                if (!isCanBuy)
                {
                    // Notice not enough gem
                    AudioAssistant.Shot("crashed_countdown");
                    dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()));
                    return;
                }

                AudioAssistant.Shot("UI_Lab_Upgrade_Success");
                dataController.UserProfile.UpdateDiamond(-priceBuyPack);
                // The main reward is GetAmount whether or not the pack is on sale; only the price
                // changes.
                dataController.UserProfile.UpdateReward(pack.idGoodRewardType, pack.GetAmount());

                int indexReward = (int)pack.idGoodRewardType;
                Sprite spriteIcon = DataController.instance.dataResource.listIconReward[indexReward];
                GameObject fx = DataController.instance.dataResource.listFxIconReward[indexReward];

                shopView.ShowCurrency(spriteIcon, fx, pack.idGoodRewardType);

                pack.TimeBuyThisItem++;
                this.SetStateAvailablePack();

                switch (pack.idGoodRewardType)
                {
                    case TypeGift.COIN:
                        break;
                    case TypeGift.FUEL:
                        break;
                    case TypeGift.GOLD_CASH:
                        break;
                    case TypeGift.MAX_FUEL:
                        break;
                    default:
                        break;
                }

                // The coin bonus is a second UpdateReward call, made after SetStateAvailablePack.
                // Store purchases get the same bonus through GrantPack.
                if (pack.IsHaveBonus)
                {
                    dataController.UserProfile.UpdateReward(TypeGift.COIN, pack.AmountCoinBonus);
                }

                break;

            case TradeType.REAL_MONEY:

                AudioAssistant.Shot("UI_setting_profile");
                // During a sale, the store id comes from the sale entry's packageStringIndex. It
                // is still looked up in the table chosen by the pack's own consumType.
                var indexPack1 = !isSale ? pack.packageStringIndex : pack.specialPackInfor[currentIndexSale].packageStringIndex;
                RequestBuyItem(pack.consumType == ConsumType.CONSUMABLE ? StringHelper.listPackageIdConsumable[indexPack1] : StringHelper.listPackageIdNonConsumable[indexPack1]);
                break;
            case TradeType.VIDEO_AD:
                break;
        }
    }

    /// <summary>
    /// Requests non-consumable table position 6 directly, with no pack lookup and no sound.
    /// OnBoughtItemNonConsume handles that index once no pack claims it.
    /// </summary>
    public void OnClickBuyFreezePack()
    {
        RequestBuyItem(StringHelper.listPackageIdNonConsumable[6]);
    }
    #endregion

    /// <summary>
    /// Passes amount straight to UpdateDiamond; a negative amount deducts, as the GEM buy paths do.
    /// </summary>
    public void IncreaseDiamond(int amount)
    {
        dataController.UserProfile.UpdateDiamond(amount);
    }

    #region Event
    /// <summary>
    /// Listener added in InitConstant, called for each finished rewarded video. eventInfo.value is
    /// cast to RewardVideoType.
    /// </summary>
    private void OnWatchVideoFinished(EventInfo eventInfo)
    {
        RewardVideoType typeAd = (RewardVideoType)eventInfo.value;
        // Only FREE_DIAMOND grants anything here, a fixed 10 diamonds; every other ad type is
        // ignored by this controller.
        if(typeAd == RewardVideoType.FREE_DIAMOND)
            dataController.UserProfile.UpdateDiamond(10);
    }
    #endregion
}
