using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First page of the results: coins and gems of the run, the rivals passed and the exp ring of the
/// player's level. Its skip button applies the remaining exp at once.
/// </summary>
public class ProgessEndGameCotroller : MonoBehaviour
{
    [SerializeField]
    private Text txtCoin;
    [SerializeField]
    private Text txtGem;
    [SerializeField]
    private Text txtLevel;
    [SerializeField]
    private Text txtPercentLevel;
    [SerializeField]
    private Image imgProcessLevel;
    [SerializeField]
    private CanvasGroup canvasGroupRival;
    [SerializeField]
    private Image imgAvatarRival;
    [SerializeField]
    private Text txtNameRival;
    [SerializeField]
    private Button btnSkip;
    [SerializeField]
    private float timeFillLevel = 1.5f;

    private GameOverController gameOverController;
    private Tween tweenProcess;

    public void InitData(GameOverController gameOverController, int coin, int gem)
    {
        if (this.gameOverController == null)
        {
            btnSkip.onClick.AddListener(OnClickSkip);
        }
        this.gameOverController = gameOverController;

        txtCoin.text = coin.ToString();
        txtGem.text = gem.ToString();
        txtNameRival.text = string.Empty;
        ShowLevel();
    }

    public void ActiveCanvasGroupRival(bool isActive)
    {
        canvasGroupRival.alpha = isActive ? 1 : 0;
        canvasGroupRival.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Fills the ring from startPercent to endPercent of the current level; the level text is read
    /// again so a level-up shows once the previous pass is committed.
    /// </summary>
    public void ShowProcessLevel(int startPercent, int endPercent)
    {
        tweenProcess.Kill();
        ShowLevel();
        SetPercent(startPercent);
        if (endPercent == startPercent)
        {
            return;
        }

        float percent = startPercent;
        tweenProcess = DOTween.To(() => percent, x =>
        {
            percent = x;
            SetPercent(x);
        }, endPercent, timeFillLevel);
    }

    public void DoKillRival(Sprite avatar, string nameRival)
    {
        imgAvatarRival.sprite = avatar;
        txtNameRival.text = nameRival;
        imgAvatarRival.transform.DOKill();
        imgAvatarRival.transform.localScale = Vector3.one * 1.3f;
        imgAvatarRival.transform.DOScale(1f, 0.3f);
    }

    private void ShowLevel()
    {
        txtLevel.text = DataController.instance.UserProfile.dataPlayer.level.ToString();
    }

    private void SetPercent(float percent)
    {
        imgProcessLevel.fillAmount = percent / 100f;
        txtPercentLevel.text = Mathf.FloorToInt(percent) + "%";
    }

    private void OnClickSkip()
    {
        gameOverController.SkipProcess();
    }
}
