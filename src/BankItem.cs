/*
 * A money pickup that adds cash when collected. Its value is fixed at first initialisation as 10
 * times the ship's factorCashValue. It moves with its own speeds and is removed once it falls
 * below zoneLimitedDown or drifts more than 50 units sideways. Collection plays a sound, adds the
 * cash and reports the new coin total.
 */
using UnityEngine;

public class BankItem : AbsItemInGame
{
    private int cashValue;

    public override void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        base.InitFisrt(id, poolManage);

        // A factor of 3 gives 30 per pickup. The value is computed only here, so later changes to
        // the factor do not affect this item.
        cashValue = 10 *
            scenePlayController.shipController.infoParameterShip.factorCashValue;
    }

    public override void InitParameterMove()
    {
        base.InitParameterMove();
        speedMove = 1;
        speedMoveUpY = 15;
        speedMoveDownY = 15;
        speedMoveDownYMax = 20;
    }

    public override void CheckStateDisable()
    {
        if (mTrans.position.y < zoneLimitedDown
            || mTrans.position.x > 50
            || mTrans.position.x < -50)
        {
            Die();
        }
    }
    
    public override void HandleItemCollection()
    {
        AudioAssistant.Shot("money2");
        ResultCollection.Instance.AddMoney(cashValue);
        // Reports the running total from ResultCollection, not the amount just added.
        scenePlayController.evenGamePlayManager.OnCrashChange(ResultCollection.Instance.coin);
    }

}
