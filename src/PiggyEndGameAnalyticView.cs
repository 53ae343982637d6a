using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Piggy page of the results: the percent the piggy had when the run began, then a fill up to its
/// percent now.
/// </summary>
public class PiggyEndGameAnalyticView : MonoBehaviour
{
    [SerializeField]
    private Image imgPercent;
    [SerializeField]
    private Text txtPercent;
    [SerializeField]
    private float timeFill = 1f;

    private Tween tweenPercent;

    public void ShowFirst()
    {
        tweenPercent.Kill();
        SetPercent(Singleton<PiggyController>.Instance.rememberValuPercent);
    }

    public void Show()
    {
        float percentStart = Singleton<PiggyController>.Instance.rememberValuPercent;
        float percentEnd = DataController.instance.PiggyProfile.CurrentPercentToReward;
        float percent = percentStart;

        tweenPercent.Kill();
        SetPercent(percentStart);
        tweenPercent = DOTween.To(() => percent, x =>
        {
            percent = x;
            SetPercent(x);
        }, percentEnd, timeFill);
    }

    private void SetPercent(float percent)
    {
        percent = Mathf.Clamp(percent, 0, 100);
        imgPercent.fillAmount = percent / 100f;
        txtPercent.text = Mathf.FloorToInt(percent) + "%";
    }
}
