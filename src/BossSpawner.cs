/// <summary>
/// Spawns the boss of the run from the enemy pool: the tutorial boss during the first tutorial
/// step, otherwise the boss whose avatar (idSpriteBoss) the level shows.
/// </summary>
public class BossSpawner : AbsSpawnEnemy
{
    private static readonly IdBoss[] LIST_BOSS_BY_SPRITE =
    {
        IdBoss.BOSS_1, IdBoss.BOSS_2, IdBoss.BOSS_3, IdBoss.BOSS_4, IdBoss.BOSS_5,
        IdBoss.BOSS_6, IdBoss.BOSS_7, IdBoss.BOSS_8, IdBoss.BOSS_9
    };

    private static BossSpawner instance;

    public static BossSpawner Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BossSpawner();
            }
            return instance;
        }
    }

    public override AbsEnemyController Spawn()
    {
        return scenePlayController.poolManager.SpawnEnemy((int)GetIdBoss());
    }

    private IdBoss GetIdBoss()
    {
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == 1)
        {
            return IdBoss.BOSS_TUT;
        }

        int idSprite = DataController.instance.UserProfile.levelBossData.idSpriteBoss;
        if (idSprite < 0)
        {
            idSprite = 0;
        }
        return LIST_BOSS_BY_SPRITE[idSprite % LIST_BOSS_BY_SPRITE.Length];
    }
}
