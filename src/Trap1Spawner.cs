/// <summary>
/// Spawner of the block cells with id 7 (ENEMY_TRAP1): takes that enemy from the enemy pool.
/// </summary>
public class Trap1Spawner : AbsSpawnEnemy
{
    private static Trap1Spawner instance;

    public static Trap1Spawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Trap1Spawner();
            }
            return instance;
        }
    }

    public override AbsEnemyController Spawn()
    {
        return scenePlayController.poolManager.SpawnEnemy((int)IdEnemy.ENEMY_TRAP1);
    }
}
