/*
 * Serializable rocket attack settings: follow mode, delay, fire rate, damage and rocket count.
 */
using System;
using UnityEngine;
[Serializable]
public class InforRocketBoss {
    [Header("Rocket will spawn when ship's player stand")]
    public bool followingPlayer;
    public float timeDelayShootRocket;
    public float fireRate;
    public float damage;
    public int numberRocketShoot;
}
