/*
 * Runtime enemy stats built from a DataEnemy record: Init copies the fixed values and scales base
 * HP by how far the background has scrolled, taking the multiplier of the last distance threshold
 * reached and capping it at hpMultiMax.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfoParameterEnemy
{
    public float hpBase;
    public float hp;
    public float hpMax;
    public float damage;
    public float crashDamage;
    public float scoreForVehilce;
    public float speedBullet;
    public float speedMove;
    public float timeDelayMove;
    public bool fastDie;
    public float offsetDie;
    public WrapMode wrapMode;
    public Dictionary<IdItemInGame,float> itemSpawnPercent;
    public int numberItemSpawn;
    public string layerItemSpawn;
    public void Init(AbsEnemyController enemyController,DataEnemy data)
    {
        damage = data.damage;
        hpBase = data.hpBase;
        crashDamage = data.crashDamage;
        scoreForVehilce = data.scoreForVehicle;
        speedBullet = data.speedBullet;
        speedMove = data.speedMove;
        timeDelayMove = data.timeDelayMove;
        fastDie = data.fastDie;
        offsetDie = data.offsetDie;
        itemSpawnPercent = data.itemSpawn;
        wrapMode = WrapMode.Once;
        numberItemSpawn = data.numberItemSpawn;


        float currentDist = enemyController.sceneController.backgroundManager.GetDistance();
        float multi = 1f;
        // Expects keys in ascending order; the loop stops at the first key past the current
        // distance, and if none is reached multi stays 1. Keys 0→1, 500→1.5, 1000→2 at distance
        // 700 give multi 1.5, so hp = 1.5 × hpBase.
        foreach (var item in data.distanceAndHP)
        {
            if (currentDist < item.Key)
            {
                break;
            }
            else
                multi = item.Value;
        }
        if (multi > data.hpMultiMax) multi = data.hpMultiMax;
        hp = multi * data.hpBase;
        // A fresh enemy starts at full health at the scaled value.
        hpMax = hp;
    }

    public float timeStartPingPong = 1f;

}
