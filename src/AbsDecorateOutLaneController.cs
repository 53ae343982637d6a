/*
 * Decoration variant that, on disable, returns to the lights pool and list instead of the
 * decoration ones; base OnDisable is not called.
 */
using UnityEngine;
using DG.Tweening;

public class AbsDecorateOutLaneController : AbsDecorateController
{
    protected override void OnDisable()
    {
        if (!isInit)
            return;

        sceneController.listLights.Remove(this);
        sceneController.poolManager.dicLights[id].Store(this);
    }
}
