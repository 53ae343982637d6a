/*
 * Drives whole runs through a GameSession and checks rules of play against the live scene
 * singletons. StartRun writes the profile values a test needs, restarts the session so they are
 * read back, and starts a run from the lobby. PickUp then spawns items and steers the ship onto
 * them. The assertions read the play controller's lists, the ship's state flags and the camera, so
 * every test needs the play scene loaded first.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Rules of the run that the job tests do not reach: drone placement and after-effects, magnet
/// pull, the zoom seen by reused items, fever clean-up, the boss win and skipping the result.
/// </summary>
public class PlayRulesTests
{
    private static ScenePlayController Play => ScenePlayController.instance;
    private static AbsVehicleController Ship => Play.shipController;

    /// <summary>
    /// Builds the drag command with a helper defined elsewhere, so steering here follows its rules.
    /// </summary>
    private static string DragTo(float x) => BossDroneFeverTests.DragTo(x);

    private static GameSession StartRun(Action save)
    {
        // The saved values are flushed and the session restarted so the profile is loaded from
        // what the callback just wrote.
        GameSession session = new GameSession();
        session.Start();
        save();
        PlayerPrefs.Save();
        session.Restart();
        // Unity's random generator is seeded after the restart so the run that follows begins from
        // the same random state each time.
        UnityEngine.Random.InitState(7);
        // The run starts from the Play button with one touch, then five seconds of play.
        session.Run("call LobbyScreenUIController.OnClickButtonPlay", "frames 5", "touch 540 1500", "wait 5");
        return session;
    }

    /// <summary>
    /// Drops pick-ups above the middle of the road and steers under them until the ship takes one.
    /// </summary>
    private static void PickUp(GameSession session, IdItemInGame id, Func<bool> taken)
    {
        // At most five items are spawned, each three units above the ship at x 0; a new one is
        // tried only when the last left play without being taken.
        for (int n = 0; n < 5 && !taken(); n++)
        {
            AbsItemInGame item = Play.itemController.Spawn(id, new Vector3(0, Ship.transform.position.y + 3, 0), null);
            // Each step drags toward the item's current x, for at most 300 steps, and stops early
            // once the item is taken or no longer active.
            for (int i = 0; i < 300 && !taken() && item.gameObject.activeSelf; i++)
            {
                session.Run(DragTo(item.transform.position.x));
            }
        }
        Assert.True(taken());
    }

    [Fact]
    public void TwoSawDronesCircleTheShipOnOppositeSides()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetQuantityDrone((int)IdDrone.DRONE_SAW, 1));
        // The profile holds one saw drone before the run, and each DRONE pick-up must add one
        // drone to the list.
        PickUp(session, IdItemInGame.DRONE, () => Play.listDroneController.Count == 1);
        PickUp(session, IdItemInGame.DRONE, () => Play.listDroneController.Count == 2);

        // For ten frames the two drones must stay 3.2 apart to one decimal place, about 3.15 to
        // 3.25, as two points opposite each other on one circle stay at a fixed distance.
        for (int i = 0; i < 10; i++)
        {
            session.Run("frames 1");
            Vector2 a = Play.listDroneController[0].transform.position;
            Vector2 b = Play.listDroneController[1].transform.position;
            Assert.Equal(3.2f, Vector2.Distance(a, b), 1);
        }
    }

    [Fact]
    public void AHomingDroneFiresOnAfterAVolleyFoundNoBullet()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetQuantityDrone((int)IdDrone.DRONE_HOMING, 1));
        PickUp(session, IdItemInGame.DRONE, () => Play.listDroneController.Count == 1);
        HomingDroneBulletWave gun = Play.listDroneController[0].GetComponentInChildren<HomingDroneBulletWave>();
        // A weapon the resource has no bullet for: the pool hands out none.
        gun.idWeapon = (IdWeapon)(-1);
        // One second lets the drone try a volley with no bullet before the real weapon is put
        // back.
        session.Run("wait 1");
        gun.idWeapon = IdWeapon.HOMING_ROCKET_DRONE;
        bool fired = false;
        // The gun must still fire within 120 frames once its weapon has bullets again.
        for (int i = 0; i < 120 && !fired; i++)
        {
            session.Run("frames 1");
            fired = UnityEngine.Object.FindObjectsOfType<DroneBullet>().Any(b => b.gameObject.activeInHierarchy);
        }
        Assert.True(fired);
    }

    [Fact]
    public void AFreezeDroneLeavesTheEnemyRowsSpacedAsBefore()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetQuantityDrone((int)IdDrone.DRONE_FREEZE, 1));
        DataBlockManager blocks = Play.spawnEnemyController.dataBlockManager;
        // The row spacing with no drone, which must come back after the freeze.
        float spacing = blocks.GetDistance(1);

        PickUp(session, IdItemInGame.DRONE, () => Play.listDroneController.Count == 1);
        Assert.True(blocks.GetDistance(1) > spacing);
        // Waits up to 120 seconds for the drone to leave; the spacing must then match the first
        // value to four decimal places.
        for (int i = 0; i < 120 && Play.listDroneController.Count > 0; i++)
        {
            session.Run("wait 1");
        }
        Assert.Empty(Play.listDroneController);
        Assert.Equal(spacing, blocks.GetDistance(1), 4);
    }

    [Fact]
    public void AMagnetPullsItemsOnEitherSideTowardTheShip()
    {
        using GameSession session = StartRun(() => { });
        PickUp(session, IdItemInGame.MAGNET, () => Ship.stateParameterShip.isMagnetting);

        // Coins start 20 units left, then 20 units right of the ship at its height; ten frames
        // later each must be more than one unit closer.
        foreach (float side in new[] { -1f, 1f })
        {
            AbsItemInGame coin = Play.itemController.Spawn(IdItemInGame.MONEY, Ship.transform.position + new Vector3(side * 20, 0, 0), null);
            float gap = Mathf.Abs(coin.transform.position.x - Ship.transform.position.x);
            session.Run("frames 10");
            Assert.True(Mathf.Abs(coin.transform.position.x - Ship.transform.position.x) < gap - 1);
        }
    }

    [Fact]
    public void KillingTheBossWinsTheRunAndGoesBackToTheMenu()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 1));
        session.Run("call SpawnEnemyController.SpawnBoss", "wait 6");
        AbsBossController boss = Assert.IsAssignableFrom<AbsBossController>(Play.bossController);

        // A hit of one more than the maximum HP ends the fight whatever HP is left, and the win
        // flag is set within the same call, before any frame runs.
        boss.HP(boss.infoParameter.hpMax + 1);
        Assert.True(Ship.stateParameterShip.isWin);
        session.Run("wait 5");
        Assert.Equal("00 MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
    }

    [Fact]
    public void SkippingTheResultScreenKeepsAllTheRunsExp()
    {
        using GameSession session = new GameSession();
        session.Start();
        session.Run("back");
        UserProfileController profile = DataController.instance.UserProfile;
        int exp = profile.dataPlayer.exp;
        // One exp short of the requirement, so the level must stay put: a requirement of 100 with
        // 30 held gives 69 gained and a total of 99.
        int gained = DataController.instance.GetExpRequireToLevelUp() - exp - 1;
        // With no rivals passed, only the exp set here goes into the result.
        RivalSpawner.Instance.listRivalPass.Clear();
        ResultCollection.Instance.isHasResult = true;
        ResultCollection.Instance.exp = gained;
        SceneManager.LoadScene("00 MainMenu");

        // Skipping must add the exp at once.
        session.Run("frames 2", "call GameOverController.SkipProcess");
        Assert.Equal(exp + gained, profile.dataPlayer.exp);
        // Four seconds on, the level and exp must be unchanged, so the exp is not added a second
        // time after the skip.
        session.Run("wait 4");
        Assert.Equal(1, profile.dataPlayer.level);
        Assert.Equal(exp + gained, profile.dataPlayer.exp);
    }

    [Fact]
    public void EachFeverClearsTheRoadsideLightsAndRunsItsEndHandlersOnce()
    {
        using GameSession session = StartRun(() =>
        {
            PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 40);
            PlayerPrefManager.SetLevelPickUP(PickUpCollection.PIRATE, 5);
        });
        // Handler count on OnEndBonusLevel after the previous round; the first round only records
        // it.
        int handlers = 0;
        for (int round = 0; round < 2; round++)
        {
            // In each round the first FEVER pick-up must give the plain fever and the second the
            // dragon fever, told apart by isFever2.
            foreach (bool dragon in new[] { false, true })
            {
                // Two roadside lights go on the road before each fever, so the fever has something
                // to clear.
                session.Run("call SpawnLight.Spawn", "call SpawnLight.Spawn");
                Assert.True(Play.listLights.Count >= 2);
                PickUp(session, IdItemInGame.FEVER, () => Ship.stateParameterShip.isFever1 || Ship.stateParameterShip.isFever2);
                Assert.Equal(dragon, Ship.stateParameterShip.isFever2);
                Assert.Empty(Play.listLights);
                Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<AbsDecorateController>(), d => d.gameObject.activeInHierarchy && d.transform.parent?.name == "Light");
                // Waits five seconds past maxTimeFever2 so the fever has ended before the next
                // pick-up.
                session.Run("wait " + (Ship.infoParameterShip.maxTimeFever2 + 5));
                Assert.False(Ship.stateParameterShip.isFever1 || Ship.stateParameterShip.isFever2);
            }
            int count = Play.evenGamePlayManager.OnEndBonusLevel.GetInvocationList().Length;
            // A count that grew between rounds would mean the fevers left extra handlers on the
            // event.
            Assert.True(round == 0 || count == handlers);
            handlers = count;
        }
    }

    [Fact]
    public void AReusedItemFollowsTheCameraZoomOutForItsRetireLine()
    {
        using GameSession session = StartRun(() => { });
        // Nitro is taken first; 1.5 seconds later the camera must be at its zoomed-out size.
        PickUp(session, IdItemInGame.BOOSTER_NITRO, () => Ship.stateParameterShip.isBoosting);
        AbsItemInGame item = Play.itemController.Spawn(IdItemInGame.MONEY, new Vector3(0, 3, 0), null);
        // Die returns the coin to the pool, and the next MONEY spawn must hand back the same
        // instance.
        item.Die();
        Assert.Same(item, Play.itemController.Spawn(IdItemInGame.MONEY, new Vector3(20, -3, 0), null));
        session.Run("wait 1.5");
        CameraController cam = Play.cameraController;
        Assert.Equal(cam.sizeCamZoomOut, Play.cameraFollow.orthographicSize, 1);
        Assert.True(cam.sizeCamZoomOut > cam.sizeCamZoomIn + 1);
        // Placed at y = -sizeCamZoomIn - 2.5, past the zoomed-in half-height; the reused item must
        // still be active a frame later.
        item.transform.position = new Vector3(Ship.transform.position.x + 2, -cam.sizeCamZoomIn - 2.5f, 0);
        session.Run("frames 1");
        Assert.True(item.gameObject.activeSelf);
    }

    [Fact]
    public void AnItemPooledDuringTheZoomOutTakesTheNewRetireLineWhenReused()
    {
        using GameSession session = StartRun(() => { });
        // This gem is pooled before the zoom-out starts and reused only after it.
        AbsItemInGame item = Play.itemController.Spawn(IdItemInGame.GEM, new Vector3(0, 3, 0), null);
        item.Die();
        PickUp(session, IdItemInGame.BOOSTER_NITRO, () => Ship.stateParameterShip.isBoosting);
        session.Run("wait 1.5");
        Assert.Same(item, Play.itemController.Spawn(IdItemInGame.GEM, new Vector3(20, -3, 0), null));
        item.transform.position = new Vector3(Ship.transform.position.x + 2, -Play.cameraController.sizeCamZoomIn - 2.5f, 0);
        session.Run("frames 1");
        Assert.True(item.gameObject.activeSelf);
    }

    [Fact]
    public void AnEnemyLeavingTheRoadDoesNotMakeTheNextOneMissItsStep()
    {
        using GameSession session = StartRun(() => { });
        LaneRacingController lanes = Play.laneRacingController;
        SpawnEnemyController spawner = Play.spawnEnemyController;
        // Twenty units below the zoomed-out half-height, well out of view.
        float gone = -Play.cameraController.sizeCamZoomOut - 20;
        AbsEnemyController first = spawner.SpawnEnemy(1, new Vector3(lanes.GetPosLane(Lane.LANE_1).x, 3, 0));
        // Spawned between the other two and already off the road, so it leaves during the first
        // frames.
        spawner.SpawnEnemy(1, new Vector3(lanes.GetPosLane(Lane.LANE_5).x, gone, 0));
        AbsEnemyController next = spawner.SpawnEnemy(1, new Vector3(lanes.GetPosLane(Lane.LANE_5).x, 3, 0));

        session.Run("frames 3");
        Assert.True(first.gameObject.activeSelf && next.gameObject.activeSelf);
        // Both remaining enemies must have stepped alike: their yPosIfNotDelay values match to
        // four decimal places.
        Assert.Equal(first.yPosIfNotDelay, next.yPosIfNotDelay, 4);
    }
}
