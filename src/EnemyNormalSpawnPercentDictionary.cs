/*
 * Gives the generic dictionary of enemy id to spawn percent a concrete serializable type.
 */
using System;

[Serializable]
public class EnemyNormalSpawnPercentDictionary : SerializableDictionary<IdEnemy, float>
{
}
