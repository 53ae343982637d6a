using System;
using UnityEngine;

/// <summary>
/// Maps an enemy id to one sprite, serialized for the inspector.
/// </summary>
[Serializable]
public class SpriteEnemyDictionary : SerializableDictionary<IdEnemy, Sprite>
{
}
