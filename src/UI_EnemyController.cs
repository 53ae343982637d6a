/*
 * Waits for the boss-appear event and then fades the enemy panel out through the viewer.
 */
using UnityEngine;
using DG.Tweening;

public class UI_EnemyController : AbsSceneGamePlayController, IListenObserver
{
    private UI_EnemyViewer uiEnemyViewer;

    public override void InitConstant()
    {
        base.InitConstant();
        uiEnemyViewer = GetComponent<UI_EnemyViewer>();
        uiEnemyViewer.InitConstant(this);
        InitListenObserver();
    }

    public void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnBossAppear += OnBossAppear;
    }

    public void OnBossAppear()
    {
        // A target alpha of 0 fades the panel until it is fully transparent.
        FadePanel(0f);
    }

    public void FadePanel(float value)
    {
        uiEnemyViewer.FadePanel(value);
    }

}
