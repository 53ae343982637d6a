/*
 * Drives the garage screen's UI. It builds one car demo per vehicle inside a horizontal snap
 * scroller, along with gun set and skin choice elements. Button, toggle and page-change events are
 * forwarded to a GarageController. The controller pushes state back through the public setters and
 * InitState, which fills either the locked-purchase panel or the upgrade rows, gun set selection
 * and skin slots for the current car. InitConstant must run first, because it stores the
 * controller and fills the lists every other method indexes into. A one-step tutorial can be laid
 * over the side gun upgrade button.
 */
using System.Collections.Generic;
using Alter;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class GarageView : MonoBehaviour
{
    [SerializeField]
    private Text txtCurrentCar;
    [SerializeField]
    private Text txtUnlockPrice;
    [SerializeField]
    private Button btnUnlock;
    [SerializeField]
    private CanvasGroup canvasNotify;
    [SerializeField]
    private Button btnGoPrev;
    [SerializeField]
    private Text txtChatBox;
    [SerializeField]
    private Button btnGoNext;
    [SerializeField]
    private Transform upgradeParent;
    [SerializeField]
    private GarageCarDemo garageDemo;

    [SerializeField]
    private Toggle tglCustomize;
    [SerializeField]
    private ToggleSwitchImage tglSwitchCustomize;
    [SerializeField]
    private GameObject objPanelCustomize;

    [SerializeField]
    private Toggle tglUpgrade;
    [SerializeField]
    private ToggleSwitchImage tglSwitchUpgrade;
    [SerializeField]
    private GameObject objPanelUpgrade;

    [SerializeField]
    private HorizontalScrollSnap scroller;
    [SerializeField]
    private GameObject lockedPanel;
    [SerializeField]
    private GameObject upgradePanel;
    [SerializeField]
    private GameObject objTutPanel;
    [SerializeField]
    private GameObject objPointFx;
    [SerializeField]
    private CanvasGroup canvasTogglePanel;
    /// <summary>
    /// ShowTutorial adds raycasterTut to the side gun upgrade button and fetches that button's
    /// existing Canvas into canvasTut. Both are destroyed when the button is clicked during the
    /// tutorial.
    /// </summary>
    Canvas canvasTut;
    GraphicRaycaster raycasterTut;
    /// <summary>
    /// Endless pulse on the tutorial button. It has to be killed before the scale is reset, or it
    /// keeps overwriting the scale.
    /// </summary>
    private Tween buttonTutTween;
    private Button btnUpgradeSideGun;

    [SerializeField]
    private VerticalLayoutGroup upgradeLayout;

    [SerializeField]
    private BackObj backObj;
    private const string stringStatus = "{0}\n<pos=40%><size=130%><#00FAEEFF>{1}<#00FAEEFF></size>/<#FFAA29FF>{2}<#FFAA29FF>";


    /// <summary>
    /// Upgrade rows placed in the scene rather than created here. InitState reads index 0 as armor,
    /// 1 as machine gun, 2 as side gun and 3 as advance gun, and ShowTutorial takes the button at
    /// index 2.
    /// </summary>
    public List<GarageUpgradeElement> listElement = new List<GarageUpgradeElement>();
    /// <summary>
    /// Car demos in the same order they were added to the scroller, so a car index also selects its
    /// page.
    /// </summary>
    private List<GarageCarDemo> listGarage = new List<GarageCarDemo>();
    private GarageController controller;
    [SerializeField]
    private GunSetUpgradeElement gunSetUpgradeElement;
    [SerializeField]
    private Transform transfParentGunSet;

    [SerializeField]
    private SkinChooseElement skinSetUpgradeElement;
    [SerializeField]
    private Transform transfParentSkinSet;
    private List<GunSetUpgradeElement> listGunSetElement = new List<GunSetUpgradeElement>();
    private List<SkinChooseElement> listSkinSetElement = new List<SkinChooseElement>();

    [SerializeField]
    private ShowGunDemo showGunDemo;

    /// <summary>
    /// Call this only once: each call instantiates another full set of cars, gun sets and skins and
    /// registers every listener again. amountGunSet must not exceed the length of listGunSetSprite,
    /// since gun set i reads sprite i.
    /// </summary>
    public void InitConstant(int amountCar, int amountGunSet, GarageController controller, int currentIndex)
    {
        this.controller = controller;

        objTutPanel.SetActive(false);


        for (int i = 0; i < listElement.Count; i++)
        {
            listElement[i].InitConstant(i, controller);
        }
        // Each demo is added to the scroller as a page and kept in listGarage under the same
        // index.
        for (int i = 0; i < amountCar; i++)
        {
            GarageCarDemo garageCarDemo = Instantiate(garageDemo);
            garageCarDemo.InitConstant(i);
            scroller.AddChild(garageCarDemo.gameObject);
            listGarage.Add(garageCarDemo);

        }
        for (int i = 0; i < amountGunSet; i++)
        {
            GunSetUpgradeElement gunSetElement = Instantiate(gunSetUpgradeElement);
            gunSetElement.InitConstant(i, controller);
            gunSetElement.SetIcon(DataController.instance.dataResource.listGunSetSprite[i]);
            gunSetElement.transform.SetParent(transfParentGunSet, false);
            listGunSetElement.Add(gunSetElement);
        }
        // The five skin slots are fixed here. InitState walks the same five and hides those the
        // current car has no skin price for.
        for (int i = 0; i < 5; i++)
        {
            SkinChooseElement skinElement = Instantiate(skinSetUpgradeElement);
            skinElement.InitConstant(i, controller);
            skinElement.transform.SetParent(transfParentSkinSet, false);
            listSkinSetElement.Add(skinElement);
        }
        this.scroller.OnSelectionPageChangedEvent.AddListener(OnScrollerChange);
        // Opens the scroller on the controller's current car instead of the first page.
        this.scroller.StartingScreen = currentIndex;
        this.btnGoNext.onClick.AddListener(GoNext);
        this.btnGoPrev.onClick.AddListener(GoPrev);
        this.btnUnlock.onClick.AddListener(OnClickBuyButton);
        this.tglCustomize.onValueChanged.AddListener(OnToggleCustomize);
        this.tglUpgrade.onValueChanged.AddListener(OnToggleUpgrade);

        // Gives the layout group a short delay to arrange the upgrade rows, then
        // DisableLayoutGroup switches it off so the rows stay where they were placed.
        Invoke("DisableLayoutGroup", 0.02f);
        showGunDemo.InitConstant(controller);
    }

    /// <summary>
    /// index must be within the gun set count passed to InitConstant, or the list lookup throws.
    /// </summary>
    public void SetIconGunSet(int index, Sprite icon)
    {
        listGunSetElement[index].SetIcon(icon);
    }

    private void OnToggleCustomize(bool isOn)
    {
        AudioAssistant.Shot("SoundButton");
        // The switch image and the panel follow the toggle's value. When the toggle turns on, the
        // sound call runs a second time.
        tglSwitchCustomize.SetStateToggle(isOn);
        objPanelCustomize.SetActive(isOn);
        if (isOn)
        {
            AudioAssistant.Shot("SoundButton");
        }
    }
    private void OnToggleUpgrade(bool isOn)
    {
        AudioAssistant.Shot("SoundButton");
        tglSwitchUpgrade.SetStateToggle(isOn);
        objPanelUpgrade.SetActive(isOn);
        if (isOn)
        {
            AudioAssistant.Shot("SoundButton");
        }
    }
    public void SetStateUnlockGunSet(int index, bool isUnlocked)
    {
        listGunSetElement[index].SetStateUnlocked(isUnlocked);
    }
    public void SetPriceGunSet(int index, string price)
    {
        listGunSetElement[index].SetPrice(price);
    }
    private void DisableLayoutGroup()
    {
        this.upgradeLayout.enabled = false;
    }
    public void SetStateUnlockCar(int index, bool isUnlock)
    {
        listGarage[index].SetStateUnlock(isUnlock);
    }

    public void SetStateGunUnlockedCar(int index, int currentGunSet, IdWeapon idMainGun, IdWeapon idSideGun, int levelSideGun, int amountMainGun, int amountSideGun, ShowAnimGun animType = ShowAnimGun.NONE)
    {
        listGarage[index].SetCurrentGunSet(currentGunSet);
        listGarage[index].InitStateGun(idMainGun, idSideGun, levelSideGun, amountMainGun, amountSideGun, animType);
    }

    public void InitSkin(int index, int currentSkin)
    {
        this.listGarage[index].InitStateSkin(currentSkin);

    }
    public void InitFirstTimeSkin(int index, int current)
    {
        this.listGarage[index].InitFirstTimeStateSkin(current);
    }

    /// <summary>
    /// Only the alpha changes, so the notify objects stay active and keep their layout while
    /// hidden.
    /// </summary>
    public void SetStateNotify(bool isEnoughMoney)
    {
        this.canvasNotify.alpha = isEnoughMoney ? 1 : 0;
    }

    public void MovePageCarTo(int index)
    {
        this.scroller.ChangePage(index);
    }

    /// <summary>
    /// Blocks the back action and lifts the side gun upgrade button above the tutorial panel. The
    /// tutorial then waits for that button to be clicked.
    /// </summary>
    public void ShowTutorial()
    {
        this.objTutPanel.SetActive(true);
        this.backObj.allowBack = false;
        btnUpgradeSideGun = listElement[2].btnUpgrade;
        this.btnUpgradeSideGun.onClick.AddListener(OnClickUpgradeAtTut);
        // The added raycaster lets the button receive clicks on its own sorting canvas.
        // GetComponent expects a Canvas already on the button; without one, the next line throws.
        raycasterTut = this.btnUpgradeSideGun.gameObject.AddComponent<GraphicRaycaster>();
        canvasTut = this.btnUpgradeSideGun.GetComponent<Canvas>();
        canvasTut.overrideSorting = true;
        canvasTut.sortingLayerName = "UI";
        canvasTut.sortingOrder = 5;


        this.objPointFx.SetActive(true);
        this.objPointFx.transform.position = this.btnUpgradeSideGun.transform.position;

        // Scales the button to 1.2 and back every 0.25 s without end, until OnClickUpgradeAtTut
        // kills it.
        buttonTutTween = this.btnUpgradeSideGun.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.25f).SetLoops(-1, LoopType.Yoyo);

    }
    private void OnClickUpgradeAtTut()
    {
        // The listener is removed first so the tutorial step advances only once, even if the
        // button is clicked again.
        this.btnUpgradeSideGun.onClick.RemoveListener(OnClickUpgradeAtTut);
        Destroy(raycasterTut);
        Destroy(canvasTut);
        // Moves the tutorial to its next stage and asks the scene's MainMenuTutorialManager to
        // show it.
        MainMenuTutorialManager.TutorialProcess = MainMenuTutorialManager.TutorialProcess + 1;
        MainMenuTutorialManager.TutProcess = TUTORIAL_PROCESS.TUT_2_1;
        GameObject.FindObjectOfType<MainMenuTutorialManager>().ShowTuts();
        buttonTutTween.Kill();
        // Killing the tween leaves the button at whatever scale it had reached, so the scale is
        // reset to one.
        this.btnUpgradeSideGun.transform.localScale = Vector3.one;
        this.objTutPanel.SetActive(false);
        this.objPointFx.SetActive(false);
        this.backObj.allowBack = true;


    }

    private void OnScrollerChange(int index)
    {
        // Page changes, whether from swipes or from MovePageCarTo, are only reported here. The
        // controller decides what state to push back.
        this.controller.ChangeCurrentIndex(index);
    }

    /// <summary>
    /// A locked car shows its unlock price, and btnUnlock is usable only when the player's level is
    /// enough. An unlocked car fills each upgrade row, the gun set selection and the skin slots
    /// from inventoryData priced against the player's coins and diamonds.
    /// </summary>
    public void InitState(bool isUnlocked, bool isEnoughLevel, ShopDataVehicle shopDataVehicle, VehicleInventory inventoryData)
    {
        this.txtCurrentCar.text = shopDataVehicle.nameItem;


        this.lockedPanel.SetActive(!isUnlocked);
        this.upgradePanel.SetActive(isUnlocked);

        canvasTogglePanel.interactable = isUnlocked;
        // When locked, the toggle panel becomes invisible and ignores input, but it stays active.
        canvasTogglePanel.alpha = isUnlocked ? 1 : 0;
        // canUpgrade, isCanBuy and strPrice carry over between rows. A row at max level keeps
        // isCanBuy and strPrice from the previous row, but InitStateEnough still gets false
        // because canUpgrade is false.
        var canUpgrade = true;
        var isCanBuy = false;
        bool isMax = true;
        this.btnUnlock.interactable = isEnoughLevel;
        if (!isUnlocked)
        {
            this.txtChatBox.text = shopDataVehicle.description;
            // Switches a locked car back to the upgrade toggle.
            tglUpgrade.isOn = true;

            if (isEnoughLevel)
            {
                switch (shopDataVehicle.typeUnlock)
                {
                    case TypeUnlockVehicle.DIAMOND:
                        this.txtUnlockPrice.text = string.Format("{0}钻石", shopDataVehicle.PriceCarGem);
                        // The notify badge shows only when the player's diamonds cover the gem
                        // price.
                        var isEnoughGem = shopDataVehicle.PriceCarGem <= DataController.instance.UserProfile.dataPlayer.diamond;
                        SetStateNotify(isEnoughGem);
                        break;
                    case TypeUnlockVehicle.IAP:
                        // The store price text comes from the controller. The badge is always
                        // shown for this unlock type.
                        this.txtUnlockPrice.text = controller.GetPriceInApp(shopDataVehicle.indexStringPackageNonConsume);
                        SetStateNotify(true);
                        break;
                }
            }
            else
            {
                // The localized text takes the required unlock level as its argument.
                this.txtUnlockPrice.text = string.Format(Localization.Get(KeyLocalizationConfig.shop_car_lb_not_available.ToString()), shopDataVehicle.levelUnlock);
                SetStateNotify(false);
            }
        }
        else
        {
            var myMoney = DataController.instance.UserProfile.dataPlayer.coin;
            var strPrice = "Price";
            var strStatus = "Status";
            // Rows past index 3 fall into the default case and reuse the status text, price and
            // flags left by the previous row.
            for (int i = 0; i < listElement.Count; i++)
            {
                switch (i)
                {
                    case 0:
                        var levelAmor = inventoryData.levelAmor;
                        // A level equal to the price array's length means fully upgraded. For
                        // example, with 5 armor prices, level 2 costs entry [2] and shows 2/5,
                        // while level 5 leaves canUpgrade false and shows 5/5.
                        canUpgrade = levelAmor < shopDataVehicle.quantityCoinUpgradeArmor.Length;
                        if (canUpgrade)
                        {
                            var price = shopDataVehicle.quantityCoinUpgradeArmor[levelAmor];
                            strPrice = string.Format("{0}金币", Utils.RoundBigNumber(price));
                            isCanBuy = price <= myMoney;
                        }
                        strStatus = string.Format("{0}\n{1}/{2}", Localization.Get(KeyLocalizationConfig.shop_car_lb_armor.ToString()), levelAmor, shopDataVehicle.quantityCoinUpgradeArmor.Length);
                        break;
                    case 1:
                        var levelMachineGun = inventoryData.levelMachineGun;
                        canUpgrade = levelMachineGun < shopDataVehicle.quantityCoinUpgradeMachineGun.Length;
                        if (canUpgrade)
                        {
                            var price = shopDataVehicle.quantityCoinUpgradeMachineGun[levelMachineGun];
                            strPrice = string.Format("{0}金币", Utils.RoundBigNumber(price));
                            isCanBuy = price <= myMoney;
                            
                        }
                        strStatus = string.Format("{0}\n{1}/{2}", 
                        Localization.Get(KeyLocalizationConfig.shop_car_lb_mahine_gun.ToString()), levelMachineGun, shopDataVehicle.quantityCoinUpgradeMachineGun.Length);
                        break;
                    case 2: // side gun
                        var levelExtraGun = inventoryData.levelExtraGun;
                        canUpgrade = levelExtraGun < shopDataVehicle.quantityCoinUpgradeExtraGun.Length;
                        if (canUpgrade)
                        {
                            // Level 0 of the side gun is priced in diamonds from
                            // sideGunUnlockCostGem, so entry [0] of the coin array is never used
                            // as a price.
                            if (levelExtraGun == 0)
                            {
                                var price = shopDataVehicle.sideGunUnlockCostGem;
                                var moneyGem = DataController.instance.UserProfile.dataPlayer.diamond;
                                isCanBuy = price <= moneyGem;
                                strPrice = string.Format("{0}钻石", shopDataVehicle.sideGunUnlockCostGem);
                            }
                            else
                            {
                                var price = shopDataVehicle.quantityCoinUpgradeExtraGun[levelExtraGun];
                                strPrice = string.Format("{0}金币", Utils.RoundBigNumber(price));
                                isCanBuy = price <= myMoney;
                            }

                        }
                        strStatus = string.Format("{0}\n{1}/{2}", Localization.Get(KeyLocalizationConfig.shop_car_lb_extra_gun.ToString()), levelExtraGun, shopDataVehicle.quantityCoinUpgradeExtraGun.Length);
                        break;
                    case 3:
                        var levelAdvanceGun = inventoryData.levelAdvanceGun;
                        canUpgrade = levelAdvanceGun < shopDataVehicle.quantityCoinUpgradeAdvanceGun.Length;
                        if (canUpgrade)
                        {
                            // The advance gun follows the same rule as the side gun: its first
                            // level costs gems, and later levels cost coins from its array.
                            if (levelAdvanceGun == 0)
                            {
                                var price = shopDataVehicle.AdvanceGunUnlockCostGem;
                                var moneyGem = DataController.instance.UserProfile.dataPlayer.diamond;
                                isCanBuy = price <= moneyGem;
                                strPrice = string.Format("{0}钻石", shopDataVehicle.AdvanceGunUnlockCostGem);
                            }
                            else
                            {
                                var price = shopDataVehicle.quantityCoinUpgradeAdvanceGun[levelAdvanceGun];
                                strPrice = string.Format("{0}金币", Utils.RoundBigNumber(price));
                                isCanBuy = price <= myMoney;
                            }

                        }
                        strStatus = string.Format("{0}\n{1}/{2}", Localization.Get(KeyLocalizationConfig.shop_car_lb_advance_gun.ToString()), levelAdvanceGun, shopDataVehicle.quantityCoinUpgradeAdvanceGun.Length);
                        break;
                    default:
                        break;
                }
                this.listElement[i].InitState(canUpgrade, strPrice, strStatus);
                // A row is marked affordable only when it can still be upgraded and the player can
                // pay its price.
                this.listElement[i].InitStateEnough(canUpgrade && isCanBuy);
            }

            // isMax stays true only if the armor, side gun and machine gun levels each equal their
            // price array's length. In that case the chat box shows the car description instead of
            // the upgrade prompt.
            if (inventoryData.levelAmor < shopDataVehicle.quantityCoinUpgradeArmor.Length)
            {
                isMax = false;
            }
            if (inventoryData.levelExtraGun < shopDataVehicle.quantityCoinUpgradeExtraGun.Length)
            {
                isMax = false;
            }
            if (inventoryData.levelMachineGun < shopDataVehicle.quantityCoinUpgradeMachineGun.Length)
            {
                isMax = false;
            }

            this.txtChatBox.text = isMax ? shopDataVehicle.description : Localization.Get(KeyLocalizationConfig.shop_car_lb_need_update.ToString());

            for (int i = 0; i < listGunSetElement.Count; i++)
            {
                // Exactly one gun set element, the one matching indexGunAdvance, is marked as
                // chosen.
                this.listGunSetElement[i].SetBeChoose(i == (int)inventoryData.indexGunAdvance);
            }
            for (int i = 0; i < 5; i++)
            {
                // A car with fewer than five skin prices hides the remaining slots. Prices beyond
                // the fifth are ignored.
                if (i >= shopDataVehicle.listQuantityGemUnlockSkin.Length)
                {
                    this.listSkinSetElement[i].SetActive(false);
                }
                else
                {
                    this.listSkinSetElement[i].SetActive(true);
                    // Skin icons are looked up through the vehicle id's entry in HASH_ID_VEHICLE.
                    // That sprite list needs at least as many sprites as the car has skin prices.
                    var index = DataConfig.HASH_ID_VEHICLE[shopDataVehicle.id];
                    this.listSkinSetElement[i].SetIcon(DataController.instance.dataResource.listCarIndexSprite[index].listSprite[i]);

                    var isSkinUnlocked = inventoryData.listStateUnlockSkin[i];
                    this.listSkinSetElement[i].SetStateUnlocked(isSkinUnlocked);
                    // Only an unlocked skin can be marked as chosen. A locked skin shows its gem
                    // price instead.
                    if (isSkinUnlocked)
                    {
                        this.listSkinSetElement[i].SetBeChoose(i == inventoryData.currentSkin);
                    }
                    else
                    {
                        this.listSkinSetElement[i].SetBeChoose(false);
                        this.listSkinSetElement[i].SetPrice(string.Format("{0}钻石", shopDataVehicle.listQuantityGemUnlockSkin[i]));
                    }


                }
            }
        }
    }

    public void SetStateNextButton(bool isInterac)
    {
        // Despite the parameter name, the button is hidden or shown, not just disabled.
        this.btnGoNext.gameObject.SetActive(isInterac);
    }

    public void SetStatePrevButton(bool isInterac)
    {
        this.btnGoPrev.gameObject.SetActive(isInterac);
    }

    private void OnClickBuyButton()
    {
        this.controller.OnClickBuyButton();
    }

    private void GoNext()
    {
        this.controller.GoNext();
    }

    private void GoPrev()
    {
        this.controller.GoPrev();
    }

    public void ShowDemoGun(int idVehicle, int indexGun)
    {
        // The demo object is activated before Init so it starts in the active state.
        this.showGunDemo.gameObject.SetActive(true);
        this.showGunDemo.Init(idVehicle, indexGun);
    }

    public void TurnOffShowDemoGun()
    {
        // Closes the demo through the same path as its own exit button.
        this.showGunDemo.OnClickExit();
    }
}
