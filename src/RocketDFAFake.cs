/*
 * Animates a launcher rocket that slides down, fires a real RocketDFA from the pool at its own
 * position, and then eases back into place. ChangeSkin records the type that PlayAnimShark uses.
 * SpawnRockeReal starts a cycle of Forward and Reload states in Update, which fires
 * infoUbh.numSpawn rockets, invokes the callback and then goes idle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;



public class RocketDFAFake : MonoBehaviour
{
    public enum State
    {
        None,
        Reload,
        Forward
    }

    [SerializeField] private Spine.Unity.SkeletonAnimation skinAnim;
    [Spine.Unity.SpineAnimation] [SerializeField] protected string animSharkNameRed;
    [Spine.Unity.SpineAnimation] [SerializeField] protected string animSharkNameGreen;
    [Spine.Unity.SpineAnimation] [SerializeField] protected string animSharkNameYellow;
    [Spine.Unity.SpineSkin] [SerializeField] protected string SkinNameRed;
    [Spine.Unity.SpineSkin] [SerializeField] protected string SkinNameGreen;
    [Spine.Unity.SpineSkin] [SerializeField] protected string SkinNameYellow;
    private InfoDFAWaveRocket infoUbh;
    private State state;
    /// <summary>
    /// Invoked once, when the reload after the last rocket of a SpawnRockeReal call finishes.
    /// </summary>
    private UnityAction actionDone;
    private TypeRocketDFA typeRocket;
    private int numSpawned;

    private void Start()
    {
        // Starts with nothing on track 0, so the launcher stays still until a rocket is fired.
        skinAnim.AnimationState.ClearTrack(0);       
    }

    public void PlayAnimShark(bool isPlay)
    {
        if (isPlay)
        {
            // Chooses the animation from the type stored by the last ChangeSkin call.
            switch (typeRocket)
            {
                case TypeRocketDFA.Red:
                    skinAnim.AnimationState.SetAnimation(0, animSharkNameRed, true);
                    break;
                case TypeRocketDFA.Green:
                    skinAnim.AnimationState.SetAnimation(0, animSharkNameGreen, true);
                    break;
                case TypeRocketDFA.Yellow:

                    skinAnim.AnimationState.SetAnimation(0, animSharkNameYellow, true);
                    break;
            }
        }
        else
        {
            skinAnim.AnimationState.ClearTrack(0);
        }
    }

    public virtual void ChangeSkin(TypeRocketDFA type)
    {
        switch (type)
        {
            case TypeRocketDFA.Red:
                skinAnim.skeleton.SetSkin(SkinNameRed);
                break;
            case TypeRocketDFA.Green:
                skinAnim.skeleton.SetSkin(SkinNameGreen);
                break;
            case TypeRocketDFA.Yellow:
                skinAnim.skeleton.SetSkin(SkinNameYellow);
                break;
        }

        typeRocket = type;
    }

    public void SpawnRockeReal(InfoDFAWaveRocket infoUbh, UnityAction actionDone)
    {
        state = State.Forward;
        this.actionDone = actionDone;
        this.infoUbh = infoUbh;
        numSpawned = 0;
        // A count of zero is written back as one into the passed info object itself, so at least
        // one rocket fires and later readers of that object see 1.
        if (this.infoUbh.numSpawn == 0)
        {
            this.infoUbh.numSpawn = 1;
        }
    }

    private void Update()
    {
        if (state == State.Forward)
        {
            // Moves along its local down axis at a fixed 3 units per second until local y reaches
            // -1.
            transform.Translate(Vector3.down * 3 * Time.deltaTime);
            if (transform.localPosition.y <= -1)
            {
                RocketDFA rocket = ScenePlayController.instance.poolManager.SpawnBullet(PoolGameObjectCf.KEY_ROCKET_DFA) as RocketDFA;
                rocket.gameObject.transform.position = transform.position;
                rocket.gameObject.SetActive(true);               
                // Launches from the launcher's current world position, right after activation, so
                // the rocket's first Update already has its data.
                rocket.InitShoot(infoUbh, transform.position);
                // Snaps to local (0, 0.5, 0), which also zeroes local x and z, and begins the
                // reload descent.
                transform.localPosition = 0.5f * Vector3.up;
                PlayAnimShark(true);
                state = State.Reload;
            }
        }
        else if (state == State.Reload)
        {
            // Reload descends 1 unit per second, so going from 0.5 to 0 takes about half a second.
            transform.Translate(Vector3.down * Time.deltaTime);
            if (transform.localPosition.y <= 0)
            {
                PlayAnimShark(false);
                numSpawned += 1;
                // Example: with numSpawn 3, Forward and Reload run three times and fire three
                // rockets, then actionDone is called once.
                if(numSpawned >= infoUbh.numSpawn)
                {
                    this.actionDone.Invoke();
                    state = State.None;
                }
                else
                {
                    state = State.Forward;
                }
               
            }
        }
    }
}
