/*
 * Asset for one enemy block, read by DataBlockManager. It holds an id (1 to 30 in the inspector),
 * a type, a CSV text asset, the rows whose positions may not be randomized and per-row spawn
 * distance overrides. OnValidate logs each missing reference and swaps null collections for empty
 * ones.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
[CreateAssetMenu(menuName = "Data/DataBlock", fileName = "Block.asset")]
public class DataBlock : SerializedScriptableObject
{
    [Range(1, 30)]
    public int idBlock;
    public TypeBlock typeBlock;
    public TextAsset block;

    public List<int> rowNotRandomPosition;
    [Header("Value default = 6.5f for all row")]
    public Dictionary<int, float> distanceToSpawnNextRow;
    /// <summary>
    /// An empty list gives false for every row. With {2, 5}, row 5 gives false and row 3 gives
    /// true.
    /// </summary>
    public bool CanRandom(int row)
    {
        if (rowNotRandomPosition.Count == 0) return false;
        for (int i = 0; i < rowNotRandomPosition.Count; i++)
        {
            if (rowNotRandomPosition[i] == row) return false;
        }
        return true;
    }
    public virtual void OnValidate()
    {
        OnValidateNullPointer();
    }
    public virtual void OnValidateNullPointer()
    {
        if (block == null)
        {
            Debug.LogErrorFormat(this, "{0}: block {1} {2}  = null", nameof(DataBlock), typeBlock, idBlock);
        }

        if (distanceToSpawnNextRow == null)
        {
            Debug.LogErrorFormat(this, "{0}: block {1} {2}  = null", nameof(distanceToSpawnNextRow), typeBlock, idBlock);
            // Replaced with an empty collection so later reads do not hit null.
            distanceToSpawnNextRow = new Dictionary<int, float>();
        }

        if (rowNotRandomPosition == null)
        {
            Debug.LogErrorFormat(this, "{0}: block {1} {2}  = null", nameof(rowNotRandomPosition), typeBlock, idBlock);
            rowNotRandomPosition = new List<int>();
        }
    }
}
