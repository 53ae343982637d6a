/*
 * Contract for vehicle weapons: InitBullet receives the owner once, and Shoot fires one volley.
 */
using UnityEngine;

public abstract class AbsWeaponController : MonoBehaviour
{
    public abstract void InitBullet(Object character);
    public abstract void Shoot();
}
