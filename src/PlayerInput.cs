using System;
using UnityEngine;

/// <summary>
/// Reads the finger once a frame. Under SWIPE, direction is how far the finger has moved in world
/// units since it went down, and returns to zero on release; under HANDLE it is the world point
/// under the finger.
/// </summary>
public class PlayerInput : MonoBehaviour
{
    [HideInInspector]
    public Vector3 direction;
    [HideInInspector]
    public bool isSelected;

    public Action<Vector3> OnSwipeStarted;
    public Action<Vector3> OnSwipeEnded;
    /// <summary>
    /// Raised on the first touch of the run only.
    /// </summary>
    public Action OnFirstTimeSwipe;

    private ScenePlayController scenePlayController;
    private Camera cam;
    private Vector3 v3ScreenTouchStart;
    private bool touchedFirstTime;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        cam = scenePlayController.cameraFollow;
        direction = Vector3.zero;
        isSelected = false;
        touchedFirstTime = false;
    }

    public void CheckUserInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            TouchDown();
        }
        else if (isSelected && Input.GetMouseButton(0))
        {
            TouchMove();
        }

        if (isSelected && Input.GetMouseButtonUp(0))
        {
            TouchUp();
        }
    }

    /// <summary>
    /// Play goes on as if the finger had just been lifted, whether or not it is down.
    /// </summary>
    public void StartGameNotTouchDown()
    {
        isSelected = false;
        ResetDirection();
        if (OnSwipeEnded != null)
        {
            OnSwipeEnded(GetWorldPoint(Input.mousePosition));
        }
    }

    private void TouchDown()
    {
        isSelected = true;
        v3ScreenTouchStart = Input.mousePosition;
        Vector3 v3PosTouch = GetWorldPoint(v3ScreenTouchStart);
        direction = scenePlayController.typeControlShip == TypeControl.HANDLE ? v3PosTouch : Vector3.zero;

        if (!touchedFirstTime)
        {
            touchedFirstTime = true;
            if (OnFirstTimeSwipe != null)
            {
                OnFirstTimeSwipe();
            }
        }

        if (OnSwipeStarted != null)
        {
            OnSwipeStarted(v3PosTouch);
        }
    }

    private void TouchMove()
    {
        Vector3 v3PosTouch = GetWorldPoint(Input.mousePosition);
        if (scenePlayController.typeControlShip == TypeControl.HANDLE)
        {
            direction = v3PosTouch;
            return;
        }
        // Both points go through the camera as it is now, so its own movement does not count.
        direction = v3PosTouch - GetWorldPoint(v3ScreenTouchStart);
    }

    private void TouchUp()
    {
        isSelected = false;
        Vector3 v3PosTouch = GetWorldPoint(Input.mousePosition);
        // Listeners take the ship's position as the start of the next swipe before direction is
        // cleared.
        if (OnSwipeEnded != null)
        {
            OnSwipeEnded(v3PosTouch);
        }
        ResetDirection();
    }

    private void ResetDirection()
    {
        if (scenePlayController.typeControlShip == TypeControl.SWIPE)
        {
            direction = Vector3.zero;
        }
    }

    private Vector3 GetWorldPoint(Vector3 v3Screen)
    {
        v3Screen.z = scenePlayController.DistanceFromCamToBg();
        Vector3 v3World = cam.ScreenToWorldPoint(v3Screen);
        v3World.z = 0;
        return v3World;
    }
}
