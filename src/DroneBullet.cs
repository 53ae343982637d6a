/*
 * A pooled drone bullet whose trail is hidden while disabled and restored shortly after reuse.
 * While homing, it switches to the nearest enemy when its target is deactivated.
 */
using System.Collections;
using UnityEngine;

public class DroneBullet : UbhBullet
{
	[SerializeField]
	private TrailRenderer mTrail;

	protected float mTime = 0.22f;

	public ScenePlayController sceneController { get; set; }

	public override void OnDisable()
	{
		if (mTrail != null)
		{
			// A zero trail time clears the trail, so a reused bullet does not draw a streak from
			// its old position.
			mTrail.time = 0f;
		}
		base.OnDisable();
	}

	private IEnumerator ResetTrails()
	{
		// Waits 0.05 s after Init before restoring the trail length to mTime.
		yield return Yielders.Get(0.05f);
		mTrail.time = mTime;
	}

	public override void Init(Object character)
	{
		base.Init(character);
		if (mTrail != null)
		{
			StartCoroutine(ResetTrails());
		}
	}

	public override void UpdateMove()
	{
		base.UpdateMove();
		// Retargeting runs after each base move step.
		ChangeHoming();
	}

	private void ChangeHoming()
	{
		if (m_homing && m_homingTarget != null && !m_homingTarget.gameObject.activeSelf)
		{
			m_homingTarget = ScenePlayController.instance.GetNearestEnemy(base.transform);
		}
	}
}
