/*
 * HUD widget for player stats: fills HP and armor bars from current/max ratios, writes score, coin
 * and diamond text, and sets the avatar sprite. InitConstant must run before SetCoin, since it
 * creates the FastString buffer used to format coins.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InfoPlayerViewer : MonoBehaviour
{
    private const float TIME_FILL_HP_BAR = 1f;

    [SerializeField]
    private Image iHP;
    [SerializeField]
    private Image iAmor;
    [SerializeField]
    private Text txtScore;
    [SerializeField]
    private Text txtCoin;
    [SerializeField]
    private Image iAvatar;
    [SerializeField]
    private Text txtDiamond;
    [SerializeField]
    private GameObject pnDiamond;

    private InfoPlayerController infoPlayerControler;
    private FastString fastStringScore;
    public void InitConstant(InfoPlayerController infoPlayerControler) {
        this.infoPlayerControler = infoPlayerControler;
        fastStringScore = new FastString(8);
    }

    public void SetScore(int score) {
        txtScore.text = score.ToString();
        
    }
    /// <summary>
    /// Coins go through Utils.RoundBigNumber with the reused buffer, while score uses plain
    /// ToString.
    /// </summary>
    public void SetCoin(int coin) {
        txtCoin.text = Utils.RoundBigNumber(fastStringScore, Convert.ToInt64(coin));

    }
    /// <summary>
    /// The diamond panel is turned on the first time a positive count arrives and is not hidden
    /// again here.
    /// </summary>
    public void SetDiamond(int diamond) {
        if (diamond > 0 && !pnDiamond.activeInHierarchy) {
            SetStatePanelDiamond(true);
        }
        txtDiamond.text = diamond.ToString();
    }

    public void SetAvatar(Sprite avatar) {
        iAvatar.sprite = avatar;
    }
    /// <summary>
    /// Negative HP clamps to an empty bar. The fill animates over one second, and DOTween is set to
    /// ignore Time.timeScale, so it still moves while the game is paused; hpMax 200 and HP 50 tween
    /// to 0.25.
    /// </summary>
    public void SetHpBar(float hpMax, float hpCurrent) {
        float value = hpCurrent / hpMax;
        if (value < 0)
            value = 0;
        DOTween.defaultTimeScaleIndependent = true;
        iHP.DOFillAmount(value, TIME_FILL_HP_BAR);
    }

    /// <summary>
    /// Unlike HP, armor fill is set at once, with negative ratios clamped to 0.
    /// </summary>
    public void SetArmorBar(float amorMax, float amorCurrent) {
        float value = amorCurrent / amorMax;
        if (value < 0)
            value = 0;
        iAmor.fillAmount = value;
    }




    public void SetStatePanelDiamond(bool state) {
        pnDiamond.SetActive(state);
    }
}
