/*
 * A base reward popup that differs only in its NPC sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_VideoRewardOffer1Controller : UI_VideoRewardController
{
    public override void InitConstant()
    {
        base.InitConstant();
    }

    public override void SoundNPC()
    {
        AudioAssistant.Shot("Sound_NPC_04");
    }

}
