/*
 * Boss rocket attack that fires a series of lane warnings. Init reads the boss, the ship
 * transform, the lane controller and the rocket pattern from the character, and InitOverride
 * supplies the wave info that Shoot depends on. Each shot plays the launch animation and waits.
 * Then, for each lane in the info's list, it moves to the next gun, plays that gun's effect and
 * starts a delayed coroutine that spawns a pooled missile warning. The warning lane is either
 * taken from the list or chosen by RandomLane.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

public class HeliosRocketWave : UbhBaseShot
{
    public GameObject[] effectGuns;

    [SerializeField] private AnimationClip warning;
    private AbsBossController boss;
    private PatternWithNumberRocket rocketShoot;
    /// <summary>
    /// Taken from the rocket pattern that matches the boss's typePattern; when true, RandomLane
    /// targets the lane the ship is in.
    /// </summary>
    private bool isFollowingPlayer;
    private Transform mTransShip;
    private LaneRacingController laneRacingController;
    private Vector2 tempPosWarning;
    private int indexHeadGunCurrent;
    /// <summary>
    /// Lane of the previous warning, which RandomLane avoids repeating; it starts as OUT_LEFT,
    /// which is not one of the five candidate lanes.
    /// </summary>
    private Lane laneSpawnOld;

    private InfoHeliosRocketWave infoUbh;
    
    private GameObject warningRocket;

    private float timeDelayReality;
    private WarningMissileBoss warningMissileBoss;

    public void InitOverride(InfoHeliosRocketWave info, int indexPosGun, AbsBossHController boss = null)
    {
        this.infoUbh = info;
        this.boss = boss;
    }

    public override void Init(UnityEngine.Object character, int index)
    {
        base.Init(character, index);
        // The character must be an AbsBossController whose dataBossMove is a DataBossHelios, or
        // these casts throw.
        boss = (AbsBossController) character;
        mTransShip = boss.sceneController.shipController.mtrans;
        laneRacingController = boss.sceneController.laneRacingController;
        rocketShoot = ((DataBossHelios) boss.dataBossMove).rockShoots;
        isFollowingPlayer = rocketShoot[boss.typePattern].followingPlayer;
        tempPosWarning = Vector2.zero;
        indexHeadGunCurrent = 0;
        laneSpawnOld = Lane.OUT_LEFT;
        // The five playable lanes become the candidates that RandomLane draws from.
        listLaneRamdomTemp.Add(Lane.LANE_1);
        listLaneRamdomTemp.Add(Lane.LANE_2);
        listLaneRamdomTemp.Add(Lane.LANE_3);
        listLaneRamdomTemp.Add(Lane.LANE_4);
        listLaneRamdomTemp.Add(Lane.LANE_5);
    }

    private List<Lane> listLaneRamdomTemp = new List<Lane>(5);

    public override void Shoot()
    {
        if (!isInit)
            return;
        StartCoroutine(ShotCoroutine());
    }

    private IEnumerator ShotCoroutine()
    {
        m_bulletNum = 2;
        int numberRocket = infoUbh.laneWarning.Count;
        ((AbsBossHController) boss).RocketHelios_Animation();
        AudioAssistant.Shot("boss2_prelaunch");
        yield return Yielders.Get(1.5f);
        for (int i = 0; i < numberRocket; i++)
        {
            // Moves to the next gun before each rocket; with totalGun 3 the order is 1, 2, 0, 1,
            // because the index starts at 0 and advances before use.
            indexHeadGunCurrent = indexHeadGunCurrent == (infoUbh.totalGun - 1) ? 0 : indexHeadGunCurrent + 1;
            ((AbsBossHController) boss).RocketHelios_Effect(indexHeadGunCurrent);
            AudioAssistant.Shot("boss2_launch");
            // Each warning runs in its own coroutine, so rockets are spaced by fireRate while
            // every warning keeps its own delay.
            StartCoroutine(SpawnWarning(infoUbh.timeDelayWaiting, infoUbh.laneWarning[i]));
            yield return Yielders.Get(infoUbh.fireRate);
        }
        boss.aniController.Shoot(1, 2, false);
        ((AbsBossHController) boss).OnSkillInStateAttackDone();
    }

    private Lane laneWarning;

    private IEnumerator SpawnWarning(float timeDelay, Lane _laneWarning)
    {
        // The warning is spawned timeWarning before timeDelay runs out: with timeDelay 2 and
        // timeWarning 0.5 the wait is 1.5, and if timeWarning is larger than timeDelay the wait is
        // clamped to 0.
        timeDelayReality = timeDelay - infoUbh.timeWarning;
        if (timeDelayReality < 0)
        {
            timeDelayReality = 0;
        }
        yield return Yielders.Get(timeDelayReality);
        if (!infoUbh.isRandomLand)
        {
            laneWarning = _laneWarning;
            laneSpawnOld = laneWarning;
        }
        else
        {
            laneWarning = RandomLane(laneSpawnOld);
            laneSpawnOld = laneWarning;
        }

        warningRocket = boss.sceneController.poolManager.SpawnGameObj((int)IdObjIngame.WARNING_ROCKET_BOSS);
        // When the pool returns nothing, this warning ends without spawning anything.
        if (warningRocket == null)
        {
            yield break;
        }
        warningMissileBoss = warningRocket.GetComponent<WarningMissileBoss>();
        warningRocket.gameObject.SetActive(true);
        tempPosWarning.x = laneRacingController.GetPosLane(laneWarning).x;
        // The warning sits at the lane's x, half a unit above the ship's yStartShoot.
        tempPosWarning.y = mTransShip.GetComponent<AbsVehicleController>().yStartShoot + 0.5f;
        warningMissileBoss.SetUpParameter(laneWarning, infoUbh.timeWarning, infoUbh.Damage, boss.dataEnemy);
        warningMissileBoss.Init(tempPosWarning);
        AudioAssistant.Shot("missile_warn");
    }

    public virtual Lane RandomLane(Lane laneSpawnOld)
    {
        Lane laneSpawn;
        if (isFollowingPlayer)
        {
            // The ship's x position is mapped to a lane, so the previous lane can be chosen again
            // in this case.
            laneSpawn = (Lane) boss.sceneController.detechWhereCol.DetectWhereLane(boss.sceneController.shipController.mtrans.position.x);
        }
        else
        {
            do
            {
                // Draws again until the lane differs from the previous one; the five distinct
                // candidates make sure another lane exists.
                laneSpawn = listLaneRamdomTemp[Random.Range(0, listLaneRamdomTemp.Count)];
            } while (laneSpawn == laneSpawnOld);
        }

        return laneSpawn;
    }
}
