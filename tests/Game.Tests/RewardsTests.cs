/*
 * Exercises the game's reward systems by driving a scripted GameSession with text commands such as
 * "click", "wait", "frames", "show" and "call". Each test checks the rendered screen text returned
 * by "show" and the profile held by DataController.instance. Clock-based features are advanced by
 * rewriting stored DateTime.ToBinary values in PlayerPrefs with ShiftBack and then calling
 * Restart, so the relaunched game reads an older timestamp. Because the daily-login flag is a
 * static field that outlives a restart, it is reset by reflection before each test and again
 * before any restart that should behave like a new launch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

public class RewardsTests
{
    /// <summary>
    /// An expression-bodied property, so it is read through DataController.instance on every access
    /// and follows the singleton after a Restart instead of keeping an old profile.
    /// </summary>
    private static UserProfileController Profile => DataController.instance.UserProfile;

    /// <summary>
    /// xUnit creates a new instance of the class for each test, so the reset runs before every
    /// test.
    /// </summary>
    public RewardsTests() => NewProcess();

    /// <summary>
    /// The private static showedDailyLogin field is cleared by reflection. Tests that simulate a
    /// fresh launch call this again before Restart, because static state is not reset by the
    /// session.
    /// </summary>
    private static void NewProcess() =>
        typeof(UISceneMenuController).GetField("showedDailyLogin", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);

    // A player past the first-run tutorial (it takes over the lobby buttons); the daily login popup is closed.
    internal static GameSession StartPlayer()
    {
        GameSession game = new GameSession();
        // The tutorial key is written before Start so that the first scene load already reads it.
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        game.Start();
        game.Run("back");
        return game;
    }

    // Offer 4 greets a player who has been away for more than two days.
    private static GameSession StartPlayerBackAfterThreeDays()
    {
        GameSession game = new GameSession();
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        // The last out-of-game day is moved three days back before Start, so the startup check
        // sees the longer absence. No "back" is sent here, so the daily login popup stays open and
        // each test closes it.
        PlayerPrefManager.DayNearestOutGame = DateTime.Now.AddDays(-3);
        game.Start();
        return game;
    }

    // Every rival below the player's own row scores 200 less than the one above it, from 1810 down.
    internal static List<RivalData> RivalsWithFallingScores()
    {
        // The profile's own list is changed in place and returned, so callers still have to pass
        // it to UpdateRivalData to save it. Index 0 keeps its stored score. For example, i = 1
        // gives 1810, i = 2 gives 1610 and i = 9 gives 210.
        List<RivalData> rivals = Profile.dataPlayer.listRivalData;
        for (int i = 1; i < rivals.Count; i++)
        {
            rivals[i].Score = 2010 - 200 * i;
        }
        return rivals;
    }

    // The game keeps clock times as DateTime.ToBinary strings; this moves one back as if that time had passed.
    private static void ShiftBack(string key, TimeSpan span) =>
        PlayerPrefs.SetString(key, DateTime.FromBinary(long.Parse(PlayerPrefs.GetString(key))).Add(-span).ToBinary().ToString());

    /// <summary>
    /// Sets GAME_ADS only while the action runs. The finally block restores the previous value even
    /// if the action throws, and a null old value removes the variable again, so the setting does
    /// not reach later tests.
    /// </summary>
    private static void WithAds(string value, Action action)
    {
        string old = Environment.GetEnvironmentVariable("GAME_ADS");
        Environment.SetEnvironmentVariable("GAME_ADS", value);
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_ADS", old);
        }
    }

    [Fact]
    public void DailyLoginGrantsTheDayGiftOnceAndMovesToTheNextDay()
    {
        using GameSession game = new GameSession();
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        game.Start();
        // StartPlayer is not used here, so the daily login popup is still open and its day rows
        // can be read.
        string screen = game.Run("show");
        Assert.Contains("itemElement(Clone)/txt_DayCount: Day 7", screen);
        Assert.DoesNotContain("rewarded: Claimed", screen);

        game.Run("click btnClaim");
        // The first claim pays 500 coins and records day index 0.
        Assert.Equal(500, Profile.dataPlayer.coin);
        Assert.Equal(0, DataController.instance.dataInput.dailyGifts.DayRewardedIndex);
        // A second click must fail because the claim button is deactivated after one payout.
        Assert.Contains("No active button btnClaim", game.Run("click btnClaim"));
        Assert.Equal(6, Profile.dataPlayer.fuel);

        game.Run("back");
        // Pauses the game the way a backgrounded app would before the simulated relaunch on the
        // same day, which must show no popup.
        Engine.Pause(true);
        NewProcess();
        game.Restart();
        Assert.Null(Object.FindObjectOfType<DailyLoginController>());

        // Moving the last out-of-game day back by one makes the relaunch count as a new day.
        // Exactly one row should then read Claimed, and claiming adds 3 fuel (6 to 9) and advances
        // the index to 1.
        PlayerPrefManager.DayNearestOutGame = DateTime.Now.AddDays(-1);
        NewProcess();
        game.Restart();
        screen = game.Run("show");
        Assert.Single(screen.Split('\n'), l => l.EndsWith("rewarded: Claimed"));
        game.Run("click btnClaim");
        Assert.Equal(9, Profile.dataPlayer.fuel);
        Assert.Equal(1, DataController.instance.dataInput.dailyGifts.DayRewardedIndex);
    }

    [Fact]
    public void VideoOfferOpensByItsRuleAndPaysItsLevelScaledRewardsOnlyForAFinishedVideo()
    {
        using GameSession game = StartPlayerBackAfterThreeDays();
        // The first "back" closes the daily login popup, after which offer 4 is the popup on
        // screen.
        string screen = game.Run("back", "show");
        Assert.Contains("UI_VideoRewardOffer4Controller(Clone)/txtDescription: ", screen);
        // Index 3 is offer 4 because the list is zero-based.
        DataVideoReward offer = DataController.instance.dataInput.listDataReward[3];
        Assert.Equal(1, offer.CountShowPopUp);

        long coin = Profile.dataPlayer.coin;
        int gem = Profile.dataPlayer.diamond;
        // With ads switched off, the click ends in a message popup instead of a video. Coins and
        // the finish count must stay unchanged.
        WithAds("off", () => screen = game.Run("click btn_WatchAds", "frames 2", "show"));
        Assert.Contains("popUpManager/txtMessage: \u6682\u65e0\u5e7f\u544a", screen);
        Assert.Equal(coin, Profile.dataPlayer.coin);
        Assert.Equal(0, offer.CountFinishPopUp);

        // BtnOk dismisses the message. With GAME_ADS restored, the second click plays the video,
        // and two frames let the reward be paid.
        game.Run("click BtnOk", "click btn_WatchAds", "frames 2");
        // 1000 coins times the level-1 factor of 1.5, and 5 gems.
        Assert.Equal(coin + 1500, Profile.dataPlayer.coin);
        Assert.Equal(gem + 5, Profile.dataPlayer.diamond);
        Assert.Equal(1, offer.CountFinishPopUp);
        // After paying, the watch button is inactive, so the reward cannot be taken twice.
        Assert.Contains("No active button btn_WatchAds", game.Run("click btn_WatchAds"));
        game.Run("wait 2");
        Assert.Null(Object.FindObjectOfType<UI_VideoRewardOffer4Controller>());
    }

    [Fact]
    public void AVideoWatchedOnOneOfferPaysOnlyThatOfferAndNotAnEarlierClosedOne()
    {
        using GameSession game = StartPlayerBackAfterThreeDays();
        // Two "back" commands close the daily login popup and then offer 4 without watching it.
        game.Run("back", "back");
        Assert.Null(Object.FindObjectOfType<UI_VideoRewardOffer4Controller>());

        long coin = Profile.dataPlayer.coin;
        int gem = Profile.dataPlayer.diamond;
        // Opens extra panel 10 directly. Only its own 750 coins may arrive: the 1500 coins and 5
        // gems of the closed offer 4 must not be paid.
        game.Run("call EventMainMenuManager.OnClickOpenExtraPanel 10 false", "click btn_WatchAds", "frames 2");
        // 500 coins times the level-1 factor of 1.5.
        Assert.Equal(coin + 750, Profile.dataPlayer.coin);
        Assert.Equal(gem, Profile.dataPlayer.diamond);
    }

    [Fact]
    public void JobsShowProgressAndAClaimedJobIsReplacedByTheNextAfterItsCooldown()
    {
        using GameSession game = StartPlayer();
        // Sets the nitro booster count to 5 so that Job1 shows as complete (5/5) while the other
        // jobs stay at 0.
        Profile.UpdateQuantityJob((int)IdJobBase.COLLECT_BOOTER_NITRO, 5);
        string screen = game.Run("click btnGoToMission", "show");
        Assert.Contains("JobController(Clone)/Job1/txtContent: Collect 5 nitro boosters", screen);
        Assert.Contains("Job1/objAvailable/txtProcess: 5/5", screen);
        Assert.Contains("Job2/objAvailable/txtProcess: 0/2", screen);
        Assert.Contains("Job3/objAvailable/txtProcess: 0/10", screen);

        // Claiming pays 300 coins from the fresh player's 0. The waiting text is matched only down
        // to the tens of seconds ("01:59:5"), so the one-second wait can land anywhere inside that
        // range.
        screen = game.Run("click btnClaim", "wait 1", "show");
        Assert.Equal(300, Profile.dataPlayer.coin);
        Assert.Contains("Job1/objWaiting/txtTimeWait: 01:59:5", screen);
        Assert.DoesNotContain("Job1/objAvailable", screen);

        // Slot 0 holds Job1's cooldown start. Moving it back by the full two hours lets the next
        // poll replace the job with the next one at 0 progress.
        ShiftBack("KeyJobTimeSave0", TimeSpan.FromHours(2));
        screen = game.Run("wait 1", "show");
        Assert.Contains("Job1/txtContent: Crash into 10 enemies", screen);
        Assert.Contains("Job1/objAvailable/txtProcess: 0/10", screen);
    }

    [Fact]
    public void DailyVideosPayTheirRewardHalfAnHourApartAndTheFifthOpensTheChestForTwentyHours()
    {
        using GameSession game = StartPlayer();
        // Coins, gems and gold cash are summed so the check holds whichever currency a video pays.
        Func<long> wealth = () => Profile.dataPlayer.coin + Profile.dataPlayer.diamond + Profile.dataPlayer.goldCash;
        for (int video = 1; video <= 5; video++)
        {
            string screen = game.Run("click btnDailyReward", "show");
            Assert.Contains("WatchVideoDailyController(Clone)/txtTimeWatch: " + (video - 1) + "/5", screen);
            // The value shown on the first reward element is the amount that must be added when
            // the video finishes.
            int reward = int.Parse(Regex.Match(screen, @"RewardElement\(Clone\)/txtValue: (\d+)").Groups[1].Value);
            long before = wealth();
            screen = game.Run("click btnWatchVideo", "wait 1", "show");
            Assert.Equal(before + reward, wealth());
            if (video < 5)
            {
                // After each of the first four videos, a 30-minute wait ("00:29:5x") blocks the
                // button. Moving the counter back by 30 minutes and restarting makes the next
                // video available.
                Assert.Contains("objPanelNotAvailable/txtTimeCounter: 00:29:5", screen);
                Assert.Contains("No active button btnWatchVideo", game.Run("click btnWatchVideo"));
                ShiftBack("KEY_WATCH_VIDEO_DAILY_COUNTER", TimeSpan.FromMinutes(30));
                game.Restart();
            }
        }

        long coin = Profile.dataPlayer.coin;
        // The fifth video also opens the chest. It pays between 200 and 400 coins, resets the
        // count to 0/5 and starts a 20-hour wait ("19:59:5x").
        string chest = game.Run("wait 1", "show");
        Assert.InRange(Profile.dataPlayer.coin - coin, 200, 400);
        Assert.Contains("txtTimeWatch: 0/5", chest);
        Assert.Contains("objPanelNotAvailable/txtTimeCounter: 19:59:5", chest);

        // Both the chest countdown and the video counter must be moved back by 20 hours; after the
        // restart, no countdown is shown and the watch button is active again.
        ShiftBack("KEY_COUNT_DOWN_OPEN_CHEST", TimeSpan.FromHours(20));
        ShiftBack("KEY_WATCH_VIDEO_DAILY_COUNTER", TimeSpan.FromHours(20));
        game.Restart();
        Assert.DoesNotContain("txtTimeCounter", game.Run("click btnDailyReward", "wait 1", "show"));
        Assert.True(GameObject.Find("btnWatchVideo").activeInHierarchy);
    }

    [Fact]
    public void PiggyBankIsLockedBelowItsLevelFillsWithSpendingAndPaysItsGemsWhenFull()
    {
        using GameSession game = StartPlayer();
        // A fresh player is below the unlock level, so only the Locked part of the panel is shown.
        Assert.Contains("PiggyDetailController(Clone)/Locked/levelUnlock_Txt: Unlocks at level 5", game.Run("click btnPiggy", "show"));
        Assert.DoesNotContain("/Unlocked/", game.Run("show"));

        game.Run("back");
        Profile.UpdateLevel(4);
        // Earning 10000 and then spending 5000 shows 50%, so the fill follows coins spent, not
        // coins earned. Spending the other 5000 later brings it to 100%.
        Profile.UpdateCoin(10000);
        Profile.UpdateCoin(-5000);
        string screen = game.Run("frames 2", "click btnPiggy", "show");
        Assert.Contains("LOBBY/btnPiggy/content/txtValue: 50%", screen);
        // While the bank is not full, the button reads Upgrade and opens the upgrade panel. Once
        // full, it reads Claim instead.
        Assert.Contains("btnUpgradePiggy/btnUpgrade_Txt: Upgrade", screen);
        Assert.Contains("PiggyUpgradePanel(Clone)/txtTitle", game.Run("click btnUpgradePiggy", "show"));

        game.Run("back");
        Profile.UpdateCoin(-5000);
        screen = game.Run("click btnPiggy", "show");
        Assert.Contains("LOBBY/btnPiggy/content/txtValue: 100%", screen);
        Assert.Contains("btnUpgradePiggy/btnUpgrade_Txt: Claim", screen);
        int gem = Profile.dataPlayer.diamond;
        // Claiming pays 50 gems, starts a two-hour cooldown, removes the lobby fill display and
        // resets the fill to 0.
        screen = game.Run("click btnUpgradePiggy", "wait 1", "show");
        Assert.Equal(gem + 50, Profile.dataPlayer.diamond);
        Assert.Contains("Unlocked/timeCoolDown_Txt: 01:59:5", screen);
        Assert.DoesNotContain("LOBBY/btnPiggy/content", screen);
        Assert.Equal(0f, DataController.instance.PiggyProfile.CurrentPercentToReward);
    }

    [Fact]
    public void RankingListsRivalsAndPlayerByScoreMovesChangedRivalsInTurnAndSavesThem()
    {
        using GameSession game = StartPlayer();
        List<RivalData> rivals = RivalsWithFallingScores();
        // After RivalsWithFallingScores these two have the lowest scores, 210 and 410. The queued
        // changes lift them to 1710 and 1460.
        RivalData last = rivals[9], nextToLast = rivals[8];
        last.ScoreChange = 1500;
        nextToLast.ScoreChange = 1050;
        Profile.UpdateRivalData(rivals);

        // The ranking tab animates the queued changes. The cursor first names the last rival and,
        // three seconds later, the next-to-last, so the changes are applied one after the other.
        string screen = game.Run("click TabRanking", "wait 2", "show");
        Assert.Contains("RANKING/objBossPanelInfor/txtBossName: Diego", screen);
        Assert.Contains("RANKING/objBossPanelInfor/txtGemAmount: 10", screen);
        Assert.Contains("RANKING/objBossPanelInfor/txtCoinAmount: 1K", screen);
        Assert.Contains("RANKING/rankingCusor/txtName: " + last.Name, screen);
        Assert.Contains("RANKING/rankingCusor/txtName: " + nextToLast.Name, game.Run("wait 3", "show"));

        screen = game.Run("wait 4", "show");
        List<string> rows = Regex.Matches(screen, @"RankingElement\(Clone\)/txtName: (\w+)").Select(m => m.Groups[1].Value).ToList();
        // The rows must match the saved rivals sorted by their updated scores. 1710 falls below
        // rivals[0] and 1810, giving index 2. 1460 falls below 1610, giving index 4. The player is
        // shown as eleventh after the ten rivals.
        Assert.Equal(rivals.OrderByDescending(r => r.Score).Select(r => r.Name), rows);
        Assert.Contains("PlayerRankingElement/txtIndex: 11", screen);
        // The new order is written to PlayerPrefs with every score change cleared to 0, so a
        // relaunch would not replay the animation.
        Assert.Equal(Enumerable.Range(0, 10).Select(PlayerPrefManager.GetRivalName), rows);
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal(0, PlayerPrefManager.GetRivalScoreChange(i)));
        Assert.Equal(2, rows.IndexOf(last.Name));
        Assert.Equal(1710, PlayerPrefManager.GetRivalScore(2));
        Assert.Equal(4, rows.IndexOf(nextToLast.Name));
    }

    [Fact]
    public void FuelBelowMaxGrowsByOneEachHalfHourOfClockTimeAlsoAcrossARestartAndUnlimitedFuelShowsInfinity()
    {
        using GameSession game = StartPlayer();
        // UpdateFuel adds a delta, so passing 3 minus the current fuel sets the fuel to exactly 3.
        Profile.UpdateFuel(3 - Profile.dataPlayer.fuel);
        string screen = game.Run("wait 2", "show");
        Assert.Contains("TopBar/Fuel: 3/5", screen);
        Assert.Contains("TopBar/Fuel/txtCounterTime: 29m5", screen);

        // Moving the regeneration time back by 30 minutes and restarting adds one unit (3 to 4)
        // and starts a new 29-minute count.
        ShiftBack("KEY_REGEN_ENERGY", TimeSpan.FromMinutes(30));
        game.Restart();
        screen = game.Run("wait 1", "show");
        Assert.Contains("TopBar/Fuel: 4/5", screen);
        Assert.Contains("TopBar/Fuel/txtCounterTime: 29m5", screen);

        // Sixty more minutes would add two units, but the tank is capped at 5/5, and the countdown
        // disappears when the tank is full.
        ShiftBack("KEY_REGEN_ENERGY", TimeSpan.FromMinutes(60));
        game.Restart();
        screen = game.Run("wait 1", "show");
        Assert.Contains("TopBar/Fuel: 5/5", screen);
        Assert.DoesNotContain("txtCounterTime", screen);

        Profile.UpdateUnlimitedEnergy();
        Profile.UpdateReward(TypeGift.MAX_FUEL, 1);
        Assert.Contains("TopBar/Fuel: \u221e", game.Run("wait 1", "show"));
    }

    [Fact]
    public void PauseSchedulesTheRemindersThroughThePlugInWithinTheDaytimeHours()
    {
        using GameSession game = StartPlayer();
        // The tank is emptied so that a fuel-full reminder is due.
        Profile.UpdateFuel(-Profile.dataPlayer.fuel);
        DateTime now = DateTime.Now;
        Engine.Pause(true);

        List<LocalNotification.Scheduled> sent = LocalNotification.Notifications;
        Assert.NotEmpty(sent);
        // Reminder times are rebuilt from their delays relative to the time captured just before
        // the pause.
        List<DateTime> times = sent.Select(n => now + n.Delay).ToList();
        Assert.All(times, t => Assert.InRange(t.Hour, 7, 22));
        // Consecutive reminders must be at least 59 minutes apart, and their ids must run
        // consecutively from 1234 in scheduling order.
        Assert.All(Enumerable.Range(1, times.Count - 1), i => Assert.True((times[i] - times[i - 1]).TotalMinutes >= 59));
        Assert.Equal(Enumerable.Range(1234, sent.Count), sent.Select(n => n.Id));
        Assert.Contains(sent, n => n.Title == "The road is calling!" || n.Title == "Rivals are racing!");
        // An empty tank fills after 5 × 30 = 150 minutes. The fuel reminder is required only when
        // that time falls inside the allowed hours; for example, pausing at 21:00 gives 23:30,
        // which is outside, so the check is skipped.
        DateTime full = now.AddMinutes(30 * 5);
        if (full.Hour >= 7 && full.Hour <= 22)
        {
            Assert.Contains(sent, n => n.Title == "Fuel tank full!");
        }
    }

    [Fact]
    public void LevelUpPanelPaysTheRewardOfEachLevelOwedOnceWhenTaken()
    {
        using GameSession game = StartPlayer();
        List<UserExp> levels = DataController.instance.dataInput.listUserExp;
        ResultCollection.Instance.isHasResult = true;
        // A pending result whose exp equals the first two level requirements. Loading the main
        // menu applies it, raising the player from level 1 to 3, with one reward row for each
        // level.
        ResultCollection.Instance.exp = levels[0].expRequire + levels[1].expRequire;
        SceneManager.LoadScene("00 MainMenu");
        string screen = game.Run("frames 2", "wait 4", "back", "wait 1", "show");
        Assert.Contains("TopBar/Level: 3", screen);
        Assert.Contains("LevelUpPanel(Clone)/transParentReward/RewardElement(Clone)/txtValue: 350", screen);
        Assert.Contains("LevelUpPanel(Clone)/transParentReward/RewardElement(Clone)/txtValue: 300", screen);

        // The expected total is 350 + 300 = 650 coins on top of the balance before OK. The "prefs"
        // dump confirms that the same value was saved.
        long coin = Profile.dataPlayer.coin + 650;
        Assert.Contains("TopBar/Coin: " + coin, game.Run("click btnOk", "frames 1", "show"));
        Assert.Contains("\"USER_DATA_LONG_COIN\": \"" + coin + "\"", game.Run("prefs"));

        // Reopening the level-up panel directly shows only its title. Pressing OK must not pay the
        // already-taken rewards again.
        screen = game.Run("call EventMainMenuManager.OnClickOpenExtraPanel 8 false", "frames 1", "show");
        Assert.Contains("LevelUpPanel(Clone)/txtTitle: LEVEL UP!", screen);
        Assert.DoesNotContain("RewardElement(Clone)", screen);
        game.Run("click btnOk", "frames 1");
        Assert.Equal(coin, Profile.dataPlayer.coin);
    }
}
