/*
 * Keeps the garage view in step with the user profile. InitConstant reads the vehicle and gun set
 * lists from the input data, starts on the page of the selected vehicle, sets every car's first
 * skin and then calls InitState, which redraws every car and the current page. Each action changes
 * the profile first and then redraws through InitStateCar and UpdatePage. currentIndex changes
 * only in InitConstant and ChangeCurrentIndex. Gem costs go through PayGem and IsEnoughGem, and
 * store purchases unlock only inside the callback passed to RequestPurchase.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Garage panel logic. Page i of the view is listDataVehicle[i]. Browsing to an owned car selects
/// it; a locked car is bought with gems or through the store once the player level allows. Owned
/// cars upgrade armour, machine gun, side gun and advance gun (the first side and advance step in
/// gems, the rest in coins), choose and buy gun sets, and unlock and equip skins with gems.
/// </summary>
public class GarageController : AbsExtraScreenController
{
    private GarageView garageView;
    private List<ShopDataVehicle> listDataVehicle;
    private List<ShopDataGunSet> listDataGunSet;
    /// <summary>
    /// Index into listDataVehicle of the page shown. CurrentVehicle and CurrentInventory both read
    /// through it.
    /// </summary>
    private int currentIndex;
    /// <summary>
    /// Index of the gun set whose demo is open, or -1 when none is open. ChooseGunSet uses it to
    /// tell a first tap from a second tap.
    /// </summary>
    private int indexGunDemo = -1;
    /// <summary>
    /// Set to true once and never cleared here, so the tutorial opens at most once for each
    /// controller instance.
    /// </summary>
    private bool isShowingTutorial;

    public override void InitConstant()
    {
        base.InitConstant();
        garageView = GetComponent<GarageView>();
        listDataVehicle = dataController.dataInput.listDataVehicle;
        listDataGunSet = dataController.dataInput.listDataGunSet;
        // HASH_ID_VEHICLE maps a vehicle id to its list index. UnlockCar uses the same map.
        currentIndex = DataConfig.HASH_ID_VEHICLE[dataController.UserProfile.dataPlayer.idVehicleSelect];

        garageView.InitConstant(listDataVehicle.Count, listDataGunSet.Count, this, currentIndex);
        // A skin is set for every car, owned or not, and a car that is not owned gets skin 0.
        for (int i = 0; i < listDataVehicle.Count; i++)
        {
            VehicleInventory inventory = dataController.UserProfile.GetDataVehicle(listDataVehicle[i].id);
            garageView.InitFirstTimeSkin(i, inventory != null ? inventory.currentSkin : 0);
        }

        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        // Forgets any open demo, so the next tap on a locked gun set shows its demo again.
        indexGunDemo = -1;
        for (int i = 0; i < listDataVehicle.Count; i++)
        {
            InitStateCar(i, ShowAnimGun.NONE);
        }

        UpdatePage();

        // The tutorial opens only during the first-time menu tutorial, at its garage upgrade step.
        if (!isShowingTutorial && MainMenuTutorialManager.IsFirstTimeTutorial
            && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.UPGRADE_IN_GARAGE)
        {
            isShowingTutorial = true;
            garageView.ShowTutorial();
        }
    }

    public override void OnScreenDisable()
    {
        base.OnScreenDisable();
        CloseDemoGun();
    }

    private ShopDataVehicle CurrentVehicle
    {
        get { return listDataVehicle[currentIndex]; }
    }

    private VehicleInventory CurrentInventory
    {
        // Null when the player does not own the current car. The owned-car actions return early on
        // null.
        get { return dataController.UserProfile.GetDataVehicle(CurrentVehicle.id); }
    }

    private void UpdatePage()
    {
        ShopDataVehicle shopDataVehicle = CurrentVehicle;
        VehicleInventory inventory = CurrentInventory;
        // Example: a player at level 5 may buy a car with levelUnlock 5, but a player at level 4
        // may not.
        bool isEnoughLevel = dataController.UserProfile.dataPlayer.level >= shopDataVehicle.levelUnlock;

        garageView.InitState(inventory != null, isEnoughLevel, shopDataVehicle, inventory);
        // Prev is off on page 0, and next is off on the last page. With three cars, next is off at
        // index 2.
        garageView.SetStatePrevButton(currentIndex > 0);
        garageView.SetStateNextButton(currentIndex < listDataVehicle.Count - 1);

        for (int i = 0; i < listDataGunSet.Count; i++)
        {
            ShopDataGunSet gunSet = listDataGunSet[i];
            garageView.SetStateUnlockGunSet(i, dataController.UserProfile.IsThisGunSetUnlocked(gunSet.id));
            // IAP gun sets show the store price text, and the rest show priceDiamond in a fixed
            // label.
            garageView.SetPriceGunSet(i, gunSet.typeUnlock == TypeUnlockVehicle.IAP
                ? GetPriceInApp(gunSet.indexStringPackageNonConsume)
                : string.Format("{0}钻石", gunSet.priceDiamond));
        }
    }

    private void InitStateCar(int index, ShowAnimGun animType)
    {
        VehicleInventory inventory = dataController.UserProfile.GetDataVehicle(listDataVehicle[index].id);
        // A locked car gets only its lock state. Guns and skin are drawn only for owned cars.
        garageView.SetStateUnlockCar(index, inventory != null);
        if (inventory == null)
        {
            return;
        }

        IndexGunSet gunSet = inventory.indexGunAdvance;
        Data.DX.DataUpdateVehicle dataUpdate = dataController.dataInput.dataUpdateVehicle;
        // The car's indexGunAdvance decides which weapon ids and bullet counts the machine gun and
        // side gun levels map to.
        garageView.SetStateGunUnlockedCar(index, (int)gunSet,
            dataUpdate.GetIdWeapon(gunSet, inventory.levelMachineGun),
            dataUpdate.GetIdWeapon(gunSet, inventory.levelExtraGun),
            inventory.levelExtraGun,
            dataUpdate.GetMainBulletCount(gunSet, inventory.levelMachineGun),
            dataUpdate.GetSideBulletCount(gunSet, inventory.levelExtraGun),
            animType);
        garageView.InitSkin(index, inventory.currentSkin);
    }

    private void RefreshCurrentCar(ShowAnimGun animType)
    {
        InitStateCar(currentIndex, animType);
        UpdatePage();
    }

    #region Browse and buy cars
    public void ChangeCurrentIndex(int page)
    {
        AudioAssistant.Shot("UI_main_car");
        CloseDemoGun();
        currentIndex = page;
        // Only owned cars are selected, so browsing past a locked car keeps the previous
        // selection.
        if (CurrentInventory != null)
        {
            SelectCar(CurrentVehicle.id);
        }

        UpdatePage();
    }

    public void GoNext()
    {
        // The page limits rely on UpdatePage turning off the prev and next buttons at the ends.
        garageView.MovePageCarTo(currentIndex + 1);
    }

    public void GoPrev()
    {
        garageView.MovePageCarTo(currentIndex - 1);
    }

    public string GetPriceInApp(int indexStringPackageNonConsume)
    {
        string price = Billing.Store.GetPriceText(StringHelper.listPackageIdNonConsumable[indexStringPackageNonConsume]);
        // When the store gives no price text, the localized loading label is shown instead.
        return price ?? Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
    }

    public void OnClickBuyButton()
    {
        ShopDataVehicle shopDataVehicle = CurrentVehicle;
        // Ignores cars the player already owns and cars above the player's level.
        if (CurrentInventory != null || dataController.UserProfile.dataPlayer.level < shopDataVehicle.levelUnlock)
        {
            return;
        }

        switch (shopDataVehicle.typeUnlock)
        {
            case TypeUnlockVehicle.DIAMOND:
                // On a gem shortfall PayGem charges nothing and offers the shop.
                if (!PayGem(shopDataVehicle.PriceCarGem))
                {
                    return;
                }

                UnlockCar(shopDataVehicle.id);
                break;
            case TypeUnlockVehicle.IAP:
                AudioAssistant.Shot("UI_setting_profile");
                Billing.Store.RequestPurchase(StringHelper.listPackageIdNonConsumable[shopDataVehicle.indexStringPackageNonConsume],
                    productId => UnlockCar(shopDataVehicle.id));
                break;
        }
    }

    private void UnlockCar(int id)
    {
        if (dataController.UserProfile.IsThisCarUnlock(id))
        {
            return;
        }

        AudioAssistant.Shot("UI_Lab_Upgrade_Success");
        dataController.UserProfile.UnlockACar(id);
        int index = DataConfig.HASH_ID_VEHICLE[id];
        // The first skin is set before InitStateCar draws the car.
        garageView.InitFirstTimeSkin(index, dataController.UserProfile.GetDataVehicle(id).currentSkin);
        InitStateCar(index, ShowAnimGun.NONE);
        // Selects the car only if its page is still the current one, because the unlock can come
        // from a store callback after the page has changed.
        if (index == currentIndex)
        {
            SelectCar(id);
        }

        UpdatePage();
    }

    private void SelectCar(int id)
    {
        // Skips the profile write and the OnCarChange event when this car is already selected.
        if (dataController.UserProfile.dataPlayer.idVehicleSelect == id)
        {
            return;
        }

        dataController.UserProfile.SetIdSelectCar(id);
        EventMainMenuManager.instance.OnCarChange();
    }
    #endregion

    #region Upgrade
    /// <summary>
    /// Rows as in GarageView.listElement: 0 armour, 1 machine gun, 2 side gun, 3 advance gun. The
    /// cost table entry at the current level is the price of the next level; level 0 of the side and
    /// advance gun is bought with gems instead.
    /// </summary>
    public void UpgradeItem(int indexRow)
    {
        ShopDataVehicle shopDataVehicle = CurrentVehicle;
        VehicleInventory inventory = CurrentInventory;
        if (inventory == null)
        {
            return;
        }

        int id = shopDataVehicle.id;
        // Stays NONE for the armour and advance gun rows, so no gun animation plays for them.
        bool isUpgraded = false;
        ShowAnimGun animType = ShowAnimGun.NONE;
        // Any other row number leaves isUpgraded false, so nothing is redrawn.
        switch (indexRow)
        {
            case 0:
                isUpgraded = UpgradeRow(shopDataVehicle.quantityCoinUpgradeArmor, inventory.levelAmor, false, 0,
                    () => dataController.UserProfile.UpdateLevelArmorVehicle(id, 1));
                break;
            case 1:
                isUpgraded = UpgradeRow(shopDataVehicle.quantityCoinUpgradeMachineGun, inventory.levelMachineGun, false, 0,
                    () => dataController.UserProfile.UpdateLevelMachineGunVehicle(id, 1));
                animType = ShowAnimGun.MAIN_GUN;
                break;
            case 2:
                // Example: with a side gun table of three prices, level 0 costs
                // sideGunUnlockCostGem gems, levels 1 and 2 cost listPrice[1] and listPrice[2]
                // coins, and level 3 is the maximum. listPrice[0] is never charged.
                isUpgraded = UpgradeRow(shopDataVehicle.quantityCoinUpgradeExtraGun, inventory.levelExtraGun, true, shopDataVehicle.sideGunUnlockCostGem,
                    () => dataController.UserProfile.UpdateLevelExtraGunVehicle(id, 1));
                animType = ShowAnimGun.SIDE_GUN;
                break;
            case 3:
                isUpgraded = UpgradeRow(shopDataVehicle.quantityCoinUpgradeAdvanceGun, inventory.levelAdvanceGun, true, shopDataVehicle.AdvanceGunUnlockCostGem,
                    () => dataController.UserProfile.UpdateLevelAdvanceGunVehicle(id, 1));
                break;
        }

        if (isUpgraded)
        {
            RefreshCurrentCar(animType);
        }
    }

    /// <summary>
    /// The level goes up before the money is taken, so listeners of the money change already see
    /// the new level.
    /// </summary>
    private bool UpgradeRow(int[] listPrice, int level, bool isFirstLevelInGem, int priceGem, Action upgrade)
    {
        // A level equal to the table length is the maximum. A table of four prices allows levels 0
        // to 4.
        if (level >= listPrice.Length)
        {
            return false;
        }

        // On a gem shortfall IsEnoughGem has already offered the shop, so no gems are spent.
        if (isFirstLevelInGem && level == 0)
        {
            if (!IsEnoughGem(priceGem))
            {
                return false;
            }

            upgrade();
            dataController.UserProfile.UpdateDiamond(-priceGem);
        }
        else
        {
            // Example: at level 2 with prices {100, 250, 600}, the next step costs 600 coins.
            long price = listPrice[level];
            if (price > dataController.UserProfile.dataPlayer.coin)
            {
                AudioAssistant.Shot("crashed_countdown");
                // When coins are short, the player is offered gems for the missing coins, and the
                // upgrade does not happen.
                dataController.exchangecontroller.ShowPopUpExchange(price, TypeGift.COIN);
                return false;
            }

            upgrade();
            dataController.UserProfile.UpdateCoin(-price);
        }

        AudioAssistant.Shot("UI_Lab_Upgrade_Success");
        return true;
    }
    #endregion

    #region Gun set
    /// <summary>
    /// An owned gun set is fitted to the current car. A locked one is first shown in the demo;
    /// choosing it again while its demo is open buys it.
    /// </summary>
    public void ChooseGunSet(int index)
    {
        VehicleInventory inventory = CurrentInventory;
        if (inventory == null)
        {
            return;
        }

        ShopDataGunSet gunSet = listDataGunSet[index];
        if (!dataController.UserProfile.IsThisGunSetUnlocked(gunSet.id))
        {
            // The first tap on a locked set opens its demo. A tap on a different locked set moves
            // the demo to that set.
            if (indexGunDemo != index)
            {
                indexGunDemo = index;
                garageView.ShowDemoGun(CurrentVehicle.id, index);
                return;
            }

            // A second tap buys the set. If the set is still locked when BuyGunSet returns, the
            // method stops and the demo stays open.
            BuyGunSet(index);
            if (!dataController.UserProfile.IsThisGunSetUnlocked(gunSet.id))
            {
                return;
            }
        }

        CloseDemoGun();
        // The list index and the IndexGunSet value are treated as the same number here.
        if (inventory.indexGunAdvance == (IndexGunSet)index)
        {
            return;
        }

        AudioAssistant.Shot("UI_main_car");
        dataController.UserProfile.UpdateIndexGunSet(CurrentVehicle.id, (IndexGunSet)index);
        RefreshCurrentCar(ShowAnimGun.MAIN_GUN);
    }

    public void BuyGunSet(int index)
    {
        ShopDataGunSet gunSet = listDataGunSet[index];
        if (dataController.UserProfile.IsThisGunSetUnlocked(gunSet.id))
        {
            return;
        }

        switch (gunSet.typeUnlock)
        {
            case TypeUnlockVehicle.DIAMOND:
                if (!PayGem(gunSet.priceDiamond))
                {
                    return;
                }

                UnlockGunSet(gunSet.id);
                break;
            case TypeUnlockVehicle.IAP:
                AudioAssistant.Shot("UI_setting_profile");
                Billing.Store.RequestPurchase(StringHelper.listPackageIdNonConsumable[gunSet.indexStringPackageNonConsume],
                    productId => UnlockGunSet(gunSet.id));
                break;
        }
    }

    private void UnlockGunSet(int id)
    {
        if (dataController.UserProfile.IsThisGunSetUnlocked(id))
        {
            return;
        }

        AudioAssistant.Shot("UI_Lab_Upgrade_Success");
        dataController.UserProfile.UnlockGunSet(id);
        // UpdatePage redraws the lock state and price of every gun set.
        UpdatePage();
    }

    private void CloseDemoGun()
    {
        // When no demo is open the view is not called.
        if (indexGunDemo == -1)
        {
            return;
        }

        indexGunDemo = -1;
        garageView.TurnOffShowDemoGun();
    }
    #endregion

    #region Skin
    public void ChooseSkin(int index)
    {
        VehicleInventory inventory = CurrentInventory;
        // Ignores skins that are still locked and the skin already worn.
        if (inventory == null || !inventory.listStateUnlockSkin[index] || inventory.currentSkin == index)
        {
            return;
        }

        AudioAssistant.Shot("UI_main_car");
        dataController.UserProfile.UpdateCurrentSkin(CurrentVehicle.id, index);
        // Only the current car's skin is redrawn, and then the menu listeners are told.
        garageView.InitSkin(currentIndex, index);
        EventMainMenuManager.instance.OnCarChange();
        UpdatePage();
    }

    public void BuySkin(int index)
    {
        ShopDataVehicle shopDataVehicle = CurrentVehicle;
        VehicleInventory inventory = CurrentInventory;
        if (inventory == null || inventory.listStateUnlockSkin[index])
        {
            return;
        }

        // The price of a skin is read from listQuantityGemUnlockSkin at the same index as the
        // skin.
        int price = shopDataVehicle.listQuantityGemUnlockSkin[index];
        if (!PayGem(price))
        {
            return;
        }

        AudioAssistant.Shot("UI_Lab_Upgrade_Success");
        dataController.UserProfile.UpdateUnlockSkin(shopDataVehicle.id, index);
        // A skin that was just bought is worn at once.
        ChooseSkin(index);
    }
    #endregion

    private bool IsEnoughGem(int price)
    {
        if (price <= dataController.UserProfile.dataPlayer.diamond)
        {
            return true;
        }

        // On a shortfall this plays a sound and offers the shop instead of charging.
        AudioAssistant.Shot("crashed_countdown");
        dataController.popUpManager.ShowAskQuestion(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gem.ToString()), EventMainMenuManager.instance.OnGoToShop, null);
        return false;
    }

    private bool PayGem(int price)
    {
        if (!IsEnoughGem(price))
        {
            return false;
        }

        // Gems are taken only after the check has passed.
        dataController.UserProfile.UpdateDiamond(-price);
        return true;
    }
}
