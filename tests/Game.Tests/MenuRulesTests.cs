/*
 * Checks menu rules by driving a GameSession. Each test seeds the saved profile or the scene
 * state, and often restarts so that the start reads that state back. It then runs console commands
 * or calls components directly, and asserts on the printed screen, the saved prefs or live scene
 * objects. The constructor clears the static daily-login flag, which GameSession's own reset
 * leaves alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class MenuRulesTests
{
    /// <summary>
    /// Reads DataController.instance on each access, so after a Restart it reaches whatever profile
    /// that start loaded.
    /// </summary>
    private static UserProfileController Profile => DataController.instance.UserProfile;

    public MenuRulesTests() => NewProcess();

    /// <summary>
    /// Clears the static showedDailyLogin flag by reflection. GameSession.Restart does not touch
    /// this flag, so a test that wants the daily login shown again calls this before restarting.
    /// </summary>
    private static void NewProcess() =>
        typeof(UISceneMenuController).GetField("showedDailyLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

    private static GameSession StartPlayer() => RewardsTests.StartPlayer();

    [Fact]
    public void SessionTimeAndTheSavedLevelOfAPickUpUnlockedAtLevel15AreWhatARestartLoads()
    {
        using GameSession game = StartPlayer();
        // Saves a session time, a pick-up level and a level change, then restarts so that the
        // asserts read them back from the prefs file and not from memory.
        Profile.UpdateSessionTimeLatest(42);
        PlayerPrefManager.SetLevelPickUP(PickUpCollection.FLAME, 3);
        Profile.UpdateLevel(14);
        game.Restart();
        Assert.Equal(3, Profile.GetDataPickUp(PickUpCollection.FLAME).level);
        Assert.Equal(42, Profile.dataPlayer.sessionTimeLatest);

        // A second restart checks that the pick-up level survives a start that itself began from
        // loaded data.
        game.Restart();
        Assert.Equal(3, Profile.GetDataPickUp(PickUpCollection.FLAME).level);
    }

    [Fact]
    public void ThePiggyOfTheSecondTierStaysLockedAndSaysSoUntilItsOwnUnlockLevel()
    {
        using GameSession game = StartPlayer();
        Singleton<PiggyController>.Instance.UpgradePiggy(1);
        Profile.UpdateLevel(9);
        game.Restart();
        string screen = game.Run("frames 2", "show");
        Assert.DoesNotContain("LOBBY/btnPiggy/content", screen);
        Assert.Contains("Locked/levelUnlock_Txt: Unlocks at level 15", game.Run("click btnPiggy", "show"));

        game.Run("back");
        Profile.UpdateLevel(5);
        Assert.Contains("LOBBY/btnPiggy/content", game.Run("frames 2", "show"));
    }

    [Fact]
    public void DailyLoginGreysItsClaimTextAndComesBackAfterAMonthEndWhoseDayNumberIsHigher()
    {
        using GameSession game = new GameSession();
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        game.Start();
        game.Run("click btnClaim");
        Color32 claim = GameObject.Find("txtClaim").GetComponent<Text>().color;
        Assert.Equal(new[] { 184, 184, 184, 255 }, new int[] { claim.r, claim.g, claim.b, claim.a });

        game.Run("back");
        // Moves the saved last-out-of-game time back into the previous year and clears the
        // once-per-process flag, so the restart may show the daily login again.
        PlayerPrefManager.DayNearestOutGame = new DateTime(DateTime.Now.Year - 1, 12, 31, 12, 0, 0);
        NewProcess();
        game.Restart();
        Assert.NotNull(Object.FindObjectOfType<DailyLoginController>());
    }

    [Fact]
    public void TheLobbyCountdownIsRefreshedEachSecondOfGameTimeAlsoAtOneFramePerSecond()
    {
        using GameSession game = StartPlayer();
        // Subtracting the current fuel leaves exactly zero, whatever the starting amount. The
        // restart then begins from empty fuel.
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        game.Restart();
        game.Run("back");
        Text countdown = GameObject.Find("txtSpecialCountDown").GetComponent<Text>();
        // Blanking the text means the pattern below can match only if the two one-second frames
        // rewrote it.
        countdown.text = "";
        Engine.Frame(1f);
        Engine.Frame(1f);
        Assert.Matches("00:59:[0-5][0-9]", countdown.text);
    }

    [Fact]
    public void ARemindersShiftedPast22HoursIsDropped()
    {
        using GameSession game = StartPlayer();
        PushNotificationManager push = PushNotificationManager.instance;
        DateTime day = new DateTime(2030, 1, 1);
        push.timePushNotifies = new List<TimePushNotify>
        {
            new TimePushNotify(TypeNotify.common, day.AddHours(22).AddMinutes(30)),
            new TimePushNotify(TypeNotify.common, day.AddHours(22).AddMinutes(50)),
        };
        // The list holds two reminders twenty minutes apart, late in the day. After
        // ReOrderTimePush only the earlier one may remain.
        push.ReOrderTimePush();
        Assert.Equal(new[] { day.AddHours(22).AddMinutes(30) }, push.timePushNotifies.Select(t => t.timePush));
    }

    [Fact]
    public void AfterALostRunTheBuyCarOfferIsNotRaisedForAPlayerWhoOwnsCar17()
    {
        using GameSession game = StartPlayer();
        Profile.UpdateLevelBoss();
        Profile.UnlockACar(17);
        // Marks a finished run as pending, so reloading the menu scene takes the result path.
        // GameSession's reset does not clear ResultCollection, which is why the finally block
        // clears it even when an assert fails.
        ResultCollection.Instance.isHasResult = true;
        try
        {
            SceneManager.LoadScene("00 MainMenu");
            game.Run("frames 2", "wait 4");
            Assert.Equal(0, PlayerPrefs.GetInt("isShowPopUpBuyCar", 0));
        }
        finally
        {
            ResultCollection.Instance.Reset();
        }
    }
    [Fact]
    public void TheRankingCursorShowsTheBossAvatarWhenTheBossMoves()
    {
        using GameSession game = StartPlayer();
        List<RivalData> rivals = Profile.dataPlayer.listRivalData;
        RivalData boss = rivals.Single(r => r.IsBoss);
        boss.ScoreChange = 500;
        Profile.UpdateRivalData(rivals);

        Assert.Contains("RANKING/rankingCusor/txtName: " + boss.Name, game.Run("click TabRanking", "wait 2", "show"));
        Image avatar = Object.FindObjectOfType<RankingCusor>().transform.Find("imgAvatar").GetComponent<Image>();
        // Assert.Same requires the very sprite instance from listAvatarBoss at the boss's
        // IdSprite, not just an equal one.
        Assert.Same(DataController.instance.dataResource.listAvatarBoss[boss.IdSprite], avatar.sprite);
    }

    [Fact]
    public void AFractionalUnlimitedFuelPriceIsChargedAsTheGemShopChargesIt()
    {
        using GameSession game = StartPlayer();
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        Profile.UpdateDiamond(300);
        game.Restart();
        // Adds 0.6 to each price of the first special pack so the price has a fractional part. The
        // asserts then require all 300 gems spent and unlimited energy granted.
        foreach (SpecialPackInfor price in DataController.instance.dataInput.listSpecialPacks[0].specialPackInfor)
        {
            price.newPrice += 0.6f;
        }

        Object.FindObjectOfType<SpecialOffUnlimitController>().GetComponentsInChildren<Button>().First(b => b.name == "btnBuy").onClick.Invoke();
        game.Run("frames 1");
        Assert.Equal(0, Profile.dataPlayer.diamond);
        Assert.True(Profile.dataPlayer.isUnlimitedEnergy);
    }
    [Fact]
    public void OpeningTheVideoChestStartsOneTwentyHourCountdown()
    {
        using GameSession game = StartPlayer();
        // Counts CounterRegen objects before opening the chest, so the assert requires exactly one
        // new countdown.
        int counters = Object.FindObjectsOfType<CounterRegen>().Length;
        UISceneMenuController.instance.watchVideoDailyManager.SetOpennedChest();
        Assert.Equal(counters + 1, Object.FindObjectsOfType<CounterRegen>().Length);
    }
    [Fact]
    public void AGearPackBoughtWithGemsAsksTheStoreForNothing()
    {
        using GameSession game = StartPlayer();
        Profile.UpdateDiamond(50);
        long goldCash = Profile.dataPlayer.goldCash;
        // No output may contain "Store:". The 50 gems must drop to zero and gold must rise by
        // exactly 100.
        Assert.DoesNotContain("Store:", game.Run("call GemShopController.OnClickBuyMiddle 0"));
        Assert.Equal(0, Profile.dataPlayer.diamond);
        Assert.Equal(goldCash + 100, Profile.dataPlayer.goldCash);
    }
    [Fact]
    public void TheRateTextTypedAfterAnEmptyRateStopsWhenThePopupIsShownAgain()
    {
        using GameSession game = StartPlayer();
        // Runs Show, then Rate with no star picked, then No Thanks, then Show again. After one
        // second the screen must carry the default prompt and not the five-star request.
        game.Run("call RateController.Show", "call RateGameView.OnClickRate", "call RateGameView.OnClickNoThank", "call RateController.Show");
        string screen = game.Run("wait 1", "show");
        Assert.Contains("Enjoying the ride? Tell us how we are doing!", screen);
        Assert.DoesNotContain("Please rate us 5 stars", screen);
    }

    [Fact]
    public void ARivalMovingUpFromBelowThePlayerIsShownAtItsOwnRankWithItsOwnScore()
    {
        using GameSession game = StartPlayer();
        List<RivalData> rivals = RewardsTests.RivalsWithFallingScores();
        RivalData mover = rivals[9];
        mover.ScoreChange = 300;
        Profile.UpdateRivalData(rivals);
        Profile.UpdateRepMax(1000);
        game.Restart();

        Assert.Contains("RANKING/rankingCusor/txtIndex: 11", game.Run("wait 2", "click TabRanking", "wait 0.5", "show"));
        string screen = game.Run("wait 3", "show");
        // Pairs each element's name with the rep points on the following line, since .* cannot
        // cross a newline. The pairs must match the saved rivals in the same order.
        IEnumerable<string> rows = Regex.Matches(screen, @"RankingElement\(Clone\)/txtName: (\w+)\n.*/txtRepPoint: (\d+)").Select(m => m.Groups[1].Value + " " + m.Groups[2].Value);
        Assert.Equal(Profile.dataPlayer.listRivalData.Select(r => r.Name + " " + r.Score), rows);
        RankingElement moved = Object.FindObjectsOfType<RankingElement>().Single(e => e.getName == mover.Name);
        Assert.Same(DataController.instance.dataResource.sprUp, moved.transform.Find("imgRankStatus").GetComponent<Image>().sprite);
    }

    [Fact]
    public void AReloadedMenuLeavesNoDestroyedObjectListeningToSavedData()
    {
        using GameSession game = StartPlayer();
        SceneManager.LoadScene("00 MainMenu");
        game.Run("frames 2");
        // Unity's overloaded == reports destroyed objects as null, so any handler still owned by
        // the old scene's objects fails this check.
        Assert.DoesNotContain(PlayerPrefManager.UpdateData.GetInvocationList(), d => d.Target is Object o && o == null);
    }
}
