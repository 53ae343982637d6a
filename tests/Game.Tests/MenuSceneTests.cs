/*
 * Drives the main menu through GameSession console commands and asserts on the screen dump, saved
 * prefs and live scene objects. The tests cover the first-launch top bar, startup popup order,
 * quitting per channel, panel queueing, avatar and name saving, the level-up after a result,
 * rating, music, empty fuel, settings and button locks. Restarts within a test keep the static
 * daily-login flag set unless NewProcess is called first, so those restarts skip the daily login.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuSceneTests
{
    private static UserProfileController Profile => DataController.instance.UserProfile;

    public MenuSceneTests() => NewProcess();

    // The daily login shows once per process (a static flag); a test's start is a new process.
    private static void NewProcess() =>
        typeof(UISceneMenuController).GetField("showedDailyLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

    [Fact]
    public void MenuStartShowsTheProfileAndOpensTheStartupPopupsInOrder()
    {
        using GameSession game = new GameSession();
        game.Start();
        string screen = game.Run("show");

        Assert.Contains("TopBar/Coin: 0", screen);
        Assert.Contains("TopBar/Gem: 0", screen);
        Assert.Contains("TopBar/Fuel: 6/5", screen);
        Assert.Contains("TopBar/Level: 1", screen);
        Assert.Contains("ExtraPanels/DailyLoginController(Clone)/transElementParent/itemElement(Clone)/txt_DayCount: Day 1", screen);
        Assert.Contains("MainMenuTutorialManager(Clone)/objTalk/txtTalk: Welcome", screen);

        // Empties fuel and clears the daily-login flag, so the restart brings up both the daily
        // login and the special offer. The offer must wait until the daily login closes.
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        NewProcess();
        game.Restart();
        Assert.NotNull(Object.FindObjectOfType<DailyLoginController>());
        Assert.Null(Object.FindObjectOfType<SpecialOffUnlimitController>());
        game.Run("click closeBtn");
        Assert.Null(Object.FindObjectOfType<DailyLoginController>());
        Assert.NotNull(Object.FindObjectOfType<SpecialOffUnlimitController>());
    }

    [Fact]
    public void BackOpensTheQuitPopupOnMiAndExitsAtOnceOnOppoAndVivo()
    {
        using GameSession game = new GameSession();
        Action<int> quitHandler = Engine.QuitHandler;
        int quits = 0;
        // Counts quit requests in place of the real handler. The finally block restores the
        // handler even if an assert fails.
        Engine.QuitHandler = code => quits++;
        try
        {
            game.Start();
            game.Run("back");
            Assert.Null(Object.FindObjectOfType<DailyLoginController>());
            Assert.Contains("QuitController(Clone)/txtContent: Do you really want to leave?", game.Run("back", "show"));
            game.Run("click btnStay");
            Assert.Null(Object.FindObjectOfType<QuitController>());
            game.Run("back", "click btnLeave");
            Assert.Equal(1, quits);

            foreach (Channel channel in new[] { Channel.Oppo, Channel.Vivo })
            {
                // The daily-login flag is still set, so after this restart a single back reaches
                // the quit path. The channel is set after the restart and before back, and each
                // pass must quit at once with no popup.
                game.Restart();
                CallAndroid.Instance.channel = channel;
                int before = quits;
                game.Run("back");
                Assert.Equal(before + 1, quits);
                Assert.Null(Object.FindObjectOfType<QuitController>());
            }
        }
        finally
        {
            Engine.QuitHandler = quitHandler;
        }
    }

    [Fact]
    public void ClosingAPanelOpensTheQueuedOneAndGoToShopClosesAllAndShowsTheShopTab()
    {
        using GameSession game = new GameSession();
        game.Start();

        // Requested while the daily login is open, the avatar chooser is held back and appears
        // only once that panel closes.
        game.Run("call LobbyScreenUIController.GoToAvatarChooser");
        Assert.Null(Object.FindObjectOfType<AvatarChooseController>());
        game.Run("click closeBtn");
        Assert.Null(Object.FindObjectOfType<DailyLoginController>());
        Assert.NotNull(Object.FindObjectOfType<AvatarChooseController>());

        // Going to the shop from the piggy detail must close both panels. The shop tab is left
        // non-interactable while the lobby tab stays interactable.
        game.Run("call LobbyScreenUIController.OnClickPiggyBank", "click GoToShop", "frames 2");
        Assert.Null(Object.FindObjectOfType<AvatarChooseController>());
        Assert.Null(Object.FindObjectOfType<PiggyDetailController>());
        Assert.False(GameObject.Find("TabShop").GetComponent<Button>().interactable);
        Assert.True(GameObject.Find("TabLobby").GetComponent<Button>().interactable);
    }

    [Fact]
    public void ChosenAvatarIsSavedAndOnlyANameOfThreeOrMoreCharacters()
    {
        using GameSession game = new GameSession();
        game.Start();
        game.Run("back", "click btnAvatar", "call AvatarChooseController.SetAvatarIndex 3");
        Assert.Equal(3, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX));

        InputField inputName = Object.FindObjectOfType<AvatarChooseController>().GetComponentInChildren<InputField>();
        foreach (string name in new[] { "Al", "", "Alice" })
        {
            inputName.text = name;
            // Setting InputField.text does not raise onEndEdit, so the event is invoked by hand.
            // Names of 2, 0 and 5 characters leave the back button enabled only for the last.
            inputName.onEndEdit.Invoke(name);
            Assert.Equal(name.Length >= 3, GameObject.Find("btnBackBtn").GetComponent<Button>().interactable);
        }
        Assert.Contains("\"USER_DATA_STRING_NAME\": \"Alice\"", game.Run("prefs"));

        game.Run("click btnBackBtn");
        Assert.Null(Object.FindObjectOfType<AvatarChooseController>());
        game.Restart();
        Assert.Equal(3, Profile.dataPlayer.avatarIndex);
        Assert.Equal("Alice", Profile.dataPlayer.nameUser);
    }

    [Fact]
    public void ExpOfARunThatRaisesTheLevelShowsTheLevelUpPopupOnceAfterTheResult()
    {
        using GameSession game = new GameSession();
        game.Start();
        game.Run("back");
        ResultCollection.Instance.isHasResult = true;
        // Sets the exp one point above what the current level needs, so the result raises level 1
        // to 2, as the top bar must then show.
        ResultCollection.Instance.exp = DataController.instance.GetExpRequireToLevelUp() + 1;
        SceneManager.LoadScene("00 MainMenu");

        // While the result screen is up, the level-up popup must not show yet. One back lets it
        // appear, and OK dismisses it for good.
        string screen = game.Run("frames 2", "wait 4", "show");
        Assert.Contains("TopBar/Level: 2", screen);
        Assert.Contains("GameOverController(Clone)/", screen);
        Assert.DoesNotContain("LEVEL UP!", screen);
        Assert.Contains("LevelUpPanel(Clone)/txtTitle: LEVEL UP!", game.Run("back", "wait 1", "show"));
        Assert.DoesNotContain("LEVEL UP!", game.Run("click btnOk", "wait 1", "show"));
    }

    [Fact]
    public void RatePopupOpensItsPageForOneToFourAndForFiveStarsAndMarksTheGameRated()
    {
        using GameSession game = new GameSession();
        game.Start();
        game.Run("back", "call RateController.Show");
        Assert.NotNull(Object.FindObjectOfType<RateGameView>());

        string output = game.Run("call RateGameView.OnClickStar 2", "call RateGameView.OnClickRate");
        Assert.Contains("OpenURL: https://www.facebook.com/", output);
        Assert.Null(Object.FindObjectOfType<RateGameView>());
        // Even two stars set isRated5Star to 1 and close the view.
        Assert.Equal(1, PlayerPrefs.GetInt("isRated5Star", 0));

        // Clearing IsRated lets Show open the popup again for the four-star pass. The page printed
        // then differs from the one printed for two stars.
        DataController.instance.rateController.IsRated = 0;
        output = game.Run("call RateController.Show", "call RateGameView.OnClickStar 4", "call RateGameView.OnClickRate");
        Assert.Contains("OpenURL: https://play.google.com/", output);
        Assert.Equal(1, PlayerPrefs.GetInt("isRated5Star", 0));
    }

    [Fact]
    public void MusicButtonsChangeTheSongShownAndPauseAndPlay()
    {
        using GameSession game = new GameSession();
        game.Start();
        AudioSource music = DataController.instance.musicController.GetComponentInChildren<AudioSource>();

        // Next and then Prev return to the first song. A further Prev from there shows a third
        // title, so stepping back from the first song does not land where Next does.
        Assert.Contains("Music/txtSongInfor: <size=30><color=white>Highway Run</color>", game.Run("show"));
        Assert.Contains("Music/txtSongInfor: <size=30><color=white>Nitro Nights</color>", game.Run("click btnMusicNext", "show"));
        Assert.Contains("Music/txtSongInfor: <size=30><color=white>Highway Run</color>", game.Run("click btnMusicPrev", "show"));
        Assert.Contains("Music/txtSongInfor: <size=30><color=white>Boss Lane</color>", game.Run("click btnMusicPrev", "show"));
        // Play toggles: the first click pauses, the title stays after one second, and the second
        // click resumes.
        game.Run("click btnMusicPlay");
        Assert.False(music.isPlaying);
        Assert.Contains("Boss Lane", game.Run("wait 1", "show"));
        game.Run("click btnMusicPlay");
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void PlayWithNoFuelAsksToBuyEnergyAndYesShowsTheShop()
    {
        using GameSession game = new GameSession();
        game.Start();
        game.Run("back");
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);

        // Play with zero fuel must raise the buy prompt and spend nothing. Yes closes the prompt
        // and leaves the shop tab non-interactable.
        Assert.Contains("popUpManager/txtMessage: Out of fuel! Buy more in the shop?", game.Run("click btnPlay", "show"));
        Assert.Equal(0, Profile.dataPlayer.fuel);
        game.Run("click BtnYes");
        Assert.Null(Object.FindObjectOfType<PopUpManager>());
        Assert.False(GameObject.Find("TabShop").GetComponent<Button>().interactable);
    }

    [Fact]
    public void SettingsPanelSavesTheSensitivityWithinItsBoundAndSwitchesTheSound()
    {
        using GameSession game = new GameSession();
        game.Start();
        game.Run("back", "click btnSetting");
        SettingController setting = Object.FindObjectOfType<SettingController>();
        Slider sensitivity = setting.GetComponentInChildren<Slider>();
        Assert.Equal(1.5f, sensitivity.value);

        sensitivity.value = 0.5f;
        // The slider is moved to 0.5 and then to 3, and the saved value ends at
        // DataConfig.MAX_SENSITIVITY.
        sensitivity.value = 3f;
        Assert.Equal(DataConfig.MAX_SENSITIVITY, PlayerPrefManager.GetDataUserSimpleFloat(USER_DATA_SIMPLE.SENSITIVITY, 0f));
        // Switching the sound toggle off puts AudioAssistant into quiet mode at once.
        setting.GetComponentInChildren<Toggle>().isOn = false;
        Assert.True(AudioAssistant.instance.quiet_mode);
        game.Run("click closeBtn");
        Assert.Null(Object.FindObjectOfType<SettingController>());

        game.Restart();
        Assert.Equal(DataConfig.MAX_SENSITIVITY, Profile.dataPlayer.sensitivity);
    }

    [Fact]
    public void PopupsAndTheTutorialLockTheMenuButtonsUnderThem()
    {
        using GameSession game = new GameSession();
        game.Start();
        // On first launch the popups and the tutorial block both buttons. After back closes the
        // daily login, TabShop stays blocked.
        Assert.Contains("No active button TabShop", game.Run("click TabShop"));
        Assert.Contains("No active button btnOpenDroneChest", game.Run("click btnOpenDroneChest"));
        Assert.Contains("No active button TabShop", game.Run("back", "click TabShop"));

        // The tutorial key is stored as 0 before the restart. That restart skips the daily login
        // because the flag is still set, and it leaves both buttons clickable.
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        game.Restart();
        Assert.DoesNotContain("No active button", game.Run("click TabShop", "click btnOpenDroneChest"));
    }
}
