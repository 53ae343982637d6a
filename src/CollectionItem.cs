/*
 * Mission collectible that spins as it moves and shows the current mission's icon. It counts
 * toward the mission only while the stored total is below the amount the mission needs.
 */
using UnityEngine;

[RequireComponent(typeof(RotateItem))]
public class CollectionItem : AbsItemInGame {
	private RotateItem rotateItem;

	public IndexMission itemCollection;
	private int maxMissionCollection;

	public override void Init(Vector3 posStart, AbsEnemyController enemySpawnThis) {
		base.Init(posStart, enemySpawnThis);

		rotateItem = gameObject.GetComponent<RotateItem>();
		rotateItem.Init();
        SetUpSprite();
		// The needed amount is cached at Init; changes made after that are not seen by this item.
		maxMissionCollection = dataController.GetAmountNeededMissionCollection();
	}

	public override void Move() {
		base.Move();
		rotateItem.Rotate();
	}

	public void SetUpSprite() {
		int indexMissionCurrent = dataController.UserProfile.dataPlayer.currentIndexMission;
		ShopDataMission dataMission = dataController.dataInput.listDataMissions[indexMissionCurrent];
		mSprite.sprite = dataController.dataResource.listIconMissions[(int)dataMission.itemMission];
	}

	public override void HandleItemCollection() {
        AudioAssistant.Shot("xp_collect");
        // The sound always plays, but counting stops at the cap. Example: with a cap of 10, a
        // stored 9 becomes 10 and the event fires, while a stored 10 adds nothing.
        if (dataController.UserProfile.dataPlayer.currentMissionAmountCollection + 1 <= maxMissionCollection) {
			ResultCollection.Instance.AddItemCollect(1);
			dataController.UserProfile.UpdateCurrentMissionAmount(1);
			scenePlayController.evenGamePlayManager.OnMissionCollection(dataController.UserProfile.dataPlayer.currentMissionAmountCollection);
		}
	}
}
