/*
 * Runs the lobby screen: it reads the player's profile through dataController, decides which
 * promotional elements the LobbyScreenView on the same GameObject shows, and turns the view's
 * button clicks into panel requests, sounds and scene changes. InitConstant must run first,
 * because it fetches the view, hands it this controller, sets the first car skin, subscribes to
 * menu events for car, avatar and daily-reward changes, and then refreshes every state. OnDestroy
 * removes those same subscriptions. Two one-time pop-up flags persist in PlayerPrefs as 0/1
 * integers, and starting a game costs one fuel unless energy is unlimited.
 */
using UnityEngine;

public class LobbyScreenUIController : AbsMainMenuController
{
    private LobbyScreenView lobbyView;

    /// <summary>
    /// Stored in PlayerPrefs as 1 for true and 0 for false, and a missing key reads as false, so
    /// the flag survives restarts once it has been set.
    /// </summary>
    public bool isShowPopUpBuyCar
    {
        get
        {
            return PlayerPrefs.GetInt("isShowPopUpBuyCar", 0) == 1;
        }
        set
        {
            int saveValue = value ? 1 : 0;
            PlayerPrefs.SetInt("isShowPopUpBuyCar", saveValue);
        }
    }

    /// <summary>
    /// Uses the same 0/1 PlayerPrefs pattern as isShowPopUpBuyCar, under its own key.
    /// </summary>
    public bool isShowPopUp3Drone
    {
        get
        {
            return PlayerPrefs.GetInt("isShowPopUp3Drone", 0) == 1;
        }
        set
        {
            int saveValue = value ? 1 : 0;
            PlayerPrefs.SetInt("isShowPopUp3Drone", saveValue);
        }
    }

    /// <summary>
    /// Every other method here uses lobbyView, which is assigned only in this method, so this
    /// method must be called before them.
    /// </summary>
    public override void InitConstant()
    {
        base.InitConstant();

        lobbyView = GetComponent<LobbyScreenView>();

        // The profile stores the raw vehicle id. HASH_ID_VEHICLE maps it to the index into the car
        // animation list, while the raw id is still used to look up the vehicle's saved skin.
        int idCarData = dataController.UserProfile.dataPlayer.idVehicleSelect;
        int idCar = DataConfig.HASH_ID_VEHICLE[idCarData];

        // The view stores this controller so its private click handlers can forward to it.
        lobbyView.InitConstant(this);
        lobbyView.InitSkinFirstTime(idCar, dataController.UserProfile.GetDataVehicle(idCarData).currentSkin);
        // Each subscription is removed in OnDestroy, so the manager's delegates do not keep this
        // instance alive after it is destroyed.
        EventMainMenuManager.instance.delegateOnCarChange += UpdateAvatarCar;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange += InitStateVideoRewardButton;
        EventMainMenuManager.instance.delegateOnAvatarChange += UpdateAvatarUser;

        // The avatar, the reward button and the pop-up states are called directly, so they are
        // correct before any of the subscribed events fire.
        UpdateAvatarUser();

        InitStateVideoRewardButton();
        InitState();
    }

    private void OnDestroy()
    {
        EventMainMenuManager.instance.delegateOnCarChange -= UpdateAvatarCar;
        EventMainMenuManager.instance.delegateOnAvatarChange -= UpdateAvatarUser;
        EventMainMenuManager.instance.delegateOnStateAvailableDailyRewardChange -= InitStateVideoRewardButton;
    }

    /// <summary>
    /// Sets the persisted flag and refreshes the element at once. No code here clears the flag
    /// again.
    /// </summary>
    public void ActivePopUpBuyCar()
    {
        isShowPopUpBuyCar = true;
        UpdateStateButtonPopUpBuyCar();
    }

    public void ActivePopUp3Drone()
    {
        isShowPopUp3Drone = true;
        UpdateStateButtonPopUp3Drone();
    }

    /// <summary>
    /// The element shows only while the flag is set and the 3-drone pack is not bought. The slider
    /// then skips its current slide, whatever that result is.
    /// </summary>
    public void UpdateStateButtonPopUp3Drone()
    {
        lobbyView.SetStatePopUp3Drone(isShowPopUp3Drone && !dataController.UserProfile.dataPlayer.isBought3DronePack);
        lobbyView.SkipCurrentSlide();
    }

    public void UpdateStateButtonPopUpBuyCar()
    {
        // Hidden once the HAPPY_BIRTHDAY_DONUT car is unlocked, even when the flag is set.
        lobbyView.SetStatePopUpBuyCar(isShowPopUpBuyCar && !dataController.UserProfile.IsThisCarUnlock((int)CarsName.HAPPY_BIRTHDAY_DONUT));
    }

