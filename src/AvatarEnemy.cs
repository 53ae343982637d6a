/*
 * Sets the sprite shown by its SpriteRenderer to the given avatar.
 */
using UnityEngine;

public class AvatarEnemy : MonoBehaviour {

	[SerializeField] SpriteRenderer m_avatar;

	public void SetupAvatar(Sprite avatar)
	{
		m_avatar.sprite = avatar;
	}
}
