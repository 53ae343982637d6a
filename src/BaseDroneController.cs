using UnityEngine;

/// <summary>
/// Support drone: it takes a slot on the ship, follows it, fires its weapon and leaves when its
/// time runs out. Spawn, each frame's remaining time and the end are announced through the
/// gameplay events with the slot index.
/// </summary>
public class BaseDroneController : MonoBehaviour
{
    public int id;
    public PublicInfoDrone publicInfor;
    [SerializeField]
    protected AbsWeaponController weaponController;
    [SerializeField]
    protected float speedFollow = 8f;

    [HideInInspector]
    public InforParameterDrone inforParameterDrone;

    protected ScenePlayController scenePlayController;
    protected ObjectPoolManager poolManager;
    protected DronePositionState posParent;
    protected int indexPosition;
    protected float counterToDie;
    protected bool isInit;
    private float tempTimeShoot;

    public Transform mTrans { get; set; }

    public virtual void InitConstant(int id, ObjectPoolManager pool)
    {
        this.id = id;
        poolManager = pool;
        mTrans = transform;
        if (weaponController == null)
        {
            weaponController = GetComponentInChildren<AbsWeaponController>();
        }
        if (weaponController != null)
        {
            weaponController.InitBullet(this);
        }
    }

    public virtual void Init(ScenePlayController scenePlayController, int levelBullet, int index, ShopDataDrone dataDrone)
    {
        this.scenePlayController = scenePlayController;
        indexPosition = index;
        inforParameterDrone = new InforParameterDrone();
        inforParameterDrone.Init(this, levelBullet, dataDrone);
        counterToDie = inforParameterDrone.timeToDie;
        tempTimeShoot = 0;
        if (posParent != null && posParent.transf != null)
        {
            mTrans.position = posParent.transf.position;
        }

        gameObject.SetActive(true);
        isInit = true;
        if (scenePlayController.evenGamePlayManager.OnDroneSpawn != null)
        {
            scenePlayController.evenGamePlayManager.OnDroneSpawn((IdDrone)id, indexPosition);
        }
    }

    public virtual void UpdateFrame()
    {
        if (!isInit)
        {
            return;
        }

        MoveToPlayer();
        Shoot();
        UpdateDestroy();
    }

    protected virtual void UpdateDestroy()
    {
        counterToDie -= Time.deltaTime;
        if (scenePlayController.evenGamePlayManager.OnDroneUpdate != null)
        {
            scenePlayController.evenGamePlayManager.OnDroneUpdate((IdDrone)id, indexPosition, Mathf.Max(counterToDie, 0), inforParameterDrone.timeToDie);
        }

        if (counterToDie <= 0)
        {
            Die();
        }
    }

    /// <summary>
    /// Frees the slot, leaves the scene's drone list and goes back to the pool as an inactive
    /// object.
    /// </summary>
    public virtual void Die()
    {
        isInit = false;
        if (posParent != null)
        {
            posParent.isBeUsing = false;
            posParent.typeDrone = IdDrone.NONE;
        }

        scenePlayController.listDroneController.Remove(this);
        if (scenePlayController.evenGamePlayManager.OnDroneEnd != null)
        {
            scenePlayController.evenGamePlayManager.OnDroneEnd((IdDrone)id, indexPosition);
        }
        gameObject.SetActive(false);
    }

    public virtual void Shoot()
    {
        if (weaponController == null)
        {
            return;
        }

        tempTimeShoot += Time.deltaTime;
        if (tempTimeShoot > inforParameterDrone.distTimeShoot)
        {
            tempTimeShoot = 0;
            weaponController.Shoot();
        }
    }

    protected virtual void MoveToPlayer()
    {
        if (posParent == null || posParent.transf == null)
        {
            return;
        }

        mTrans.position = Vector3.Lerp(mTrans.position, posParent.transf.position, speedFollow * Time.deltaTime);
    }

    public virtual void ResetPosition(int index)
    {
        if (posParent != null && posParent.transf != null)
        {
            mTrans.position = posParent.transf.position;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") || collision.CompareTag("Trap"))
        {
            OnColliderEnemy(collision);
        }
    }

    public virtual void OnColliderEnemy(Collider2D collision)
    {
    }

    public void SetParentPos(DronePositionState posParent)
    {
        this.posParent = posParent;
        posParent.isBeUsing = true;
        posParent.typeDrone = (IdDrone)id;
    }

    /// <summary>
    /// Ends the drone's time, so it leaves on its next update. The drone list may be walked while
    /// this is called, so nothing is removed from it here.
    /// </summary>
    public void ForceDestroy()
    {
        counterToDie = 0;
    }
}
