/*
 * Shows and pays the rewards for levels gained but not yet collected, a count kept in PlayerPrefs
 * under AmountLevelOwe. InitState lists one reward element per owed level, counting down from the
 * current level. OnScreenDisable pays the same rewards and bonus unlocks and resets the count to
 * zero. Both read listUserExp at level minus one, so the owed count must not exceed the current
 * level.
 */
using System.Collections.Generic;
using RewardAds;
using UnityEngine;

public class LevelUpController : AbsExtraScreenController
{
    private const string KEY_AMOUNT_LEVEL_OWE = "AmountLevelOwe";

    [SerializeField]
    private RewardElement rewardElement;
    [SerializeField]
    private Transform transParentReward;

    private List<RewardElement> listRewardElements = new List<RewardElement>();

    public override void InitConstant()
    {
        base.InitConstant();
        InitState();
    }

    public override void InitState()
    {
        int amountLevelOwe = PlayerPrefs.GetInt(KEY_AMOUNT_LEVEL_OWE, 0);
        int level = dataController.UserProfile.dataPlayer.level;
        for (int i = 0; i < amountLevelOwe; i++)
        {
            // Elements are cloned only when needed and reused across calls; if the list is already
            // longer, the loop below hides the extras.
            if (i == listRewardElements.Count)
            {
                RewardElement clone = Instantiate(rewardElement);
                clone.transform.SetParent(transParentReward, false);
                listRewardElements.Add(clone);
            }
            // Owed levels are taken from the current level downward: at level 7 with 3 owed, the
            // rewards of levels 7, 6 and 5 are shown.
            JobBasicReward reward = GetUserExp(level - i).GetAvailableReward();
            listRewardElements[i].gameObject.SetActive(true);
            listRewardElements[i].SetIcon(dataController.dataResource.listIconReward[(int)reward.TypeReward]);
            listRewardElements[i].SetAmount(reward.Quantity);
        }
        for (int i = amountLevelOwe; i < listRewardElements.Count; i++)
        {
            listRewardElements[i].gameObject.SetActive(false);
        }
    }

    public override void OnScreenDisable()
    {
        int amountLevelOwe = PlayerPrefs.GetInt(KEY_AMOUNT_LEVEL_OWE, 0);
        UserProfileController profile = dataController.UserProfile;
        int level = profile.dataPlayer.level;
        // Zeroed before any reward is paid; the loop uses the value read above.
        PlayerPrefs.SetInt(KEY_AMOUNT_LEVEL_OWE, 0);
        for (int i = 0; i < amountLevelOwe; i++)
        {
            UserExp userExp = GetUserExp(level - i);
            JobBasicReward reward = userExp.GetAvailableReward();
            profile.UpdateReward(reward.TypeReward, reward.Quantity);
            UnlockBonus(profile, userExp.typeRewardBonus, userExp.idBonusUnlock);
        }
    }

    private UserExp GetUserExp(int level)
    {
        // listUserExp starts at level one, so level 1 reads entry 0.
        return dataController.dataInput.listUserExp[level - 1];
    }

    private void UnlockBonus(UserProfileController profile, LevelUpRewardType type, int id)
    {
        // Each unlock happens only if the item isn't already owned; NONE and any other type unlock
        // nothing.
        switch (type)
        {
            case LevelUpRewardType.VEHICLE:
                if (!profile.IsThisCarUnlock(id))
                {
                    profile.UnlockACar(id);
                }
                break;
            case LevelUpRewardType.DRONE:
                if (!profile.IsThisDroneUnlocked(id))
                {
                    profile.UnlockNewDrone(id);
                }
                break;
            case LevelUpRewardType.PICK_UP:
                if (!profile.IsThisPickUpUnlocked(id))
                {
                    profile.UnlockPickUp(id);
                }
                break;
            case LevelUpRewardType.GUN_SET:
                if (!profile.IsThisGunSetUnlocked(id))
                {
                    profile.UnlockGunSet(id);
                }
                break;
            case LevelUpRewardType.AVATAR:
                if (!profile.IsThisAvatarUnlocked(id))
                {
                    profile.UnlockAvatar(id);
                }
                break;
        }
    }
}
