using UnityEngine;

/// <summary>
/// Pooled bullet of the enemies' side: it damages the player's vehicle it touches (armour first,
/// then HP) and switches itself off.
/// </summary>
public class UbhBulletEnemy : UbhBullet
{
    protected ObjectPoolManager poolManager;

    public virtual void OnEnable()
    {
        if (ScenePlayController.instance != null)
        {
            poolManager = ScenePlayController.instance.poolManager;
        }
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            OnColliderPlayer(other);
        }
    }

    protected virtual void OnColliderPlayer(Collider2D other)
    {
        if (!m_shooting)
        {
            return;
        }

        IHealth entityHealthPlayer = other.GetComponent<IHealth>();
        if (entityHealthPlayer != null)
        {
            entityHealthPlayer.HP(damage, true);
        }

        gameObject.SetActive(false);
    }
}
