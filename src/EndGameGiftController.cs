/*
 * Shows the boss name and the coin and gem rewards from the profile's level boss data, then
 * credits both rewards, calls UpdateLevelBoss and picks a new rival.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGameGiftController : AbsExtraScreenController
{
    [SerializeField]
    private Text txtNameBoss;
    [SerializeField]
    private Text txtCoinReward;
    [SerializeField]
    private Text txtGemReward;

    public override void InitConstant()
    {
        base.InitConstant();
        InitState();
    }

    public override void InitState()
    {
        UserProfileController profile = dataController.UserProfile;
        LevelBossData levelBoss = profile.levelBossData;
        txtNameBoss.text = levelBoss.nameBoss;
        txtCoinReward.text = Utils.RoundBigNumber(levelBoss.coinReward);
        txtGemReward.text = levelBoss.gemReward.ToString();

        // The labels are filled from levelBoss before UpdateLevelBoss runs, and every call of
        // InitState adds the reward to the profile again.
        profile.UpdateCoin(levelBoss.coinReward);
        profile.UpdateDiamond(levelBoss.gemReward);
        profile.UpdateLevelBoss();
        RivalManager.Instance.RandomRival();
    }
}
