/*
 * Enemy that plays its own AudioSource when it appears, stops it on death, and drops a fan of XP
 * items. Each extra item's direction shifts further right and up and draws one sorting order
 * lower.
 */
using UnityEngine;

public class XP_Enemy : AbsEnemyController
{
    const float OFFSET_DIRECTION_X = 0.1f;
    const float OFFSET_DIRECTION_Y = 0.13f;
    const int LAYER_ORDER_START = 13;

    AudioSource audio;
    public override void InitFisrt(int id)
    {
        base.InitFisrt(id);
        audio = GetComponent<AudioSource>();
        audio.mute = AudioAssistant.instance.quiet_mode;
    }

    public override void PlaySoundAppear()
    {
        base.PlaySoundAppear();
        audio.Play();
    }


    public override void Die(bool canSpawnItem)
    {
        base.Die(canSpawnItem);
        audio.Stop();
    }



    public override void SpawnItem(Vector3 posSpawn)
    {
        AbsItemInGame itemIngame = sceneController.itemController.Spawn(IdItemInGame.XP, posSpawn, this);
        itemIngame.SetLayerOrder(LAYER_ORDER_START);
        Vector3 directionMove = itemIngame.DirectionMove;
        // With three items, the first keeps its direction at order 13, the second gets +0.1/+0.13
        // at order 12, and the third gets +0.2/+0.26 at order 11.
        for (int i = 1; i < infoParameter.numberItemSpawn; i++)
        {
            itemIngame = sceneController.itemController.Spawn(IdItemInGame.XP, posSpawn, this);
            directionMove.x += OFFSET_DIRECTION_X;
            directionMove.y += OFFSET_DIRECTION_Y;
            itemIngame.SetLayerOrder(LAYER_ORDER_START - i);
            itemIngame.DirectionMove = directionMove;
        }
    }
}
