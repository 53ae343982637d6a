/*
 * Runs the main menu scene: tab screens, reward target transforms, the energy countdown text, and
 * a stack-and-queue system for extra popup panels. Init must be called with the camera before the
 * update methods run. It sets canvas sort orders, subscribes to global events, initializes child
 * controllers and requests the startup popups. A panel opens at once when no panel is showing;
 * otherwise it waits in a high-priority or a normal queue. Closing the top panel pops the stack
 * and opens the next queued panel. A level-up request, kept in PlayerPrefs, is shown after a short
 * delay once no panel is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISceneMenuController : MonoBehaviour
{
    bool isInit;

    public AbsMainMenuController[] listMainScreenController;

    [SerializeField]
    TabViewController tabView;

    [SerializeField]
    Transform extraParentPanel;

    [SerializeField]
    SimpleDataUIShow[] listUIShow;

    [SerializeField]
    AbsController[] listExtraUIInstace;

    [SerializeField]
    GoToShopButton[] listButtonGoToShop;

    [SerializeField]
    Transform transCoin;
    [SerializeField]
    Transform transExp;
    [SerializeField]
    Transform transGem;
    [SerializeField]
    Transform transEnergy;
    [SerializeField]
    Transform transGoldCash;

    [SerializeField]
    Text txtCounterTime;

    [SerializeField]
    Canvas mainMenuCanvas;
    [SerializeField]
    CanvasGroup lowestCanvasGroup;

    [SerializeField]
    CanvasGroup upperCanvasGroup;

    public CounterMission counterMission;

    /// <summary>
    /// Cache of instantiated extra panels by index, so each panel prefab is instantiated once and
    /// reused when opened again.
    /// </summary>
    Dictionary<int, AbsController> listExtraUI = new Dictionary<int, AbsController>();
    /// <summary>
    /// Open panels, with the visible one on top. OnExtraScreenClose pops it, and UpdateEachSecond
    /// ticks only the top one.
    /// </summary>
    Stack<AbsController> listExtraUIActivating = new Stack<AbsController>();
    /// <summary>
    /// Indices waiting to open. OpenQueuePanel takes one after each close, but only when the
    /// high-priority queue is empty.
    /// </summary>
    Queue<int> listQueueUIIndex = new Queue<int>();
    Queue<int> listQueueUIIndexHighPreority = new Queue<int>();

    /// <summary>
    /// Seconds to wait before the level-up panel is shown. OpenExtraPanel resets the countdown
    /// whenever any extra panel opens.
    /// </summary>
    public static float DELAY_TIME_SHOW_LEVEL_UP = 0.3f;

    [SerializeField]
    private MainMenuTutorialManager mainTutorialPrefab;

    [SerializeField]
    private Canvas rootCanvas;
    [SerializeField]
    private Canvas mainPanelCanvas;
    [SerializeField]
    private Canvas upperCanvas;
    [SerializeField]
    private Canvas lowerCanvas;
    [SerializeField]
    private Canvas extraCanvas;

    int currentIndexScreen;
    [SerializeField]
    ScrollRect mainScrollRec;

    public SpecialOfferManager specialOfferController;
    public WatchVideoRewardDailyManager watchVideoDailyManager;
    /// <summary>
    /// Stored in PlayerPrefs as 1 or 0, so a pending request survives scene loads and restarts
    /// until the panel is shown.
    /// </summary>
    public bool IsRequestingLevelUp
    {
        get
        {
            return PlayerPrefs.GetInt("IS_REQUEST_SHOW_LEVEL_UP", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("IS_REQUEST_SHOW_LEVEL_UP", value ? 1 : 0);
        }
    }

    float counterDelayLevepUp;

    /// <summary>
    /// Shows only the minutes and seconds parts of the TimeSpan. Example: 1h 2m 5s shows as 2m5s,
    /// because TimeSpan.Minutes excludes hours.
    /// </summary>
    const string timeFormat = "{0}m{1}s";

    public static UISceneMenuController instance;
    #region MonoBehaviour
    private void OnDestroy()
    {
        DataController.instance.UserProfile.OnLevelUp -= RequestShowLevel;
        EventGlobalManager.Instance.delegateExtraScreenClose -= OnExtraScreenClose;
        EventGlobalManager.Instance.delegateOnCounterShow -= ShowTimeCountDown;
        EventGlobalManager.Instance.delegateGetRewardTrans -= GetRewardTransf;
        EventGlobalManager.Instance.delegateMissionChange -= OnMissionChange;
        EventGlobalManager.Instance.delegateSetStateCounterEnergy -= SetStateShowCounterEnergy;
        PlayerPrefManager.UpdateData -= UpdateStateFuel;
    }
    #endregion

    #region Init
    /// <summary>
    /// The canvases sort as root 0, main panel 1, lower 2, extra 3, upper 4, so extra panels draw
    /// above the lower canvas but below the upper one.
    /// </summary>
    public void Init(Camera cam)
    {
        instance = this;
        rootCanvas.worldCamera = cam;
        rootCanvas.sortingOrder = 0;
        mainPanelCanvas.sortingOrder = 1;
        lowerCanvas.sortingOrder = 2;
        upperCanvas.sortingOrder = 4;
        extraCanvas.sortingOrder = 3;

        watchVideoDailyManager.InitConstant();
        EventMainMenuManager.instance.delegateOnClickOpenExtraPanel += AddUIExtra;
        EventGlobalManager.Instance.delegateGetRewardTrans += GetRewardTransf;
        EventGlobalManager.Instance.delegateExtraScreenClose += OnExtraScreenClose;
        EventGlobalManager.Instance.delegateOnCounterShow += ShowTimeCountDown;
        EventGlobalManager.Instance.delegateMissionChange += OnMissionChange;
        DataController.instance.UserProfile.OnLevelUp += RequestShowLevel;
        EventMainMenuManager.instance.delegateGoToShop += OnGoToShop;
        EventGlobalManager.Instance.delegateSetStateCounterEnergy += SetStateShowCounterEnergy;
        PlayerPrefManager.UpdateData += UpdateStateFuel;

        for (int i = 0; i < listMainScreenController.Length; i++)
        {
            listMainScreenController[i].InitConstant();
        }

        for (int i = 0; i < listButtonGoToShop.Length; i++)
        {
            listButtonGoToShop[i].Init();
        }

        InitUISimpleDataShow();
        counterDelayLevepUp = DELAY_TIME_SHOW_LEVEL_UP;
        EventMainMenuManager.instance.delegateChangeTabIndex += OnChangeTab;

        tabView.InitConstant(this);

        // The first startup popup that is added opens directly; any added after it go to the
        // queues.
        InitOrderExtraPanel();

        counterMission.Init();

        specialOfferController.Init();
        isInit = true;
    }

    private void UpdateStateFuel(USER_DATA_SIMPLE userSimpleData)
    {
        // Only an unlimited-energy update hides the countdown text; every other data change is
        // ignored here.
        if (userSimpleData != USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY)
        {
            return;
        }

        txtCounterTime.gameObject.SetActive(false);
    }
    private void InitOrderExtraPanel()
    {
        if (ResultCollection.Instance.isHasResult)
        {
            AddUIExtra((int)IndexExtraUIObject.RESULT_SCORE);
        }

        if (ResultCollection.Instance.hasDefeatedBoss)
        {
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int)(IndexExtraUIObject.END_GAME_GIFT), false);
        }

        //First Time Tutorial
        if (MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            MainMenuTutorialManager mainTutorial = Instantiate<MainMenuTutorialManager>(mainTutorialPrefab);
            mainTutorial.InitConstant();
        }

        CheckShowDailyLogin();
        CheckShowVideoAds();
        CheckShowPopUpBuyCar();
    }

    private void CheckShowPopUpBuyCar()
    {
        // The cast requires the element at TabIndex.LOBBY to be a LobbyScreenUIController; any
        // other type there throws InvalidCastException.
        LobbyScreenUIController lobbyCtr = (LobbyScreenUIController)listMainScreenController[(int)TabIndex.LOBBY];

        // The car is offered only after a finished run that did not defeat the boss, at boss level
        // 1, if it has not been offered yet and the car is still locked.
        if (ResultCollection.Instance.isHasResult
                && !ResultCollection.Instance.hasDefeatedBoss
                && DataController.instance.UserProfile.dataPlayer.levelBoss == 1
                && !lobbyCtr.isShowPopUpBuyCar
                && !DataController.instance.UserProfile.IsThisCarUnlock((int)CarsName.HAPPY_BIRTHDAY_DONUT))
        {
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.POP_UP_BUY_CAR_ONE_TIME, false);
            lobbyCtr.ActivePopUpBuyCar();
        }
    }
    private void CheckShowVideoAds()
    {
        AdsType adsType = DataController.instance.videoRewardController.AdsCanShow();
        if (adsType != AdsType.none)
        {
            // Ad types that have no mapped panel are skipped.
            if (DataConfig.HASH_ADS_TYPE_TO_INDEX_EXTRA.ContainsKey(adsType))
            {
                IndexExtraUIObject index = DataConfig.HASH_ADS_TYPE_TO_INDEX_EXTRA[adsType];
                AddUIExtra((int)index);
            }
        }
    }

    private void CheckShowDailyLogin()
    {
        DateTime dayNow = UnbiasedTime.Instance.Now.Date;
        DateTime dayNearestReplay = PlayerPrefManager.DayNearestOutGame.Date;
        // Compares calendar dates only, so any time on a later day counts as a new day. The static
        // showedDailyLogin flag then limits the popup to once while the app runs.
        bool isNewDay = dayNow > dayNearestReplay;

        bool canShowDailyGift = DataController.instance.dataInput.dailyGifts.CanShowPopUp();
        if (isNewDay && !showedDailyLogin && canShowDailyGift)
        {
            showedDailyLogin = true;
            // Daily login uses the high-priority queue, so if a panel is already open it is shown
            // ahead of normal queued panels.
            AddUIExtra((int)IndexExtraUIObject.DAILY_LOGIN, true);
        }
    }

    public void CheckShowPopUp3Drone()
    {
        LobbyScreenUIController lobbyCtr = (LobbyScreenUIController)listMainScreenController[(int)TabIndex.LOBBY];

        if (!lobbyCtr.isShowPopUp3Drone
             && !DataController.instance.UserProfile.dataPlayer.isBought3DronePack)
        {
            // Show pop up
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.POP_UP_BUY_3_DRONE_ONE_TIME, false);
            lobbyCtr.ActivePopUp3Drone();
        }
    }

    private void InitUISimpleDataShow()
    {
        for (int i = 0; i < listUIShow.Length; i++)
        {
            listUIShow[i].Init(DataController.instance);
        }
    }
    #endregion

    #region Update
    public void UpdateState()
    {
        // Only the selected tab screen is updated each frame.
        listMainScreenController[currentIndexScreen].UpdateState();
        CountForShowLevelUp();
    }

    public void UpdateEachSecond()
    {
        specialOfferController.UpdateEachSecond();
        watchVideoDailyManager.UpdateEachSecond();
        if (listExtraUIActivating.Count > 0)
        {
            // Only the topmost open panel gets per-second updates.
            listExtraUIActivating.Peek().UpdateEachSecond();
        }
    }
    #endregion

    private void CountForShowLevelUp()
    {
        // The level-up countdown pauses while any extra panel is open.
        if (listExtraUIActivating.Count == 0)
        {
            CounterForShowLevelUp();
        }
    }

    private void CounterForShowLevelUp()
    {
        if (!IsRequestingLevelUp)
        {
            return;
        }

        // Counts down by frame time. Only when the counter reaches zero or below is the request
        // cleared and the panel added. Opening it resets the counter to the full delay for the
        // next request.
        if (counterDelayLevepUp > 0)
        {
            counterDelayLevepUp -= Time.deltaTime;
            return;
        }
        IsRequestingLevelUp = false;
        AddUIExtra((int)IndexExtraUIObject.LEVEL_UP);
    }

    private void OnGoToShop()
    {
        this.PostEvent(EventID.OPEN_SHOP);
        // Pending normal-priority panels are dropped; high-priority ones stay queued.
        listQueueUIIndex.Clear();

        // The loop runs over a copy of the stack, so the loop stays valid even if closing a panel
        // changes the stack.
        foreach (AbsController extraUiController in listExtraUIActivating.ToArray())
        {
            extraUiController.SetActivePanel(false);
        }
    }

    private void OnExtraScreenClose()
    {
        // Requires an open panel; Pop on an empty stack throws InvalidOperationException.
        listExtraUIActivating.Pop();
        if (listExtraUIActivating.Count == 0)
        {
            // With nothing left open, the main menu underneath is shown and made interactive
            // again, whatever the last panel had set.
            mainMenuCanvas.enabled = true;
            lowestCanvasGroup.alpha = 1;
            lowestCanvasGroup.interactable = true;

            CheckShowMascotAtShop();
        }

        // Runs even when panels remain open, so a queued panel can open on top of them.
        OpenQueuePanel();
    }

    private void OnMissionChange()
    {
        AddUIExtra((int)IndexExtraUIObject.COUNTER_MISSION);
    }

    private void OpenQueuePanel()
    {
        int index;
        if (listQueueUIIndexHighPreority.Count != 0)
        {
            index = listQueueUIIndexHighPreority.Dequeue();
            OpenExtraPanel(index);
        }
        else if (listQueueUIIndex.Count != 0)
        {
            index = listQueueUIIndex.Dequeue();
            OpenExtraPanel(index);
        }
    }

    private void OnChangeTab(int index)
    {
        if (currentIndexScreen == index)
        {
            return;
        }

        currentIndexScreen = index;
        listMainScreenController[index].InitState();
    }

    /// <summary>
    /// Duplicates are checked only against the normal queue. An index that is already open or in
    /// the high-priority queue can be added again.
    /// </summary>
    private void AddUIExtra(int index, bool isHighPreority = false)
    {
        if (listQueueUIIndex.Contains(index))
        {
            return;
        }
        if (listExtraUIActivating.Count == 0)
        {
            OpenExtraPanel(index);
        }
        else if (isHighPreority)
        {
            listQueueUIIndexHighPreority.Enqueue(index);
        }
        else
        {
            listQueueUIIndex.Enqueue(index);
        }
    }

    /// <summary>
    /// Reopening a cached panel pushes it onto the stack again. A new panel gets its index, is
    /// parented without keeping its world position, is cached and pushed, then starts through
    /// InitConstant instead of SetActivePanel.
    /// </summary>
    private void OpenExtraPanel(int index)
    {
        counterDelayLevepUp = DELAY_TIME_SHOW_LEVEL_UP;
        if (listExtraUI.ContainsKey(index))
        {
            AbsController extraUiController = listExtraUI[index];
            listExtraUIActivating.Push(extraUiController);
            extraUiController.SetActivePanel(true);
        }
        else
        {
            AbsController extraUiController = Instantiate(listExtraUIInstace[index]);
            extraUiController.indexExtraUI = index;
            extraUiController.transform.SetParent(extraParentPanel, false);
            listExtraUI.Add(index, extraUiController);
            listExtraUIActivating.Push(extraUiController);
            extraUiController.InitConstant();
        }

        // The panel just opened decides whether the main menu beneath it is hidden and made
        // non-interactive.
        bool isHide = listExtraUI[index].isHideUnderPanel;
        mainMenuCanvas.enabled = !isHide;
        lowestCanvasGroup.alpha = isHide ? 0 : 1;
        lowestCanvasGroup.interactable = !isHide;
    }

    public void SetInteractiveUpperCanvas(bool isActive)
    {
        upperCanvasGroup.interactable = isActive;
    }

    private void RequestShowLevel()
    {
        IsRequestingLevelUp = true;
    }

    /// <summary>
    /// Returns the UI transform of the matching counter. All three fuel types share transEnergy,
    /// X2_COIN shares transCoin, and any unlisted type returns null.
    /// </summary>
    private Transform GetRewardTransf(TypeGift typeGift)
    {
        Transform trans = null;

        switch (typeGift)
        {
            case TypeGift.COIN:
                trans = transCoin;
                break;
            case TypeGift.DIAMOND:
                trans = transGem;
                break;
            case TypeGift.FUEL:
                trans = transEnergy;
                break;
            case TypeGift.EXP:
                trans = transExp;
                break;
            case TypeGift.GOLD_CASH:
                trans = transGoldCash;
                break;
            case TypeGift.MAX_FUEL:
                trans = transEnergy;
                break;
            case TypeGift.UNLIMITED_FUEL:
                trans = transEnergy;
                break;
            case TypeGift.X2_COIN:
                trans = transCoin;
                break;
        }

        return trans;
    }

    private void ShowTimeCountDown(TimeSpan countdownTime)
    {
        txtCounterTime.text = string.Format(timeFormat, countdownTime.Minutes, countdownTime.Seconds);
    }

    public void SetStateShowCounterEnergy(bool isShow)
    {
        txtCounterTime.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// Shows the shop mascot only after a finished run, outside the first-time tutorial, with no
    /// level-up pending, no special offer pack, and a sale in the gem shop.
    /// </summary>
    public void CheckShowMascotAtShop()
    {
        if (!ResultCollection.Instance.isHasResult)
        {
            return;
        }
        if (MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            return;
        }
        if (IsRequestingLevelUp)
        {
            return;
        }
        if (specialOfferController.IsHavingPack)
        {
            return;
        }

        GemShopController gemShopController = (GemShopController)listMainScreenController[(int)TabIndex.GEM_SHOP];
        if (!gemShopController.IsHaveSale())
        {
            return;
        }

        tabView.ShowMascotShop();
    }

    public void GoToLobby()
    {
        tabView.GoToLobby();
    }

    public void SetStateMainScrollRect(bool isEnable)
    {
        mainScrollRec.enabled = isEnable;
    }

    /// <summary>
    /// Static, so it keeps its value across scene reloads while the app runs, unlike the instance
    /// fields.
    /// </summary>
    static bool showedDailyLogin;
}
