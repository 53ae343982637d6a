/*
 * Owns the gameplay scene. Start runs Init, which builds every subsystem in a fixed order; after
 * that, Update forwards each frame to the ScenePlayStateController. The class holds the shared
 * lists of enemies, drones, items, objects and decorations, and exposes Update methods that each
 * step one of those groups. It also has helpers that pick the nearest or a random enemy as a
 * target. The static instance is how rockets, drones and effects reach the pool manager and these
 * lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

#region
public class ScenePlayController : MonoBehaviour
{
    /// <summary>
    /// Set at the start of Init, before any subsystem is initialized, so their Init calls can
    /// already read it.
    /// </summary>
    public static ScenePlayController instance;
    public EventInGame eventInGame;

    public List<DetectPositionSide> listDetectSideMap;

    public List<Transform> listDetectLaneRoad;



    public TypeControl typeControlShip;
    public ScenePlayStateController gamePlayStateController { get; set; }

    public PlayerInput playerInput;

    public AbsVehicleController shipController;

    public AbsEnemyController bossController;

    public List<AbsEnemyController> listEnemyController;

    public List<BaseDroneController> listDroneController;

    public DataEnemyNormal dataEnemyNormal;

    public List<AbsItemInGame> listItem;

    public ItemController itemController;

    public List<AbsObjectController> listObjectController;

    public SpawnDecorateController decorateController;

    public List<AbsDecorateController> listDecorate;

    public List<AbsDecorateController> listLights;

    public AbsBonus bonusController;

    public int levelBullet = 1;

    public float gameSpeed = 1;
    public float gameSpeedWithFreezeDrone = 1;

    public ObjectPoolManager poolManager;

    public SpawnEnemyController spawnEnemyController;
    public LaneRacingController laneRacingController;
    public DetechWhereCol detechWhereCol;
    public DroneSpawnController spawnDroneController;
    public FeverSpawnController spawnFeverController;

    [Header("Data Resource")]
    public DataResourceInGame dataResource;
    [SerializeField] GameObject logGamePrefab;
    [HideInInspector]
    public bool isInit;

    [Header("UI")]
    public UIScenePlayView uiScenePlayManager;
    private int levelCurrent;
    public BackgroundManager backgroundManager;

    public Camera cameraFollow;
    public CameraController cameraController;
    public Camera uiCamera;

    public GameSpeedManager gameSpeedManager;

    public StepMoveEnemyManager stepMoveEnemyManager;


    public EventGamePlayManager evenGamePlayManager;


    void Start()
    {
        ResultCollection.Instance.currentScene = "01 GamePlay";

        // Only during the first-time tutorial, and only at its fake pre-gameplay step, is
        // SetUpDataFake called on the profile before Init.
        if(MainMenuTutorialManager.IsFirstTimeTutorial == true)
        {
            if(MainMenuTutorialManager.TutorialProcess == (int) MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY)
            {
                
                DataController.instance.UserProfile.SetUpDataFake();
            }
        }

        Init();
    }

    void Update()
    {
        // Nothing runs until Init has finished; after that, all per-frame work goes through the
        // current game state.
        if (isInit == false)
        {
            return;
        }

        gamePlayStateController.UpdateState();
    }

    public void Init()
    {
        instance = this;

        // gameSpeed is reset to 1 and control is forced to SWIPE on every Init, whatever the
        // inspector holds.
        gameSpeed = 1;

        typeControlShip = TypeControl.SWIPE;

        // Lists are created first because later steps may add to them; this also drops anything
        // assigned in the inspector.
        InitCapacityList();

        InitLogGame();

        InitObserver();

        InitGameSpeedManager();

        playerInput.Init(this);

        InitCam();

        eventInGame.Init();
        detechWhereCol.Init(this);

        // The pool is initialized before InitPlayer because the ship itself is spawned from it.
        InitPool();

        InitPlayer();

        InitEnemy();

        InitItem();

        InitDrone();

        InitFever();

        InitBackground();

        InitStateGamePlay();

        InitUIScencePlay();

        InitOther();

        ResultCollection.Instance.Reset();



        // Runs after InitPlayer, since the weapon pool sizes read the spawned ship's bullet ids.
        InitCreateObjectPool();

        InitSideMap();

        DataController.instance.UpdateCameraCanvasGlobal(uiCamera);

        // Set only after every step above, so Update stays idle until the scene is fully built.
        isInit = true;

        Singleton<PiggyController>.Instance.rememberValuPercent = DataController.instance.PiggyProfile.CurrentPercentToReward;
    }


    #region Init Capacity

    void InitCapacityList()
    {
        // These capacities are only starting sizes; the lists grow past them as needed.
        listItem = new List<AbsItemInGame>(18);
        listEnemyController = new List<AbsEnemyController>(16);
        listDroneController = new List<BaseDroneController>(2);
        listObjectController = new List<AbsObjectController>(18);
        listDecorate = new List<AbsDecorateController>(2);
        listLights = new List<AbsDecorateController>(2);
    }

    #endregion

    #region Init Level

    void InitSideMap()
    {
        for (int i = 0; i < listDetectSideMap.Count; i++)
        {
            listDetectSideMap[i].Init();
        }
    }

    #endregion

    #region Init Player
    
    void InitPlayer()
    {
        // The ship is taken from the pool using the vehicle id selected in the player profile.
        shipController = poolManager.SpawnShip(DataController.instance.UserProfile.dataPlayer.idVehicleSelect);
        shipController.Init(this);
    }

    #endregion

    #region Init Enemy

    void InitEnemy()
    {
        
        laneRacingController.Init(this);
        spawnEnemyController.Init(this);

    }

    #endregion

    #region Init Pool

    void InitPool()
    {
        poolManager.Init(this.dataResource);
    }
    void InitCreateObjectPool()
    {

        List<ObjectInit> listIdWeapon = new List<ObjectInit>(3);
        List<ObjectInit> listIdOtherObject = new List<ObjectInit>(5);
        List<ObjectInit> listIdItem = new List<ObjectInit>(2);
        List<ObjectInit> listIdEnemy = new List<ObjectInit>(7);
        List<ObjectInit> listIdEnemyWithZone = new List<ObjectInit>(2);


        GetListIdWeapon(listIdWeapon);
        GetListIdOtherObject(listIdOtherObject);
        GetListIdItem(listIdItem);
        GetListIdEnemy(listIdEnemy);
        GetListIdEnemyWithZone(listIdEnemyWithZone);

        // Each key goes in paired with the quantity listed in the GetListId methods below.
        poolManager.InitCreateObject(listIdWeapon, listIdOtherObject, listIdItem,
            listIdEnemy, listIdEnemyWithZone);
    }


    #endregion

    #region observer

    void InitObserver()
    {
        evenGamePlayManager = this.gameObject.AddComponent<EventGamePlayManager>();

        // Assignment replaces any earlier bonus handler, while both job events are added to with
        // +=.
        evenGamePlayManager.OnStartBonusLevel = this.AddBonus;
        evenGamePlayManager.UpdateJobData += DataController.instance.UserProfile.UpdateQuantityJob;
        evenGamePlayManager.UpdateJobDataWithQuantity += DataController.instance.UserProfile.UpdateQuantityJob;
    }


    #endregion

    #region Init Item
    
    void InitItem()
    {
        itemController = this.gameObject.AddComponent<ItemController>();
        itemController.Init(this);
    }

    #endregion

    #region Init Drone

    void InitDrone()
    {
        // Unlike the AddComponent calls elsewhere, this expects the drone spawner to be attached
        // to this GameObject already.
        spawnDroneController = this.gameObject.GetComponent<DroneSpawnController>();
        spawnDroneController.Init(this);
    }

    #endregion

    #region Init Fever

    void InitFever()
    {
        // Same requirement as InitDrone: the fever spawner must already be attached.
        spawnFeverController = this.gameObject.GetComponent<FeverSpawnController>();
        spawnFeverController.Init(this);
    }

    #endregion

    #region Init UIScencePlay

    void InitUIScencePlay()
    {
        uiScenePlayManager.Init(this);
    }

    #endregion

    #region Init Background

    void InitBackground()
    {
        backgroundManager.InitFirst(this);
    }

    #endregion

    #region Init Game Play State

    void InitStateGamePlay()
    {
        gamePlayStateController = this.gameObject.AddComponent<ScenePlayStateController>();
        // The back reference is set before Init, which starts the first state immediately.
        gamePlayStateController.gamePlayController = this;

        gamePlayStateController.Init();
    }
    #endregion

    #region  InitGameSpeedManager
    private void InitGameSpeedManager()
    {
        gameSpeedManager = this.gameObject.AddComponent<GameSpeedManager>();
        gameSpeedManager.Init(this);

        stepMoveEnemyManager = this.gameObject.AddComponent<StepMoveEnemyManager>();
        stepMoveEnemyManager.Init(this);
    }

    #endregion

    #region InitCameraFollow
    void InitCam()
    {
        cameraController = cameraFollow.GetComponent<CameraController>();
        cameraController.Init(this);
    }
    #endregion

    #region InitDecorate

    void InitOther()
    {
        decorateController.Init(this);
    }

    #endregion

    #region InitLogGame

    void InitLogGame()
    {
    }

    #endregion

    #region Get List Id In Game

    void GetListIdShip(List<int> listId)
    {

    }

    void GetListIdEnemy(List<ObjectInit> listIdEnemy)
    {
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_BUOY, 2));
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_ROCK, 2));
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_ROCK_2, 2));
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_OIL_DRUM, 4));
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_OUTDOOR_GENERATOR, 1));
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_POLICE_CAR, 2));
        listIdEnemy.Add(new ObjectInit(PoolGameObjectCf.KEY_MINI_TANK, 10));
    }
    void GetListIdEnemyWithZone(List<ObjectInit> listIdEnemyWithZone)
    {
        listIdEnemyWithZone.Add(new ObjectInit(PoolGameObjectCf.KEY_MINE, 2));
        listIdEnemyWithZone.Add(new ObjectInit(PoolGameObjectCf.KEY_ROCKET_DFA_ALERTATE, 2));
    }
    void GetListIdOtherObject(List<ObjectInit> listObjectOther)
    {
        listObjectOther.Add(new ObjectInit((int)IdObjIngame.EXPLODE, 5));
        listObjectOther.Add(new ObjectInit(PoolGameObjectCf.KEY_EFFECT_MINE, 1));
        listObjectOther.Add(new ObjectInit(PoolGameObjectCf.KEY_EFFECT_ROCKET_DFA_IN_ALERTATE, 1));
        listObjectOther.Add(new ObjectInit((int)IdObjIngame.FIRE_COLLIDER, 10));
        listObjectOther.Add(new ObjectInit(PoolGameObjectCf.KEY_FLASH, 5));
    }

    void GetListIdWeapon(List<ObjectInit> listIdWeapon)
    {
        IdWeapon id1 = shipController.infoParameterShip.GetBulletId(0);
        IdWeapon id2 = shipController.infoParameterShip.GetBulletId(1);

        // Example: if both slots fire the same bullet id, one entry of 30 is made; different ids
        // get 15 each; the rocket entry of 8 is added in both cases.
        if (id1 == id2)
        {
            listIdWeapon.Add(new ObjectInit((int)id1, 30));
        }
        else
        {
            listIdWeapon.Add(new ObjectInit((int)id1, 15));
            listIdWeapon.Add(new ObjectInit((int)id2, 15));
        }
        listIdWeapon.Add(new ObjectInit(PoolGameObjectCf.KEY_ROCKET, 8));
    }

    void GetListIdItem(List<ObjectInit> listObjectItem)
    {
        listObjectItem.Add(new ObjectInit(PoolGameObjectCf.KEY_CURE, 5));
        listObjectItem.Add(new ObjectInit(PoolGameObjectCf.KEY_NITRO, 5));
    }

    #endregion

    public void UpdatePlayer()
    {
        shipController.UpdateFrame();
        playerInput.CheckUserInput();
    }

    public void UpdateBonus()
    {
        if (bonusController != null)
        {
            bonusController.UpdateFrame();
        }
    }

    public void UpdateDrone()
    {
        for (int i = 0; i < listDroneController.Count; i++)
        {
            listDroneController[i].UpdateFrame();
        }
    }

    public void UpdateEnemy()
    {
        // Iterating backwards keeps the loop correct if an entry removes itself from the list
        // during its own update.
        for (int i = listEnemyController.Count - 1; i >= 0; i--)
        {
            listEnemyController[i].UpdateState();
        }

        if (bossController != null)
        {
            bossController.UpdateState();
        }
    }

    public void UpdateItem()
    {
        for (int i = listItem.Count - 1; i >= 0; i--)
        {
            listItem[i].UpdateFrame();
        }
    }

    public Transform GetNearestEnemy(Transform callerTrans)
    {
        // 99999 is the starting best distance, so an enemy farther than that is never chosen, and
        // the method returns null when nothing qualifies.
        float minDis = 99999;
        Transform nearestEnemy = null;
        List<AbsEnemyController> list = listEnemyController;
        for (int i = 0; i < list.Count; i++)
        {
            // Only entries tagged Enemy count, and only those level with or above the caller in y;
            // on equal distances, the earlier entry is kept.
            if (list[i].CompareTag("Enemy"))
            {
                if (list[i].mTrans.position.y >= callerTrans.position.y)
                {
                    float tempDistance = Vector2.Distance(callerTrans.position, list[i].mTrans.position);
                    if (minDis > tempDistance)
                    {
                        minDis = tempDistance;
                        nearestEnemy = list[i].mTrans;
                    }
                }

            }
        }

        return nearestEnemy;
    }

    public Transform GetRandomEnemy()
    {
        if (listEnemyController.Count == 0)
        {
            return null;
        }
        // The int overload of Random.Range excludes its upper bound, giving an index from 0 to
        // Count - 1; tags are not checked here.
        int randomNum = UnityEngine.Random.Range(0, listEnemyController.Count);
       
        return listEnemyController[randomNum].mTrans;
    }

    public Transform GetRandomEnemyWithBoss()
    {
        Transform getTrans = GetRandomEnemy();

        // The boss is used only as a fallback when the regular enemy list is empty.
        if(getTrans == null)
        {
            if(bossController != null)
            {
                getTrans = bossController.mTrans;
            }
        }

        return getTrans;
    }

    public void UpdateObject()
    {
        for (int i = listObjectController.Count - 1; i >= 0; i--)
        {
            listObjectController[i].UpdateFrame();
        }
    }

    public void UpdateDecorate()
    {
        for (int i = listDecorate.Count - 1; i >= 0; i--)
        {
            listDecorate[i].UpdateFrame();
        }

        for (int i = listLights.Count - 1; i >= 0; i--)
        {
            listLights[i].UpdateFrame();
        }

        decorateController.UpdateFrame();
    }

    public void UpdateBackground()
    {
        backgroundManager.UpdateFrame();

    }

    public void UpdateDistanceMove()
    {
        stepMoveEnemyManager.UpdateFrame();
    }

    public void UpdateViewController()
    {
        uiScenePlayManager.UpdateFrame();
    }

    public void SpawnEnemy()
    {
        spawnEnemyController.SpawnEnemy();
    }

    #region Bonus
    public void AddBonus(IdBonusLevel idBonusLevel)
    {
        // Replaces any current bonus controller with a newly spawned one, placed at
        // DataCf.ZPositionBonusBegin on z.
        bonusController = poolManager.SpawnGameObj(PoolGameObjectCf.KEY_BONUS).GetComponent<AbsBonus>();
        

        bonusController.Init(new Vector3(0, 0, DataCf.ZPositionBonusBegin));
    }

    #endregion

    #region
    public float DistanceFromCamToBg()
    {
        // Returns the absolute z gap; for example, camera z -10 and background z 5 give -15, which
        // is returned as 15.
        float distance = cameraFollow.transform.position.z - backgroundManager.transform.position.z;
        if (distance <= 0)
        {
            return -distance;
        }
        return distance;

    }
    #endregion
}
#endregion