    /// <summary>
    /// Refreshes both pop-ups, then shows the new-drone element until the Time Voyager pack is
    /// bought. The special energy element is only ever hidden here, when energy is unlimited, and
    /// never shown.
    /// </summary>
    public override void InitState()
    {
        base.InitState();
        UpdateStateButtonPopUpBuyCar();
        UpdateStateButtonPopUp3Drone();
        lobbyView.SetButtonNewDroneAvailable(!dataController.UserProfile.dataPlayer.isBoughtTimeVoyagerPack);
        if (dataController.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            lobbyView.SetStateSpecialObject(false);
        }
    }

    /// <summary>
    /// Copies the daily video manager's current availability to the reward button each time the
    /// event fires.
    /// </summary>
    private void InitStateVideoRewardButton()
    {
        lobbyView.SetStateButtonWatchVideo(UISceneMenuController.instance.watchVideoDailyManager.GetStateAllowShow);
    }
    private void UpdateAvatarUser()
    {
        int indexAvatar = dataController.UserProfile.dataPlayer.avatarIndex;
        Sprite sprite = dataController.dataResource.GetAvatarRival(indexAvatar);
        lobbyView.UpdateAvatarPlayer(sprite);
    }

    public void OnClickGoToMap()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.MAP, false);
    }

    /// <summary>
    /// With unlimited energy the fuel check is skipped. With fuel 3, one unit is spent, leaving 2,
    /// and the game starts. With fuel 0 or less, a question pop-up opens and the method returns
    /// before any stats change or the scene loads.
    /// </summary>
    public void OnClickButtonPlay()
    {
        if (!dataController.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            int energy = dataController.UserProfile.dataPlayer.fuel;
            if (energy <= 0)
            {
                bool IsAllowShowVideoReward = false;

                if (IsAllowShowVideoReward)
                {
                    dataController.popUpManager.ShowAskQuestion(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_energy_or_watch_ads.ToString()),
                                                                Localization.Get(KeyLocalizationConfig.pop_up_btn_watch_video.ToString()),
                                                                Localization.Get(KeyLocalizationConfig.pop_up_btn_go_shop.ToString()),
                                                                WatchVideo,
                                                                OnUserVideClickNo);
                }
                else
                {
                    // Uses the two-callback form: the shop action is the accept callback and null
                    // is passed for the other.
                    dataController.popUpManager.ShowAskQuestion(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_energy.ToString()),
                                                                EventMainMenuManager.instance.OnGoToShop,
                                                                null);
                }
                return;
            }

            dataController.UserProfile.UpdateFuel(-1);
        }

        // These counters are updated only when a game actually starts, after the fuel has been
        // paid.
        dataController.UserProfile.UpdateTimePlayToAdsPlay();
        dataController.UserProfile.UpdateQuantityJob((int)IdJobBase.PLAY_GAME);
        AudioAssistant.Shot("start");
        ResultCollection.Instance.timePlayGame++;
        DataController.instance.GoToNextScene();
    }

    public void OnClickOpenVideoRewardDaily()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.WATCH_VIDEO_DAILY, false);
    }

    /// <summary>
    /// The decline choice of the watch-video question sends the player to the shop.
    /// </summary>
    private void OnUserVideClickNo()
    {
        EventMainMenuManager.instance.OnGoToShop();
    }

    private void WatchVideo()
    {
    }

    /// <summary>
    /// Only a finished ad starts the game, and this path spends no fuel. Failed, skipped and any
    /// other results do nothing.
    /// </summary>
    private void OnVideoRewardClose(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Failed:
                break;
            case ShowResult.Finished:
                DataController.instance.GoToNextScene();
                AudioAssistant.Shot("start"); break;
            case ShowResult.Skipped:
                break;
            default:
                break;
        }
    }

    public void GoToUpgrade()
    {
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.GARAGE, false);
    }

    public void GoToAvatarChooser()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.AVATAR, false);
    }

    public void GoToMission()
    {
        AudioAssistant.Shot("UI_setting_profile");
        // Mission is the only panel this class opens with true as the second argument.
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.MISSION, true);
    }

    public void GoToSetting()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.SETTING, false);
    }

    /// <summary>
    /// Uses the same id-to-index mapping as InitConstant, but reloads the skeleton through the
    /// view's UpdateAvatarCar instead of the first-time setup.
    /// </summary>
    public void UpdateAvatarCar()
    {
        int idCar = DataController.instance.UserProfile.dataPlayer.idVehicleSelect;
        int idCarHash = DataConfig.HASH_ID_VEHICLE[idCar];
        lobbyView.UpdateAvatarCar(idCarHash, dataController.UserProfile.GetDataVehicle(idCar).currentSkin);
    }

    public void GoToShop()
    {
        EventMainMenuManager.instance.OnGoToShop();
    }

    public void OnClickPiggyBank()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.PIGGY_BANK, false);
    }

    public void OnClickUpgradePiggyBank()
    {
        AudioAssistant.Shot("UI_setting_profile");
        EventMainMenuManager.instance.OnClickOpenExtraPanel((int)IndexExtraUIObject.PIGGY_UPGRADE, false);
    }
}
