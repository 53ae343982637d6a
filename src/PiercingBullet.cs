/*
 * Bullet that damages an enemy ship through IHealth and plays its collision effect.
 */
using UnityEngine;

public class PiercingBullet : UbhBullet
{
    protected override void OnColliderShipEnemy(Collider2D other)
    {
        IHealth entityHealthEnemy = other.GetComponent<IHealth>();
        entityHealthEnemy.HP(damage, true);
        EffectCollider(other);
    }
}
