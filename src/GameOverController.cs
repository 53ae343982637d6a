/*
 * End-of-run results screen. InitConstant starts IShowUpEndGame, which records rep and boss score,
 * totals the exp to award, then runs two coroutines side by side: one fills the level bar pass by
 * pass and one shows each rival passed. It waits for isDoneShow, which is set when the exp
 * animation finishes or SkipProcess cuts it short. After one more second it swaps to the analytics
 * panel with the run stats and either a boss card or a mascot line.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameOverController : AbsExtraScreenController
{
    [SerializeField]
    private ProgessEndGameCotroller ProcessPanel;
    [SerializeField]
    private AnalyticController analyticPanel;
    [SerializeField]
    private Transform targetTransformCurrency;
    [SerializeField]
    private Transform avatarRivalTransf;
    [SerializeField]
    private BackObj backObj;

    private int resultExp;
    private bool isDoneShow;
    private Coroutine coExpCircle;
    private Coroutine coKillRival;

    private const string formatDistance = "{0}";

    public override void InitConstant()
    {
        base.InitConstant();
        StartCoroutine(IShowUpEndGame());
        analyticPanel.InitConstant(this);
    }

    private IEnumerator IShowUpEndGame()
    {
        resultExp = 0;
        isDoneShow = false;
        ResultCollection result = ResultCollection.Instance;

        // A boss that was met but not beaten gains score.
        if (result.meetBoss)
        {
            if (!result.hasDefeatedBoss)
            {
                RivalManager.Instance.IncreaseScoreBoss();
            }
        }

        ProcessPanel.gameObject.SetActive(true);
        analyticPanel.gameObject.SetActive(false);

        UserProfileController userData = dataController.UserProfile;
        userData.UpdateRepInOneLevel(result.rep);
        int repMaxOld = userData.dataPlayer.RepMax;
        // A new rep record is stored only when higher, and not during the first-time tutorial's
        // PRE_CUTSCENE step.
        if (repMaxOld < result.rep)
        {
            if (!MainMenuTutorialManager.IsFirstTimeTutorial || MainMenuTutorialManager.TutorialProcess != TUTORIAL_PROCESS.PRE_CUTSCENE)
            {
                userData.UpdateRepMax(result.rep);
            }
        }
        ProcessPanel.InitData(this, result.coin, result.gem);
        resultExp = result.exp;

        List<RivalData> listRivalPass = RivalSpawner.Instance.listRivalPass;
        ProcessPanel.ActiveCanvasGroupRival(listRivalPass.Count > 0);
        // Each rival passed adds a fixed bonus, e.g. 3 rivals at 20 exp each add 60 to the run's
        // exp.
        resultExp += listRivalPass.Count * dataController.UserProfile.levelBossData.expRivalPass;

        // Stopping any earlier run first keeps a single coroutine spending resultExp.
        if (coExpCircle != null)
            StopCoroutine(coExpCircle);
        coExpCircle = StartCoroutine(I_ShowExpCircle());

        if (coKillRival != null)
            StopCoroutine(coKillRival);
        coKillRival = StartCoroutine(I_ShowRivalKill());

        // Only the exp coroutine or SkipProcess sets this flag; the rival sequence is not waited
        // for.
        yield return new WaitUntil(()=> { return isDoneShow; });

        yield return Yielders.Get(1.0f);
        ProcessPanel.gameObject.SetActive(false);
        analyticPanel.gameObject.SetActive(true);

        analyticPanel.ShowUpData(result.rep.ToString(), 
                                 string.Format(formatDistance, result.distance),
                                          result.damage.ToString(), 
                                              result.bonus.ToString());
        // The boss card always reads the first entry of the player's rival list.
        RivalData dataBoss = dataController.UserProfile.dataPlayer.listRivalData[0];
        bool isDefeatBoss = ResultCollection.Instance.hasDefeatedBoss;
        bool isHasBoss = dataBoss.IsBoss;
        bool isMeetBoss = ResultCollection.Instance.meetBoss;

        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == TUTORIAL_PROCESS.PRE_CUTSCENE)
        {
            isHasBoss = false;
        }
        // Reduces to a boss being present and either not met or defeated; a boss that was met and
        // not beaten shows the mascot instead, as does the tutorial override above.
        if ((isHasBoss && (!isMeetBoss || (isMeetBoss && isDefeatBoss))) )
        {
            analyticPanel.SetStateBoss(true);
            analyticPanel.SetMascotState(false);

            Sprite imageAva = dataController.dataResource.listAvatarBoss[dataBoss.IdSprite];
            string score = dataBoss.Score.ToString();
            analyticPanel.ShowUpBossData(imageAva, score, isDefeatBoss);
        }
        else
        {
            analyticPanel.SetStateBoss(false);
            analyticPanel.SetMascotState(true);
            analyticPanel.SetMascotContentTalk(StringHelper.GetRandomMascotTalkEndGame);
        }

        if (isMeetBoss)
        {
            DataController.instance.musicController.EndBossFight();
        }
    }

    private IEnumerator I_ShowRivalKill()
    {
        List<RivalData> listRivalPass = RivalSpawner.Instance.listRivalPass;
        for (int i = 0; i < listRivalPass.Count; i++)
        {
            Sprite avatarRival = dataController.dataResource.GetAvatarRival(listRivalPass[i].IdSprite);
            ProcessPanel.DoKillRival(avatarRival, listRivalPass[i].Name);
            // The exp reward icon is used for each rival passed; 3 icons fly from the rival avatar
            // to the currency target.
            int indexReward = (int)TypeGift.EXP;
            dataController.SpawnCurrency(dataController.dataResource.listIconReward[indexReward],
                dataController.dataResource.listFxIconReward[indexReward],
                avatarRivalTransf.position, targetTransformCurrency.position, 3);
            // Half a second passes between rivals.
            yield return Yielders.Get(0.5f);
        }
    }

    private IEnumerator I_ShowExpCircle()
    {
        // Result data and rivals are saved once, before any animation, so a later skip still keeps
        // them.
        ResultCollection.Instance.UpdateData();
        RivalSpawner.Instance.SaveRival();

        int currentExp = 0 ;
        int goalExp = 0;
        int startPercent = 0;
        int percent = 0;
        int expToAdd = 0;

        while (resultExp > 0)
        {
            goalExp = dataController.GetExpRequireToLevelUp();
            currentExp = dataController.UserProfile.dataPlayer.exp;
            // Bar start is a truncated whole percent: 80 of 100 gives 80, and 2 of 3 gives 66.
            startPercent = (int)((currentExp * 100.0f) / (goalExp * 1.0f));
            int neededExp = goalExp - currentExp;
            // Example: goal 100, exp 80, resultExp 50. The needed 20 fits, so the bar fills from
            // 80 to 100, 20 exp is added and 30 remains; if the next read gives goal 150 and exp
            // 0, the else branch adds the 30 and fills the bar from 0 to 20.
            if (neededExp <= resultExp)
            {
                resultExp -= neededExp;
                percent = 100;
                expToAdd = neededExp;
            }
            else
            {
                expToAdd = resultExp;
                currentExp += resultExp;
                resultExp = 0;
                percent = (int)((currentExp * 100.0f) / (goalExp * 1.0f));
            }

            ProcessPanel.ShowProcessLevel(startPercent, percent);
            // Exp is committed before the 2 s animation, so a skip during it keeps this pass and
            // the next pass reads the new level's goal.
            dataController.UserProfile.UpdateExp(expToAdd);

            yield return Yielders.Get(2.0f);
        }
        isDoneShow = true;
    }

    public void SkipProcess()
    {
        // Returning once done means no further UpdateExp call or bar redraw happens.
        if (isDoneShow)
            return;

        if (coExpCircle != null)
            StopCoroutine(coExpCircle);
        // Each pass deducts from resultExp before committing, so what is left here is exactly the
        // exp not yet applied; it is added in one step and the bar is drawn at its final percent
        // without animation.
        dataController.UserProfile.UpdateExp(resultExp);
        int goalExpNext = dataController.GetExpRequireToLevelUp();
        int percent = (int)((dataController.UserProfile.dataPlayer.exp * 100.0f) / (goalExpNext * 1.0f));
        ProcessPanel.ShowProcessLevel(percent, percent);

        if (coKillRival != null)
            StopCoroutine(coKillRival);

        isDoneShow = true;
    }
}
