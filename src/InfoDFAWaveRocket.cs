/*
 * Serialized settings of one rocket wave: rocket kind, count, slow distance, slow and fast speeds,
 * health and damage.
 */
using System;

[Serializable]
public class InfoDFAWaveRocket
{
    public TypeRocketDFA typeRocket;
    public int numSpawn = 1;
    public float DistanceSlow;
    public float SpeedSlow;
    public float SpeedFast;
    public float maxHP;
    public float Damage;
}
