/*
 * Implements a gem pickup. It spins while moving, plays a sound when it appears, and on collection
 * adds VALUE_GEM to the round results, updates gem-collect job progress, and reports the new gem
 * total.
 */
using UnityEngine;
using Alter;

/// <summary>
/// RequireComponent ensures the GetComponent call in Init finds a RotateItem.
/// </summary>
[RequireComponent(typeof(RotateItem))]
public class GemItem : AbsItemInGame
{
    public const int VALUE_GEM = 1;
    private RotateItem rotateItem;

    public override void Init(Vector3 posStart, AbsEnemyController enemySpawnThis)
    {
        base.Init(posStart, enemySpawnThis);
        rotateItem = gameObject.GetComponent<RotateItem>();
        rotateItem.Init();
        AudioAssistant.Shot("GemAppear");
    }

    public override void Move()
    {
        base.Move();
        rotateItem.Rotate();
    }

    public override void HandleItemCollection()
    {
        AudioAssistant.Shot("GemCollect");
        this.scenePlayController.evenGamePlayManager.UpdateJobData((int)IdJobBase.COLLECT_GEM);
        ResultCollection.Instance.AddGem(VALUE_GEM);
        this.scenePlayController.evenGamePlayManager.OnGemChange(ResultCollection.Instance.gem);
     
    }


}
