using UnityEngine;

public class AbsPlanesController : AbsEnemyController
{
    public float speedRotate;

    /// <summary>
    /// Adds the plane-specific state machine and wires it back to this enemy before initializing
    /// it.
    /// </summary>
    public override void InitConstant()
    {
        stateController = mGameObj.AddComponent<StateEnemyPlanesController>(); // this method will only call 1 time (maybe zero) in all live time of object's life
        stateController.enemyController = this;
        stateController.InitFisrt();
    }

    public override void UpdateState()
    {
        base.UpdateState();
        // Spins the plane at speedRotate degrees per second on top of the base update.
        mTrans.Rotate(Vector3.forward * Time.deltaTime * speedRotate);
    }

    public override void ExplodeEnemy(Vector3 v3Position)
    {
        // The fever box explosion is registered with the scene before it is
        // initialized and shown.
        GameObject ps_EnemyObj = sceneController.poolManager.SpawnGameObj((int)IdObjIngame.FX_BOX_EXPLO_FEVER1); //prefab phát nổ enemy
        sceneController.listObjectController.Add(ps_EnemyObj.GetComponent<AbsObjectController>());
        ps_EnemyObj.GetComponent<PS_Enemy>().Init(v3Position, dataEnemy);
        ps_EnemyObj.SetActive(true);

        AudioAssistant.Shot("UI_Box_Break");

    }
}
