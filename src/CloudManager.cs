using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the cloud layer of a bonus level. Init starts each cloud scrolling between two points and
/// brings them in along z, from the object's depth to 0. UpdateFrame moves them on every frame.
/// When the bonus ends they go back to the recorded depth, and the object is turned off after the
/// same transition time.
/// </summary>
public class CloudManager : AbsBonus {
	public float howFarToGo;

	[SerializeField]
	private Transform tranPosStart;
	[SerializeField]
	private Transform tranPosEnd;
	[SerializeField]
	private ScrollItem[] scrollCloud;

	private float zStart;
	private float tempZ;
	private bool isListenEndBonus;

	public override void Init(Vector3 posStart) {
		base.Init(posStart);
		gameObject.SetActive(true);

		// Recorded on every Init; the end-of-bonus handler zooms back out to this depth.
		zStart = mTrans.position.z;

		for (int i = 0; i < scrollCloud.Length; i++) {
			scrollCloud[i].Init(tranPosStart.position, tranPosEnd.position, howFarToGo);
		}

		// The zoom in lasts as long as the bonus level's state change.
		ZoomIn(transform.position.z, 0, DataController.instance.dataFever.timeChangeState);

		// The handler is added on the first Init only, so each bonus end runs it once.
		if (isListenEndBonus) return;
		isListenEndBonus = true;
		scenePlayController.evenGamePlayManager.OnEndBonusLevel += (idBonus) => {
			// A cloud layer already put away by an earlier bonus end has nothing to zoom out.
			if (!gameObject.activeInHierarchy) return;
			ZoomOut(0, zStart, DataController.instance.dataFever.timeChangeState);
			// Deactivation waits exactly one zoom duration, so the zoom out can run its frames
			// first.
			CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => {
				gameObject.SetActive(false);
			});
		};
	}

	public override void UpdateFrame() {
		ScrollClound();
	}

	private void ScrollClound() {
		for (int i = 0; i < scrollCloud.Length; i++) {
			scrollCloud[i].Move();
		}
	}

	public void ZoomIn(float zFrom, float zTo, float duration) {
		StartCoroutine(I_ZoomIn(zFrom, zTo, duration));
	}

	public void ZoomOut(float zFrom, float zTo, float duration) {
		StartCoroutine(I_ZoomOut(zFrom, zTo, duration));
	}

	/// <summary>
	/// Linear in time from zFrom to zTo. The loop stops before t reaches 1, so the final z is only
	/// close to zTo. Each frame the same z is pushed to every cloud.
	/// </summary>
	public virtual IEnumerator I_ZoomIn(float zFrom, float zTo, float duration) {
		float timeStart = Time.time;
        float distance = zTo - zFrom;
        while(Time.time - timeStart < duration) {
			tempZ = zFrom + (Time.time - timeStart) / duration * distance;
			for (int i = 0; i < scrollCloud.Length; i++) {
				scrollCloud[i].ZoomIn(tempZ);
			}
            yield return null;
		}
	}

	/// <summary>
	/// The same interpolation as I_ZoomIn, but it calls each cloud's ZoomOut.
	/// </summary>
	public virtual IEnumerator I_ZoomOut(float zFrom, float zTo, float duration) {
		float timeStart = Time.time;
        float distance = zTo - zFrom;
        while(Time.time - timeStart < duration) {
			tempZ = zFrom + (Time.time - timeStart) / duration * distance;
			for (int i = 0; i < scrollCloud.Length; i++) {
				scrollCloud[i].ZoomOut(tempZ);
			}
            yield return null;
		}
	}
}
