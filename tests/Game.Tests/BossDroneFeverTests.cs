/*
 * Plays scripted runs through a GameSession, whose Run takes text commands (touch, drag, release,
 * wait, frames, call) and returns their output. It checks drones, bosses, lane rockets and both
 * fever levels against live game state, HUD objects found by path and the bullets in the scene.
 * StartRun writes a profile change to PlayerPrefs, restarts, seeds Random and presses Play with
 * the finger already down; DragTo and PickUp then steer the ship by world x. Play and Ship read
 * the ScenePlayController singleton on every access, so they only mean something once StartRun has
 * loaded a run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Drones, bosses and fever levels in the play scene, from the lobby's Play button on.
/// </summary>
public class BossDroneFeverTests
{
    private static ScenePlayController Play => ScenePlayController.instance;
    private static AbsVehicleController Ship => Play.shipController;

    /// <summary>
    /// Maps a world x to the screen x of a drag at height 1500. The visible world width is 2 ×
    /// orthographicSize × aspect, and the offset is divided by sensitivity, so the formula assumes
    /// the ship moves sensitivity times the finger's offset from the screen centre. Example: width
    /// 1080, size 5, aspect 0.5625 (5.625 units wide), sensitivity 1 and x 1.4 give 1080 × (0.5 +
    /// 0.249) ≈ 809. InvariantCulture keeps the decimal point a dot in the command.
    /// </summary>
    internal static string DragTo(float x)
    {
        Camera cam = Play.cameraFollow;
        float sensitivity = DataController.instance.UserProfile.dataPlayer.sensitivity;
        float screenX = Screen.width * (0.5f + x / sensitivity / (2 * cam.orthographicSize * cam.aspect));
        return "drag " + screenX.ToString(CultureInfo.InvariantCulture) + " 1500";
    }

    /// <summary>
    /// A run started with the finger down, on a profile that the save step changed first.
    /// </summary>
    private static GameSession StartRun(Action save)
    {
        // The save step runs between Start and Restart, and its prefs are flushed before the
        // restart, so the restarted game reads them when it loads.
        GameSession session = new GameSession();
        session.Start();
        save();
        PlayerPrefs.Save();
        session.Restart();
        // Seeding just before Play gives each test the same spawns on every run.
        UnityEngine.Random.InitState(7);
        // Five frames let the play scene come up before the finger goes down at (540, 1500), the
        // height every DragTo drag keeps.
        session.Run("call LobbyScreenUIController.OnClickButtonPlay", "frames 5", "touch 540 1500");
        return session;
    }

    /// <summary>
    /// Drops a pick-up above the ship and steers under it until the ship takes it.
    /// </summary>
    private static void PickUp(GameSession session, IdItemInGame id, Func<bool> taken)
    {
        // The pick-up appears 3 units above the ship. Each pass re-aims one drag at its current x,
        // for at most 300 drags, and taken is checked before every drag, so a predicate with side
        // effects (as in the fever test) sees the state before each step. If the ship never takes
        // it, the assert after the loop fails the test.
        AbsItemInGame item = Play.itemController.Spawn(id, Ship.transform.position + Vector3.up * 3, null);
        for (int i = 0; i < 300 && !taken(); i++)
        {
            session.Run(DragTo(item.transform.position.x));
        }
        Assert.True(taken());
    }

    /// <summary>
    /// GameObject.Find only finds active objects, so this tells whether a HUD element is showing.
    /// </summary>
    private static bool Active(string path) => GameObject.Find(path) != null;

    /// <summary>
    /// Active enemy bullets anywhere in the scene; the boss tests count all of them as the boss's
    /// and tell rockets from machine-gun bullets by the RocketDFA type.
    /// </summary>
    private static List<UbhBulletEnemy> BossBullets() =>
        UnityEngine.Object.FindObjectsOfType<UbhBulletEnemy>().Where(b => b.gameObject.activeInHierarchy).ToList();

    [Theory]
    [InlineData(IdDrone.DRONE_FREEZE)]
    [InlineData(IdDrone.DRONE_HOMING)]
    [InlineData(IdDrone.DRONE_SAW)]
    public void ADronePickUpFliesTheOwnedDroneInAFreeSlotForItsTimeWithItsHudSlot(IdDrone id)
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetQuantityDrone((int)id, 1));
        // Five seconds in, before any pick-up, drone slot 0 of the HUD must still be hidden.
        session.Run("wait 5");
        Assert.False(Active("UI/Drone/0"));

        PickUp(session, IdItemInGame.DRONE, () => Play.listDroneController.Count == 1);
        BaseDroneController drone = Play.listDroneController[0];
        Assert.Equal((int)id, drone.id);
        Assert.Equal(1, Ship.publicInfo.GetDroneNumber());
        Assert.True(Active("UI/Drone/0"));
        // The slot's time bar must drain during one second by at least 0.05 of a full bar, yet not
        // empty: a fill of 0.9 must land between 0.01 and 0.85.
        Image time = GameObject.Find("UI/Drone/0/iTimeDrones").GetComponent<Image>();
        float fill = time.fillAmount;
        session.Run("wait 1");
        Assert.InRange(time.fillAmount, 0.01f, fill - 0.05f);

        switch (id)
        {
            case IdDrone.DRONE_FREEZE:
                // With a precision of 1, xUnit rounds both speeds to one decimal before comparing
                // them.
                Assert.Equal(DataController.instance.dataInput.speedWithDroneFreeze, Play.gameSpeedWithFreezeDrone, 1);
                break;
            case IdDrone.DRONE_HOMING:
                DroneBullet bullet = null;
                // Polls up to 120 single frames for the first active drone bullet.
                for (int i = 0; i < 120 && bullet == null; i++)
                {
                    session.Run("frames 1");
                    bullet = UnityEngine.Object.FindObjectsOfType<DroneBullet>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
                }
                Assert.Equal(drone.inforParameterDrone.damage, bullet.damage);
                // Homing is shown by the bullet getting closer to the nearest enemy within five
                // frames, or by its having gone inactive by then.
                Transform target = Play.GetNearestEnemy(bullet.transform);
                float distance = Vector2.Distance(bullet.transform.position, target.position);
                session.Run("frames 5");
                Assert.True(!bullet.gameObject.activeSelf || Vector2.Distance(bullet.transform.position, target.position) < distance);
                break;
            case IdDrone.DRONE_SAW:
                // The saw must circle 1.6 units from the ship (to one decimal), and an enemy of id
                // 1 spawned right on it must be dead within two frames.
                Assert.Equal(1.6f, Vector2.Distance(drone.transform.position, Ship.transform.position), 1);
                AbsEnemyController enemy = Play.spawnEnemyController.SpawnEnemy(1, drone.transform.position);
                session.Run("frames 2");
                Assert.True(enemy.stateParameter.isDie);
                break;
        }

        // Time left is the bar's fill times the drone's lifetime: with fill 0.8 and timeToDie 10
        // that is 8 s, so after waiting 7.5 s the drone still flies and 1 s later it must be gone.
        // The HUD slot, the ship's drone count and the game speed must then all be back at their
        // rest values, the speed check holding for every drone type.
        float left = time.fillAmount * drone.inforParameterDrone.timeToDie;
        session.Run("wait " + (left - 0.5f).ToString(CultureInfo.InvariantCulture));
        Assert.Single(Play.listDroneController);
        session.Run("wait 1");
        Assert.Empty(Play.listDroneController);
        Assert.False(drone.gameObject.activeSelf);
        Assert.Equal(0, Ship.publicInfo.GetDroneNumber());
        Assert.False(Active("UI/Drone/0"));
        Assert.Equal(1f, Play.gameSpeedWithFreezeDrone);
    }

    [Fact]
    public void ADronePickUpWithNoDroneOwnedFliesNothing()
    {
        using GameSession session = StartRun(() => { });
        // With no drone owned, the item must still go away without "Error" in any command's
        // output, and no drone may appear.
        session.Run("wait 5");

        AbsItemInGame item = Play.itemController.Spawn(IdItemInGame.DRONE, Ship.transform.position + Vector3.up * 3, null);
        string output = "";
        for (int i = 0; i < 300 && item.gameObject.activeSelf; i++)
        {
            output += session.Run(DragTo(item.transform.position.x));
        }

        Assert.DoesNotContain("Error", output);
        Assert.Empty(Play.listDroneController);
        Assert.Equal(0, Ship.publicInfo.GetDroneNumber());
    }

    [Fact]
    public void TheBossComesAtTheLevelScoreAttacksByItsPatternsAndDiesToTheGuns()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetLevelArmorVehicle(10, 15));
        // Waits in whole seconds, up to 200, for the boss warning; the score must have reached the
        // profile's boss score by then, though the boss itself is not spawned yet.
        int bossScore = DataController.instance.UserProfile.levelBossData.bossScore;
        for (int i = 0; i < 200 && !Active("UI/WarningBoss"); i++)
        {
            session.Run("wait 1");
        }
        Assert.True(Active("UI/WarningBoss"));
        Assert.True(ResultCollection.Instance.rep >= bossScore);
        Assert.Null(Play.bossController);

        session.Run("wait 3");
        // Three seconds later the boss exists; Assert.IsType needs its exact type, not a subclass.
        AbsBossHController boss = Assert.IsType<AbsBossHController>(Play.bossController);
        Assert.True(ResultCollection.Instance.meetBoss);
        float hpShip = Ship.infoParameterShip.hpCurrent;
        bool machineGun = false, rocket = false, laneWarning = false;
        TypePattern pattern = boss.typePattern;
        // Plays up to 3600 single frames while the boss lives, noting whether machine-gun bullets,
        // rockets and lane warnings each show up, and requiring the pattern never to step back to
        // an earlier TypePattern value.
        for (int i = 0; i < 60 * 60 && Play.bossController != null; i++)
        {
            session.Run("frames 1");
            List<UbhBulletEnemy> bullets = BossBullets();
            machineGun |= bullets.Any(b => !(b is RocketDFA));
            rocket |= bullets.Any(b => b is RocketDFA);
            laneWarning |= UnityEngine.Object.FindObjectsOfType<WarningMissileBoss>().Any(w => w.gameObject.activeInHierarchy);
            Assert.True(boss.typePattern >= pattern);
            pattern = boss.typePattern;
        }

        // The boss must have used all three attacks, ended on Pattern2, hurt the ship and died,
        // with the run counted as a win.
        Assert.True(machineGun && rocket && laneWarning);
        Assert.Equal(TypePattern.Pattern2, pattern);
        Assert.True(Ship.infoParameterShip.hpCurrent < hpShip);
        Assert.Null(Play.bossController);
        Assert.False(boss.gameObject.activeSelf);
        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
        Assert.True(Ship.stateParameterShip.isWin);
    }

    [Fact]
    public void TheDroneBossFiresBurstsSizedByThePatternItsHpHasReached()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 1));
        // LEVEL_BOSS 1 is saved before the run, the boss is called in by hand after 3 s, and 6 s
        // more let it arrive before its shots are timed.
        session.Run("wait 3", "call SpawnEnemyController.SpawnBoss", "wait 6");
        AbsBossController boss = Assert.IsType<AbsBossController>(Play.bossController);
        DataBossState data = boss.dataBossMove;

        // Each bullet is logged once, in the frame it first shows, with the time (each frame
        // counted as 1/60 s), its damage and its x relative to the boss. live is rebuilt every
        // frame, so a pooled bullet fired again later is logged again.
        var shots = new List<(float time, float damage, float x)>();
        var live = new HashSet<UbhBulletEnemy>();
        float time = 0;
        for (int i = 0; i < 60 * 60 && Play.bossController != null; i++)
        {
            session.Run("frames 1");
            time += 1f / 60;
            List<UbhBulletEnemy> bullets = BossBullets();
            foreach (UbhBulletEnemy bullet in bullets.Where(b => !live.Contains(b)))
            {
                shots.Add((time, bullet.damage, bullet.transform.position.x - boss.transform.position.x));
            }
            live = new HashSet<UbhBulletEnemy>(bullets);
        }

        Assert.True(ResultCollection.Instance.hasDefeatedBoss);
        var bursts = new List<List<(float time, float damage, float x)>>();
        // A shot more than 0.5 s after the previous one opens a new burst: shots at 1.00, 1.02 and
        // 1.05 s and then one at 2.00 s make two bursts.
        foreach (var shot in shots)
        {
            if (bursts.Count == 0 || shot.time - bursts[^1][^1].time > 0.5f)
            {
                bursts.Add(new List<(float time, float damage, float x)>());
            }
            bursts[^1].Add(shot);
        }
        // For Pattern1 then Pattern2, finds the first burst after the last match that has 2 ×
        // numberBulletInOneWay bullets, all with the pattern's damage and half of them left of the
        // boss; with 3 per way that is 6 bullets, 3 at negative x. FindIndex gives -1 when nothing
        // matches, so next > full both requires a match and puts Pattern2's burst after
        // Pattern1's.
        int full = -1;
        foreach (TypePattern pattern in new[] { TypePattern.Pattern1, TypePattern.Pattern2 })
        {
            InfoPattern info = data.listPattern[pattern];
            int next = bursts.FindIndex(full + 1, b => b.Count == 2 * info.numberBulletInOneWay
                && b.All(s => s.damage == info.damage) && b.Count(s => s.x < 0) == info.numberBulletInOneWay);
            Assert.True(next > full);
            full = next;
        }
        // The gap between the first shots of the first two bursts must equal Pattern1's fireRate
        // to one decimal, so those two bursts are taken to be Pattern1's.
        Assert.Equal(data.listPattern[TypePattern.Pattern1].fireRate, bursts[1][0].time - bursts[0][0].time, 1);
    }

    [Fact]
    public void AFeverPickUpStartsTheBonusLevelThePlayerLevelAllowsClearsTheRoadAndEndsBackOnIt()
    {
        using GameSession session = StartRun(() =>
        {
            // Player level 40 is above the 33 of the last test, where a fever pick-up never starts
            // fever 2.
            PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 40);
            PlayerPrefManager.SetLevelPickUP(PickUpCollection.PIRATE, 5);
        });
        session.Run("wait 5");
        Assert.NotEmpty(Play.listEnemyController);

        int items = 0;
        // The predicate counts active items on every step until fever 1 starts, so items holds the
        // count from just before it.
        PickUp(session, IdItemInGame.FEVER, () =>
        {
            bool fever = Ship.stateParameterShip.isFever1;
            if (!fever) items = Play.listItem.Count(x => x.gameObject.activeSelf);
            return fever;
        });
        // Starting fever 1 must clear every enemy, remove some items and show the CloudManager
        // bonus level; 4 s later the only enemies are BOX_FEVER_1 ones.
        Assert.Empty(Play.listEnemyController);
        Assert.True(Play.listItem.Count(x => x.gameObject.activeSelf) < items);
        Assert.IsType<CloudManager>(Play.bonusController);
        Assert.True(Play.bonusController.gameObject.activeSelf);
        session.Run("wait 4");
        Assert.Contains(Play.listEnemyController, e => e.id == (int)IdEnemy.BOX_FEVER_1);
        Assert.DoesNotContain(Play.listEnemyController, e => e.id != (int)IdEnemy.BOX_FEVER_1);

        // Waits up to 3600 frames for fever 1 to end, then half a second, when each ScrollItem of
        // the bonus level must sit between z 1 and DataCf.ZPositionBonusBegin. Three seconds later
        // the bonus level is hidden, the camera is orthographic again and other enemies are back.
        for (int i = 0; i < 60 * 60 && Ship.stateParameterShip.isFever1; i++)
        {
            session.Run("frames 1");
        }
        session.Run("wait 0.5");
        Assert.All(Play.bonusController.GetComponentsInChildren<ScrollItem>(), c => Assert.InRange(c.transform.position.z, 1f, DataCf.ZPositionBonusBegin));
        session.Run("wait 3");
        Assert.False(Ship.stateParameterShip.isFever1);
        Assert.False(Play.bonusController.gameObject.activeSelf);
        Assert.True(Play.cameraFollow.orthographic);
        Assert.Contains(Play.listEnemyController, e => e.id != (int)IdEnemy.BOX_FEVER_1);

        // The next fever pick-up must give fever 2; 3.5 s later the finger is lifted, and the
        // dragon and its laser must be showing.
        PickUp(session, IdItemInGame.FEVER, () => Ship.stateParameterShip.isFever2);
        DragonFever2Controller dragon = Ship.dragonFever2Controller;
        session.Run("wait 3.5", "release");
        Assert.True(dragon.gameObject.activeSelf);
        Assert.True(dragon.lazerDragon.gameObject.activeSelf);
        AbsEnemyController plane = null;
        // The laser's bounds are read once; the loop takes the first BOX_FEVER_2 enemy whose x is
        // less than 0.5 past the laser's right edge, and 90 frames later that enemy must be dead.
        Bounds laser = dragon.lazerDragon.GetComponent<Collider2D>().bounds;
        for (int i = 0; i < 3000 && plane == null; i++)
        {
            plane = Play.listEnemyController.FirstOrDefault(e => e.id == (int)IdEnemy.BOX_FEVER_2 && e.mTrans.position.x < laser.max.x + 0.5f);
            session.Run("frames 1");
        }
        session.Run("frames 90");
        Assert.True(plane.stateParameter.isDie);

        // Touching again and waiting the full fever-2 time must end fever 2, and 4 s after that
        // the dragon is hidden and other enemies are back.
        session.Run("touch 540 1500", "wait " + Ship.infoParameterShip.maxTimeFever2);
        Assert.False(Ship.stateParameterShip.isFever2);
        session.Run("wait 4");
        Assert.False(dragon.gameObject.activeSelf);
        Assert.Contains(Play.listEnemyController, e => e.id != (int)IdEnemy.BOX_FEVER_2);
    }

    [Fact]
    public void ALaneRocketHitsAShipRightOnTheLaneCentre()
    {
        using GameSession session = StartRun(() => { });
        session.Run("wait 1");
        // After 1 s the ship must sit exactly on the centre x of the lane GetIndexLane gives for
        // it; hp and armour are summed because a hit may take from either.
        Lane lane = (Lane)Play.laneRacingController.GetIndexLane(Ship.transform.position.x);
        Assert.Equal(Play.laneRacingController.GetPosLane(lane).x, Ship.transform.position.x);
        float hp = Ship.infoParameterShip.hpCurrent + Ship.infoParameterShip.amor;

        // Pool entry 10 is used as a WarningMissileBoss, set up on the ship's own lane and placed
        // 1 unit above the ship. Within a second the total of hp and armour must drop by exactly
        // 10, the third value passed to SetUpParameter.
        WarningMissileBoss warning = Play.poolManager.SpawnGameObj(10).GetComponent<WarningMissileBoss>();
        warning.gameObject.SetActive(true);
        warning.SetUpParameter(lane, 0.5f, 10, null);
        warning.Init(Ship.transform.position + Vector3.up);
        session.Run("wait 1");
        Assert.Equal(hp - 10, Ship.infoParameterShip.hpCurrent + Ship.infoParameterShip.amor);
    }

    [Fact]
    public void BelowTheLevelThatUnlocksFever2EachFeverPickUpStartsFever1()
    {
        using GameSession session = StartRun(() => PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 33));
        // Each of two pick-ups must start fever 1. The predicate also accepts fever 2, so a wrong
        // fever ends the steering and fails the assert after it. Waiting maxTimeFever1 + 3 s must
        // end the fever before the next pick-up.
        session.Run("wait 5");
        for (int i = 0; i < 2; i++)
        {
            PickUp(session, IdItemInGame.FEVER, () => Ship.stateParameterShip.isFever1 || Ship.stateParameterShip.isFever2);
            Assert.True(Ship.stateParameterShip.isFever1);
            session.Run("wait " + (Ship.infoParameterShip.maxTimeFever1 + 3));
            Assert.False(Ship.stateParameterShip.isFever1 || Ship.stateParameterShip.isFever2);
        }
        // The fever-2 dragon must never have come out.
        Assert.False(Ship.dragonFever2Controller.gameObject.activeSelf);
    }
}
