/*
 * A reward popup that shows each reward as a random min-max range around the level-scaled amount,
 * while OnResultFinish still grants the exact amount held in valueRewards. After the grant it
 * hides itself instead of raising completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_VideoRewardOffer4Controller : UI_VideoRewardController
{
    
    private static string KEY_REWARD_MIN_OFFER_4 = "KEY_REWARD_MIN_{0}_OFFER_4";
    private static string KEY_REWARD_MAX_OFFER_4 = "KEY_REWARD_MAX_{0}_OFFER_4";

    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_01");
    }


    public override void SetUpReward()
    {
        int lvPlayer = dataController.UserProfile.dataPlayer.level;

        valueRewards = new int[numberElement];
        int count = 0;
        string valueReformat = "{0}-{1}";
        foreach (KeyValuePair<TypeGift, int> item in data.reward)
        {
            valueRewards[count] = (int)(item.Value * data.GetFactorReward(item.Key, lvPlayer)); //Lấy số thưởng dựa vào hệ số tăng thưởng theo lv
            videoRewardView.SetIcon(count, dataController.dataResource.listIconReward[(int)item.Key]);
            // Both ends are drawn once per set-up, so each showing can display a different range,
            // such as 17-55 for an amount of 40.
            string valueAssets = string.Format(valueReformat, RandomMinValue(valueRewards[count]), RandomMaxValue(valueRewards[count]));
            videoRewardView.SetValue(count, valueAssets);
            count++;
        }
        videoRewardView.SetDecription(data.adDescription);
    }

    public override IEnumerator DelayToShowPresent()
    {
        yield return CoroutineUtil.WaitForRealSeconds(1.5f);
        gameObject.SetActive(false);
    }

    private int RandomMinValue (int value)
    {
        // Unity's integer Random.Range leaves out the upper bound, so for 40 the minimum falls
        // between 9 and 29.
        if (value < 10)
        {
            return Random.Range(1, value - 1);
        }
        else
        {
            return Random.Range(9, value - 10);
        }
    }

    private int RandomMaxValue(int value)
    {
        // For 5 the maximum falls between 6 and 19, for 40 between 50 and 59, and for 80 between
        // 90 and 109.
        if (value < 10)
        {
            return Random.Range(value + 1, value + 15);
        }
        else if (value < 50)
        {
            return Random.Range(value + 10, value + 20);
        }
        else
        {
            return Random.Range(value + 10, value + 30);
        }
    }
}
