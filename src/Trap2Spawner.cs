/// <summary>
/// Spawner of the block cells with id 8 (ENEMY_TRAP2): takes that enemy from the enemy pool.
/// </summary>
public class Trap2Spawner : AbsSpawnEnemy
{
    private static Trap2Spawner instance;

    public static Trap2Spawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Trap2Spawner();
            }
            return instance;
        }
    }

    public override AbsEnemyController Spawn()
    {
        return scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.ENEMY_TRAP2);
    }
}
