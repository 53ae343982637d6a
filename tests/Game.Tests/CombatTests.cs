/*
 * Plays runs through a GameSession, driving the finger with touch, drag and release and time with
 * wait and frames, and checks enemy spawning, guns, kills, pick-ups, damage and HUD text against
 * live game state. StartRun seeds Random, starts the game, lets a set-up step change the loaded
 * profile in memory and presses Play; unlike BossDroneFeverTests nothing is saved or restarted,
 * and the finger only goes down when a test touches. Helpers turn a world x into a drag, steer
 * onto a dropped item or into an enemy, and gather the ship's own bullets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

using Random = UnityEngine.Random;

/// <summary>
/// Enemies, guns and bullets, items and pick-ups of a run, from the lobby's Play button on.
/// </summary>
public class CombatTests
{
    private static ScenePlayController Play => ScenePlayController.instance;
    private static AbsVehicleController Ship => Play.shipController;
    private static LaneRacingController Lanes => Play.laneRacingController;

    /// <summary>
    /// Random is seeded before Start. The set-up step gets DataController's UserProfile after
    /// Start, so it edits the profile the run will use, and five frames then let the play scene
    /// come up.
    /// </summary>
    private static GameSession StartRun(Action<UserProfileController> setUp = null)
    {
        GameSession session = new GameSession();
        Random.InitState(7);
        session.Start();
        setUp?.Invoke(DataController.instance.UserProfile);
        session.Run("call LobbyScreenUIController.OnClickButtonPlay", "frames 5");
        return session;
    }

    /// <summary>
    /// The drag that takes the ship to world x, for a finger that went down mid-screen.
    /// </summary>
    private static string DragTo(float x)
    {
        Camera cam = Play.cameraFollow;
        float sensitivity = DataController.instance.UserProfile.dataPlayer.sensitivity;
        // x 0 maps to half the screen width, where the touch goes down; moving the target by
        // sensitivity visible world widths moves the drag one full screen width.
        float screenX = Screen.width * (0.5f + x / sensitivity / (2 * cam.orthographicSize * cam.aspect));
        return "drag " + screenX.ToString(CultureInfo.InvariantCulture) + " 1500";
    }

    private static void Collect(GameSession session, AbsItemInGame item)
    {
        // Re-aims one drag per pass at the item's current x, for at most 300 drags, until the item
        // goes inactive; it asserts nothing, so callers check the effect.
        for (int i = 0; i < 300 && item.gameObject.activeSelf; i++)
        {
            session.Run(DragTo(item.transform.position.x));
        }
    }

    /// <summary>
    /// Steers into the next enemy that is about to pass beside the ship, until the ship takes a
    /// hit; returns that enemy, and the armour just before the hit.
    /// </summary>
    private static AbsEnemyController CrashIntoAnEnemy(GameSession session, out float armour)
    {
        InfoParameterVehicle info = Ship.infoParameterShip;
        float hp = info.hpCurrent;
        armour = info.amor;
        AbsEnemyController enemy = null;
        // Stops once hp changes or armour falls by more than 1 in one step, so an armour drop of 1
        // or less per step is not taken as a hit. Armour is re-read before each step, which leaves
        // it holding the value from just before the hit. The target is the first enemy 1 to 2.2
        // units ahead; the last one is kept while none is in that band, and with none yet a frame
        // passes. If none ever shows, null comes back after 600 steps.
        for (int i = 0; i < 600 && info.hpCurrent == hp && info.amor >= armour - 1; i++)
        {
            armour = info.amor;
            Vector3 ship = Ship.transform.position;
            enemy = Play.listEnemyController.FirstOrDefault(e => e.transform.position.y - ship.y > 1
                && e.transform.position.y - ship.y < 2.2f) ?? enemy;
            session.Run(enemy != null ? DragTo(enemy.transform.position.x) : "frames 1");
        }
        return enemy;
    }

    private static AbsItemInGame Drop(IdItemInGame id)
    {
        return Play.itemController.Spawn(id, Ship.transform.position + Vector3.up * 3, null);
    }

    private static List<UbhBullet> ShipBullets()
    {
        // The filter drops enemy bullets, leaving only the ship's.
        return UnityEngine.Object.FindObjectsOfType<UbhBullet>()
            .Where(b => b.gameObject.activeInHierarchy && !(b is UbhBulletEnemy)).ToList();
    }

    private static float Angle(Component bullet)
    {
        // Maps the z rotation to -180..180: 350° gives Repeat(530, 360) − 180 = −10, and 10° stays
        // 10.
        return Mathf.Repeat(bullet.transform.rotation.eulerAngles.z + 180, 360) - 180;
    }

    [Fact]
    public void EnemiesComeInFiveLaneRowsFromTheBlocksAtTheirDataAndRivalsAndXpRivalsComeByScore()
    {
        RivalData beaten = null;
        using GameSession session = StartRun(profile =>
        {
            // A rival beaten in an earlier run, saved as the results screen saves it.
            List<RivalData> rivals = profile.dataPlayer.listRivalData;
            // beaten is captured inside the set-up step so the test can later check that the XP
            // rival carries this very object.
            beaten = rivals.Where(r => !r.IsBoss).OrderBy(r => r.Score).First();
            beaten.played = true;
            profile.UpdateRivalData(beaten, rivals.IndexOf(beaten));
        });
        // The rival after score 0 is the next to beat; the XP rival must come before its score and
        // the rival enemy after it.
        RivalData next = RivalSpawner.Instance.GetRival(RivalSpawner.Instance.GetRivalNext(0));
        // The test expects the block's first row, and only it, to be out 0.4 s after the touch.
        session.Run("touch 540 1500", "wait 0.4");

        // matrixEnemy holds the block row by row, five lanes to a row. The sorted lanes of the
        // spawned enemies must be exactly the lanes whose cell is non-zero, and each enemy's id
        // must be its cell's value: a row 1,0,0,7,0 needs an enemy of id 1 in lane 0 and one of id
        // 7 in lane 3.
        List<int> row = Play.spawnEnemyController.dataBlockManager.matrixEnemy.Take(5).ToList();
        List<AbsEnemyController> first = Play.listEnemyController.ToList();
        Assert.Equal(Enumerable.Range(0, 5).Where(lane => row[lane] != 0),
            first.Select(e => Lanes.GetIndexLane(e.transform.position.x)).OrderBy(lane => lane));
        foreach (AbsEnemyController enemy in first)
        {
            int lane = Lanes.GetIndexLane(enemy.transform.position.x);
            Assert.Equal(row[lane], enemy.id);
            // Each enemy must stand on its lane's centre, at most 1 below the spawn line, use the
            // shared DataEnemy found through the id-to-file map, and start at its base hp.
            Assert.Equal(Lanes.GetPosLane(lane).x, enemy.transform.position.x);
            Assert.InRange(enemy.transform.position.y, Lanes.GetYSpawnEnemy() - 1, Lanes.GetYSpawnEnemy());
            Assert.Same(Play.dataResource.listDataEnemies[DataConfigInGame.HASH_ID_ENEMY_TO_FILE_CONFIG[enemy.id]], enemy.dataEnemy);
            Assert.Equal(enemy.dataEnemy.hpBase, enemy.infoParameter.hp);
        }

        // After 4 s more, waits for an enemy high on a side lane (above y 4, |x| over 1) and
        // measures its fall over 30 frames, counted as half a second. With speedMove 4,
        // speedMoveGrowFollowGameSpeed 0.5 and gameSpeed 2 it must fall (4 + 1) × 0.5 = 2.5 units,
        // to two decimals.
        session.Run("wait 4");
        AbsEnemyController side = null;
        for (int i = 0; i < 600 && side == null; i++)
        {
            session.Run("frames 1");
            side = Play.listEnemyController.FirstOrDefault(e => e.transform.position.y > 4 && Mathf.Abs(e.transform.position.x) > 1);
        }
        float y = side.transform.position.y;
        session.Run("frames 30");
        DataEnemy data = side.dataEnemy;
        Assert.Equal((data.speedMove + data.speedMoveGrowFollowGameSpeed * Play.gameSpeed) * 0.5f, y - side.transform.position.y, 2);

        // Each frame logs the enemies that are new since the frame before, with the score at that
        // moment, for up to 3600 frames, stopping once both rival kinds have appeared.
        var appeared = new List<(AbsEnemyController enemy, int score)>();
        List<AbsEnemyController> before = Play.listEnemyController.ToList();
        for (int i = 0; i < 60 * 60 && !(appeared.Any(a => a.enemy.id == 28) && appeared.Any(a => a.enemy.id == 13)); i++)
        {
            session.Run("frames 1");
            appeared.AddRange(Play.listEnemyController.Except(before).Select(e => (e, ResultCollection.Instance.rep)));
            before = Play.listEnemyController.ToList();
        }
        (AbsEnemyController xpRival, int xpScore) = appeared.First(a => a.enemy.id == (int)IdEnemy.ENEMY_RIVAL_XP);
        // The XP rival must carry the beaten rival's own data and appear at a score above the
        // beaten score and no higher than the next rival's. The rival must come after the next
        // rival's score, and by then that rival is in listRivalPass. No mission car may spawn in
        // this stretch.
        Assert.Same(beaten, ((XP_RivalEnemy)xpRival).rivalData);
        Assert.InRange(xpScore, beaten.Score + 1, next.Score);
        Assert.InRange(appeared.First(a => a.enemy.id == (int)IdEnemy.RIVAL).score, next.Score + 1, int.MaxValue);
        Assert.DoesNotContain(appeared, a => a.enemy is CollectItemEnemy);
        Assert.Contains(next, RivalSpawner.Instance.listRivalPass);
    }

    [Theory]
    [InlineData(IndexGunSet.RAPID)]
    [InlineData(IndexGunSet.PIERCING)]
    [InlineData(IndexGunSet.AOE)]
    [InlineData(IndexGunSet.HOMING)]
    public void TheGunsFireWhileTheFingerIsDownAndAKillExplodesCountsForTheJobsAndDropsItems(IndexGunSet gun)
    {
        using GameSession session = StartRun(profile =>
        {
            // The chosen gun set and extra-gun level 1 go to the vehicle in use.
            int vehicle = profile.dataPlayer.idVehicleSelect;
            profile.UpdateIndexGunSet(vehicle, gun);
            profile.UpdateLevelExtraGunVehicle(vehicle, 1);
        });
        InfoParameterVehicle info = Ship.infoParameterShip;
        var kills = new List<AbsEnemyController>();
        var jobs = new List<int>();
        // Kills and job ids are gathered from the game's events for the whole run.
        Play.evenGamePlayManager.OnEnemyDie += (enemy, score) => kills.Add(enemy);
        Play.evenGamePlayManager.UpdateJobData += jobs.Add;
        // Four seconds into firing, bullets are told apart by damage: the main gun shoots
        // straight, the side guns at plus and minus angleSideGun, and no advance-gun bullet is out
        // yet.
        session.Run("touch 540 1500", "wait 4");

        List<UbhBullet> shots = ShipBullets();
        Assert.Contains(shots, b => b.damage == info.damageMainGun && Angle(b) == 0);
        Assert.Contains(shots, b => b.damage == info.damageSideGun && Mathf.Approximately(Angle(b), info.angleSideGun));
        Assert.Contains(shots, b => b.damage == info.damageSideGun && Mathf.Approximately(Angle(b), -info.angleSideGun));
        Assert.DoesNotContain(shots, b => b.damage == info.advanceMainGunDamage);

        // The target is an enemy in the ship's own column, at full hp and below y 9, found within
        // 600 frames.
        AbsEnemyController target = null;
        for (int i = 0; i < 600 && target == null; i++)
        {
            session.Run("frames 1");
            target = Play.listEnemyController.FirstOrDefault(e => e.transform.position.x == Ship.transform.position.x
                && e.infoParameter.hp == e.infoParameter.hpMax && e.transform.position.y < 9);
        }
        float hp = target.infoParameter.hp;
        Vector3 place = target.transform.position;
        int killed = kills.Count;
        // For up to 120 frames until it dies, each drop in hp must be exactly one gun's damage, so
        // two hits landing in one frame would fail. place keeps the position from the frame before
        // the kill. hp keeps the last value seen alive, so hp below hpMax needs at least one hit
        // before the killing one.
        for (int i = 0; i < 120 && !kills.Skip(killed).Contains(target); i++)
        {
            place = target.transform.position;
            session.Run("frames 1");
            if (!kills.Skip(killed).Contains(target) && target.infoParameter.hp < hp)
            {
                Assert.Contains(hp - target.infoParameter.hp, new[] { info.damageMainGun, info.damageSideGun, info.advanceMainGunDamage });
                hp = target.infoParameter.hp;
            }
        }
        Assert.Contains(target, kills.Skip(killed));
        Assert.True(hp < target.infoParameter.hpMax);
        // The explosion must show within 0.5 of where the enemy last stood.
        Assert.Contains(Play.listObjectController, o => o is PS_Enemy && o.gameObject.activeSelf
            && Vector3.Distance(o.transform.position, place) < 0.5f);

        var advance = new HashSet<UbhBullet>();
        var drops = new HashSet<AbsItemInGame>();
        bool turned = false;
        // For up to 1200 frames, until 20 advance bullets are seen, notes each one and whether any
        // turned more than 1° off straight, and gathers the items dropped by enemies.
        for (int i = 0; i < 60 * 20 && advance.Count < 20; i++)
        {
            session.Run("frames 1");
            foreach (UbhBullet bullet in ShipBullets().Where(b => b.damage == info.advanceMainGunDamage))
            {
                advance.Add(bullet);
                turned |= Mathf.Abs(Angle(bullet)) > 1;
            }
            drops.UnionWith(Play.listItem.Where(item => item.enemySpawnThis != null));
        }
        Assert.NotEmpty(advance);
        // Advance bullets are PiercingBullet only for the PIERCING set and turn only for HOMING.
        Assert.All(advance, b => Assert.Equal(gun == IndexGunSet.PIERCING, b is PiercingBullet));
        Assert.Equal(gun == IndexGunSet.HOMING, turned);

        // Each of the two job ids must be posted exactly once per kill, and every dropped item
        // must come from an enemy that was killed.
        Assert.Equal(kills.Count, jobs.Count(j => j == 214));
        Assert.Equal(kills.Count, jobs.Count(j => j == 210));
        Assert.NotEmpty(drops);
        Assert.All(drops, item => Assert.Contains(item.enemySpawnThis, kills));

        // After release the guns must fall silent: polls in steps of 10 frames, up to 1000, until
        // no ship bullet is left, and 60 more frames must then bring none.
        session.Run("release");
        for (int i = 0; i < 100 && ShipBullets().Count > 0; i++)
        {
            session.Run("frames 10");
        }
        session.Run("frames 60");
        Assert.Empty(ShipBullets());
    }

    [Fact]
    public void TheAdvanceGunFiresOnAfterAVolleyFoundNoBulletInThePool()
    {
        using GameSession session = StartRun();
        InfoParameterVehicle info = Ship.infoParameterShip;
        GameObject[] weapons = Play.dataResource.listObjWeapon;
        // The advance gun's prefab slot in the shared weapon list is found through
        // CONVERT_GUN_ADVANCE_TO_BULLET and kept so it can be restored; waiting for the first
        // advance bullet fills the pool with one volley.
        int id = (int)DataConfig.CONVERT_GUN_ADVANCE_TO_BULLET[info.idGunAdvance];
        GameObject prefab = weapons[id];
        session.Run("touch 540 1500");
        for (int i = 0; i < 60 * 30 && !ShipBullets().Any(b => b.damage == info.advanceMainGunDamage); i++)
        {
            session.Run("frames 1");
        }

        // The pool has only the first volley's bullets, all in flight, and no prefab to make more.
        weapons[id] = null;
        session.Run("wait 0.5");
        // The prefab goes back so later volleys can build bullets again; 2 s later the advance gun
        // must be firing, so it did not stop after the volley that found none.
        weapons[id] = prefab;
        session.Run("wait 2");
        Assert.Contains(ShipBullets(), b => b.damage == info.advanceMainGunDamage);
    }

    [Fact]
    public void PickUpsTakeEffectForTheirTimeAndTheHudAndSavedTotalsShowThem()
    {
        using GameSession session = StartRun(profile => profile.UpdateIndexMission(0));
        InfoParameterVehicle info = Ship.infoParameterShip;
        StateParameterVehicle state = Ship.stateParameterShip;
        session.Run("touch 540 1500", "wait 4");

        int bullets = info.GetNumberBullet(0);
        // A power-up adds one bullet to gun 0, and the test takes maxDamage as its length in
        // seconds: with 5 it must still be on at 4 s and off, with the bullet gone, at 5.5 s.
        Collect(session, Drop(IdItemInGame.POWER_UP));
        Assert.Equal(bullets + 1, info.GetNumberBullet(0));
        session.Run("wait " + (info.maxDamage - 1));
        Assert.True(state.isPowerUp);
        session.Run("wait 1.5");
        Assert.False(state.isPowerUp);
        Assert.Equal(bullets, info.GetNumberBullet(0));

        AbsEnemyController missionCar = null;
        // Waits for a CollectItemEnemy above y 6, which must be the mission car.
        for (int i = 0; i < 60 * 60 && missionCar == null; i++)
        {
            session.Run("frames 1");
            missionCar = Play.listEnemyController.FirstOrDefault(e => e is CollectItemEnemy && e.transform.position.y > 6);
        }
        Assert.Equal((int)IdEnemy.ENEMY_MISSION, missionCar.id);
        Collect(session, Drop(IdItemInGame.MAGNET));
        Assert.True(state.isMagnetting);
        int coins = ResultCollection.Instance.coin;
        // A coin on lane 5 at y 2 must be pulled in while the ship sits at the mission car's x,
        // and the coin total must grow by at least 10 × factorCashValue.
        AbsItemInGame coin = Play.itemController.Spawn(IdItemInGame.MONEY, new Vector3(Lanes.GetPosLane(Lane.LANE_5).x, 2, 0), null);
        session.Run(DragTo(missionCar.transform.position.x), "wait 3");
        Assert.False(coin.gameObject.activeSelf);
        Assert.True(ResultCollection.Instance.coin >= coins + 10 * info.factorCashValue);
        int collected = ResultCollection.Instance.itemCollect;
        // Every item the mission car spawned must be collected, shown on the HUD as
        // collected/needed, and already saved to PlayerPrefs.
        Assert.Equal(missionCar.infoParameter.numberItemSpawn, collected);
        Assert.Contains("UI/Mission/txtItemCollect: " + collected + "/" + DataController.instance.GetAmountNeededMissionCollection(),
            session.Run("show"));
        Assert.Equal(collected, PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED));
        // About 3 s of the magnet's time has passed, so this waits out the rest.
        session.Run("wait " + (info.maxTimeMagnet - 3));
        Assert.False(state.isMagnetting);

        Collect(session, Drop(IdItemInGame.DOUBLE_COIN));
        Assert.True(state.is2xCoin);
        // Double coin must raise the bonus while on, end 0.5 s after its time, and then leave the
        // bonus unchanged for a second.
        int bonus = ResultCollection.Instance.bonus;
        session.Run("wait " + (info.maxTimeRepBoost - 1));
        Assert.True(ResultCollection.Instance.bonus > bonus);
        session.Run("wait 1.5");
        Assert.False(state.is2xCoin);
        bonus = ResultCollection.Instance.bonus;
        session.Run("wait 1");
        Assert.Equal(bonus, ResultCollection.Instance.bonus);

        Collect(session, Drop(IdItemInGame.GEM));
        Collect(session, Drop(IdItemInGame.MONEY));
        string screen = session.Run("show");
        // The HUD must show the run's coin and gem totals, and one gem must be worth at least
        // VALUE_GEM.
        Assert.Contains("UI/Info/Coin: " + ResultCollection.Instance.coin, screen);
        Assert.Contains("UI/Info/Gem: " + ResultCollection.Instance.gem, screen);
        Assert.True(ResultCollection.Instance.gem >= GemItem.VALUE_GEM);

        UserProfileController profile = DataController.instance.UserProfile;
        long savedCoins = profile.dataPlayer.coin;
        int savedGems = profile.dataPlayer.diamond;
        // Crashes up to 20 times until the ship dies; the Continue screen must show, and the
        // profile must already hold its earlier coins and diamonds plus this run's coins and gems.
        for (int i = 0; i < 20 && !state.isDie; i++)
        {
            CrashIntoAnEnemy(session, out _);
        }
        Assert.True(state.isDie);
        Assert.True(GameObject.Find("UI/Continue").activeInHierarchy);
        Assert.Equal(savedCoins + ResultCollection.Instance.coin, profile.dataPlayer.coin);
        Assert.Equal(savedGems + ResultCollection.Instance.gem, profile.dataPlayer.diamond);
    }

    [Fact]
    public void EnemyBulletsAndCrashesTakeArmourFirstThenHpAndAnHpPickUpHealsIt()
    {
        using GameSession session = StartRun();
        InfoParameterVehicle info = Ship.infoParameterShip;
        Image hpBar = GameObject.Find("UI/Info/HP").GetComponent<Image>();
        Image armourBar = GameObject.Find("UI/Info/iAmor").GetComponent<Image>();
        session.Run("touch 540 1500", "wait 4");

        // ActiveAmor(100, 3) gives armour before the crash. The armour lost must be the enemy's
        // crashDamage, with 1 of slack for a step's drop; hp must stay full, the bar must match
        // amor / amorMax, and 3 s later the armour must be gone.
        Ship.itemVehicleController.ActiveAmor(100, 3);
        AbsEnemyController enemy = CrashIntoAnEnemy(session, out float armour);
        Assert.InRange(armour - info.amor, enemy.infoParameter.crashDamage, enemy.infoParameter.crashDamage + 1);
        Assert.True(enemy.stateParameter.isDie);
        Assert.Equal(info.hpMax, info.hpCurrent);
        Assert.Equal(info.amor / info.amorMax, armourBar.fillAmount, 2);
        session.Run("wait 3");
        Assert.Equal(0, info.amor);

        // With no armour left, a crash takes exactly crashDamage from hp, and a second later the
        // HP bar matches hpCurrent / hpMax to three decimals.
        enemy = CrashIntoAnEnemy(session, out _);
        Assert.Equal(info.hpMax - enemy.infoParameter.crashDamage, info.hpCurrent);
        session.Run("wait 1");
        Assert.Equal(info.hpCurrent / info.hpMax, hpBar.fillAmount, 3);

        // A shooter in lane 1 fires. hp is read before each frame, so when the bullet goes
        // inactive hp holds the value before its hit, and the loss must equal the shooter's
        // damage.
        AbsEnemyController shooter = Play.spawnEnemyController.SpawnEnemy((int)IdEnemy.ENEMY_SHOOTER, Lanes.GetPosLane(Lane.LANE_1));
        EnemyBullet bullet = null;
        float hp = info.hpCurrent;
        for (int i = 0; i < 300 && (bullet == null || bullet.gameObject.activeSelf); i++)
        {
            hp = info.hpCurrent;
            session.Run("frames 1");
            bullet ??= UnityEngine.Object.FindObjectsOfType<EnemyBullet>().FirstOrDefault(b => b.gameObject.activeInHierarchy);
        }
        Assert.Same(shooter, bullet.enemyController);
        Assert.Equal(hp - shooter.infoParameter.damage, info.hpCurrent);

        hp = info.hpCurrent;
        // Enemies are removed without drops first, so no crash spoils the heal check. A heal is
        // capped at hpMax: hpMax 100, hp 70 and healthPack 50 give 100.
        Play.spawnEnemyController.DeleteEnemyNoItem();
        Collect(session, Play.itemController.Spawn(IdItemInGame.HP, new Vector3(0, Ship.transform.position.y + 3, 0), null));
        Assert.Equal(Mathf.Min(info.hpMax, hp + info.healthPack), info.hpCurrent);
        session.Run("wait 1");
        Assert.Equal(info.hpCurrent / info.hpMax, hpBar.fillAmount, 3);
    }

    [Fact]
    public void EnemyHpIsItsBaseTimesTheStepOfTheDistanceTravelled()
    {
        using GameSession session = StartRun();
        session.Run("touch 540 1500", "wait 4");
        // step is the smallest positive distance key in the enemy's distanceAndHP table; every
        // normal enemy out at the start must have hpBase × distanceAndHP[0].
        DataEnemy data = Play.dataResource.listDataEnemies[DataConfigInGame.HASH_ID_ENEMY_TO_FILE_CONFIG[(int)IdEnemy.ENEMY_NORMAL]];
        int step = data.distanceAndHP.Keys.Where(k => k > 0).Min();
        Assert.All(Play.listEnemyController.Where(e => e.id == (int)IdEnemy.ENEMY_NORMAL),
            e => Assert.Equal(data.hpBase * data.distanceAndHP[0], e.infoParameter.hpMax));

        // Waits in whole seconds, up to 200, until the distance reaches step. The first normal
        // enemy spawned after that must have hpBase times the step's multiplier, capped at
        // hpMultiMax, and full hp: hpBase 10, multiplier 2 and hpMultiMax 3 give 20.
        for (int i = 0; i < 200 && Play.backgroundManager.GetDistance() < step; i++)
        {
            session.Run("wait 1");
        }
        var before = Play.listEnemyController.ToList();
        AbsEnemyController enemy = null;
        for (int i = 0; i < 600 && enemy == null; i++)
        {
            session.Run("frames 1");
            enemy = Play.listEnemyController.Except(before).FirstOrDefault(e => e.id == (int)IdEnemy.ENEMY_NORMAL);
        }
        Assert.Equal(data.hpBase * Mathf.Min(data.distanceAndHP[step], data.hpMultiMax), enemy.infoParameter.hpMax);
        Assert.Equal(enemy.infoParameter.hpMax, enemy.infoParameter.hp);
    }
}
