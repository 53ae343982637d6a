using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Base boss: takes its data from the boss lists, enters through StateBossController, changes
/// pattern as its health falls and wins the run when it dies. Its drones fire a burst on each shot
/// of the attack state, sized by the current pattern of dataBossMove.
/// </summary>
public class AbsBossController : AbsEnemyController
{
    [Header("BOSS")]
    [HideInInspector]
    public TypePattern typePattern;
    public BossAniController aniController;
    [SpineSkin]
    public string skinBreak;
    public GameObject effectLowHp;
    [Header("Distance from the top of the camera where the boss stands")]
    public float distanceStandFromTop = 3f;
    [Header("Rocket launchers by gun position index")]
    [SerializeField]
    protected List<RocketDFAFake> listRocketFake = new List<RocketDFAFake>();
    [Header("Drones on the boss that fire with it")]
    [SerializeField]
    protected List<DroneBoss> listDroneBoss = new List<DroneBoss>();

    [HideInInspector]
    public DataBossState dataBossMove;

    public override void InitConstant()
    {
        stateController = mGameObj.AddComponent<StateBossController>();
        stateController.enemyController = this;
        stateController.InitFisrt();

        this.RegisterListener(EventID.GET_ROCKET_DFA_FAKE, OnGetRocketFake);
    }

    protected virtual void OnDestroy()
    {
        this.RemoveListener(EventID.GET_ROCKET_DFA_FAKE, OnGetRocketFake);
    }

    public override void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        base.Init(sceneController, posStart);
        ResultCollection.Instance.meetBoss = true;
    }

    /// <summary>
    /// The boss id maps to one row of listDataBoss and the same row of listDataBossMove.
    /// </summary>
    public override void InitData()
    {
        int indexBoss = DataConfigInGame.HASH_ID_ENEMY_TO_FILE_CONFIG[id];
        dataEnemy = sceneController.dataResource.listDataBoss[indexBoss];
        DataBossState[] listDataBossMove = sceneController.dataResource.listDataBossMove;
        dataBossMove = listDataBossMove != null && indexBoss < listDataBossMove.Length ? listDataBossMove[indexBoss] : null;
        infoParameter.Init(this, dataEnemy);
        if (weaponController != null)
        {
            weaponController.InitBullet(this);
        }

        typePattern = TypePattern.Pattern1;
        if (effectLowHp != null)
        {
            effectLowHp.SetActive(false);
        }
        if (aniController != null)
        {
            aniController.Init();
        }

        for (int i = 0; i < listDroneBoss.Count; i++)
        {
            listDroneBoss[i].Init(sceneController, listDroneBoss[i].transform.position, GetDataDroneBoss());
        }
    }

    public override void Shoot()
    {
        for (int i = 0; i < listDroneBoss.Count; i++)
        {
            listDroneBoss[i].Shoot();
        }
    }

    /// <summary>
    /// A burst of the pattern's bullets spread over half of its fire interval.
    /// </summary>
    protected DataDroneBoss GetDataDroneBoss()
    {
        DataDroneBoss dataDroneBoss = new DataDroneBoss();
        if (dataBossMove == null || dataBossMove.listPattern == null || !dataBossMove.listPattern.ContainsKey(typePattern))
        {
            return dataDroneBoss;
        }

        InfoPattern infoPattern = dataBossMove.listPattern[typePattern];
        dataDroneBoss.numberBullet = infoPattern.numberBulletInOneWay;
        dataDroneBoss.damage = infoPattern.damage;
        dataDroneBoss.firerate = infoPattern.fireRate / Mathf.Max(1, 2 * infoPattern.numberBulletInOneWay);
        return dataDroneBoss;
    }

    public override void HP(float damage, bool canSpawnItem = true)
    {
        if (stateParameter.isDie)
        {
            return;
        }

        base.HP(damage, canSpawnItem);
        if (sceneController.evenGamePlayManager.OnBossHPChange != null)
        {
            sceneController.evenGamePlayManager.OnBossHPChange(infoParameter.hpMax, infoParameter.hp);
        }

        if (!stateParameter.isDie)
        {
            HPHandle();
        }
    }

    /// <summary>
    /// Moves to the next pattern once health falls to the threshold that dataBossMove gives it.
    /// </summary>
    protected virtual void HPHandle()
    {
        if (dataBossMove == null || dataBossMove.percentHpChangePattern == null)
        {
            return;
        }

        TypePattern patternNext = typePattern + 1;
        if (!dataBossMove.percentHpChangePattern.ContainsKey(patternNext))
        {
            return;
        }

        if (infoParameter.hp / infoParameter.hpMax <= dataBossMove.percentHpChangePattern[patternNext])
        {
            typePattern = patternNext;
            ChangePattern();
        }
    }

    public virtual void ChangePattern()
    {
        ((StateBossController)stateController).SetIndexPattern(typePattern);
        for (int i = 0; i < listDroneBoss.Count; i++)
        {
            listDroneBoss[i].SetUpWayShoot(GetDataDroneBoss());
        }
    }

    /// <summary>
    /// A dead boss wins the run: the result is marked, the win is announced and the ship stops.
    /// </summary>
    public override void Die(bool canSpawnItem)
    {
        ResultCollection.Instance.hasDefeatedBoss = true;
        if (sceneController.bossController == this)
        {
            sceneController.bossController = null;
        }

        if (sceneController.evenGamePlayManager.OnWin != null)
        {
            sceneController.evenGamePlayManager.OnWin();
        }
        sceneController.shipController.Win();

        base.Die(canSpawnItem);
    }

    private void OnGetRocketFake(object param)
    {
        DataSendRocketFake data = (DataSendRocketFake)param;
        if (!isInit || data.indexPosGun < 0 || data.indexPosGun >= listRocketFake.Count)
        {
            return;
        }

        data.rocketFake = listRocketFake[data.indexPosGun];
        this.PostEvent(EventID.SET_ROCKET_DFA_FAKE, data);
    }
}
