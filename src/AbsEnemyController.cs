/*
 * Base for pooled enemies. InitFisrt runs once per pooled object: it caches components, creates
 * the parameter objects and attaches the normal state controller. Init runs on each spawn, where
 * it loads the enemy's data, registers its speeds, picks sprites for the selected vehicle and arms
 * the enemy. Damage arrives through HP; the first drop to zero runs Die, which gives rewards and
 * an explosion only inside the camera band, then deactivates the object so that OnDisable stores
 * it back in the pool.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AbsEnemyController : MonoBehaviour, IHealth
{
    [HideInInspector]
    public InfoParameterEnemy infoParameter;
    public StateParameterEnemy stateParameter;
    public GameObject go_HP;

    [HideInInspector]
    public UserProfileController userProfile;
    protected DataResource dataResource;
    protected bool isInit;

    public PublicInfoEnemy publicInfoEnemy;
    public AbsWeaponController weaponController;
    public Transform mTransGun;
    /// <summary>
    /// Last aim angle in degrees, written by HanderGunDirection.
    /// </summary>
    [HideInInspector]
    public float m_AngleGun;
    /// <summary>
    /// Cleared by Shoot, so the gun stops turning once it fires; Init sets it again.
    /// </summary>
    [HideInInspector]
    public bool canUpdateAngleGun = false;
    [HideInInspector]
    public DataEnemy dataEnemy;
    [HideInInspector]
    public float yPosIfNotDelay;
    [HideInInspector]
    public GameObject fxDroneFreeze;

    #region Properties
    public int id { get; set; }
    public AbsStateEnemyController stateController { get; set; }
    public GameObject mGameObj { get; set; }
    public Transform mTrans { get; set; }
    public BoxCollider2D mBoxs { get; set; }
    public Spline lineMove { get; set; }
    public ScenePlayController sceneController { get; set; }
    #endregion

    protected virtual void OnEnable() { }

    protected virtual void OnDisable()
    {
        // isInit is still true here when DisactiveEnemy disables the object, because the flag is
        // cleared only after SetActive(false); a disable before Init stores nothing.
        if (!isInit)
            return;

        sceneController.poolManager.dicPoolEnemy[id].Store(this);
    }

    /// <summary>
    /// Both colliding enemies get this callback, so OnColliderEnemy runs once from each side.
    /// </summary>
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            OnColliderEnemy(collision);
        }
    }

    public virtual void UpdateState()
    {
        if (!isInit)
            return;

        stateController.UpdateState();
    }

    /// <summary>
    /// Called once per pooled object before any Init; InitConstant adds the state controller
    /// component, so a subclass override decides which controller is used.
    /// </summary>
    public virtual void InitFisrt(int id)
    {
        this.id = id;

        mGameObj = gameObject;
        mTrans = transform;
        mBoxs = GetComponent<BoxCollider2D>();

        infoParameter = new InfoParameterEnemy();
        stateParameter = new StateParameterEnemy();

        userProfile = DataController.instance.UserProfile;
        dataResource = DataController.instance.dataResource;

        if (publicInfoEnemy != null)
            publicInfoEnemy.InitFirst();

        InitConstant();
    }

    public virtual void InitConstant()
    {
        stateController = mGameObj.AddComponent<StateEnemyNormalController>();
        stateController.enemyController = this;
        stateController.InitFisrt();
    }

    public virtual void Init(ScenePlayController sceneController, Vector3 posStart)
    {
        this.sceneController = sceneController;
        mTrans.position = posStart;
        yPosIfNotDelay = posStart.y;

        InitData();
        InitFx();

        stateParameter.Init(this);
        stateController.Init();

        sceneController.stepMoveEnemyManager.AddKeySpeedMove(dataEnemy.speedMove);
        sceneController.stepMoveEnemyManager.AddKeySpeedGrowMove(dataEnemy.speedMoveGrowFollowGameSpeed);

        if (go_HP != null)
            go_HP.SetActive(false);

        if (publicInfoEnemy != null)
            publicInfoEnemy.Init();

        int currentVehicle = userProfile.dataPlayer.idVehicleSelect;

        // The sprite list is indexed by the vehicle's hash from DataConfig.HASH_ID_VEHICLE, not by
        // the raw vehicle id.
        if (dataResource.spriteEnemys.ContainsKey((IdEnemy)id))
        {
            int hashCurrentVehicle = DataConfig.HASH_ID_VEHICLE[currentVehicle];
            publicInfoEnemy.SetSprite(dataResource.spriteEnemys[(IdEnemy)id].spriteVehicle[hashCurrentVehicle]);
        }

        // Head lights apply only when both the enemy and the selected vehicle have an entry.
        if (dataResource.headLights.ContainsKey((IdEnemy)id) && dataResource.headLights[(IdEnemy)id].ContainsKey((IdVehicle)currentVehicle))
        {
            publicInfoEnemy.SetHeadLight(dataResource.headLights[(IdEnemy)id][(IdVehicle)currentVehicle]);
        }

        // An enemy spawned while the freeze boost is active gets the freeze effect at once.
        if (sceneController.shipController.stateParameterShip.isBoostingFreeze)
        {
            AddEffectDroneFreeze();
        }

        // isInit is set last, so UpdateState and OnDisable ignore the enemy until setup is
        // complete.
        canUpdateAngleGun = true;
        isInit = true;
    }

    public virtual void InitData()
    {
        // The enemy id is mapped through HASH_ID_ENEMY_TO_FILE_CONFIG to an index in
        // listDataEnemies.
        int hashIDEnemy = DataConfigInGame.HASH_ID_ENEMY_TO_FILE_CONFIG[id];
        dataEnemy = sceneController.dataResource.listDataEnemies[hashIDEnemy];
        infoParameter.Init(this, dataEnemy);
    }

    public virtual void InitFx()
    {

    }

    public virtual void PlaySoundAppear()
    {
        stateParameter.playedSound = true;
    }

    public virtual void Shoot()
    {
        canUpdateAngleGun = false;
    }

    public virtual void HP(float damage, bool canSpawnItem = true)
    {
        // The HP bar hidden by Init appears on the first hit.
        if (go_HP != null && !go_HP.activeInHierarchy)
            go_HP.SetActive(true);

        infoParameter.hp -= damage;

        if (publicInfoEnemy != null)
            publicInfoEnemy.SetHP(infoParameter.hpMax, infoParameter.hp);

        // isDie makes Die and SoundDie run once; later damage only lowers hp and updates the bar.
        if (!stateParameter.isDie && infoParameter.hp <= 0)
        {
            stateParameter.isDie = true;
            Die(canSpawnItem);
            SoundDie();
        }
    }

    public virtual void Die(bool canSpawnItem)
    {
        // Rewards and the explosion need y strictly between -sizeCamZoomOut and sizeCamZoomOut:
        // with 12, an enemy at y = 13 or y = -12 is removed silently, with no items, explosion or
        // job updates.
        if (mTrans.position.y < sceneController.cameraController.sizeCamZoomOut)
        {
            if (mTrans.position.y > -sceneController.cameraController.sizeCamZoomOut)
            {
                if (canSpawnItem)
                    SpawnItem(mTrans.position);

                ExplodeEnemy(mTrans.position);
                UpdateJob();
            }
        }

        DisactiveEnemy();
    }

    /// <summary>
    /// Fires OnEnemyDie with the score, then counts the kill for matching jobs: the two base kill
    /// jobs each time, the low-HP job when the ship is below half HP, and a drone job when exactly
    /// one or two drones are active.
    /// </summary>
    public virtual void UpdateJob()
    {
        sceneController.evenGamePlayManager.OnEnemyDie?.Invoke(this, infoParameter.scoreForVehilce);
        sceneController.evenGamePlayManager.UpdateJobData((int)IdJobBase.DESTROY_ENEMIES);
        sceneController.evenGamePlayManager.UpdateJobData((int)IdJobBase.DESTROY_ENEMIES_1_RACE);
        if (sceneController.shipController.infoParameterShip.IsHpBelow50Percent)
        {
            sceneController.evenGamePlayManager.UpdateJobData((int)IdJobBase.DESTROY_ENEMIES_WITH_BELOW_50_PERCENT_HP_1_RACE);
        }
        if (sceneController.shipController.publicInfo.GetDroneNumber() == 1)
        {
            sceneController.evenGamePlayManager.UpdateJobData((int)IdJobBase.DESTROY_ENEMIES_WITH_1_DRONE_ACTIVE);
        }
        if (sceneController.shipController.publicInfo.GetDroneNumber() == 2)
        {
            sceneController.evenGamePlayManager.UpdateJobData((int)IdJobBase.DESTROY_ENEMIES_WITH_2_DRONE_ACTIVE);
        }
    }

    public virtual void DisactiveEnemy()
    {
        if (fxDroneFreeze != null)
            fxDroneFreeze.SetActive(false);

        // The current state is ended and the enemy leaves the scene list before the object is
        // disabled, and disabling it returns it to the pool.
        stateController.currentState.EndState();
        sceneController.listEnemyController.Remove(this);
        stateController.StopStateController();
        mGameObj.SetActive(false);
        isInit = false;
    }

    public virtual void ExplodeEnemy(Vector3 v3Position)
    {
        GameObject go = sceneController.poolManager.SpawnGameObj(TypePool.PS_ENEMY_EXPLODE);
        sceneController.listObjectController.Add(go.GetComponent<AbsObjectController>());
        go.GetComponent<PS_Enemy>().Init(v3Position, dataEnemy);
        go.SetActive(true);
        AudioAssistant.Shot("explode");

    }

    public virtual void SoundDie()
    {
    }

    public virtual void HanderGunDirection()
    {
        if (mTransGun == null) return;
        if (!canUpdateAngleGun)
            return;
        // The vector points from the ship to the gun. Example: a gun 5 units straight above the
        // ship gives (0, 5), an atan2 of 90°, an m_AngleGun of 180 and a rotation of 360°, which
        // is the unrotated orientation.
        Vector3 current = mTransGun.transform.position - sceneController.shipController.transform.position;
        m_AngleGun = (Mathf.Atan2(current.y, current.x) * 180 / Mathf.PI) + 90;
        mTransGun.transform.rotation = Quaternion.AngleAxis(this.m_AngleGun + 180, Vector3.forward);
    }

    /// <summary>
    /// Each of the numberItemSpawn rolls draws r in [0, 1] and walks itemSpawnPercent while adding
    /// up the chances; the first entry whose running total exceeds r is picked. With {A: 0.2,
    /// FEVER: 0.3, NONE: 0.5} and r = 0.35, FEVER is picked; while a boss is present, FEVER is
    /// skipped and the walk reaches NONE, so no item spawns. The result therefore depends on the
    /// dictionary's enumeration order.
    /// </summary>
    public virtual void SpawnItem(Vector3 posSpawn)
    {
        float contPercentSpawnItem = 0;
        bool isHasBoss = sceneController.spawnEnemyController.HasBoss();
        for (int i = 0; i < infoParameter.numberItemSpawn; i++)
        {
            float randomPercentPickItem = Random.Range(0f, 1f);
            contPercentSpawnItem = 0;

            Dictionary<IdItemInGame, float> itemsSpawnPercent = infoParameter.itemSpawnPercent;
            foreach (var element in itemsSpawnPercent)
            {
                contPercentSpawnItem += element.Value;
                if (randomPercentPickItem < contPercentSpawnItem)
                {
                    if (element.Key == IdItemInGame.FEVER && isHasBoss)
                    {
                        continue;
                    }
                    if (element.Key == IdItemInGame.NONE)
                        break;

                    // With several items, each one is jittered; because posSpawn is changed in
                    // place, the offsets add up from one item to the next.
                    if (infoParameter.numberItemSpawn > 1)
                    {
                        posSpawn.x += Random.Range(-1f, 1f);
                        posSpawn.y += Random.Range(-1.5f, 1.5f);
                    }

                    sceneController.itemController.SpawnItem(element.Key, posSpawn, this);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Only enemies with a position marker get the effect; it is parented to the enemy so that it
    /// follows it, and DisactiveEnemy hides it.
    /// </summary>
    public void AddEffectDroneFreeze()
    {
        if (publicInfoEnemy != null && publicInfoEnemy.tranPositionEffect != null)
        {
            fxDroneFreeze = sceneController.poolManager.SpawnGameObj(TypePool.PS_FREEZE_SHIP);
            sceneController.listObjectController.Add(fxDroneFreeze.GetComponent<AbsObjectController>());
            fxDroneFreeze.GetComponent<PS_Enemy>().Init(publicInfoEnemy.tranPositionEffect.position);
            fxDroneFreeze.transform.SetParent(mTrans);
            fxDroneFreeze.SetActive(true);
        }
    }

    public void RemoveEffectDroneFreeze()
    {
        if (fxDroneFreeze != null)
            fxDroneFreeze.SetActive(false);
    }

    public virtual void OnColliderEnemy(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            // The enemy with less HP takes 20000 damage; on a tie, each side's handler damages the
            // other, so both are hit. Damage to an enemy that is already dead does not run Die
            // again, because HP checks isDie.
            if (other.GetComponent<AbsEnemyController>().infoParameter.hp > infoParameter.hp)
            {
                HP(20000f);
            }
            else
            {
                other.GetComponent<AbsEnemyController>().HP(20000f);
            }
        }
    }
}
