/*
 * A UI slot for an active drone. It shows the drone's icon and a fill bar for its remaining time,
 * and moves an effect from a start mark toward an end mark as the time runs down.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneElement : MonoBehaviour
{
	[SerializeField]
	private Image imgIcon;

	[SerializeField]
	private Image imgBg;

	[SerializeField]
	private Image iTimeDrones;

	[SerializeField]
	private GameObject effect;

	[SerializeField]
	private Transform tranStartEffect;

	[SerializeField]
	private Transform tranEndEffect;

	private float distanceX;

	private Vector3 tempPosStart;

	private void OnEnable()
	{
		effect.transform.position = tranStartEffect.position;
		// tempPosStart keeps the start mark's y and z, and SetFillTime changes only its x.
		tempPosStart = tranStartEffect.position;
	}

	public void SetIcon(Sprite sprIcon)
	{
		imgIcon.sprite = sprIcon;
		imgIcon.SetNativeSize();
		Vector2 sizeDelta = imgBg.rectTransform.sizeDelta;
		// The width becomes the background width plus 30. The height is the native height scaled
		// to the background width, plus 20. For example, a 100x50 icon on an 80-wide background
		// becomes 110 by 60.
		imgIcon.rectTransform.sizeDelta = new Vector2(sizeDelta.x + 30f, imgIcon.rectTransform.sizeDelta.y / (imgIcon.rectTransform.sizeDelta.x / sizeDelta.x) + 20f);
		// SetFillTime relies on this distance, so SetIcon must run first.
		distanceX = tranStartEffect.position.x - tranEndEffect.position.x;
	}

	public void SetFillTime(float currentTime, float maxTime)
	{
		iTimeDrones.fillAmount = currentTime / maxTime;
		// At a ratio of 1 the effect sits at the start mark, and at 0 it sits at the end mark. A
		// ratio of 0.25 places it 75% of the way.
		tempPosStart.x = tranStartEffect.position.x - distanceX * (1f - currentTime / maxTime);
		effect.transform.position = tempPosStart;
	}
}
