/*
 * Gives the generic dictionary of enemy id to ListGameObject a concrete serializable type.
 */
using System;

[Serializable]
public class EnemyWithZoneDictionary : SerializableDictionary<IdEnemy, ListGameObject>
{
}
