/*
 * Enemy that looks like the current mission's car. When it spawns items, it drops base items at
 * one spot.
 */
using UnityEngine;

public class CollectItemEnemy : AbsEnemyController {
	public override void Init(ScenePlayController sceneController, Vector3 posStart) {
		base.Init(sceneController, posStart);

		DataController dataController = DataController.instance;
		int indexCurrentMission = dataController.UserProfile.dataPlayer.currentIndexMission;
		ShopDataMission shopDataMission = dataController.dataInput.listDataMissions[indexCurrentMission];
		// The current mission's item type indexes the car sprite list.
		publicInfoEnemy.SetSprite(DataController.instance.dataResource.listCarMisssions[(int)shopDataMission.itemMission]);
	}

	public override void SpawnItem(Vector3 posSpawn) {
		// Each of the numberItemSpawn items appears at the same position and is linked to this
		// enemy.
		for (int i = 0; i < infoParameter.numberItemSpawn; i++) {
			sceneController.itemController.SpawnItem(IdItemInGame.BASE_ITEM, posSpawn, this);
		}
	}
}
