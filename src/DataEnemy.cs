using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Tuning of one enemy kind, copied into InfoParameterEnemy each time such an enemy spawns.
/// </summary>
[CreateAssetMenu(menuName = "Data/DataEnemy", fileName = "DataEnemy.asset")]
public class DataEnemy : SerializedScriptableObject
{
    [Header("Health")]
    public float hpBase;
    /// <summary>
    /// Distance travelled (ascending keys) to the hp multiplier used from that distance on.
    /// </summary>
    public Dictionary<int, float> distanceAndHP;
    public float hpMultiMax = 1;

    [Header("Damage")]
    public float damage;
    public float crashDamage;
    public float speedBullet;

    [Header("Move")]
    public float speedMove;
    public float speedMoveGrowFollowGameSpeed;
    public float timeDelayMove;

    [Header("Die")]
    public float scoreForVehicle;
    public bool fastDie;
    public float offsetDie;

    [Header("Item")]
    public int numberItemSpawn;
    /// <summary>
    /// Chance of each item per drop, read in order; the chances should add up to at most 1.
    /// </summary>
    public Dictionary<IdItemInGame, float> itemSpawn;
}
