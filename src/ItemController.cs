using UnityEngine;

/// <summary>
/// Drops pick-ups on the road: takes one from the item pool (pool key = IdItemInGame), starts it
/// at the given place and lists it in the scene so it moves each frame.
/// </summary>
public class ItemController : MonoBehaviour
{
    private ScenePlayController scenePlayController;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
    }

    /// <param name="enemySpawnThis">The enemy that dropped it, or null.</param>
    public AbsItemInGame Spawn(IdItemInGame idItem, Vector3 posSpawn, AbsEnemyController enemySpawnThis)
    {
        AbsItemInGame item = scenePlayController.poolManager.SpawnItem((int)idItem);
        if (item == null)
        {
            return null;
        }

        item.Init(posSpawn, enemySpawnThis);
        if (!scenePlayController.listItem.Contains(item))
        {
            scenePlayController.listItem.Add(item);
        }
        return item;
    }

    public void SpawnItem(IdItemInGame idItem, Vector3 posSpawn, AbsEnemyController enemySpawnThis)
    {
        Spawn(idItem, posSpawn, enemySpawnThis);
    }

    /// <summary>
    /// During a bonus level only money, gems, XP and mission items take effect; power-ups do not.
    /// </summary>
    public bool ItemCanActiveWhenPlayRival(IdItemInGame idItem)
    {
        switch (idItem)
        {
            case IdItemInGame.BASE_ITEM:
            case IdItemInGame.XP:
            case IdItemInGame.MONEY:
            case IdItemInGame.MORE_MONEY:
            case IdItemInGame.GEM:
                return true;
            default:
                return false;
        }
    }

    public int GetNumberItemCurrent(int idItem)
    {
        int number = 0;
        for (int i = 0; i < scenePlayController.listItem.Count; i++)
        {
            if (scenePlayController.listItem[i].id == idItem)
            {
                number++;
            }
        }
        return number;
    }
}
