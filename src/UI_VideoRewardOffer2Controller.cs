/*
 * A reward popup whose diamond amount follows the continue count instead of level scaling. After
 * the grant it hides itself instead of raising the completion event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_VideoRewardOffer2Controller : UI_VideoRewardController
{
    /// <summary>
    /// Diamond amounts indexed by numberClickContinues and set in the inspector; counts past the
    /// end use the last entry.
    /// </summary>
    public int[] GEM_REWARD_FOLLOW_NUMBER_CLICK;
    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_01");
    }

    public override IEnumerator DelayToShowPresent()
    {
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        gameObject.SetActive(false);
    }

    public override void SetUpReward()
    {
        int lvPlayer = dataController.UserProfile.dataPlayer.level;
        // The count is read once, so the amount stays fixed at set-up even if the count changes
        // later.
        int numberClickContinue = ResultCollection.Instance.numberClickContinues;

        valueRewards = new int[numberElement];
        int count = 0;
        foreach (KeyValuePair<TypeGift, int> item in data.reward)
        {
            // Nếu là gem thì giá tăng theo lượt bấm xem app
            int value;
            if (item.Key == TypeGift.DIAMOND)
            {
                // The lookup is clamped: with entries {5,10,20}, a count of 1 gives 10 and a count
                // of 7 gives 20.
                if (numberClickContinue >= GEM_REWARD_FOLLOW_NUMBER_CLICK.Length)
                {
                    value = GEM_REWARD_FOLLOW_NUMBER_CLICK[GEM_REWARD_FOLLOW_NUMBER_CLICK.Length - 1];
                }
                else
                    value = GEM_REWARD_FOLLOW_NUMBER_CLICK[numberClickContinue];
            }
            else
                value = (int)(item.Value * data.GetFactorReward(item.Key, lvPlayer));

            valueRewards[count] = value; //Lấy số thưởng dựa vào hệ số tăng thưởng theo lv
            videoRewardView.SetIcon(count, dataController.dataResource.listIconReward[(int)item.Key]);
            videoRewardView.SetValue(count, valueRewards[count]);
            count++;
        }
        videoRewardView.SetDecription(data.adDescription);
    }

}
