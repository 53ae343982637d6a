using UnityEngine;

/// <summary>
/// Spawns the flying enemies of a bonus level (fever box planes); each gets one of the level's
/// paths at random.
/// </summary>
public class PlaneSpanwer : AbsSpawnEnemy
{
    private static PlaneSpanwer instance;

    public static PlaneSpanwer Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PlaneSpanwer();
            }
            return instance;
        }
    }

    /// <summary>
    /// Data of the bonus level being played.
    /// </summary>
    public DataResourceFever dataTempestLevel
    {
        get { return DataController.instance.dataFever; }
    }

    public override AbsEnemyController Spawn()
    {
        IdEnemy idPlane = IdEnemy.BOX_FEVER_1;
        if (scenePlayController.shipController.infoParameterShip.bonusLevelCurrent == IdBonusLevel.FEVER2)
        {
            idPlane = IdEnemy.BOX_FEVER_2;
        }

        AbsEnemyController enemy = scenePlayController.poolManager.SpawnEnemy((int)idPlane);
        var listLine = dataTempestLevel.listLineMoveEnemyPlane;
        enemy.lineMove = listLine != null && listLine.Count > 0 ? listLine[Random.Range(0, listLine.Count)] : null;
        return enemy;
    }
}
