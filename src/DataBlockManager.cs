/*
 * Turns the current DataBlock into a flat list of enemy ids and a table of distances between rows.
 * Init sets the distance multiplier to 1 and subscribes to drone-freeze speed changes.
 * SetDataBlock must run before the other queries; it fills every row with 6.5 and then applies the
 * block's overrides. GetDistance scales a row's value by the current multiplier.
 */
using System.Collections.Generic;
using UnityEngine;

public class DataBlockManager
{
    public static readonly float DISTANCE_ROW_TO_ROW_DEFAULT = 6.5f;
    public List<int> matrixEnemy;
    DataBlock dataBlock;
    float[] distanceFromRowToRow;
    float multiDistance;
    public void Init(ScenePlayController scenePlayController)
    {
        this.multiDistance = 1;
        scenePlayController.evenGamePlayManager.OnDroneFreezeChangeSpeed += ChangeMultiDistance;
    }
    public void SetDataBlock(DataBlock dataBlock)
    {
        this.dataBlock = dataBlock;
        // The CSV grid becomes one flat list, read five entries per row.
        matrixEnemy = CSVReader.SplitCsvGrid(dataBlock.block.text);
        int length = GetNumberRowInBlock();
        distanceFromRowToRow = new float[length];
        for (int i = 0; i < length; i++)
        {
            distanceFromRowToRow[i] = DISTANCE_ROW_TO_ROW_DEFAULT;
        }
        foreach (var item in dataBlock.distanceToSpawnNextRow)
        {
            // Override keys at or past the row count are skipped.
            if (item.Key < distanceFromRowToRow.Length)
            {
                distanceFromRowToRow[item.Key] = item.Value;
            }
        }
    }
    public bool CheckCanRamdomPosition(int rowCheck, int idEnemy)
    {
        // Traps and mission enemies never move randomly and never get swapped, whatever the block
        // settings say.
        return idEnemy != (int)IdEnemy.ENEMY_MISSION && idEnemy != (int)IdEnemy.ENEMY_MISSION_MOVE && idEnemy != (int)IdEnemy.ENEMY_TRAP1 && idEnemy != (int)IdEnemy.ENEMY_TRAP2 && dataBlock.CanRandom(rowCheck);
    }
    public bool CheckCanChangeEnemy(int idEnemy)
    {
        // Uses the same four exclusions as CheckCanRamdomPosition, without the row check.
        return idEnemy != (int)IdEnemy.ENEMY_MISSION && idEnemy != (int)IdEnemy.ENEMY_MISSION_MOVE && idEnemy != (int)IdEnemy.ENEMY_TRAP1 && idEnemy != (int)IdEnemy.ENEMY_TRAP2;
    }
    public float GetDistance(int row)
    {
        // Row -2 always gives 0, whatever the multiplier.
        if (row == -2) return 0;
        return distanceFromRowToRow[row] * multiDistance;
    }
    public int GetNumberRowInBlock()
    {
        // Five entries per row, with any remainder dropped: 23 entries give 4 rows.
        return matrixEnemy.Count / 5;
    }
    public void ChangeMultiDistance(float value)
    {
        // Factors compound: two calls with 0.5 leave 0.25 until Init sets it back to 1.
        multiDistance = multiDistance * value;
    }
}
