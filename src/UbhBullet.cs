/*
 * Flight starts only with Shot. On each Update the bullet then turns toward a live homing target,
 * adds the sine weave and moves. A trigger contact with an Enemy or Trap tag deals damage, shows a
 * pooled effect and disables the object. Disabling, whether by a hit or by leaving the bounds,
 * runs OnDisable, which stops flight until the next Shot.
 */
using UnityEngine;

/// <summary>
/// Pooled bullet of the player's side: once shot it flies at its angle (0 up, counter-clockwise
/// positive), optionally turning toward a target or weaving, and damages the first enemy or trap
/// it touches. It switches itself off when it hits or leaves the camera view.
/// </summary>
public class UbhBullet : MonoBehaviour
{
    /// <summary>
    /// Extra units beyond each camera edge before a bullet counts as out of view.
    /// </summary>
    private const float OFFSET_OUT_OF_VIEW = 2f;
    /// <summary>
    /// Half-size of the square around the world origin, used when there is no scene or camera.
    /// </summary>
    private const float LIMIT_WITHOUT_CAMERA = 50f;

    [HideInInspector]
    public float damage;

    protected bool m_shooting;
    protected float m_speed;
    protected float m_angle;
    protected bool m_homing;
    protected Transform m_homingTarget;
    protected float m_homingAngleSpeed;
    protected bool m_wave;
    protected float m_waveSpeed;
    protected float m_waveRangeSize;
    /// <summary>
    /// Seconds since Shot, which feed the weave's sine; Shot resets it so each flight's weave
    /// starts at zero offset.
    /// </summary>
    private float waveTime;

    /// <summary>
    /// character is the object the bullet belongs to; the base keeps nothing of it.
    /// </summary>
    public virtual void Init(Object character)
    {
    }

    public void Shot(float speed, float angle, bool homing, Transform homingTarget, float homingAngleSpeed,
        bool wave, float waveSpeed, float waveRangeSize)
    {
        m_speed = speed;
        m_angle = angle;
        m_homing = homing;
        m_homingTarget = homingTarget;
        m_homingAngleSpeed = homingAngleSpeed;
        m_wave = wave;
        m_waveSpeed = waveSpeed;
        m_waveRangeSize = waveRangeSize;
        waveTime = 0;
        transform.rotation = Quaternion.Euler(0, 0, m_angle);
        m_shooting = true;
    }

    private void Update()
    {
        if (m_shooting)
        {
            UpdateMove();
        }
    }

    public virtual void UpdateMove()
    {
        float dt = Time.deltaTime;

        if (m_homing && m_homingTarget != null && m_homingTarget.gameObject.activeInHierarchy)
        {
            Vector3 toTarget = m_homingTarget.position - transform.position;
            // The target's heading in the bullet's convention: a target straight left, toTarget
            // (-1, 0), gives Atan2(1, 0) = 90.
            float angleTarget = Mathf.Atan2(-toTarget.x, toTarget.y) * Mathf.Rad2Deg;
            // Wraps the turn into -180 to 180 so the bullet takes the short way. For a target at
            // 350 and a heading of 10, Repeat(520, 360) gives 160, and minus 180 gives -20, a
            // 20-degree clockwise turn.
            float delta = Mathf.Repeat(angleTarget - m_angle + 180f, 360f) - 180f;
            float maxTurn = m_homingAngleSpeed * dt;
            // The turn per frame is capped by homingAngleSpeed: at 180 degrees per second and 0.02
            // s, the bullet turns at most 3.6 degrees.
            m_angle += Mathf.Clamp(delta, -maxTurn, maxTurn);
        }

        float angleMove = m_angle;
        if (m_wave)
        {
            waveTime += dt;
            // The weave offset goes only into angleMove, so m_angle, and with it homing, keeps the
            // unweaved heading.
            angleMove += Mathf.Sin(waveTime * m_waveSpeed) * m_waveRangeSize;
        }

        float rad = angleMove * Mathf.Deg2Rad;
        // Unit vector for the angle convention: 0 gives (0, 1) and 90 gives (-1, 0).
        Vector3 direction = new Vector3(-Mathf.Sin(rad), Mathf.Cos(rad), 0);
        transform.position += direction * (m_speed * dt);
        transform.rotation = Quaternion.Euler(0, 0, angleMove);

        if (IsOutOfView())
        {
            gameObject.SetActive(false);
        }
    }

    protected bool IsOutOfView()
    {
        Vector3 pos = transform.position;
        ScenePlayController scene = ScenePlayController.instance;
        if (scene == null || scene.cameraFollow == null)
        {
            return Mathf.Abs(pos.x) > LIMIT_WITHOUT_CAMERA || Mathf.Abs(pos.y) > LIMIT_WITHOUT_CAMERA;
        }

        Camera cam = scene.cameraFollow;
        Vector3 posCam = cam.transform.position;
        // Orthographic half-sizes plus the margin: size 5 and aspect 0.5625 give 7 units
        // vertically and 4.8125 sideways.
        float halfHeight = cam.orthographicSize + OFFSET_OUT_OF_VIEW;
        float halfWidth = cam.orthographicSize * cam.aspect + OFFSET_OUT_OF_VIEW;
        return Mathf.Abs(pos.y - posCam.y) > halfHeight || Mathf.Abs(pos.x - posCam.x) > halfWidth;
    }

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        // Ignores contacts while not in flight, so nothing is hit before Shot or after a hit has
        // disabled the bullet.
        if (!m_shooting)
        {
            return;
        }

        if (other.CompareTag("Enemy") || other.CompareTag("Trap"))
        {
            OnColliderShipEnemy(other);
        }
    }

    protected virtual void OnColliderShipEnemy(Collider2D other)
    {
        IHealth entityHealthEnemy = other.GetComponent<IHealth>();
        if (entityHealthEnemy != null)
        {
            entityHealthEnemy.HP(damage, true);
        }

        // The effect and the switch-off happen even when the collider has no IHealth.
        EffectCollider(other);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the pooled hit effect (pool key FIRE_COLLIDER) where the bullet is.
    /// </summary>
    protected void EffectCollider(Collider2D other)
    {
        ScenePlayController scene = ScenePlayController.instance;
        if (scene == null || scene.poolManager == null)
        {
            return;
        }

        GameObject effect = scene.poolManager.SpawnGameObj((int)IdObjIngame.FIRE_COLLIDER);
        if (effect == null)
        {
            return;
        }

        scene.listObjectController.Add(effect.GetComponent<AbsObjectController>());
        effect.GetComponent<PSBulletCollider>().Init(transform.position);
        effect.SetActive(true);
    }

    public virtual void OnDisable()
    {
        m_shooting = false;
        m_homing = false;
        m_homingTarget = null;
    }
}
