/// <summary>
/// Spawner of the block cells with id 1 (ENEMY_NORMAL): takes that enemy from the enemy pool.
/// </summary>
public class NormalEnemySpawner : AbsSpawnEnemy
{
    private static NormalEnemySpawner instance;

    public static NormalEnemySpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NormalEnemySpawner();
            }
            return instance;
        }
    }

    public override AbsEnemyController Spawn()
    {
        return scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.ENEMY_NORMAL);
    }
}
