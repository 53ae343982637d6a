/*
 * Moves an object back and forth along x inside v2_Range, at 1 unit per second, starting in a
 * random direction.
 */
using UnityEngine;

public class EnemyDemo : MonoBehaviour
{
	private float speed;

	public Vector2 v2_Range;

	private Vector2 pos = Vector2.zero;

	private int direction = 1;

	private void Start()
	{
		pos.y = base.transform.position.y;
		pos.x = base.transform.position.x;
		direction = ((Random.Range(0, 2) == 0) ? 1 : (-1));
		speed = 1f;
	}

	private void Update()
	{
		// The bound check comes before the step, so the object can pass a bound by one frame's
		// step before turning.
		if (pos.x > v2_Range.y || pos.x < v2_Range.x)
		{
			direction *= -1;
		}
		pos.x += speed * Time.deltaTime * direction;
		// The Vector2 is widened with z set to 0, and y stays at its starting value.
		base.transform.position = pos;
	}
}
