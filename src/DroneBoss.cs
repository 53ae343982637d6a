/*
 * A drone attached to a boss that glides after the boss's transform and fires bursts through its
 * DroneBossWave. Init must run before UpdateFrame does anything, and SetParentPos supplies the
 * target to follow. Both movement and shooting are driven by callers, not by Unity's Update.
 */
using UnityEngine;

public class DroneBoss : MonoBehaviour
{
	public int id;

	private const float speedFolowwer = 5f;

	private Transform mTransBoss;

	[HideInInspector]
	public ScenePlayController scenePlayController;

	public GameObject posConnectMainBoss;

	public DroneBossWave bulletEnemyWaves;

	protected bool isInit;

	protected ObjectPoolManager poolManager;

	public Transform mTrans { get; set; }

	public GameObject gameObj { get; set; }

	public virtual void Init(ScenePlayController scenePlayController, Vector3 pos, DataDroneBoss dataDroneBoss)
	{
		mTrans = base.transform;
		gameObj = base.gameObject;
		this.scenePlayController = scenePlayController;
		// The wave is given this drone as its owning character before the shot data is applied.
		bulletEnemyWaves.Init(this);
		bulletEnemyWaves.SetUpWayShoot(dataDroneBoss);
		// Until this is set, UpdateFrame does not move the drone.
		isInit = true;
	}

	public void SetUpWayShoot(DataDroneBoss dataDroneBoss)
	{
		bulletEnemyWaves.SetUpWayShoot(dataDroneBoss);
	}

	public virtual void Shoot()
	{
		bulletEnemyWaves.Shoot();
	}

	public void SetParentPos(Transform parentTrans)
	{
		// With no parent set, MoveToBoss leaves the drone where it is.
		mTransBoss = parentTrans;
	}

	protected virtual void MoveToBoss()
	{
		if (mTransBoss != null)
		{
			// Each frame covers speedFolowwer * deltaTime of the remaining gap, e.g. about 8% at
			// 60 fps, so the drone slows as it closes in.
			mTrans.position = Vector3.Lerp(mTrans.position, mTransBoss.position, speedFolowwer * Time.deltaTime);
		}
	}

	public virtual void UpdateFrame()
	{
		if (isInit)
		{
			MoveToBoss();
		}
	}
}
