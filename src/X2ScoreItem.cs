/*
 * Collectible that, when picked up, spawns the pooled x2-score text at its own position and
 * registers it with the scene's object list.
 */
using UnityEngine;

public class X2ScoreItem : AbsItemInGame
{
    public override void HandleItemCollection()
    {
        Notify();
    }

    public virtual void Notify()
    {
        GameObject x2Score = scenePlayController.poolManager.SpawnGameObj((int)IdObjIngame.TEXT_X2_SCORE);
        scenePlayController.listObjectController.Add(x2Score.GetComponent<AbsObjectController>());
        x2Score.GetComponent<AbsObjectController>().Init(mTrans.position);
        x2Score.SetActive(true);
    }
}
