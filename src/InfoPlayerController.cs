/*
 * Connects gameplay events to the player info HUD. InitConstant runs the base setup, finds the
 * InfoPlayerViewer on the same object and initializes it, subscribes handlers for HP, armor,
 * crash, score and gem changes, then shows the profile's avatar. Each handler forwards the new
 * value to the matching viewer setter: the crash count shows as coins and gems as diamonds.
 */
using UnityEngine;

public class InfoPlayerController : AbsSceneGamePlayController, IListenObserver
{
    private InfoPlayerViewer infoPlayerViewer;
    public override void InitConstant() {
        base.InitConstant();
        // The viewer must sit on the same GameObject; otherwise this is null and the next line
        // throws.
        infoPlayerViewer = GetComponent<InfoPlayerViewer>();
        infoPlayerViewer.InitConstant(this);
        InitListenObserver();
        SetAvatarPlayer();
    }

    /// <summary>
    /// Handlers are added with += and not removed here, so each extra call would deliver every
    /// event one more time.
    /// </summary>
    public void InitListenObserver() {
        scenePlayController.evenGamePlayManager.OnPlayerHPChange += OnHpChange;
        scenePlayController.evenGamePlayManager.OnPlayerAmorChange += OnAmorChange;
        scenePlayController.evenGamePlayManager.OnCrashChange += OnCrashChange;
        scenePlayController.evenGamePlayManager.OnScoreChange += OnScoreChange;
        scenePlayController.evenGamePlayManager.OnGemChange += OnGemChange;
    }

    public void OnHpChange(float hpMax, float hpCurrent) {
        infoPlayerViewer.SetHpBar(hpMax, hpCurrent);
    }

    private void OnAmorChange(float amorMax, float amorCurrent) {
        infoPlayerViewer.SetArmorBar(amorMax, amorCurrent);
    }

    private void OnCrashChange(int value) {
        infoPlayerViewer.SetCoin(value);
    }

    private void OnScoreChange(int value) {
        infoPlayerViewer.SetScore(value);
    }

    private void OnGemChange(int value) {
        infoPlayerViewer.SetDiamond(value);
    }

    private void SetAvatarPlayer() {
        // The saved avatar index selects the sprite from the resource data.
        int avatarIndex = dataController.UserProfile.dataPlayer.avatarIndex;
        Sprite spriteAvatar=dataController.dataResource.GetAvatarRival(avatarIndex);
        infoPlayerViewer.SetAvatar(spriteAvatar);
    }
}
