/*
 * Shows the boss warning when the gameplay event manager reports a boss. It turns the panel on,
 * sets the avatar from the profile's boss sprite id, plays the warning sound after 0.3 seconds and
 * deactivates the whole object after timeDisableGameObject seconds. InitConstant must run first,
 * as it fetches the viewer and subscribes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class WarningBossController : AbsSceneGamePlayController, IListenObserver
{

    WarningBossViewer warningBossViewer;

    [SerializeField]
    private float timeDisableGameObject = 3f;

    public override void InitConstant()
    {
        base.InitConstant();
        warningBossViewer = GetComponent<WarningBossViewer>();

        InitListenObserver();
        SetActivePanel(false);
    }

    public void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnBossAppear += OnBossAppear;
    }

    public void OnBossAppear()
    {
        SetActivePanel(true);

        int spriteId = DataController.instance.UserProfile.levelBossData.idSpriteBoss;
        Sprite avatar = DataController.instance.dataResource.listAvatarBoss[spriteId];
        SetAvatar(avatar);

        StartCoroutine(I_DisableObject());
        StartCoroutine(I_PlaySound());
    }

    IEnumerator I_PlaySound() {
        yield return Yielders.Get(0.3f);
        AudioAssistant.Shot("warning_boss_coming");
    }

    IEnumerator I_DisableObject()
    {
        yield return Yielders.Get(timeDisableGameObject);
        // Deactivating the object also stops its coroutines, so a delay below 0.3 seconds would
        // end the sound coroutine before it plays.
        gameObject.SetActive(false);
    }

    public void SetAvatar(Sprite avatar)
    {
        warningBossViewer.SetAvatar(avatar);
    }
}
