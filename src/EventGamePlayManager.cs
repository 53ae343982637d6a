/*
 * A hub of multicast delegate fields for gameplay events. Subscribers add handlers with
 * Delegate.Combine, as DragonFever2Controller does, and publishers invoke the fields. An unset
 * field is null until something subscribes.
 */
using System;
using UnityEngine;

public class EventGamePlayManager : MonoBehaviour
{
	public Action<float, float> OnPlayerHPChange;

	public Action<float, float> OnPlayerAmorChange;

	public Action<int> OnCrashChange;

	public Action<int> OnScoreChange;

	public Action<int> OnGemChange;

	public Action<int> OnMissionCollection;

	public Action OnDie;

	public Action OnPlayContinues;

	public Action OnActiveRepBoost;

	public Action OnDeActiveRepBoost;

	public Action OnGameOver;

	public Action OnWin;

	public Action OnBossAppear;

	public Action<float, float> OnBossHPChange;

	public Action<AbsEnemyController, float> OnEnemyDie;

	public Action<float> OnDistanceChange;

	public Action<RivalData> RivalSpanw;

	public Action<bool> delaySpawnEnemy;

	public Action<IdDrone, int> OnDroneSpawn;

	public Action<IdDrone, int, float, float> OnDroneUpdate;

	public Action<IdDrone, int> OnDroneEnd;

	public Action<float> OnDroneFreezeChangeSpeed;

	public Action<IdBonusLevel> OnStartBonusLevel;

	public Action OnWhileBonusLevel;

	/// <summary>
	/// DragonFever2Controller subscribes to this and reacts only to FEVER2.
	/// </summary>
	public Action<IdBonusLevel> OnEndBonusLevel;

	public Action<IdBonusLevel> OnBeforeEndBonusLevel;

	/// <summary>
	/// Takes a job id, e.g. USE_DRONE and USE_DRONE_1_RACE on drone pickup.
	/// </summary>
	public Action<int> UpdateJobData;

	/// <summary>
	/// Takes a job id and a quantity, unlike UpdateJobData, which takes the id alone.
	/// </summary>
	public Action<int, int> UpdateJobDataWithQuantity;
}
