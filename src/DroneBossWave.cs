/*
 * Fires bursts of pooled bullets from posShot for a boss drone. SetUpWayShoot copies the count,
 * rate and damage from the drone data, and Shoot then runs one burst as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class DroneBossWave : UbhBaseShot
{
	[HideInInspector]
	public float fireRate = 0.2f;

	[HideInInspector]
	public float damageBullet;

	public float rotate;

	public Transform posShot;

	private ScenePlayController sceneController;

	private IEnumerator iShoot;

	public GameObject effectGun;

	public override void Shoot()
	{
		// isInit is inherited from UbhBaseShot, so Shoot does nothing before the base Init has
		// run.
		if (isInit)
		{
			iShoot = ShotCoroutine();
			StartCoroutine(iShoot);
		}
	}

	public override void Init(Object character, int index = 0)
	{
		base.Init(character, index);
	}

	public void SetUpWayShoot(DataDroneBoss dataDroneBoss)
	{
		m_bulletNum = dataDroneBoss.numberBullet;
		fireRate = dataDroneBoss.firerate;
		damageBullet = dataDroneBoss.damage;
	}

	private IEnumerator ShotCoroutine()
	{
		// Captures the enumerator at start, so a later Shoot that reassigns iShoot does not change
		// what this burst stops.
		IEnumerator burst = iShoot;
		// One bullet per fireRate seconds, all at angle rotate. For example, 5 bullets at 0.2 s
		// span about 0.8 s between the first and last shot.
		for (int i = 0; i < m_bulletNum; i++)
		{
			UbhBullet bullet = ScenePlayController.instance.poolManager.SpawnBullet((int)(idWeapon));
			bullet.damage = damageBullet;
			bullet.gameObject.SetActive(value: true);
			bullet.transform.position = posShot.position;
			effectGun.SetActive(value: true);
			ShotBullet(bullet, m_bulletSpeed, rotate);
			FinishedShot();
			AudioAssistant.Shot("enemy_shot");
			yield return Yielders.Get(fireRate);
		}
		StopCoroutine(burst);
	}
}
