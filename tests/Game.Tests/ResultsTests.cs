/*
 * Plays runs to their end and checks what follows: the slow-motion death and continue countdown,
 * and continuing by gems, by purchase, by video or through the tutorial's free continue. It then
 * checks the game-over results in the menu and the win over the boss. StartRun prepares the
 * profile and starts a held run, Crash drains the ship's HP once no shield is up, and WithAds
 * switches video ads on or off around one step. The screen is read through the session's show
 * command and matched against object paths, with Results as the prefix of the results panel in the
 * menu.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

/// <summary>
/// The end of a run: death, continue, game over, the results in the menu and the win over the boss.
/// </summary>
public class ResultsTests
{
    private const string Results = "UISceneMenuController(Clone)/ExtraPanels/GameOverController(Clone)/";

    private static ScenePlayController Play => ScenePlayController.instance;
    private static AbsVehicleController Ship => Play.shipController;
    private static UserProfileController Profile => DataController.instance.UserProfile;
    /// <summary>
    /// The countdown digit is read from the sprite's name.
    /// </summary>
    private static string Countdown => GameObject.Find("UI/Continue/Count").GetComponent<Image>().sprite.name;
    /// <summary>
    /// Found through the parent's transform because GameObject.Find does not return inactive
    /// objects, and the panel is inactive while hidden.
    /// </summary>
    private static bool ContinueShown => GameObject.Find("UI").transform.Find("Continue").gameObject.activeSelf;

    /// <summary>
    /// A player past the tutorial with these gems, in a run held for the given seconds.
    /// </summary>
    private static GameSession StartRun(int gems, float seconds, Action profile = null)
    {
        GameSession session = new GameSession();
        Random.InitState(7);
        session.Start();
        // Zero marks the tutorial as done; the profile callback runs after this line and may set
        // the flag back.
        PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 0);
        Profile.UpdateDiamond(gems);
        profile?.Invoke();
        session.Run("call LobbyScreenUIController.OnClickButtonPlay", "frames 5", "touch 540 1500", "wait " + seconds);
        return session;
    }

    /// <summary>
    /// A hit that takes the ship's last HP, through the call an enemy's crash or bullet makes, once
    /// no boost or fever shields the ship.
    /// </summary>
    private static void Crash(GameSession session)
    {
        StateParameterVehicle state = Ship.stateParameterShip;
        // Waits up to 30 seconds while a boost or the first fever is up, then hits for the whole
        // current HP and lets one frame run.
        for (int i = 0; i < 30 && (state.isBoosting || state.isFever1); i++)
        {
            session.Run("wait 1");
        }
        Ship.HP(Ship.infoParameterShip.hpCurrent);
        session.Run("frames 1");
    }

    private static void WithAds(bool on, Action action)
    {
        string ads = Environment.GetEnvironmentVariable("GAME_ADS");
        // On clears the variable and off sets it to "off"; the finally block puts the old value
        // back even when the action throws.
        Environment.SetEnvironmentVariable("GAME_ADS", on ? null : "off");
        try
        {
            action();
        }
        finally
        {
            Environment.SetEnvironmentVariable("GAME_ADS", ads);
        }
    }

    [Fact]
    public void AtZeroHpTheShipDiesInSlowMotionAndTheContinuePanelCountsDown()
    {
        using GameSession session = StartRun(0, 5);
        Assert.False(ContinueShown);

        Crash(session);
        Assert.True(Ship.stateParameterShip.isDie);
        float timeScale = Time.timeScale;
        // Death slows time to at most 0.12, and one second later to less still, while the ship
        // stays where it died.
        Assert.True(timeScale <= 0.12f);
        Vector3 ship = Ship.transform.position;
        string screen = session.Run("show");
        // With no gems the first continue costs 5, and the countdown starts at 5.
        Assert.Contains("UI/Continue/Gem/Price: 5", screen);
        Assert.Contains("UI/Continue/Video/Text: Watch video", screen);
        Assert.Equal("5", Countdown);

        session.Run("wait 1");
        Assert.Equal("4", Countdown);
        Assert.True(Time.timeScale < timeScale);
        Assert.Equal(ship, Ship.transform.position);
        Assert.True(ContinueShown);
        Assert.Equal("01 GamePlay", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ContinueByGemsAtARisingPriceByVideoOrByTheBuyPopupAndTheCountdownEndsTheGame()
    {
        using GameSession session = StartRun(5, 5);
        Crash(session);
        // At least one enemy is in view when the ship dies; continuing must push every enemy above
        // the view's top, y greater than the orthographic size.
        Assert.Contains(Play.listEnemyController, e => e.transform.position.y < Play.cameraFollow.orthographicSize);
        session.Run("click Gem");
        Assert.False(ContinueShown);
        Assert.False(Ship.stateParameterShip.isDie);
        Assert.Equal(Ship.infoParameterShip.hpMax, Ship.infoParameterShip.hpCurrent);
        // The five gems pay exactly the first price.
        Assert.Equal(0, Profile.dataPlayer.diamond);
        Assert.All(Play.listEnemyController, e => Assert.True(e.transform.position.y > Play.cameraFollow.orthographicSize));
        Assert.Equal(1f, Time.timeScale);

        session.Run("release", "touch 540 1500", "wait 3");
        Crash(session);
        // The second continue costs 10, more than the player holds, so Gem opens the buy popup for
        // 10.
        Assert.Contains("UI/Continue/Gem/Price: 10", session.Run("show"));
        session.Run("click Gem");
        Assert.Contains("UI/Continue/BuyGem/Gem: 10", session.Run("show"));
        ShopDataMiniPack pack = DataController.instance.dataInput.listMiniPacks.First(p => p.idGoodRewardType == TypeGift.DIAMOND);
        // The store answers the diamond mini pack as paid; Buy continues the run and the bought
        // gems go on the continue, leaving 0.
        Billing.Store.AnswerPaidForTest(StringHelper.listPackageIdConsumable[pack.packageStringIndex]);
        session.Run("click Buy");
        Assert.False(ContinueShown);
        Assert.False(Ship.stateParameterShip.isDie);
        Assert.Equal(0, Profile.dataPlayer.diamond);

        session.Run("release", "touch 540 1500", "wait 3");
        Crash(session);
        WithAds(true, () => session.Run("click Video", "frames 2"));
        Assert.False(ContinueShown);
        Assert.False(Ship.stateParameterShip.isDie);

        session.Run("release", "touch 540 1500", "wait 3");
        Crash(session);
        // Over these continues the shown price goes from 5 to 10 to 20.
        Assert.Contains("UI/Continue/Gem/Price: 20", session.Run("show"));
        string screen = null;
        // With ads off, the video only shows a message and the ship stays dead.
        WithAds(false, () => screen = session.Run("click Video", "frames 2", "show"));
        Assert.Contains("暂无广告", screen);
        Assert.True(Ship.stateParameterShip.isDie);
        // Opening and closing the buy popup sets the countdown back to 5, and six more seconds end
        // the game in the menu at normal time.
        session.Run("wait 3", "click Gem", "click Close", "frames 1");
        Assert.Equal("5", Countdown);
        session.Run("wait 6");
        Assert.Equal("00 MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void InTheTutorialRunTheFreeContinueCostsNoGems()
    {
        using GameSession session = StartRun(5, 5, () =>
        {
            PlayerPrefs.SetInt("KEY_FIRST_TIME_TUTORIAL", 1);
            MainMenuTutorialManager.TutorialProcess = (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY;
        });
        Crash(session);
        session.Run("click btn_Free");
        Assert.False(ContinueShown);
        Assert.False(Ship.stateParameterShip.isDie);
        Assert.Equal(5, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.DIAMOND));
    }

    [Fact]
    public void GameOverCountsTheRunIntoTheProfileAndContinueShowsTheMenuWithTheNewTotals()
    {
        using GameSession session = StartRun(5, 20, () =>
        {
            // Brings the player to level 5 one level-up at a time, then to one exp short of the
            // next level.
            while (Profile.dataPlayer.level < 5)
            {
                Profile.UpdateExp(DataController.instance.GetExpRequireToLevelUp() - Profile.dataPlayer.exp);
            }
            Profile.UpdateExp(DataController.instance.GetExpRequireToLevelUp() - 1);
        });
        Crash(session);
        session.Run("click Gem", "release", "touch 540 1500", "wait 5");
        Crash(session);
        session.Run("wait 1", "click End", "frames 2");

        ResultCollection result = ResultCollection.Instance;
        int rivals = RivalSpawner.Instance.listRivalPass.Count;
        // The run's exp plus a bonus for each rival passed. The profile was one short of the
        // requirement, so one level-up leaves exp - 1: 40 gained reads as 39 at level 6.
        int exp = result.exp + rivals * Profile.levelBossData.expRivalPass;
        Assert.True(rivals > 0 && result.coin > 0 && exp > 1);
        string screen = session.Run("show");
        Assert.Contains(Results + "Process/txtCoin: " + result.coin, screen);
        Assert.Contains(Results + "Process/txtGem: " + result.gem, screen);
        Assert.Contains(Results + "Process/Rival/Name: " + RivalSpawner.Instance.listRivalPass[0].Name, screen);
        Assert.Contains("TopBar/Coin: " + result.coin, screen);
        Assert.Contains("TopBar/Gem: " + result.gem, screen);

        // Skip applies the exp and the level-up at once.
        screen = session.Run("wait 1", "click Skip", "frames 1", "show");
        Assert.Equal(6, Profile.dataPlayer.level);
        Assert.Equal(exp - 1, Profile.dataPlayer.exp);
        Assert.Contains(Results + "Process/txtLevel: 6", screen);

        screen = session.Run("wait 3", "show");
        Assert.Contains(Results + "Stats/txtRep: " + result.rep, screen);
        Assert.Contains(Results + "Stats/txtDistance: " + result.distance, screen);
        Assert.Contains(Results + "Stats/txtDamage: " + result.damage, screen);
        Assert.Contains(Results + "Stats/txtBonus: " + result.bonus, screen);
        Assert.Contains(Results + "Stats/Boss/Score: " + Profile.dataPlayer.listRivalData[0].Score, screen);

        // The piggy percent must have grown past the value remembered before the run and is shown
        // rounded down.
        float piggy = DataController.instance.PiggyProfile.CurrentPercentToReward;
        Assert.True(piggy > Singleton<PiggyController>.Instance.rememberValuPercent);
        Assert.Contains(Results + "Stats/Piggy/txtPercent: " + Mathf.FloorToInt(piggy) + "%", session.Run("click Continue", "wait 2", "show"));

        // The second Continue closes the results, and the top bar shows the new level and coins.
        screen = session.Run("click Continue", "frames 2", "show");
        Assert.DoesNotContain("GameOverController(Clone)/", screen);
        Assert.Contains("TopBar/Level: 6", screen);
        Assert.Contains("TopBar/Coin: " + Profile.dataPlayer.coin, screen);
    }

    [Fact]
    public void BeatingTheBossWinsTheRunAndTheResultsMarkTheLevelComplete()
    {
        using GameSession session = StartRun(0, 5);
        Play.spawnEnemyController.SpawnBoss();
        // Waits up to ten seconds for the boss to arrive.
        for (int i = 0; i < 10 && Play.bossController == null; i++)
        {
            session.Run("wait 1");
        }
        AbsEnemyController boss = Assert.IsAssignableFrom<AbsBossController>(Play.bossController);
        Assert.True(ResultCollection.Instance.meetBoss);

        session.Run("wait 2");
        // A hit equal to the boss's hp wins the run at once without the ship dying.
        boss.HP(boss.infoParameter.hp);
        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
        Assert.True(Ship.stateParameterShip.isWin);
        Assert.False(Ship.stateParameterShip.isDie);

        session.Run("wait 5");
        Assert.Equal("00 MainMenu", SceneManager.GetActiveScene().name);
        string screen = session.Run("click Skip", "wait 2", "show");
        Assert.Contains(Results + "Stats/Boss/Score: " + Profile.dataPlayer.listRivalData[0].Score, screen);
        Assert.Contains(Results + "Stats/Boss/Complete: Level complete", screen);

        // Kept before the Continue clicks so the rewards are checked against the boss just beaten.
        LevelBossData beaten = Profile.levelBossData;
        long coin = Profile.dataPlayer.coin;
        int gem = Profile.dataPlayer.diamond;
        screen = session.Run("click Continue", "wait 2", "click Continue", "frames 2", "show");
        Assert.Contains("EndGameGiftController(Clone)/txtNameBoss: " + beaten.nameBoss, screen);
        Assert.Equal(coin + beaten.coinReward, Profile.dataPlayer.coin);
        Assert.Equal(gem + beaten.gemReward, Profile.dataPlayer.diamond);
        // After the gift, the saved boss level is 1 and rival 0 is marked as the boss, with a
        // score equal to the current levelBossData's bossScore.
        Assert.Equal(1, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS));
        Assert.True(PlayerPrefManager.IsRivaBoss(0));
        Assert.Equal(Profile.levelBossData.bossScore, PlayerPrefManager.GetRivalScore(0));
    }
}
