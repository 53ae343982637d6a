using UnityEngine;

/// <summary>
/// Lets a data-driven boss run its attack states; a boss with patterns in dataBossMove shoots (its
/// drones, then its own weapon if it has one) at the fire rate of the current pattern.
/// </summary>
public class BossAttackState : AbsEnemyState
{
    private AbsBossController boss;
    private AbsBossHController bossH;
    private float timer;

    public override void Init(StateControllerFsm stateController)
    {
        base.Init(stateController);
        boss = (AbsBossController)enemyController;
        bossH = enemyController as AbsBossHController;
    }

    public override void StartState()
    {
        base.StartState();
        timer = 0;
        if (bossH != null)
        {
            bossH.isCanRunAttack = true;
        }
    }

    public override void EndState()
    {
        base.EndState();
        if (bossH != null)
        {
            bossH.isCanRunAttack = false;
        }
    }

    public override void UpdateState()
    {
        boss.HanderGunDirection();
        if (boss.dataBossMove == null || boss.dataBossMove.listPattern == null)
        {
            return;
        }

        TypePattern indexPattern = ((StateBossController)stateController).indexPattern;
        if (!boss.dataBossMove.listPattern.ContainsKey(indexPattern))
        {
            return;
        }

        timer += Time.deltaTime;
        if (timer >= boss.dataBossMove.listPattern[indexPattern].fireRate)
        {
            timer = 0;
            boss.Shoot();
            if (boss.weaponController != null)
            {
                boss.weaponController.Shoot();
            }
        }
    }
}
