/*
 * Serializable pair of a distance value and a normal-enemy spawn percentage dictionary.
 */
using UnityEngine;
using Sirenix.OdinInspector;
[System.Serializable]
public class DataChangeSprite
{
    public int distanceTo;
    public EnemyNormalSpawnPercentDictionary enemyNormalSpawn;
}
