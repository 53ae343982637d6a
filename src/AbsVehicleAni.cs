/*
 * Tilts the vehicle around z to follow changes in horizontal input and plays its Spine climb and
 * descend animations. Init starts a coroutine that adjusts the tilt about every 0.01 seconds until
 * the ship wins. Swipe events switch the maximum tilt between 5 and 4 degrees, and death and
 * continue events stop and restart input reading. The overload that takes a vehicle id also loads
 * that vehicle's skeleton, current skin and shadow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;

public class AbsVehicleAni : MonoBehaviour
{

    private PlayerInput playerInput;
    private float directionInputX;
    private Vector3 tempRotate;
    private float dicOld;

    private SkeletonAnimation animVehicle;

    [SerializeField] private SpriteRenderer spriteShadow;

    ////Thằng Plane bay đều main thì sẽ animator ích bay lên r bay xuống
    [Spine.Unity.SpineAnimation]
    public string floatAnimation;
    [Spine.Unity.SpineAnimation]
    public string goDownAnimation;
    [Spine.Unity.SpineAnimation]
    public string goUpAnimation;
    [Spine.Unity.SpineAnimation]
    public string normalAnimation;
    /// <summary>
    /// Largest tilt in degrees on either side. The swipe handlers change it.
    /// </summary>
    private float maxRotate = 5;
    private bool canGetInputDiection = true;

    private ScenePlayController scenePlayController;

    /// <summary>
    /// Must run before SetUpAni, because it fetches the SkeletonAnimation that SetUpAni drives.
    /// </summary>
    public void Init(ScenePlayController sceneController)
    {
        scenePlayController = sceneController;
        playerInput = sceneController.playerInput;
        animVehicle = gameObject.GetComponent<SkeletonAnimation>();
        StartCoroutine(RotateVehicle());
        ListerEvent();
    }

    public void Init(ScenePlayController sceneController, int idVehicle)
    {
        Init(sceneController);
        int hashIdVehicleResource = DataConfig.HASH_ID_VEHICLE[idVehicle];
        int idSkin = DataController.instance.UserProfile.GetDataVehicle(idVehicle).currentSkin;
        animVehicle.skeletonDataAsset = DataController.instance.dataResource.listCarPlayAnim[hashIdVehicleResource];
        animVehicle.initialSkinName = StringHelper.CAR_SKIN_NAME[idSkin];
        // Rebuilds the skeleton so the newly assigned data asset and skin take effect.
        animVehicle.Initialize(true);
        spriteShadow.sprite = DataController.instance.dataResource.listShadowCar[hashIdVehicleResource];
    }

    public virtual void ListerEvent()
    {
        scenePlayController.playerInput.OnSwipeEnded += (dic) =>
        {
            maxRotate = 4;
        };

        scenePlayController.playerInput.OnSwipeStarted += (dic) =>
        {
            maxRotate = 5;
        };

        //Do something when Die
        scenePlayController.evenGamePlayManager.OnDie += () =>
        {
            canGetInputDiection = false;
        };

        scenePlayController.evenGamePlayManager.OnPlayContinues += () =>
        {
            canGetInputDiection = true;
        };
    }

    System.Collections.IEnumerator RotateVehicle()
    {
        while (!scenePlayController.shipController.stateParameterShip.isWin)
        {
            if (canGetInputDiection)
            {
                directionInputX = playerInput.direction.x;
            }
            else { directionInputX = 0; }

            //Nếu k di chuyển thì quay về góc 0
            if (directionInputX == dicOld || directionInputX == 0)
            {
                if (tempRotate.z > .1f)
                {
                    tempRotate.z -= .05f;
                }
                else
                {
                    tempRotate.z += .05f;
                }
                transform.localEulerAngles = tempRotate;
                yield return Yielders.Get(.01f);
            }
            else
            {
                //Nếu di chuyển thì kéo ra góc
                tempRotate.z = -(directionInputX - dicOld) * 3;

                if (Mathf.Abs(tempRotate.z) > maxRotate)
                {
                    tempRotate.z = tempRotate.z <= 0 ? -maxRotate : maxRotate;
                }
                transform.localEulerAngles = tempRotate;

                // dicOld changes only here, so the next tilt is measured from the last input that
                // moved the vehicle.
                dicOld = directionInputX;
                yield return Yielders.Get(.01f);
            }
        }
        yield break;
    }

    /// <summary>
    /// GO_UP plays the climb once and then loops the float animation. GO_DOWN plays the descent
    /// once and then loops the normal animation. Any other value is ignored.
    /// </summary>
    public void SetUpAni(TypeStateFly typeState)
    {
        if (typeState == TypeStateFly.GO_UP)
        {
            animVehicle.AnimationState.SetAnimation(0, goUpAnimation, false);
            animVehicle.AnimationState.AddAnimation(0, floatAnimation, true, 0);
        }
        else if (typeState == TypeStateFly.GO_DOWN)
        {
            animVehicle.AnimationState.SetAnimation(0, goDownAnimation, false);
            animVehicle.AnimationState.AddAnimation(0, normalAnimation, true, 0);
        }
    }
}
