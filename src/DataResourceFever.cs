/*
 * Holds the tuning values for the tempest state: enemies per path, the time to switch over from
 * normal, item drops per kill, spawn spacing, concurrent waves, and the splines that enemy planes
 * follow.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DataTempest", menuName = "Data/DataTempest", order = 5)]
public class DataResourceFever : ScriptableObject
{
    public int numberEnemyInOneWay;
    [Header("Time change from normal to tempesst")]
    public float timeChangeState;

    [Header("Number Item spawn when enemy die")]
    public int numberItemSpawn;

    public float deltaTimeSpawnEnemy;
    public int waveAppearConcurrency;

    [Header("Line move enemy")]
    public List<Spline> listLineMoveEnemyPlane;
}
