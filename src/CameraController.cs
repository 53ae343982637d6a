/*
 * Drives the game camera: it keeps the camera's x tracking the ship, and it animates zoom and
 * position when a bonus level starts or ends. Init records the start position, sets the first
 * size, and subscribes to those bonus events. On bonus start the camera turns perspective and
 * zooms out back to x 0. On bonus end it zooms in toward the ship, and it returns to orthographic
 * only once that zoom has had time to finish. Per-frame following is skipped while an orthographic
 * zoom runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraController : MonoBehaviour {
	public ScenePlayController sceneController;

	[SerializeField]
	private Camera cam;
	public float sizeCamZoomIn;
	public float sizeCamZoomOut;

	[SerializeField]
	private float sizeCamZoomInPer;
	[SerializeField]
	private float sizeCamZoomOutPer;

	private float distanceFromCamToBg = 12.1f;
	[SerializeField]
	private float ratioMoveCamAndVehicle;

	[SerializeField]
	private Transform zoneCam;

	private Transform mTrans;
	private Transform mTransTarget;
	private Vector3 tempPosCam;
	private bool isZoomCam;

	public event Action ChangeCameraSize;

	public void Init(ScenePlayController sceneController) {
		mTrans = gameObject.transform;
		tempPosCam = mTrans.position;
		this.sceneController = sceneController;
		InitSizeCamStart();
		ListerObserver();
	}

	public virtual void ListerObserver() {
		// The projection switches first, so ZoomOut chooses the perspective branch and animates
		// the field of view.
		sceneController.evenGamePlayManager.OnStartBonusLevel += (idBonus) => {
			cam.orthographic = false;
			ZoomOut(DataController.instance.dataFever.timeChangeState);
		};

		sceneController.evenGamePlayManager.OnEndBonusLevel += (idBonus) => {
			// The camera stays perspective for the whole ZoomIn, and only one second after it ends
			// does it switch back to orthographic at the zoomed-in size.
			CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState + 1, () => {
				cam.orthographic = true;
				cam.orthographicSize = sizeCamZoomIn;
			});
			ZoomIn(DataController.instance.dataFever.timeChangeState);
		};
	}

	public virtual void InitSizeCamStart() {
		// Only screens narrower than 0.6 override the inspector values. Example: with aspect 0.5
		// and zoneCam at x 3, the size becomes 6, so the zoomed-in half-width is 6 × 0.5 = 3,
		// which puts zoneCam's x on the screen edge.
		if (cam.aspect < 0.6f) {
			sizeCamZoomIn = zoneCam.position.x / (cam.aspect);
			sizeCamZoomInPer = Mathf.Atan(zoneCam.position.x / (distanceFromCamToBg * cam.aspect)) / 0.008726646f;
		}

		cam.fieldOfView = sizeCamZoomInPer;
		// The camera starts zoomed out, even though the field of view is set to the zoomed-in
		// value.
		cam.orthographicSize = sizeCamZoomOut;
	}

	public void ZoomIn(float duration = 1.0F) {
		if (cam.orthographic) {
			StartCoroutine(ZoomCameraOrtho(sizeCamZoomIn, duration));
		} else {
			StartCoroutine(ZoomCameraPerspective(sizeCamZoomInPer, duration));
		}

		// The ship transform is looked up lazily and then cached for every later zoom and follow.
		if (mTransTarget == null) {
			mTransTarget = sceneController.shipController.transform;
		}

		StartCoroutine(ChangePositionCamDyamic(mTransTarget, duration));
	}

	public void ZoomOut(float duration = 1.0F) {
		if (cam.orthographic) {
			StartCoroutine(ZoomCameraOrtho(sizeCamZoomOut, duration, false));
		} else {
			StartCoroutine(ZoomCameraPerspective(sizeCamZoomOutPer, duration, false));
		}
		// Zooming out always moves the camera back to world x 0 at the same time.
		StartCoroutine(ChangePositionCamStatic(0, duration));
	}

	IEnumerator ZoomCameraOrtho(float sizeCameraTarget, float duration, bool isZoomIn = true) {
        isZoomCam = true;
		float sizeCameraStart = cam.orthographicSize;
		float timeStart = Time.time;
		// Linear interpolation from the starting size to the target over duration; both branches
		// give the same value. The loop stops before t reaches 1, so the last size written is only
		// close to the target.
		while(Time.time - timeStart < duration) {
			// Listeners run before this frame's new size is written, so they read the size from
			// the previous frame.
			if (ChangeCameraSize != null) {
				ChangeCameraSize.Invoke();
			}
			if (isZoomIn) {
				cam.orthographicSize = sizeCameraStart - (Time.time - timeStart) / duration * (sizeCameraStart - sizeCameraTarget);
			} else {
				cam.orthographicSize = sizeCameraStart + (Time.time - timeStart) / duration * (sizeCameraTarget - sizeCameraStart);
			}
			yield return null;
		}
        // Only orthographic zooms set this flag, so MoveCamera keeps following during perspective
        // zooms.
        isZoomCam = false;
	}

	IEnumerator ZoomCameraPerspective(float sizeCameraTarget, float duration, bool isZoomIn = true) {
		float sizeCameraStart = cam.fieldOfView;
		float timeStart = Time.time;
		while(Time.time - timeStart < duration) {
			if (ChangeCameraSize != null) {
				ChangeCameraSize.Invoke();
			}
			if (isZoomIn) {
				cam.fieldOfView = sizeCameraStart - (Time.time - timeStart) / duration * (sizeCameraStart - sizeCameraTarget);
			} else {
				cam.fieldOfView = sizeCameraStart + (Time.time - timeStart) / duration * (sizeCameraTarget - sizeCameraStart);
			}
			yield return null;
		}
	}

	IEnumerator ChangePositionCamStatic(float xTarget, float duration) {
		float xStart = mTrans.position.x;
		Vector3 tempPosition = mTrans.position;
		// The direction only picks the formula; both branches move x linearly from xStart toward
		// xTarget.
		bool isMoveRight = xTarget > xStart;
		float timeStart = Time.time;
		while(Time.time - timeStart < duration) {
			if (isMoveRight) {
				tempPosition.x = xStart + (Time.time - timeStart) / duration * (xTarget - xStart);
			} else {
				tempPosition.x = xStart - (Time.time - timeStart) / duration * (xStart - xTarget);
			}
            mTrans.position = tempPosition;
			yield return null;
		}
	}

	IEnumerator ChangePositionCamDyamic(Transform tranTarget, float duration) {
		float xStart = mTrans.position.x;
		float xTarget = tranTarget.position.x;
		Vector3 tempPosition = mTrans.position;
		float timeStart = Time.time;
		while(Time.time - timeStart < duration) {
			if (xTarget > xStart) {
				tempPosition.x = xStart + (Time.time - timeStart) / duration * (xTarget - xStart);
			} else {
				tempPosition.x = xStart - (Time.time - timeStart) / duration * (xStart - xTarget);
			}
            mTrans.position = tempPosition;
			// After the first frame the target is re-read and divided by the follow ratio each
			// frame, the same mapping MoveCamera uses, so the camera lands on its follow position.
			xTarget = tranTarget.position.x / ratioMoveCamAndVehicle;
			yield return null;
		}
	}

	/// <summary>
	/// Follows the ship by setting only x and keeps the y and z saved in Init. Example: with ratio
	/// 2 and the ship at x 4, the camera goes to x 2.
	/// </summary>
	public void MoveCamera() {
        if (isZoomCam) {
			return;
		}

		if (mTransTarget == null) {
			mTransTarget = sceneController.shipController.transform;
		}

		tempPosCam.x = mTransTarget.position.x / ratioMoveCamAndVehicle;
		mTrans.position = tempPosCam;
	}
}
