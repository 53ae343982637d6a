/*
 * Serializable settings for one boss attack pattern: pattern index, fire rate, damage, bullets per
 * direction, lane-change speed, rest timing and the points it moves through.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class InfoPattern {
    public int indexPattern;
    public float fireRate;
    public float damage;
    public int numberBulletInOneWay;

    [Header("Speed move between 2 lane")]
    public float speedChangeLane;
    [Header("Time take a rest after move")]
    public float timeTakeARestBetweenPattern;
    [Header("Number Pattern move before take a rest")]
    public float numberPatternPlay;
    public List<PositionMove> listPointMove;
}
