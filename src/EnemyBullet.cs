/*
 * An enemy bullet whose damage is taken from the firing enemy's parameters.
 */
using UnityEngine;

public class EnemyBullet : UbhBulletEnemy
{
	public AbsEnemyController enemyController { get; set; }

	public override void Init(Object character)
	{
		base.Init(character);
		// The character must be an AbsEnemyController, or the cast throws.
		enemyController = (AbsEnemyController)character;
		damage = enemyController.infoParameter.damage;
	}
}
