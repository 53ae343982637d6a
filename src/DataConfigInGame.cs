using System.Collections.Generic;

/// <summary>
/// Play-scene tables that map game ids to list indices.
/// </summary>
public static class DataConfigInGame
{
    /// <summary>
    /// Enemy id to its row in DataResourceInGame.listDataEnemies; variants of one enemy share a row.
    /// Boss ids map to their row in listDataBoss.
    /// </summary>
    public static Dictionary<int, int> HASH_ID_ENEMY_TO_FILE_CONFIG = new Dictionary<int, int>()
    {
        {(int)IdEnemy.ENEMY_NORMAL, 0 },
        {(int)IdEnemy.ENEMY_NORMAL_2, 0 },
        {(int)IdEnemy.ENEMY_NORMAL_3, 0 },
        {(int)IdEnemy.ENEMY_NORMAL_4, 0 },
        {(int)IdEnemy.ENEMY_NORMAL_5, 0 },
        {(int)IdEnemy.ENEMY_NORMAL_6, 0 },
        {(int)IdEnemy.ENEMY_SHOOTER, 1 },
        {(int)IdEnemy.ENEMY_EXPLODE, 2 },
        {(int)IdEnemy.ENEMY_EXPLOSION_TUT, 2 },
        {(int)IdEnemy.ENEMY_BANK, 3 },
        {(int)IdEnemy.ENEMY_AMBULANCE, 4 },
        {(int)IdEnemy.ENEMY_XP, 5 },
        {(int)IdEnemy.ENEMY_RIVAL_XP, 5 },
        {(int)IdEnemy.ENEMY_TRAP1, 6 },
        {(int)IdEnemy.ENEMY_TRAP1_1, 6 },
        {(int)IdEnemy.ENEMY_TRAP1_2, 6 },
        {(int)IdEnemy.ENEMY_TRAP2, 7 },
        {(int)IdEnemy.ENEMY_TRAP2_1, 7 },
        {(int)IdEnemy.ENEMY_MISSION, 8 },
        {(int)IdEnemy.ENEMY_MISSION_MOVE, 8 },
        {(int)IdEnemy.ENEMY_COLLECT_ITEM, 8 },
        {(int)IdEnemy.RIVAL, 9 },
        {(int)IdEnemy.BOX_FEVER_1, 10 },
        {(int)IdEnemy.BOX_FEVER_2, 10 },
        {(int)IdEnemy.Obstacle01, 11 },
        {(int)IdEnemy.Obstacle02, 11 },
        {(int)IdEnemy.Obstacle03, 11 },
        {(int)IdEnemy.Obstacle04, 11 },
        {(int)IdEnemy.Obstacle05, 11 },
        {(int)IdEnemy.Obstacle06, 11 },
        {(int)IdEnemy.Obstacle07, 11 },
        {(int)IdEnemy.Obstacle08, 11 },
        {(int)IdEnemy.Obstacle09, 11 },
        {(int)IdEnemy.Obstacle10, 11 },
        {(int)IdEnemy.ENEMY_ARMORED, 12 },
        {(int)IdEnemy.ENEMY_LAZER, 13 },
        {(int)IdBoss.MINI_BOSS_1, 0 },
        {(int)IdBoss.BOSS_1, 1 },
        {(int)IdBoss.BOSS_2, 2 },
        {(int)IdBoss.BOSS_3, 3 },
        {(int)IdBoss.BOSS_4, 4 },
        {(int)IdBoss.BOSS_5, 5 },
        {(int)IdBoss.BOSS_TUT, 6 },
        {(int)IdBoss.BOSS_6, 7 },
        {(int)IdBoss.BOSS_7, 8 },
        {(int)IdBoss.BOSS_8, 9 },
        {(int)IdBoss.BOSS_9, 10 },
    };
}
