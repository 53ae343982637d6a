/*
 * Serialized settings of one rocket wave: warned lanes, gun count, timings, random lane choice and
 * damage. laneWarning starts empty and totalGun starts at one.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class InfoHeliosRocketWave
{
    public List<Lane> laneWarning = new List<Lane>();
    public int totalGun = 1;
    public float timeDelayWaiting;
    public float fireRate;
    public float timeWarning;
    public bool isRandomLand;
    public float Damage;
}
