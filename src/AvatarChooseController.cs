/*
 * Runs the avatar and player-name screen on top of AvatarChooseView, reading and writing the
 * player profile through dataController. InitConstant builds the view from the avatar count and
 * stored profile, then calls InitState to refresh the name placeholder and each avatar's lock
 * state. A profile with avatar index -1 gets a random owned avatar. Name edits flow back from the
 * view: every change toggles the OK button and a finished edit saves the name, both with a minimum
 * length of 3 characters.
 */
using UnityEngine;

public class AvatarChooseController : AbsExtraScreenController
{
    AvatarChooseView avatarViewer;

		#region INSTANCE
		public override void InitConstant()
		{
			avatarViewer = GetComponent<AvatarChooseView>();

			base.InitConstant();
			avatarViewer.InitConstant(this, dataController.dataInput.listDataAvatar.Count, dataController.UserProfile.dataPlayer.nameUser, dataController.UserProfile.dataPlayer.avatarIndex);
			// An index of -1 gets a random avatar from the inventory, and the name counts as empty
			// so the OK button starts disabled.
			if(dataController.UserProfile.dataPlayer.avatarIndex == -1)
			{
				// Random.Range with int bounds excludes the upper bound, so any inventory entry
				// can be picked; the inventory must not be empty.
				int randomId = dataController.UserProfile.dataPlayer.listAvatarInventory[
				                                                                        Random.Range(0, dataController.UserProfile.dataPlayer.listAvatarInventory.Count)].id;
				// Inventory entries hold ids while SetAvatarIndex takes a list position, so the id
				// is first mapped through DataConfig.HASH_ID_AVATAR.
				SetAvatarIndex(DataConfig.HASH_ID_AVATAR[randomId]);
				avatarViewer.InitState(string.Empty);
				OnNameChange(string.Empty);
			}
			else
			{
				OnNameChange(dataController.UserProfile.dataPlayer.nameUser);
			}
			InitState();
		}

    public override void InitState()
    {
		base.InitState();
		avatarViewer.InitState(dataController.UserProfile.dataPlayer.nameUser);
		// The lock check uses each avatar's data id, but the view addresses its buttons by list
		// position i.
		for(int i = 0; i < dataController.dataInput.listDataAvatar.Count; i++)
		{
			int id = dataController.dataInput.listDataAvatar[i].id;
			avatarViewer.SetUnlockStateAvatar(i, dataController.UserProfile.IsThisAvatarUnlocked(id));
		}
	}
		#endregion

		public void SetUserName(string userName)
		{
			// Shorter names are dropped without saving. "Al" is ignored and "Ali" is stored;
			// OnNameChange uses the same threshold for the OK button.
			if(userName.Length < 3)
				return;
			dataController.UserProfile.UpdateUserName(userName);
		}

		public void OnNameChange(string userName)
		{
			avatarViewer.SetStateOKButton(userName.Length >= 3);
		}

		public void SetAvatarIndex(int index)
		{
			// Saves the choice, highlights only that button, then notifies EventMainMenuManager so
			// other screens can show the new avatar.
			dataController.UserProfile.UpdateAvatarIndex(index);
			avatarViewer.SetChooseState(index);
		EventMainMenuManager.instance.OnAvatarChange();
		
	}
}
