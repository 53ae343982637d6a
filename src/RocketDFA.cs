/*
 * Drives a pooled enemy rocket that falls in two phases. After InitShoot, it moves down at
 * SpeedSlow until it is within 0.2 units of a point derived from the launch position, then
 * continues at SpeedFast. Red and green rockets lose hit points to player weapons and explode at
 * zero, while yellow ones only show a no-damage hit effect. OnColliderPlayer damages the ship
 * unless it is boosting and always calls Die. Hit and death effects come from the shared pool and
 * are registered in ScenePlayController.instance.listObjectController.
 */
using UnityEngine;
using DG.Tweening;

public class RocketDFA : UbhBulletEnemy, IHealth
{

    /// <summary>
    /// OnEnable, OnDisable and InitShoot all reset to MoveSlow, only Update advances to MoveFast,
    /// and nothing in this class returns to None.
    /// </summary>
    public enum State
    {
        None,
        MoveSlow,
        MoveFast,       
    }

    public Collider2D box;
    private InfoDFAWaveRocket infoRocket;   
    private State state;  
    /// <summary>
    /// World position where the slow phase ends; InitShoot sets it and Update measures against it.
    /// </summary>
    private Vector3 posMoveSlow;
    private float hp;
    private float maxHP;
    [SerializeField] private Spine.Unity.SkeletonAnimation skinAnim;
    private PublicInfoEnemy hpBar;

    public Transform posEffect;
    /// <summary>
    /// Stays true until the first InitShoot, so hpBar.InitFirst runs once per instance even when
    /// the pooled rocket is launched again.
    /// </summary>
    private bool isFistAppear = true;


    [Spine.Unity.SpineAnimation] [SerializeField] protected string animSharkNameRed;
    [Spine.Unity.SpineAnimation] [SerializeField] protected string animSharkNameGreen;
    [Spine.Unity.SpineAnimation] [SerializeField] protected string animSharkNameYellow;
    private float timer;
    
    public AbsEnemyController enemyController { get; set; }

    void Awake ()
    {
        // Awake runs once per instance, so this skin is only the starting look; InitShoot sets the
        // skin again on every launch.
        this.skinAnim.initialSkinName = "red";
        this.skinAnim.Initialize(true);
        this.isFistAppear = true;
        this.hpBar = GetComponent<PublicInfoEnemy>();
    }

    public override void Init(UnityEngine.Object character)
    {
        base.Init(character);
        this.enemyController = (AbsEnemyController)character;
    }

    public void InitShoot(InfoDFAWaveRocket infoRocket, Vector3 posShoot)
    {        
        this.infoRocket = infoRocket;
        ActiveBox(true);
        // Target of the slow phase, computed by Helper from DistanceSlow, the downward direction
        // and the launch point.
        posMoveSlow = Helper.GetPointDistanceFromObject(infoRocket.DistanceSlow, Vector2.down, posShoot);
        transform.position = posShoot;
        state = State.MoveSlow;
        maxHP = infoRocket.maxHP;
        hp = maxHP;
        damage = infoRocket.Damage;

        this.timer = 0;
        if (this.isFistAppear)
        {
            hpBar.InitFirst();
            this.isFistAppear = false;
        }

        // A maxHP of zero skips the bar setup; hp then reaches zero or below on any hit to a red
        // or green rocket, so it dies at once.
        if (this.maxHP != 0)
        {
            hpBar.Init();
            hpBar.SetHP(maxHP, hp);
        }
        
        // The bar stays hidden until HP shows it on the first damaging hit.
        hpBar.fillHP.transform.parent.gameObject.SetActive(false);       

        // Any type other than Red or Green falls through to the yellow skin and animation.
        if (infoRocket.typeRocket == TypeRocketDFA.Red)
        {
            skinAnim.Skeleton.SetSkin("red");
            skinAnim.AnimationState.SetAnimation(0, animSharkNameRed, true);           
        }
        else if (infoRocket.typeRocket == TypeRocketDFA.Green)
        {
            skinAnim.Skeleton.SetSkin("green");
            skinAnim.AnimationState.SetAnimation(0, animSharkNameGreen, true);            
        }
        else
        {
            skinAnim.Skeleton.SetSkin("yellow");
            skinAnim.AnimationState.SetAnimation(0, animSharkNameYellow, true);            
        }
    }


    public void ActiveBox(bool active)
    {
        box.enabled = active;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        // Because the state is reset here, Update reads infoRocket on the first frame after
        // activation, so InitShoot must run before that frame, as RocketDFAFake does right after
        // SetActive(true).
        state = State.MoveSlow;
    }

    public override void OnDisable()
    {
        base.OnDisable();

        state = State.MoveSlow;
        StopAllCoroutines();

        timer = 0;
    }
   
