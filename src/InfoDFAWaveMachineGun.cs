/*
 * Serialized settings of one machine-gun wave; it fires one bullet unless set otherwise.
 */
using System;

[Serializable]
public class InfoDFAWaveMachineGun
{
    public int numberBullet = 1;
    public float fireRate;
    public float speedBullet;
    public float damage;
    public float angleRandom;
}
