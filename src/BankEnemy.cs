/*
 * An enemy that drops MORE_MONEY items. SpawnItem creates infoParameter.numberItemSpawn of them at
 * one point and fans out their directions and draw order.
 */
using UnityEngine;

public class BankEnemy : AbsEnemyController
{
    private const float OFFSET_DIRECTION_X = 0.1f;
    private const float OFFSET_DIRECTION_Y = 0.13f;

    private const int LAYER_ORDER_START = 9;

    public override void SpawnItem(Vector3 posSpawn)
    {
        AbsItemInGame itemSpawn = sceneController.itemController.Spawn(IdItemInGame.MORE_MONEY, posSpawn, this);
        itemSpawn.SetLayerOrder(LAYER_ORDER_START);
        Vector3 directionSpawn = itemSpawn.DirectionMove;
        // The first item keeps its own direction at order 9, and item i moves along it offset by
        // (0.1i, 0.13i) at order 9 - i. For example, i = 2 adds (0.2, 0.26) at order 7. A count of
        // 0 or 1 still spawns one item.
        for (int i = 1; i < infoParameter.numberItemSpawn; i++)
        {
            itemSpawn = sceneController.itemController.Spawn(IdItemInGame.MORE_MONEY, posSpawn, this);

            directionSpawn.x += OFFSET_DIRECTION_X;

            directionSpawn.y += OFFSET_DIRECTION_Y;

            itemSpawn.SetLayerOrder(LAYER_ORDER_START - i);

            itemSpawn.DirectionMove = directionSpawn;
        }
    }
}
