/*
 * Gameplay-scene controller base that caches the scene controller instance before running the
 * inherited InitConstant.
 */
using UnityEngine;

public class AbsSceneGamePlayController : AbsController
{
    protected ScenePlayController scenePlayController;

    public override void InitConstant()
    {
        scenePlayController = ScenePlayController.instance;
        base.InitConstant();
    }
}
