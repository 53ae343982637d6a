/*
 * Sets the enemy info text and avatar, and tweens the panel's canvas group alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_EnemyViewer : MonoBehaviour
{
    private const float TIME_FADE_PANEL = 1f;
    [SerializeField]
    private Text txtScore;
    [SerializeField]
    private Text txtBossFight;
    [SerializeField]
    private Text txtName;
    [SerializeField]
    private Image iAvatar;
    [SerializeField]
    private GameObject infoEnemy;
    [SerializeField]
    private CanvasGroup canvasGroup;

    private UI_EnemyController uiEnemyController;

    public void InitConstant(UI_EnemyController uiEnemyController)
    {
        this.uiEnemyController = uiEnemyController;
    }

    public void SetScore (int score)
    {
        txtScore.text = score.ToString();
    }

    public void SetName(string name)
    {
        txtName.text = name;
    }

    public void SetAvatar(Sprite avatar)
    {
        iAvatar.sprite = avatar;
    }

    public void FadePanel(float value)
    {
        // DOFade tweens the canvas group alpha from its current value to value over
        // TIME_FADE_PANEL, which is one second.
        canvasGroup.DOFade(value, TIME_FADE_PANEL);
    }
}
