/*
 * State-machine state whose init, start, update and end hooks are all empty, so entering it
 * changes nothing.
 */
using UnityEngine;

public class IntroEnemyState : StateFsm {

    public override void EndState() {
    }

    public override void Init(StateControllerFsm stateController) {
    }

    public override void StartState() {
    }

    public override void UpdateState() {
    }
}
