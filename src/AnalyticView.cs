/*
 * Filled in by AnalyticController: InitConstant clears the texts and hides every page, then the
 * Show and Set methods put in the values. ChangeContents switches the visible page, and the next
 * button only calls back into AnalyticController.OnClickProcess, which decides what comes next.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Statistics page of the results: rep, distance, damage and bonus, the boss card or the mascot,
/// and the content pages that the next button walks through.
/// </summary>
public class AnalyticView : MonoBehaviour
{
    [SerializeField]
    private Text txtRep;
    [SerializeField]
    private Text txtDistance;
    [SerializeField]
    private Text txtDamage;
    [SerializeField]
    private Text txtBonus;

    [Header("Boss")]
    [SerializeField]
    private GameObject panelBoss;
    [SerializeField]
    private Image imgBoss;
    [SerializeField]
    private Text txtScoreBoss;
    [SerializeField]
    private GameObject objCompleteLevel;

    [Header("Mascot")]
    [SerializeField]
    private GameObject objMascot;
    [SerializeField]
    private Text txtMascotTalk;

    [Header("Pages")]
    [SerializeField]
    private GameObject[] listContents = new GameObject[0];
    [SerializeField]
    private Button btnNext;

    private AnalyticController analyticController;

    public void InitConstant(AnalyticController analyticController)
    {
        // The listener is added only while no controller is stored yet, so calling InitConstant
        // again on a reused view does not add a second listener that would process one click
        // twice.
        if (this.analyticController == null)
        {
            btnNext.onClick.AddListener(OnClickNext);
        }
        this.analyticController = analyticController;

        // Cleared so values from an earlier run are not visible before the new ones arrive.
        txtRep.text = string.Empty;
        txtDistance.text = string.Empty;
        txtDamage.text = string.Empty;
        txtBonus.text = string.Empty;
        objCompleteLevel.SetActive(false);
        for (int i = 0; i < listContents.Length; i++)
        {
            listContents[i].SetActive(false);
        }

        if (analyticController.piggyEndGameController != null)
        {
            analyticController.piggyEndGameController.InitFirst();
        }
    }

    public void ShowRep(string rep)
    {
        txtRep.text = rep;
    }

    public void ShowDistance(string distance)
    {
        txtDistance.text = distance;
    }

    public void ShowDamage(string damage)
    {
        txtDamage.text = damage;
    }

    public void ShowBonus(string bonus)
    {
        txtBonus.text = bonus;
    }

    public void SetPanelBossState(bool isActive)
    {
        panelBoss.SetActive(isActive);
    }

    public void SetMascotState(bool isActive)
    {
        objMascot.SetActive(isActive);
    }

    public void SetMascotTalk(string talk)
    {
        txtMascotTalk.text = talk;
    }

    public void ShowDataBoss(Sprite avatarBoss, string score)
    {
        imgBoss.sprite = avatarBoss;
        txtScoreBoss.text = score;
    }

    public void SetCompleteLevel()
    {
        objCompleteLevel.SetActive(true);
    }

    /// <summary>
    /// Shows only content page number page; the piggy page plays its percent when it is shown.
    /// </summary>
    public void ChangeContents(int page)
    {
        // A page number outside the list, such as -1, hides every page.
        for (int i = 0; i < listContents.Length; i++)
        {
            listContents[i].SetActive(i == page);
        }

        PiggyEndGameAnalyticController piggyController = analyticController.piggyEndGameController;
        // The piggy controller starts only when it is active in the hierarchy after the switch, so
        // its percent plays only while it can be seen.
        if (piggyController != null && piggyController.gameObject.activeInHierarchy)
        {
            piggyController.Init();
        }
    }

    private void OnClickNext()
    {
        analyticController.OnClickProcess();
    }
}
