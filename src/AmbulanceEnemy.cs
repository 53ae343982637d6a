/*
 * Enemy that drops numberItemSpawn HP items at the given position; zero or less drops nothing.
 */
using UnityEngine;

public class AmbulanceEnemy : AbsEnemyController
{
    public override void SpawnItem(Vector3 posSpawn)
    {
        for (int i = 0; i < infoParameter.numberItemSpawn; i++)
        {
            sceneController.itemController.SpawnItem(IdItemInGame.HP, posSpawn, this);
        }
    }
}
