/*
 * Shows a dragon for the FEVER2 bonus level. It plays an appear animation, then loops a floating
 * one, and starts the laser once the appear time has passed. When FEVER2 ends it plays a disappear
 * animation and hides itself. InitFirst must run before Init, because it caches the clip durations
 * used for the timed steps and subscribes to the bonus-level end event.
 */
using Spine.Unity;
using System;
using UnityEngine;

public class DragonFever2Controller : MonoBehaviour
{
	public Lazer lazerDragon;

	[SpineAnimation]
	public string appearAnimationName;

	[SpineAnimation]
	public string floatAnimationName;

	[SpineAnimation]
	public string disappearAnimationName;

	public SkeletonAnimation skeletonAnimation;

	private ScenePlayController scenePlayController;

	private float timeAppear;

	private float timeDisappear;

	public void InitFirst(ScenePlayController scenePlayController)
	{
		this.scenePlayController = scenePlayController;
		// Durations come from the skeleton data, so the named clips must exist there or
		// FindAnimation yields nothing to read.
		timeAppear = skeletonAnimation.Skeleton.Data.FindAnimation(appearAnimationName).Duration;
		timeDisappear = skeletonAnimation.Skeleton.Data.FindAnimation(disappearAnimationName).Duration;
		InitObserver();
	}

	public void Init()
	{
		lazerDragon.InitFirst();
		gameObject.SetActive(value: true);
		SetUpAnimation();
		AudioAssistant.Shot("Dragon_transform");
	}

	public virtual void SetUpAnimation()
	{
		// The appear clip plays at 0.7 speed while the laser delay uses its unscaled duration, so
		// a 1 s clip starts the laser at 1 s and finishes near 1.43 s.
		skeletonAnimation.AnimationState.SetAnimation(0, appearAnimationName, loop: false).timeScale = 0.7f;
		skeletonAnimation.AnimationState.AddAnimation(0, floatAnimationName, loop: true, 0f);
		CoroutineUtil.After(this, timeAppear, delegate
		{
			lazerDragon.Init();
		});
	}

	public void InitObserver()
	{
		// Each call adds another subscription, so running InitFirst twice would run
		// OnEndBonusLevel twice per event.
		scenePlayController.evenGamePlayManager.OnEndBonusLevel = (Action<IdBonusLevel>)Delegate.Combine(scenePlayController.evenGamePlayManager.OnEndBonusLevel, new Action<IdBonusLevel>(OnEndBonusLevel));
	}

	public void UpdatFrame()
	{
		lazerDragon.UpdateFrame();
	}

	private void OnEndBonusLevel(IdBonusLevel idBonusLevel)
	{
		if (idBonusLevel == IdBonusLevel.FEVER2)
		{
			// Setting track 0 replaces the looping float animation queued in SetUpAnimation.
			skeletonAnimation.AnimationState.SetAnimation(0, disappearAnimationName, loop: false);
			lazerDragon.EndFrame();
			CoroutineUtil.After(this, timeDisappear, delegate
			{
				gameObject.SetActive(value: false);
			});
		}
	}
}
