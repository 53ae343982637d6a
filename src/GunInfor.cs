/*
 * Serializable per-gun settings: damage per bullet, bullet count, bullet id and a boost multiplier
 * that starts at 1.
 */
using System;
using UnityEngine;

[Serializable]
public class GunInfor
{
    public float DamagePerBullet;
    public int NumberBullet;
    public IdWeapon idBullet;
    public int x2Boost = 1;
}
