/*
 * Moves a pooled pickup that drops into the play scene until it is collected or leaves the screen.
 * InitFisrt runs once per pooled object to cache components and scene references, and Init runs on
 * each reuse to place it, pick a launch vector and turn it on. The caller drives UpdateFrame each
 * frame, which runs the pickup delay, one movement step and the bounds check. Movement follows one
 * of three modes: a pull toward the ship, a plain drift down with the road, or an arc that bounces
 * off the camera edges. Die unsubscribes from camera resizes and deactivates the object, and
 * OnDisable then returns it to its pool and removes it from the scene's item list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AbsItemInGame : MonoBehaviour
{
    [HideInInspector]
    public int id;

    /// <summary>
    /// Seconds after Init during which the collider stays off, so the item cannot be picked up yet.
    /// </summary>
    private const float TIME_TO_CAN_BE_EAT = 0.3f;
    /// <summary>
    /// Cooldown in seconds between two edge bounces after the first one. It stops the item from
    /// flipping back and forth every frame while it is still past the edge.
    /// </summary>
    private const float TIME_MIN_cANT_CHANGE_DIRECTION = 1f;
    [HideInInspector]
    public AbsEnemyController enemySpawnThis;
    protected Collider2D box2d;
    [SerializeField]
    protected SpriteRenderer mSprite;
    protected ObjectPoolManager poolManage;
    protected bool isMove;
    public bool isSilent;
    /// <summary>
    /// Per-frame velocity of the arc movement. Its x is flipped at the screen edges and its y is
    /// reduced every frame, so the item rises, slows, then falls.
    /// </summary>
    protected Vector3 v3DirectionMove;
    /// <summary>
    /// Seconds since the last edge bounce. Move advances it in every mode.
    /// </summary>
    protected float timeChangeDirection;
    protected bool changedDirFirstTime;
    protected float speedMove;
    protected float speedMoveUpY;
    protected float speedMoveDownY;
    protected float speedMoveDownYMax;
    protected float factorDecreaseSpeedUp;
    protected float factorDecreaseSpeedown;
    protected Vector3 dirMove = Vector2.down;
    protected Camera cam;
    protected Transform mTransCam;
    protected float widthCamDivide2;
    protected float widthItemDivide2;
    /// <summary>
    /// World y below which CheckStateDisable kills the item. ZoneItem recomputes it from the
    /// camera.
    /// </summary>
    protected float zoneLimitedDown;

    public bool moveLikeMagnet;
    protected ScenePlayController scenePlayController;
    protected DataController dataController;
    protected StepMoveEnemyManager stepMoveManager;
    /// <summary>
    /// Counts down from TIME_TO_CAN_BE_EAT. Once it goes below zero, UpdateToBeEat stops touching
    /// it.
    /// </summary>
    private float counterTimeToEat;
    private Vector3 temPosShip;
    private Vector3 tempPosItem;
    private float distanceBetweenItemAndShip;
    private float speedItemWithMagnet;
    public GameObject mObj { get; set; }

    public Transform mTrans { get; set; }
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
        // Runs on any deactivation, including the one in Die, so it requires InitFisrt to have set
        // poolManage and scenePlayController.
        poolManage.dicPoolItemInGame[id].Store(this);
        scenePlayController.listItem.Remove(this);
    }

    /// <summary>
    /// One-time setup that must run before Init, because Init and the movement code use box2d,
    /// mTrans, cam and stepMoveManager cached here.
    /// </summary>
    public virtual void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        this.id = id;
        this.poolManage = poolManage;
        mObj = gameObject;
        mTrans = transform;
        box2d = gameObject.GetComponent<Collider2D>();

        dataController = DataController.instance;
        scenePlayController = ScenePlayController.instance;
        stepMoveManager = scenePlayController.stepMoveEnemyManager;
        cam = scenePlayController.cameraFollow;
        mTransCam = cam.transform;
        zoneLimitedDown = scenePlayController.cameraFollow.orthographicSize - 1;
        gameObject.AddComponent<SortLayer>();
        // Half the sprite width, so an edge bounce happens when the sprite's side reaches the
        // screen edge rather than its centre.
        widthItemDivide2 = mSprite.bounds.size.x * 0.5f;
        // Fills widthCamDivide2 and replaces the zoneLimitedDown value set just above with the
        // camera-based limit.
        ZoneItem();
    }

    /// <param name="enemySpawnThis">Có thể null nếu nó không có</param>
    public virtual void Init(Vector3 posStart, AbsEnemyController enemySpawnThis)
    {
        this.enemySpawnThis = enemySpawnThis;
        // Each Init adds ZoneItem to the camera resize event and each Die removes it, so the calls
        // must stay paired or the handler piles up.
        InitListenObserver();
        ZoneItem();
        mTrans.position = posStart;
        mObj.SetActive(true);

        //1 vài item là xu nên khi khởi tạo thì k thể ăn được item này ở vài frame đầu
        box2d.enabled = false;
        // Restarts the pickup delay. UpdateToBeEat turns the collider back on once the counter
        // reaches zero.
        counterTimeToEat = TIME_TO_CAN_BE_EAT;

        // A value above the one-second cooldown, so the bounce check is open from the first frame.
        timeChangeDirection = 10;
        changedDirFirstTime = false;
        // Magnet mode is read from the ship once at spawn, so later changes to the ship's magnet
        // state do not reach items already moving.
        moveLikeMagnet = scenePlayController.shipController.stateParameterShip.isMagnetting;
        InitParameterMove();
        // Must follow InitParameterMove, which sets speedMove. It registers speedMove as a key so
        // that the stepMoveManager.speedItem[speedMove] lookup in HandleMoveNormal finds an entry.
        stepMoveManager.AddKeySpeedItem(speedMove);
        isSilent = false;
        isMove = true;
    }

    /// <summary>
    /// Sets the launch vector from the spawn position: x depends on the lane and y on the height.
    /// It also resets the rise and fall rates, because earlier flights changed them.
    /// </summary>
    public virtual void InitParameterMove()
    {
        factorDecreaseSpeedUp = 0.99f;
        factorDecreaseSpeedown = 1.01f;
        speedMove = 0.7f;
        // If the lane value matches none of the cases, x keeps whatever it held from the object's
        // previous use in the pool.
        switch ((Lane)scenePlayController.detechWhereCol.DetectWhereLane(mTrans.position.x))
        {
            case Lane.LANE_1:
                // Lanes 1 and 2 either give x = 1 or a negative whole number of larger size. Lanes
                // 4 and 5 mirror this with positive whole numbers.
                v3DirectionMove.x = UnityEngine.Random.Range(0, 2) != 0 ? UnityEngine.Random.Range(1f, 1f) : UnityEngine.Random.Range(-3, -5);
                break;
            case Lane.LANE_2:
                v3DirectionMove.x = UnityEngine.Random.Range(0, 2) != 0 ? UnityEngine.Random.Range(1f, 1f) : UnityEngine.Random.Range(-4, -6);
                break;
            case Lane.LANE_3:
                // In the middle lane, a random choice between a small spread in [-1, 1], exactly
                // -1 and exactly 1.
                int random = UnityEngine.Random.Range(0, 3);
                if (random == 0)
                {
                    v3DirectionMove.x = UnityEngine.Random.Range(-1f, 1f);
                }
                else if (random == 1)
                {
                    v3DirectionMove.x = UnityEngine.Random.Range(-1f, -1f);
                }
                else if (random == 2)
                {
                    v3DirectionMove.x = UnityEngine.Random.Range(1f, 1f);
                }
                break;
            case Lane.LANE_4:
                v3DirectionMove.x = UnityEngine.Random.Range(0, 2) != 0 ? UnityEngine.Random.Range(1f, -1f) : UnityEngine.Random.Range(4, 6);
                break;
            case Lane.LANE_5:
                v3DirectionMove.x = UnityEngine.Random.Range(0, 2) != 0 ? UnityEngine.Random.Range(-1f, -1f) : UnityEngine.Random.Range(3, 5);
                break;
        }

        // Lower spawns get a stronger upward launch. For example, spawning at y = 0 takes the
        // middle branch and gives y in 6 to 7, while y = -3 gives 9 to 10.
        if (mTrans.position.y > 2f)
        {
            v3DirectionMove.y = UnityEngine.Random.Range(3f, 4f);
        }
        else if (mTrans.position.y > -2.5f)
        {
            v3DirectionMove.y = UnityEngine.Random.Range(6f, 7f);
        }
        else
        {
            v3DirectionMove.y = UnityEngine.Random.Range(9f, 10f);
        }
        // Rise and fall rates. The rise rate shrinks by 0.99 each frame while above 1. The fall
        // rate grows by 1.01 each frame until it reaches 20.
        speedMoveUpY = 10f;
        speedMoveDownY = 18f;
        speedMoveDownYMax = 20f;
    }

    public Vector3 DirectionMove
    {
        get { return v3DirectionMove; }
        set { v3DirectionMove = value; }
    }

    private void InitListenObserver()
    {
        scenePlayController.cameraFollow.GetComponent<CameraController>().ChangeCameraSize += ZoneItem;
    }

    /// <summary>
    /// The bounds check runs after the move, so an item that crosses the limit dies in the same
    /// frame.
    /// </summary>
    public virtual void UpdateFrame()
    {
        UpdateToBeEat();
        Move();
        CheckStateDisable();
    }

    //nếu object vừa mới sinh ra thì không collect được
    private void UpdateToBeEat()
    {
        // The collider is turned on in the frame the counter reaches zero or below. With
        // 0.1-second frames, 0.3 takes about three frames.
        if (counterTimeToEat < 0)
        {
            return;
        }
        counterTimeToEat -= Time.deltaTime;
        if (counterTimeToEat <= 0)
        {
            box2d.enabled = true;
        }
    }

    /// <summary>
    /// Priority order: magnet first, then silent, then normal arc. Nothing moves while isMove is
    /// false.
    /// </summary>
    public virtual void Move()
    {
        if (!isMove)
        {
            return;
        }

        if (moveLikeMagnet)
        {
            HandleMoveMagnet();
        }
        else if (isSilent)
        {
            MoveSilent();
        }
        else
        {
            HandleMoveNormal();
        }
        timeChangeDirection += Time.deltaTime;
    }

    public virtual void HandleMoveNormal()
    {
        // The step size comes from the speed table entry for speedMove (0.7 by default), which
        // Init registered.
        mTrans.position += v3DirectionMove * stepMoveManager.speedItem[speedMove];
        // Worked frame: with y = 6.5, speedMoveUpY = 10 and deltaTime 0.02, the rate first becomes
        // 9.9, then y drops by 0.198 to 6.302.
        if (v3DirectionMove.y > 0)
        {
            if (speedMoveUpY > 1)
            {
                speedMoveUpY *= factorDecreaseSpeedUp;
            }
            v3DirectionMove.y -= Time.deltaTime * speedMoveUpY;
        }
        else
        {
            if (speedMoveDownY< speedMoveDownYMax){
                speedMoveDownY *= factorDecreaseSpeedown;
            }
            v3DirectionMove.y -= Time.deltaTime * speedMoveDownY;
        }
        // A bounce is allowed if it is the first one or if more than a second has passed since the
        // last one.
        if (timeChangeDirection > TIME_MIN_cANT_CHANGE_DIRECTION || !changedDirFirstTime)
        {
            // Edges are the camera x plus or minus half the camera width, moved inward by half the
            // item width.
            if (mTrans.position.x < mTransCam.position.x - widthCamDivide2 + widthItemDivide2  || mTrans.position.x > mTransCam.position.x + widthCamDivide2 - widthItemDivide2)
            {
                v3DirectionMove.x *= -1;
                timeChangeDirection = 0;
                if (!changedDirFirstTime)
                {
                    changedDirFirstTime = true;
                }
            }
        }
    }

    /// <summary>
    /// Moves the item straight down by the road step with no sideways motion. temPosShip is only
    /// used as scratch space here.
    /// </summary>
    public void MoveSilent()
    {
        temPosShip = mTrans.position;
        temPosShip.y -= stepMoveManager.stepRoadSpeed;
        mTrans.position = temPosShip;
    }

    /// <summary>
    /// The pull speed is (45 - distance) / 2.5. For example, a distance of 10 gives 14 units per
    /// second, and a distance past 45 would be negative, so it is replaced by 1. The pull only acts
    /// while the item is above 3 units below the ship; lower items fall in the normal arc.
    /// </summary>
    public virtual void HandleMoveMagnet()
    {
        this.temPosShip = scenePlayController.shipController.transform.position;
        this.tempPosItem = this.mTrans.position;
        this.distanceBetweenItemAndShip = Vector3.Distance(this.mTrans.position, this.temPosShip);
        this.speedItemWithMagnet = (45f - this.distanceBetweenItemAndShip) / 2.5f;
        if (this.speedItemWithMagnet < 0f)
        {
            this.speedItemWithMagnet = 1f;
        }
        if (this.tempPosItem.y > this.temPosShip.y - 3f)
        {
            // MoveTowards stops at the ship's position instead of passing it.
            this.tempPosItem = Vector3.MoveTowards(this.tempPosItem, this.scenePlayController.shipController.transform.position, Time.deltaTime * this.speedItemWithMagnet);
            // An extra sideways push toward the ship's x that grows with distance. At distance 5
            // and deltaTime 0.02 it adds 0.1 units.
            this.tempPosItem.x += Mathf.Sign(this.temPosShip.x - this.tempPosItem.x) * this.distanceBetweenItemAndShip * Time.deltaTime;
            this.mTrans.position = this.tempPosItem;
        }
        else
        {
            this.HandleMoveNormal();
        }

    }

    /// <summary>
    /// By default, touching the ship just removes the item through Die.
    /// </summary>
    public virtual void HandleCollision()
    {
        Die();
    }

    public virtual void HandleItemCollection()
    {

    }

    public virtual void CheckStateDisable()
    {
        // Removed below the camera-based bottom limit or past 50 units either side of world x = 0,
        // whatever the camera's position.
        if (mTrans.position.y < zoneLimitedDown || mTrans.position.x > 50 || mTrans.position.x < -50)
        {
            Die();
        }
    }

    /// <summary>
    /// Unsubscribing must come before deactivation. SetActive(false) triggers OnDisable, which
    /// pools the object.
    /// </summary>
    public virtual void Die()
    {
        scenePlayController.cameraFollow.GetComponent<CameraController>().ChangeCameraSize -= ZoneItem;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Orthographic example: size 5 and aspect 0.5625 give a half width of 2.8125 and a bottom
    /// limit of -7. Both are fixed world values that do not move with the camera. The perspective
    /// branch uses the half-height at the background distance the same way.
    /// </summary>
    public virtual void ZoneItem()
    {
        if (cam.orthographic == true)
        {
            widthCamDivide2 = cam.orthographicSize * cam.aspect;
            zoneLimitedDown = -cam.orthographicSize - 2f;
        }
        else
        {
            float dis = scenePlayController.DistanceFromCamToBg();
            float width = dis * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            widthCamDivide2 = width * cam.aspect;
            zoneLimitedDown = -width - 2f;
        }

    }

    public void SetLayerOrder(int order)
    {
        this.mSprite.sortingOrder = order;
    }
}
