/*
 * Runs the end-of-game statistics screen: it reveals the score lines one after another, shows the
 * boss panel, and steps through pages on each click until it hides the game-over object.
 */
using System.Collections;
using UnityEngine;

public class AnalyticController : MonoBehaviour
{
    [SerializeField]
    private AnalyticView analyticViewer;
    public PiggyEndGameAnalyticController piggyEndGameController;

    int currentShowAnalytic;

    GameOverController gameOverController;

    public void InitConstant(GameOverController gameOverController)
    {
        this.gameOverController = gameOverController;
        currentShowAnalytic = 0;
        analyticViewer.InitConstant(this);
    }

    public void ShowUpData(string rep, string distance, string damage, string bonus)
    {
        StartCoroutine(IShowData(rep, distance, damage, bonus));
    }

    IEnumerator IShowData(string rep, string distance, string damage, string bonus)
    {
        ResultCollection result = ResultCollection.Instance;
        analyticViewer.ShowRep(rep);
        // Each line appears 0.5 s after the previous one, so all four are shown after 1.5 s.
        yield return Yielders.Get(0.5f);
        analyticViewer.ShowDistance(distance);
        yield return Yielders.Get(0.5f);
        analyticViewer.ShowDamage(damage);
        yield return Yielders.Get(0.5f);
        analyticViewer.ShowBonus(bonus);
    }

    public void ShowUpBossData(Sprite sprBoss, string score, bool isKillBoss)
    {
        StartCoroutine(I_ShowDataBoss(sprBoss, score, isKillBoss));
    }

    public void SetStateBoss(bool isHasBoss)
    {
        analyticViewer.SetPanelBossState(isHasBoss);
        if (!isHasBoss)
        {
            OnClickProcess();
        }
    }
    public void SetMascotState(bool isOn)
    {
        analyticViewer.SetMascotState(isOn);
    }
    public void SetMascotContentTalk(string talk)
    {
        analyticViewer.SetMascotTalk(talk);
    }

    IEnumerator I_ShowDataBoss(Sprite sprBoss, string score, bool isKillBoss)
    {
        analyticViewer.ShowDataBoss(sprBoss, score);
        if (isKillBoss)
        {
            // The completion mark appears 0.5 s after the boss data, and only if the boss was
            // killed.
            yield return Yielders.Get(0.5f);
            analyticViewer.SetCompleteLevel();
        }
    }

    public void OnClickProcess()
    {
        if (currentShowAnalytic == 0)
        {
            StatePiggy stateBreakPiggy = Singleton<PiggyController>.Instance.GetStatePiggy();
            //skip first state, if this is the case
            if(stateBreakPiggy != StatePiggy.PiggyCollectPercent)
            {
                currentShowAnalytic++;
            }
        }

        float totalAnalytics = 1;

        // With one page: in the collect-percent state, the first click shows page 0 and the second
        // hides the screen. In any other state, the first click hides it at once. The counter
        // resets to 0 when the screen is hidden.
        if (currentShowAnalytic >= totalAnalytics)
        {
            currentShowAnalytic = 0;
            gameOverController.gameObject.SetActive(false);
        }
        else
        {
            analyticViewer.ChangeContents(currentShowAnalytic);
            currentShowAnalytic++;
        }
    }
}