    private void Update()
    {
        if (state == State.MoveSlow)
        {
            // Translate works in local space by default, so the rocket moves along its own down
            // axis at SpeedSlow units per second.
            transform.Translate(Vector3.down * infoRocket.SpeedSlow * Time.deltaTime);
            // A 0.2-unit tolerance is used rather than exact equality, because per-frame steps
            // rarely land exactly on the target point.
            if (Vector2.Distance(transform.position, posMoveSlow) <= 0.2f)
            {
                state = State.MoveFast;              
                AudioAssistant.Shot("Boss3_Missile_Fly");
            }

           
        }
        else if (state == State.MoveFast)
        {
            transform.Translate(Vector3.down * infoRocket.SpeedFast * Time.deltaTime);

            // Red and green rockets stop their looping animation by clearing track 0 on every fast
            // frame; yellow keeps playing.
            if (infoRocket.typeRocket == TypeRocketDFA.Red)
            {
                skinAnim.AnimationState.ClearTrack(0);                
            }
            else if (infoRocket.typeRocket == TypeRocketDFA.Green)
            {
                skinAnim.AnimationState.ClearTrack(0);                
            }
        }
    }

    protected override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);
        // The base handling runs first, and only colliders tagged Weapon deal damage here.
        if (other.CompareTag("Weapon"))
        {
            OnColliderBulletPlayer(other);
        }
    }

    /// <summary>
    /// Example: with maxHP 30 and three 10-damage bullets, hp goes to 20, then 10, then 0, and the
    /// third hit calls Die instead of EffectHited.
    /// </summary>
    public void HP(float damage, bool canSpawnItem = true)
    {
        // Yellow rockets leave hp unchanged and only spawn the no-damage effect.
        if (infoRocket.typeRocket != TypeRocketDFA.Yellow)
        {
            hp -= damage;
            hpBar.fillHP.transform.parent.gameObject.SetActive(true);
            hpBar.SetHP(maxHP, hp);

            if (hp <= 0)
            {
                Die();
            }
            else
            {
                EffectHited();
            }
        }

        else
        {
            EffectHitedNotDamaged();
        }
    }

    private void OnColliderBulletPlayer(Collider2D other)
    {
        // The bullet component is looked up on the collider's root object, so a weapon collider on
        // a child still resolves; a root without UbhBullet causes no damage.
        UbhBullet bullet = other.transform.root.GetComponent<UbhBullet>();

        if (bullet != null)
        {
            HP(bullet.damage);
        }

    }
    protected override void OnColliderPlayer(Collider2D other)
    {
        if (!other.GetComponent<AbsVehicleController>().stateParameterShip.isBoosting)
        {
            IHealth IHPEnemyCollider = other.GetComponent<IHealth>();
            // Uses infoRocket.Damage, the same value copied into damage at launch.
            IHPEnemyCollider.HP(infoRocket.Damage);
        }
        // Runs even when the ship is boosting, so the rocket is spent on any contact.
        Die();
    }

    public virtual void EffectHited()
    {
        // Parenting the fire effect to the rocket makes it travel with the rocket, and listing it
        // lets ScenePlayController.UpdateObject drive it.
        GameObject effect = poolManager.SpawnGameObj((int)IdObjIngame.FIRE_COLLIDER);
        ScenePlayController.instance.listObjectController.Add(effect.GetComponent<AbsObjectController>());
        effect.transform.parent = this.transform;
        effect.GetComponent<PSBulletCollider>().Init(posEffect.position);
        effect.SetActive(true);
    }

    public virtual void EffectHitedNotDamaged()
    {
        GameObject effect = poolManager.SpawnGameObj(PoolGameObjectCf.KEY_EFFECT_ENEMY_COLLIDER_WITHOUT_DAMAGED);
        ScenePlayController.instance.listObjectController.Add(effect.GetComponent<AbsObjectController>());
        effect.transform.parent = this.transform;
        effect.GetComponent<PSBulletCollider>().Init(posEffect.position);
        effect.SetActive(true);
    }
    public virtual void EffectDie()
    {
        // Unlike the hit effects, this one is not parented, because Die deactivates the rocket
        // right after and a child would be hidden with it.
        GameObject effect = poolManager.SpawnGameObj((int)IdObjIngame.EXPLODE);
        ScenePlayController.instance.listObjectController.Add(effect.GetComponent<AbsObjectController>());
        effect.GetComponent<PS_Enemy>().Init(posEffect.position);
        effect.SetActive(true);

    }

    private void Die()
    {
        EffectDie();      
        // The rocket is only deactivated, which triggers OnDisable to reset state and timer for
        // the next launch.
        gameObject.SetActive(false);
        AudioAssistant.Shot("explode");
    }

    

}
