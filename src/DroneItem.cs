using UnityEngine;

[RequireComponent(typeof(ItemView))]
public class DroneItem : AbsItemInGame
{
	[SerializeField]
	private ItemView itemViewer;

	public override void Init(Vector3 posStart, AbsEnemyController enemySpawnThis)
	{
		base.Init(posStart, enemySpawnThis);
		itemViewer.Init();
	}

	/// <summary>
	/// Plays the pickup sound and reports the USE_DRONE and USE_DRONE_1_RACE jobs to job listeners.
	/// </summary>
	public override void HandleItemCollection()
	{
		AudioAssistant.Shot("drone_collect");
		scenePlayController.evenGamePlayManager.UpdateJobData((int)IdJobBase.USE_DRONE);
		scenePlayController.evenGamePlayManager.UpdateJobData((int)IdJobBase.USE_DRONE_1_RACE);
	}

	/// <summary>
	/// The viewer is told before the base Die runs.
	/// </summary>
	public override void Die()
	{
		itemViewer.Die();
		base.Die();
	}
}
