/*
 * Exercises the spending side of the game, including garage upgrades, crew, the drone chest, the
 * gem shop, timed offers and real-money packs, through a scripted GameSession. Tests start from
 * RewardsTests.StartPlayer in the lobby. They either send text commands or find Button components
 * in the live hierarchy and press them, checking both the profile and the rendered screen text.
 * Real-money products go through Billing.Store, which reports "not paid" until AnswerPaidForTest
 * marks that product id as paid; only the paid answer may grant anything. Offer timers are
 * advanced by rewriting stored times in PlayerPrefs and restarting.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests
{
    private static UserProfileController Profile => DataController.instance.UserProfile;

    /// <summary>
    /// xUnit constructs the class once per test. Clearing the static daily-login flag makes each
    /// test start as a new launch.
    /// </summary>
    public ShopTests() =>
        typeof(UISceneMenuController).GetField("showedDailyLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

    private static GameSession StartInLobby() => RewardsTests.StartPlayer();

    /// <summary>
    /// Passing true includes inactive children in the search. First throws
    /// InvalidOperationException when no button has that name, so a renamed object fails the test
    /// at the lookup.
    /// </summary>
    private static Button ButtonIn(Component root, string name) =>
        root.GetComponentsInChildren<Button>(true).First(b => b.name == name);

    /// <summary>
    /// Button.onClick.Invoke does not check whether the button is visible or interactable. The
    /// assertion makes a hidden or disabled button fail the test with its name, and the following
    /// frame lets the UI react.
    /// </summary>
    private static void Press(GameSession game, Button button)
    {
        Assert.True(button.gameObject.activeInHierarchy && button.interactable, button.name + " cannot be pressed");
        button.onClick.Invoke();
        game.Run("frames 1");
    }

    /// <summary>
    /// Reads a stored DateTime.ToBinary string, subtracts the span and writes it back, so the next
    /// launch sees that much time as already passed.
    /// </summary>
    private static void ShiftSavedTime(string key, TimeSpan back) =>
        PlayerPrefs.SetString(key, (DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))) - back).ToBinary().ToString());

    [Fact]
    public void GarageBuysCarsUpgradesWithCoinsAndBuysGunSetsAndSkinsWithGems()
    {
        using GameSession game = StartInLobby();
        // The budget is 360 gems and 500 coins. The steps below spend it exactly: 100 for the car,
        // 60 for the first upgrades, 150 for a gun set and 50 for a skin.
        Profile.UpdateDiamond(360);
        Profile.UpdateCoin(500);
        game.Run("click btnGoToUpgrade");
        GarageController garage = Object.FindObjectOfType<GarageController>();
        GarageView view = garage.GetComponent<GarageView>();

        Press(game, ButtonIn(garage, "btnGoNext"));
        Assert.Contains("GarageController(Clone)/lockedPanel/txtUnlockPrice: Unlocks at level 3", game.Run("show"));
        Assert.False(ButtonIn(garage, "btnUnlock").interactable);
        // Calling the buy method directly while the car is level-locked must still not add the
        // vehicle.
        garage.OnClickBuyButton();
        Assert.Null(Profile.GetDataVehicle(11));

        Profile.UpdateLevel(2);
        // Going back and forward again rebuilds the car panel after the level change, so btnUnlock
        // becomes interactable.
        Press(game, ButtonIn(garage, "btnGoPrev"));
        Press(game, ButtonIn(garage, "btnGoNext"));
        Press(game, ButtonIn(garage, "btnUnlock"));
        Assert.Equal(260, Profile.dataPlayer.diamond);
        Assert.Equal(11, Profile.dataPlayer.idVehicleSelect);

        // These four upgrades use all 500 coins and 60 gems (260 to 200).
        Press(game, view.listElement[0].btnUpgrade);
        Press(game, view.listElement[1].btnUpgrade);
        Press(game, view.listElement[2].btnUpgrade);
        Press(game, view.listElement[3].btnUpgrade);
        Assert.Equal(0, Profile.dataPlayer.coin);
        Assert.Equal(200, Profile.dataPlayer.diamond);
        string screen = game.Run("show");
        Assert.Contains("GarageController(Clone)/upgradePanel/SideGun/txtPrice: 250金币", screen);
        Assert.Contains("GarageController(Clone)/upgradePanel/SideGun/txtStatus: Side Gun 1/15", screen);

        // With 0 coins, this upgrade offers to trade gems for the missing 250 coins. Declining
        // must leave both the coins and the upgrade level unchanged.
        Press(game, view.listElement[2].btnUpgrade);
        Assert.Contains("popUpManager/txtMessage: Trade 3 gems for the 250 coins you are missing?", game.Run("show"));
        Assert.Equal(0, Profile.dataPlayer.coin);
        Assert.Equal(1, Profile.GetDataVehicle(11).levelExtraGun);
        game.Run("click BtnNo");
        Profile.UpdateCoin(500);
        Press(game, view.listElement[2].btnUpgrade);
        Press(game, view.listElement[3].btnUpgrade);
        Assert.Equal(0, Profile.dataPlayer.coin);

        Transform gunSets = garage.transform.Find("upgradePanel/transfParentGunSet");
        // Choosing an unowned gun set first opens a demo that fires bullets. Buying it costs 150
        // gems (200 to 50) and hides the demo.
        Press(game, ButtonIn(gunSets.GetChild(1), "btnChoose"));
        Assert.Contains("GarageController(Clone)/showGunDemo/txtTitle: Piercing", game.Run("show"));
        AbsVehicleDemoController demoShip = Object.FindObjectOfType<AbsVehicleDemoController>();
        Assert.Equal(IndexGunSet.PIERCING, demoShip.infoParameterShip.idGunAdvance);
        game.Run("wait 1");
        Assert.NotEmpty(Object.FindObjectsOfType<UbhBullet>());
        Press(game, ButtonIn(garage, "btnBuy"));
        Assert.Equal(50, Profile.dataPlayer.diamond);
        Assert.Equal(IndexGunSet.PIERCING, Profile.GetDataVehicle(11).indexGunAdvance);
        Assert.False(demoShip.gameObject.activeSelf);
        // Switching to owned set 0 and back to set 1 costs nothing and does not reopen the demo.
        Press(game, ButtonIn(gunSets.GetChild(0), "btnChoose"));
        Assert.Equal(IndexGunSet.RAPID, Profile.GetDataVehicle(11).indexGunAdvance);
        Press(game, ButtonIn(gunSets.GetChild(1), "btnChoose"));
        Assert.False(demoShip.gameObject.activeSelf);

        Press(game, ButtonIn(garage.transform.Find("upgradePanel/transfParentSkinSet").GetChild(1), "btnUpgrade"));
        Assert.Equal(0, Profile.dataPlayer.diamond);

        // After the restart, the upgrade levels, the gun set, the skin and the unlocked set must
        // all still be stored.
        game.Restart();
        VehicleInventory car = Profile.GetDataVehicle(11);
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { car.levelAmor, car.levelMachineGun, car.levelExtraGun, car.levelAdvanceGun });
        Assert.Equal(IndexGunSet.PIERCING, car.indexGunAdvance);
        Assert.Equal(1, car.currentSkin);
        Assert.True(Profile.IsThisGunSetUnlocked(1501));
    }

    [Fact]
    public void GarageCarSoldForRealMoneyAsksTheStoreAndStaysLockedWhenUnpaid()
    {
        using GameSession game = StartInLobby();
        // Three steps forward reach a car sold for real money. The unpaid store answer must leave
        // it locked.
        game.Run("click btnGoToUpgrade", "call GarageController.GoNext", "call GarageController.GoNext", "call GarageController.GoNext");
        Assert.Contains("Store: purchase of car8 not paid", game.Run("click btnUnlock"));
        Assert.Null(Profile.GetDataVehicle(17));
    }

    [Fact]
    public void CrewUpgradesWithCoinsSelectsADroneAndTheBadgesCountWhatCanBeUpgraded()
    {
        using GameSession game = StartInLobby();
        // Unlocking a drone and adding coins and gems, then restarting, makes the lobby badges
        // count what can now be upgraded.
        Profile.UnlockNewDrone(50);
        Profile.UpdateCoin(1400);
        Profile.UpdateDiamond(20);
        game.Restart();
        string screen = game.Run("show");
        Assert.Contains("MainScroll/CREW/txtNumber: 1", screen);
        Assert.Contains("MainScroll/LOBBY/garageNotify/txtNumber: 3", screen);

        CrewUpgradeElement row = Object.FindObjectOfType<CrewView>().transform.Find("transParentElement").GetChild(0).GetComponent<CrewUpgradeElement>();
        // Four upgrades spend all 1400 coins and bring the drone to level 5, where the button
        // turns non-interactable and the row offers Open Box. The crew badge disappears and the
        // garage badge drops from 3 to 1.
        for (int i = 0; i < 4; i++)
        {
            Press(game, ButtonIn(row, "btnUpgrade"));
        }
        Assert.Equal(0, Profile.dataPlayer.coin);
        Assert.Equal(5, PlayerPrefManager.GetLevelDrone(50));
        Assert.Equal(1, Profile.GetDataDrone(50).GetCurrentRank);
        Assert.False(ButtonIn(row, "btnUpgrade").interactable);
        screen = game.Run("show");
        Assert.Contains("CrewUpgradeElement(Clone)/txtPriceAndContent: Open Box", screen);
        Assert.DoesNotContain("MainScroll/CREW/txtNumber:", screen);
        Assert.Contains("MainScroll/LOBBY/garageNotify/txtNumber: 1", screen);

        Press(game, ButtonIn(row, "btnSelection"));
        Assert.Contains("CREW/txtInforDrone: <size=20><color=black>Gunner</color></size> <i>Fires at the enemies ahead.</i>", game.Run("wait 1", "show"));
    }

    [Fact]
    public void DroneChestCostsFiftyGoldCashAndGivesANewDroneOrARank()
    {
        using GameSession game = StartInLobby();
        // 40 gold cash is below the 50 a chest costs, so a shop prompt appears. After adding 60
        // more (100), opening a chest leaves 50 and yields exactly one drone.
        Profile.UpdateGoldCash(40);
        Assert.Contains("popUpManager/txtMessage: Not enough gold cash! Get more in the shop?", game.Run("click btnOpenDroneChest", "show"));
        game.Run("click BtnNo");

        Profile.UpdateGoldCash(60);
        game.Run("click btnOpenDroneChest");
        Assert.Equal(50, Profile.dataPlayer.goldCash);
        DroneInventory drone = Assert.Single(Profile.dataPlayer.listDroneInventory);
        string name = DataController.instance.dataInput.listDataDrone[DataConfig.HASH_ID_DRONE[drone.id]].nameItem;
        Assert.NotNull(Object.FindObjectOfType<OpenChestController>());
        Assert.Contains("OpenChestController(Clone)/objectOpenning/txtNameDronerUnlock: New crew member!", game.Run("show"));
        Assert.Contains("OpenChestController(Clone)/objectOpenning/txtNameDronerUnlock: " + name, game.Run("click btnOpenChest", "wait 1", "show"));
        game.Run("click btnGoNextScreen", "click closeBtn");
        Assert.Null(Object.FindObjectOfType<OpenChestController>());

        // Every remaining drone is unlocked so that the next chest cannot yield a new one. It must
        // raise one drone's rank to 2 instead and spend the last 50.
        foreach (ShopDataDrone data in DataController.instance.dataInput.listDataDrone.Where(d => !Profile.IsThisDroneUnlocked(d.id)))
        {
            Profile.UnlockNewDrone(data.id);
        }
        game.Run("click btnOpenDroneChest");
        Assert.Equal(0, Profile.dataPlayer.goldCash);
        DroneInventory ranked = Assert.Single(Profile.dataPlayer.listDroneInventory, d => d.rankMax == 2);
        Assert.Equal(2, PlayerPrefManager.GetRankDrone(ranked.id));
        Assert.NotNull(Object.FindObjectOfType<OpenChestController>());
    }

    [Fact]
    public void GemShopSellsPacksForGemsAsksTheStoreForRealMoneyAndPaysTheFreeDiamondVideo()
    {
        using GameSession game = StartInLobby();
        Profile.UpdateDiamond(20);
        int fuel = Profile.dataPlayer.fuel;
        GemShopView shop = Object.FindObjectOfType<GemShopView>();
        // The first big pack refills 5 fuel for 20 gems. Pressing it again with 0 gems must show a
        // message and leave the fuel unchanged.
        Button refillFuel = ButtonIn(shop.transform.Find("transParentBigPack").GetChild(0), "btnBuy");

        Press(game, refillFuel);
        Assert.Equal(0, Profile.dataPlayer.diamond);
        Assert.Equal(fuel + 5, Profile.dataPlayer.fuel);
        Press(game, refillFuel);
        Assert.Contains("popUpManager/txtMessage: Not enough gems!", game.Run("show"));
        Assert.Equal(fuel + 5, Profile.dataPlayer.fuel);
        game.Run("click BtnOk");

        // Big pack 3 is a real-money product. While unpaid, the double-coin flag must stay off.
        Assert.Contains("Store: purchase of x2_coin not paid", game.Run("call GemShopController.OnClickBuyBigPack 3"));
        Assert.False(Profile.dataPlayer.isBuyX2Coin);

        // Small pack 3 pays 10 gems after its video finishes, which takes two frames.
        Press(game, ButtonIn(shop.transform.Find("transParentSmallPack").GetChild(3), "btnBuy"));
        game.Run("frames 2");
        Assert.Equal(10, Profile.dataPlayer.diamond);
    }

    [Fact]
    public void UnlimitedFuelOfferShowsItsCountdownAndIsBoughtForGems()
    {
        using GameSession game = StartInLobby();
        // Emptying the tank and restarting brings up the unlimited fuel offer with a one-hour
        // countdown, shown both in the popup and in the lobby element.
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        Profile.UpdateDiamond(300);
        game.Restart();

        string screen = game.Run("show");
        Assert.Matches("SpecialOffUnlimitController\\(Clone\\)/txtTimeRemain: 00:59:[0-5][0-9]", screen);
        Assert.Matches("elementPopUpSpecialEnergy/txtSpecialCountDown: 00:59:[0-5][0-9]", screen);
        Assert.Contains("SpecialOffUnlimitController(Clone)/txtNewPrice: 300钻石", screen);

        SpecialOffUnlimitController offer = Object.FindObjectOfType<SpecialOffUnlimitController>();
        // Buying spends the listed 300 gems, switches on unlimited fuel, closes the offer and
        // clears the manager's pack.
        Press(game, ButtonIn(offer, "btnBuy"));
        Assert.Null(Object.FindObjectOfType<SpecialOffUnlimitController>());
        Assert.Equal(0, Profile.dataPlayer.diamond);
        Assert.True(Profile.dataPlayer.isUnlimitedEnergy);
        Assert.False(UISceneMenuController.instance.specialOfferController.IsHavingPack);
        Assert.Contains("TopBar/Fuel: ∞", game.Run("show"));
    }

    [Fact]
    public void AnOfferLeftToRunOutWaitsItsCooldownBeforeTheNextOne()
    {
        using GameSession game = StartInLobby();
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        game.Restart();
        Assert.NotNull(Object.FindObjectOfType<SpecialOffUnlimitController>());

        // Moving the offer counter back by an hour lets the offer run out. No pack and no sale may
        // be active afterwards.
        ShiftSavedTime("KEY_COUNTER_SPECIAL_OFFER", TimeSpan.FromHours(1));
        game.Restart();
        game.Run("frames 2");
        SpecialOfferManager offers = UISceneMenuController.instance.specialOfferController;
        Assert.Null(Object.FindObjectOfType<SpecialOffUnlimitController>());
        Assert.False(offers.IsHavingPack);
        Assert.False(offers.IsSaleAvailable);

        // Moving the unlimited-energy date back by a day alone does not bring the offer back. Only
        // after the availability counter is also moved back an hour does the sale become
        // available, and the next restart shows the offer again.
        ShiftSavedTime("UNLIMITED_ENERGY_KEY_SAVED_DATE_TIME", TimeSpan.FromDays(1));
        game.Restart();
        Assert.Null(Object.FindObjectOfType<SpecialOffUnlimitController>());

        ShiftSavedTime("KEY_COUNTER_AVAILABLE", TimeSpan.FromHours(1));
        game.Restart();
        game.Run("frames 2");
        Assert.True(UISceneMenuController.instance.specialOfferController.IsSaleAvailable);
        game.Restart();
        Assert.Contains("SpecialOffUnlimitController(Clone)/txtNewPrice: 360钻石", game.Run("show"));
    }

    [Fact]
    public void FreezePackOfferLeadsToTheShopAndOnlyAPaidStoreAnswerGivesItsDrone()
    {
        using GameSession game = StartInLobby();
        Assert.True(GameObject.Find("elementPopUpNewDrone").GetComponent<UILobbyElement>().isActive);
        // The popup leads to the shop, whose tab button is then non-interactable.
        game.Run("click btnNewDrone", "frames 2");
        Assert.False(GameObject.Find("TabShop").GetComponent<Button>().interactable);

        Assert.Contains("Store: purchase of xmas2018 not paid", game.Run("call GemShopController.OnClickBuyFreezePack"));
        Assert.False(Profile.IsThisDroneUnlocked(55));

        // Until this paid answer, buying the freeze pack grants nothing. Afterwards, drone 55
        // arrives at rank 3, the bought flag is set and the chest shows the drone's name.
        Billing.Store.AnswerPaidForTest("xmas2018");
        game.Run("call GemShopController.OnClickBuyFreezePack");
        Assert.Equal(3, Profile.GetDataDrone(55).rankMax);
        Assert.True(Profile.dataPlayer.isBoughtTimeVoyagerPack);
        string name = DataController.instance.dataInput.listDataDrone[DataConfig.HASH_ID_DRONE[55]].nameItem;
        Assert.Contains("OpenChestController(Clone)/objectOpenning/txtNameDronerUnlock: " + name, game.Run("click btnOpenChest", "wait 1", "show"));

        // After the purchase, a relaunch no longer shows the freeze pack popup.
        game.Restart();
        Assert.False(GameObject.Find("elementPopUpNewDrone").GetComponent<UILobbyElement>().isActive);
    }

    [Fact]
    public void PiggyUpgradeNewCarAndThreeDroneOffersAskTheStoreAndOnlyAPaidAnswerGrantsThem()
    {
        using GameSession game = StartInLobby();
        Profile.UpdateLevel(4);
        // Each offer below is tried twice: an unpaid answer must leave the profile unchanged, and
        // only after AnswerPaidForTest does the same click grant the item.
        game.Run("frames 2", "click btnPiggy", "click btnUpgradePiggy");
        Assert.Contains("Store: purchase of piggyupgrade01 not paid", game.Run("click btnBuyOffer"));
        Assert.Equal(0, DataController.instance.PiggyProfile.CurrentlevelPiggy);
        Billing.Store.AnswerPaidForTest("piggyupgrade01");
        Assert.DoesNotContain("PiggyUpgradePanel", game.Run("click btnBuyOffer", "show"));
        Assert.Equal(1, DataController.instance.PiggyProfile.CurrentlevelPiggy);

        game.Run("call LobbyScreenUIController.ActivePopUpBuyCar", "click btnOpenPopUpNewCar");
        Assert.Contains("Store: purchase of car8_bonus not paid", game.Run("click btnBuyOffer"));
        Assert.Null(Profile.GetDataVehicle(17));
        Billing.Store.AnswerPaidForTest("car8_bonus");
        game.Run("click btnBuyOffer");
        Assert.True(Profile.IsThisCarUnlock(17));

        UILobbyElement threeDrones = GameObject.Find("elementPopUpNew3Drone").GetComponent<UILobbyElement>();
        // The three-drone popup is forced on by calling the check directly. After a paid purchase
        // it closes, so its buy button can no longer be clicked.
        game.Run("call UISceneMenuController.CheckShowPopUp3Drone");
        Assert.True(threeDrones.isActive);
        Assert.Contains("Store: purchase of crewpack1 not paid", game.Run("click btnBuyOffer"));
        Assert.False(Profile.IsThisDroneUnlocked(50));
        Billing.Store.AnswerPaidForTest("crewpack1");
        game.Run("click btnBuyOffer");
        Assert.True(Profile.IsThisDroneUnlocked(50));
        Assert.True(Profile.dataPlayer.isBought3DronePack);
        Assert.False(threeDrones.isActive);
        Assert.Contains("No active button btnBuyOffer", game.Run("click btnBuyOffer"));
    }

    [Fact]
    public void GemShopListsTheSpecialPacksWithTheOfferSaleAndTheFreezePackAndAsksTheStoreForThem()
    {
        using GameSession game = StartInLobby();
        // An empty tank makes the unlimited fuel offer active, so the shop also lists it as a
        // special pack with its sale label and countdown.
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        game.Restart();
        string screen = game.Run("click TabShop", "frames 2", "show");
        Assert.Contains("GEM_SHOP/transParentSpecialPack/ShopElementSpecialPack(Clone)/txtTittlePack: Unlimited Fuel", screen);
        Assert.Contains("ShopElementSpecialPack(Clone)/objSale/txtSale: -50%", screen);
        Assert.Matches("ShopElementSpecialPack\\(Clone\\)/objTimeCount/txtCoolDown: 00:59:[0-5][0-9]", screen);
        Assert.Contains("ShopElementSpecialPack(Clone)/txtTittlePack: Crew Collector", screen);
        // Real-money packs show "Loading..." as their price text in this session.
        Assert.Contains("ShopElementSpecialPack(Clone)/txtPriceTMP: Loading...", screen);
        Assert.Contains("transParentSpecialPack/FreezerPackController(Clone)/txtTittlePack: Time Voyager", screen);
        Assert.Contains("FreezerPackController(Clone)/txtPriceTMP: Loading...", screen);

        // Special packs 0 and 1 go to the store. Both unpaid answers must leave unlimited fuel off
        // and the drone list empty.
        Assert.Contains("Store: purchase of unlimited_fuel02 not paid", game.Run("call GemShopController.OnClickBuySpecial 0"));
        Assert.Contains("Store: purchase of crewpack1 not paid", game.Run("call GemShopController.OnClickBuySpecial 1"));
        Assert.False(Profile.dataPlayer.isUnlimitedEnergy);
        Assert.Empty(Profile.dataPlayer.listDroneInventory);
    }
}
