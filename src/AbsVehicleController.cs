/*
 * Drives the player vehicle: it wires its sibling components, moves it from swipe or handle input
 * within the map edges, fires its normal and advance weapons on timers, and handles damage, death,
 * revive, bonus levels and win. InitConstant must run before Init, because it creates the
 * parameter objects, caches the transform and colliders, and adds the SortLayer and AbsVehicleView
 * that Init and the view rely on. Once Init has set isInit, an outside caller drives each frame
 * through UpdateFrame: movement first, then shooting, then items and lane detection. The flags in
 * stateParameterShip (boosting, fever, win, die) gate shooting, damage, camera follow and swipe
 * handling throughout.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of Vehicle Controller
/// Show handling main Vehicle
/// </summary>
[RequireComponent(typeof(DetectWhereLane))]
public class AbsVehicleController : MonoBehaviour, IHealth
{
    /// <summary>
    /// Public key string; the class itself never reads it.
    /// </summary>
    public const string STRING_IS_TOUCHED = "isTouched";

    /// <summary>
    /// Used as the index into DataConfig.HASH_ID_VEHICLE to find the shop data and animation key.
    /// </summary>
    public int id; // same position in DataConfig.HASH_ID_VEHICLE

    public InfoParameterVehicle infoParameterShip;
    public StateParameterVehicle stateParameterShip;
    [HideInInspector]
    public IVehicleUI vehicleUI;
    [HideInInspector]
    public AbsVehicleView vehicleView;
    public AbsVehicleAni anim;
    public Collider2D mBigCollider;
    public CircleCollider2D mColliderShield;
    public PublicInfoVehicle publicInfo;
    public AbsWeaponController weaponController;
    public AbsWeaponController weaponAdvanceController;

    [HideInInspector]
    public ScenePlayController scenePlayController;
    [HideInInspector]
    public SortLayer sortLayer;
    [HideInInspector]
    public ItemVehicleController itemVehicleController;
    [HideInInspector]
    public DetectWhereLane detectLane;

    /// <summary>
    /// Target for MoveUpDown. Its y switches between yStartStand and yStartShoot as swipes start
    /// and end, and its x is copied from the ship each frame so that only y is eased.
    /// </summary>
    private Vector3 v3MoveTopDown;
    protected bool isInit;
    protected bool isInitConstant;

    //Control Gun
    public GameObject sideGunLeft;
    public GameObject sideGunRight;
    public SpriteRenderer spGunSideHeaderLeft;
    public SpriteRenderer spGunSideHeaderRight;
    public Sprite[] spriteSideGunHeads;
    public Animation aniMainGun;
    public Animation aniSideGunLeft;
    public Animation aniSideGunRight;
    [HideInInspector]
    public float yStartStand;
    [HideInInspector]
    public float yStartShoot;
    public DragonFever2Controller dragonFever2Controller;

    /// <summary>
    /// Stays false until DelayShoot ends, and is cleared for a while at each bonus level start and
    /// end.
    /// </summary>
    protected bool canShoot;
    protected float tempTimeCount;
    protected float tempAdvanceTimeCount;
    protected float tempTimeTurnOffEffect;
    protected Vector3 posTarget = Vector3.zero;
    protected Vector3 posCurrent = Vector3.zero;
    /// <summary>
    /// Reference point for SWIPE control: the target x is this x plus the scaled swipe offset. It
    /// is reset to the ship position when a swipe ends, on death and on win.
    /// </summary>
    protected Vector3 posStartTouch = Vector3.zero;

    /// <summary>
    /// Vector3.Lerp clamps t to 1, so 100 puts the ship on its swipe target in one frame; 0.5 in
    /// HANDLE mode closes half the gap per frame.
    /// </summary>
    protected float timeShipMoveWhenSwipe = 100;
    protected float timeShipMoveWhenTouch = 0.5f;
    protected bool canMove = true;
    public float speedMoveTopDown = 10f;
    private float sensitivityControl;
    private bool playedAni;
    protected float tempCoolDown;
    protected float tempDuration;

    public Transform mtrans { get; set; }
    public GameObject mGameObj { get; set; }
    public Rigidbody2D mRig2d { get; set; }
    public BoxCollider2D mCollider { get; set; }
    
    //-----------------------------END VARIABLE----------------
    
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        // Items are collected, while enemies and traps share the crash path.
        if (collision.gameObject.CompareTag("Item"))
        {
            OnColliderItem(collision);
        }
        else if (collision.gameObject.CompareTag("Enemy") || collision.gameObject.CompareTag("Trap"))
        {
            OnCollideEnemy(collision);
        }
    }

    /// <summary>
    /// Must be called before Init. It fills the cached references and creates new parameter
    /// objects, which replace any assigned in the Inspector.
    /// </summary>
    public virtual void InitConstant(int id)
    {
        this.id = id;
        this.isInitConstant = true;
        this.mtrans = transform;
        this.mGameObj = gameObject;
        this.mRig2d = mGameObj.GetComponent<Rigidbody2D>();
        this.mCollider = mGameObj.GetComponent<BoxCollider2D>();
        publicInfo = mGameObj.GetComponent<PublicInfoVehicle>();
        this.infoParameterShip = new InfoParameterVehicle();
        this.stateParameterShip = new StateParameterVehicle();
        // SortLayer is added before AbsVehicleView is added and initialised, because the view
        // looks up SortLayer in its own Init.
        sortLayer = gameObject.AddComponent<SortLayer>();
        itemVehicleController = gameObject.GetComponent<ItemVehicleController>();
        vehicleView = gameObject.AddComponent<AbsVehicleView>();
        detectLane = gameObject.GetComponent<DetectWhereLane>();
        vehicleUI = gameObject.GetComponent<IVehicleUI>();
        // Swipe sensitivity is read once here, so a later change in the player profile only takes
        // effect after InitConstant runs again.
        this.sensitivityControl = DataController.instance.UserProfile.dataPlayer.sensitivity;
        vehicleView.Init(this);
    }

    public virtual void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;

        // Maps the vehicle's position index to its shop key. An id outside the table's range
        // throws here.
        var key = DataConfig.HASH_ID_VEHICLE[id];
        ShopDataVehicle dataVehicleShop = DataController.instance.dataInput.GetShopDataVehicle(key);
        infoParameterShip.Init(this, dataVehicleShop);
        stateParameterShip.Init(this);
        publicInfo.Init(this);
        anim.Init(scenePlayController, id);
        itemVehicleController.Init(this);
        itemVehicleController.InitListener();
        detectLane.Init(this);
        vehicleUI.Init(this);
        weaponController.InitBullet(this);
        weaponAdvanceController.InitBullet(this);
        if (dragonFever2Controller != null)
        {
            dragonFever2Controller.InitFirst(scenePlayController);
        }
        SubscribeToPlayerInput();
        // The stand height sits 1.1 above the bottom of the zoomed camera, and the shoot height
        // 0.7 higher. For example, sizeCamZoomIn 5 gives stand -3.9 and shoot -3.2.
        yStartStand = -scenePlayController.cameraController.sizeCamZoomIn + 1.1f;
        yStartShoot = -scenePlayController.cameraController.sizeCamZoomIn + 1.1f + 0.7f;
        v3MoveTopDown.y = yStartStand;
        mtrans.position = v3MoveTopDown;
        posTarget.y = mtrans.position.y;
        posStartTouch = Vector3.zero;
        this.InitListenObserver();

        // Shooting stays off until the configured game start delay has passed.
        StartCoroutine(DelayShoot(DataController.instance.dataInput.timeStartGame));
        // Set last so UpdateFrame does nothing until every sub-component has been initialised.
        this.isInit = true;
    }

    void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnPlayContinues += OnPlayContinues;
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += StartTempestLevel;
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += EndTempestLevel;
        // These lambdas sit beside the named handlers and pause fire across the transition:
        // timeChangeState + 1 seconds when a bonus level starts, and timeChangeState seconds when
        // it ends.
        scenePlayController.evenGamePlayManager.OnStartBonusLevel += (idBonus) =>
        {
            canShoot = false;
            CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState + 1f, ()=> { canShoot = true; });
        };
        scenePlayController.evenGamePlayManager.OnEndBonusLevel += (idBonus) =>
        {
            canShoot = false;
            CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => { canShoot = true; });
        };
    }

    private IEnumerator DelayShoot(float timeDelay)
    {
        yield return Yielders.Get(timeDelay);
        canShoot = true;
    }

    /// <summary>
    /// Not a Unity message: the scene controller or a subclass has to call it each frame. While
    /// canMove is false, Move still runs with a zero direction so that the bounds, camera and
    /// vertical easing keep updating.
    /// </summary>
    public virtual void UpdateFrame()
    {
        if (!isInit)
        {
            return;
        }
        if (canMove)
        {
            Move(scenePlayController.playerInput.direction);
        }
        else
        {
            Move(Vector3.zero);
        }
        //----------------SHOOT--------------
        if (CanShoot())
        {
            Shoot();
            SetUpAnimationGunShoot(true);
        }
        else
        {
            SetUpAnimationGunShoot(false);
        }
        
        // CanShootAdvance advances its cooldown timers on every call, so it must be called exactly
        // once per frame.
        if (CanShootAdvance())
        {
            ShootAdvance();
        }
        if (stateParameterShip.isFever2)
        {
            dragonFever2Controller.UpdatFrame();
        }
        itemVehicleController.UpdateInfoItem();
        detectLane.Detect();
    }

    public virtual void UpdateWithTime()
    {

    }

    /// <summary>
    /// Move player ship
    /// </summary>
    /// <param name="direction"></param>
    void Move(Vector3 direction)
    {
        //left, right;
        posTarget.y = mtrans.position.y;
        TypeControl typeControl = scenePlayController.typeControlShip;
        switch (typeControl)
        {
            case TypeControl.SWIPE:
                // Example: posStartTouch.x 1, direction.x 0.5 and sensitivity 2 give a target x of
                // 2.
                posTarget.x = posStartTouch.x + direction.x * sensitivityControl;
                mtrans.position = Vector3.Lerp(mtrans.position, posTarget, timeShipMoveWhenSwipe);
                break;
            case TypeControl.HANDLE:
                posTarget = direction;
                mtrans.position = Vector3.Lerp(mtrans.position, posTarget, timeShipMoveWhenTouch);
                break;
            default:
                break;
        }
        // Runs after the input move and before the vertical ease, so the ship is clamped to the
        // map every frame.
        CheckEnforceBounds();
        MoveCamera();
        MoveUpDown();
    }

    private void CheckEnforceBounds()
    {
        posCurrent = transform.position;

        // Entries 0 and 1 are the left and right x limits; entries 3 and 2 are the bottom and top
        // y limits. The list must hold at least four markers.
        if (posCurrent.x < scenePlayController.listDetectSideMap[0].transform.position.x || posCurrent.x > scenePlayController.listDetectSideMap[1].transform.position.x)
        {
            posCurrent.x = Mathf.Clamp(posCurrent.x, scenePlayController.listDetectSideMap[0].transform.position.x, scenePlayController.listDetectSideMap[1].transform.position.x);
        }
        if (posCurrent.y < scenePlayController.listDetectSideMap[3].transform.position.y   || posCurrent.y > scenePlayController.listDetectSideMap[2].transform.position.y )
        {
            posCurrent.y = Mathf.Clamp(posCurrent.y, scenePlayController.listDetectSideMap[3].transform.position.y, scenePlayController.listDetectSideMap[2].transform.position.y);
        }
        mtrans.position = posCurrent;
    }

    /// <summary>
    /// Control Camera Static
    /// </summary>
    public void MoveCamera()
    {
        // While boosting or in fever 1, the camera is not moved from here.
        if (stateParameterShip.isBoosting || stateParameterShip.isFever1)
        {
            return;
        }
        scenePlayController.cameraController.MoveCamera();
    }

    public bool CanShoot()
    {
        // Boosting blocks normal fire unless ResultCollection reports that the boss has been met.
        // Win, death and an unselected input also block it.
        return canShoot && scenePlayController.playerInput.isSelected && !stateParameterShip.isWin && !stateParameterShip.isDie
            && (!stateParameterShip.isBoosting || (stateParameterShip.isBoosting && ResultCollection.Instance.meetBoss));
    }

    /// <summary>
    /// Shoot normal
    /// </summary>
    public virtual void Shoot()
    {
        // fireRateNormal is the number of seconds between shots. At 60 fps (about 0.0167 s a
        // frame), a value of 0.2 fires about every 13 frames, and each shot plays the "shoot"
        // sound.
        tempTimeCount += Time.deltaTime;
        tempTimeTurnOffEffect += Time.deltaTime;
        if (tempTimeCount > infoParameterShip.fireRateNormal)
        {
            tempTimeCount = 0;
            AudioAssistant.Shot("shoot");
            weaponController.Shoot();
        }
        if (tempTimeTurnOffEffect > infoParameterShip.fireRateNormal + 0.15f)
        {
            tempTimeTurnOffEffect = tempTimeCount;
        }
    }
    public virtual void SetUpAnimationGunShoot(bool play)
    {
        if (play)
        {
            // playedAni makes Play and Stop run only when the state changes, not every frame.
            if (!playedAni)
            {
                playedAni = true;
                aniMainGun.Play();
                aniSideGunLeft.Play();
                aniSideGunRight.Play();
            }
        }
        else
        {
            if (playedAni)
            {
                playedAni = false;
                aniMainGun.Stop();
                aniSideGunLeft.Stop();
                aniSideGunRight.Stop();
            }
        }
    }

    public virtual bool CanShootAdvance()
    {
        if (!CanShoot())
        {
            return false;
        }
        bool result = false;
        // The cooldown only runs while normal shooting is allowed. Once it reaches
        // advanceCoolDown, the advance gun stays on for advanceDuration and then both timers
        // restart. For example, a cooldown of 5 and a duration of 2 give 5 s off and about 2 s on,
        // in a 7 s cycle.
        tempCoolDown += Time.deltaTime;
        if (tempCoolDown >= infoParameterShip.advanceCoolDown)
        {
            result = true;
            tempDuration += Time.deltaTime;
            if (tempDuration >= infoParameterShip.advanceDuration)
            {
                tempCoolDown = 0;
                tempDuration = 0;
                result = false;
            }
        }
        return result;
    }

    public virtual void ShootAdvance()
    {
        tempAdvanceTimeCount += Time.deltaTime;
        if (tempAdvanceTimeCount > infoParameterShip.advanceFireRate)
        {
            tempAdvanceTimeCount = 0;
            weaponAdvanceController.Shoot();
        }
    }

    public virtual void HP(float damage, bool canSpawnItem = true)
    {
        // The ship takes no damage or healing while boosting, in fever 1, after winning or once
        // dead, so death is handled only once.
        if (stateParameterShip.isBoosting || stateParameterShip.isFever1 || stateParameterShip.isWin || stateParameterShip.isDie)
        {
            return;
        }
        if (damage > 0)
        {
            // Called before DoHP, so the warning check sees the health as it was before the hit.
            SoundLowHpWarning(damage);
        }
        
        infoParameterShip.DoHP(damage);

        // Whatever DoHP does to hpCurrent, it is capped at hpMax before the health and armor
        // events are raised.
        if (infoParameterShip.hpCurrent > infoParameterShip.hpMax)
        {
            infoParameterShip.hpCurrent = infoParameterShip.hpMax;
        }
        scenePlayController.evenGamePlayManager.OnPlayerHPChange(infoParameterShip.hpMax, infoParameterShip.hpCurrent);
        scenePlayController.evenGamePlayManager.OnPlayerAmorChange(infoParameterShip.amorMax, infoParameterShip.amor);

        if (infoParameterShip.hpCurrent <= 0)
        {
            // Order on death: update the job data, mark the ship dead and stop movement, raise
            // OnDie, then spawn the explosion.
            detectLane.UpdateDataJob();
            StateDie();
            scenePlayController.evenGamePlayManager.OnDie();
            Explosion();
        }
    }

    /// <summary>
    /// Sound when ship ga ny nga ng
    /// </summary>
    /// <param name="damage"></param>
    public virtual void SoundLowHpWarning(float damage)
    {
        // Fires only when the hit crosses half of hpMax. With hpMax 100, hp 60 taking 20 (to 40)
        // warns, but hp 45 taking 10 does not.
        if (infoParameterShip.hpCurrent > infoParameterShip.hpMax / 2 && infoParameterShip.hpCurrent - damage < infoParameterShip.hpMax / 2)
        {
            AudioAssistant.Shot("lowhp");
            scenePlayController.uiScenePlayManager.fxOverHit.SetActive(true);
        }
    }

    public virtual void StateDie()
    {
        posStartTouch = mtrans.position;
        stateParameterShip.isDie = true;
        canMove = false;
    }

    public virtual void Explosion()
    {
        // Pooled enemy-death effect, registered with the scene's object list and placed at the
        // ship.
        GameObject objPs = scenePlayController.poolManager.SpawnGameObj(StringAssistant.VFX_ENEMY_DIE);
        scenePlayController.listObjectController.Add(objPs.GetComponent<AbsObjectController>());
        objPs.GetComponent<PS_Enemy>().Init(mtrans.position);
        objPs.SetActive(true);
        AudioAssistant.Shot("crash");
    }

    protected virtual void OnCollideEnemy(Collider2D other)
    {
        // Fever 1 ignores crashes entirely. Boosting destroys the enemy without damage to the
        // ship, shake or the false flag. The USE_ENEMY mission is counted in both other cases.
        if (stateParameterShip.isFever1)
        {
            return;
        }
        AbsEnemyController enemy = other.GetComponent<AbsEnemyController>();
        if (!stateParameterShip.isBoosting)
        {
            HP(enemy.infoParameter.crashDamage);
            // 20000 is passed as damage to destroy the enemy.
            enemy.HP(20000, false);


            //  Shaking Effect
            Com.LuisPedroFonseca.ProCamera2D.ShakePreset sp = Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0];
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake(sp);
        }
        else
        {
            enemy.HP(20000, true);
        }
        scenePlayController.evenGamePlayManager.UpdateJobData(TypeMission.USE_ENEMY);
    }

    protected virtual void OnColliderItem(Collider2D other)
    {
        AbsItemInGame itemInGame = other.GetComponent<AbsItemInGame>();
        itemVehicleController.AddItem(itemInGame.id, itemInGame);
    }

    void SwipeStarted(Vector3 v3PositionStarted)
    {
        if (stateParameterShip.isWin || stateParameterShip.isDie)
        {
            return;
        }
        // Touching restores normal time and raises the ship to its shooting height. Releasing sets
        // timeScale to 0.1 and lowers it back to stand height.
        Time.timeScale = 1;
        v3MoveTopDown.y = yStartShoot;
    }

    void SwipeEnded(Vector3 v3PositionEnded)
    {
        if (stateParameterShip.isWin || stateParameterShip.isDie)
        {
            return;
        }
        Time.timeScale = 0.1f;
        // Stores the ship position so that the next swipe offsets from where the ship now sits.
        posStartTouch = mtrans.position;
        v3MoveTopDown.y = yStartStand;
    }

    public void MoveUpDown()
    {
        v3MoveTopDown.x = mtrans.position.x;
        // The lerp factor scales with deltaTime, so with speed 10 at 60 fps the ship covers about
        // a sixth of the remaining height each frame. At timeScale 0.1 it eases ten times slower.
        mtrans.position = Vector3.Lerp(mtrans.position, v3MoveTopDown, speedMoveTopDown * Time.deltaTime);
    }

    // PLAYER CONTROLS
    private void SubscribeToPlayerInput()
    {
        scenePlayController.playerInput.OnSwipeStarted += SwipeStarted;
        scenePlayController.playerInput.OnSwipeEnded += SwipeEnded;
    }

    private void OnPlayContinues()
    {
        stateParameterShip.isDie = false;
        // Revive clears the field by destroying every listed enemy. The loop runs from the end,
        // which keeps indices valid if a kill removes its entry.
        for (int i = scenePlayController.listEnemyController.Count - 1; i >= 0; i--)
        {
            scenePlayController.listEnemyController[i].HP(20000, true);
        }
        infoParameterShip.hpCurrent = infoParameterShip.hpMax;
        scenePlayController.evenGamePlayManager.OnPlayerHPChange(infoParameterShip.hpMax, infoParameterShip.hpCurrent);
        canMove = true;
        // Restores full health, allows movement again and starts a two-second booster.
        itemVehicleController.ActiveBooster(2f); 
    }

    /// <summary>
    /// Start mode Chinh Phuc Boss
    /// </summary>
    /// <param name="bonusLevel"></param>
    public virtual void StartTempestLevel(IdBonusLevel bonusLevel)
    {
        // Hides the guns, turns on magnet and raises the sprite onto the "Sky" layer over the
        // transition time. Fever 2 also starts the dragon after 2 seconds.
        vehicleUI.SetStateVehicleGun(false);
        stateParameterShip.isMagnetting = true;
        vehicleView.IncreaseOrderLayer("Sky", DataController.instance.dataFever.timeChangeState);
        if (bonusLevel == IdBonusLevel.FEVER2)
        {
            CoroutineUtil.After(this, 2, ()=> {
                dragonFever2Controller.Init();
            });
        }
    }

    /// <summary>
    /// Back to normal state
    /// </summary>
    /// <param name="bonusLevel"></param>
    public virtual void EndTempestLevel(IdBonusLevel bonusLevel)
    {
        vehicleUI.SetStateVehicleGun(true);
        float delayChangeTime = DataController.instance.dataFever.timeChangeState;
        // Magnet stays on until the transition delay ends, while the sort order steps back down to
        // the "Player" layer over the same time.
        CoroutineUtil.After(this, delayChangeTime, () =>
        {
            stateParameterShip.isMagnetting = false;
        });
        vehicleView.DecreaseOrderLayer("Player", delayChangeTime);
    }

    public virtual void Win()
    {
        // isWin then blocks shooting, damage and swipe handling.
        stateParameterShip.isWin = true;
        PresentOnWin();
    }
    
    public virtual void PresentOnWin()
    {
        // Stops input and sets MoveUpDown to glide the ship to y = -1 at a slower speed of 2.
        canMove = false;
        stateParameterShip.isMagnetting = true;
        v3MoveTopDown.y = -1;
        v3MoveTopDown.x = mtrans.position.x;
        posStartTouch = mtrans.position;
        speedMoveTopDown = 2;
    }

    public float GetWidth()
    {
        // Size of the box collider's world-space bounds.
        return mCollider.bounds.size.x;
    }

    public float GetHeight()
    {
        return mCollider.bounds.size.y;
    }
}
