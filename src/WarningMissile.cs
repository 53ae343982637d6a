/*
 * Pairs an enemy missile with a warning marker. While the missile is above zoneUp, the marker
 * eases sideways toward the ship; after that, the missile is held at the marker's x. UpdateWarning
 * swaps the warning for a barricade below zoneUp and hides the barricade below zoneDown. Init must
 * run first.
 */
using UnityEngine;

public class WarningMissile : AbsObjectController {
    [SerializeField]
    private GameObject warning;

    [SerializeField]
    private GameObject roadBarricade;

    protected bool canUpdate = true;

    private float speedMove = 1;
    private AbsEnemyController enemyController;
    private Transform tranShip;

    private float zoneUp;
    private float zoneDown;

    private Vector3 v3Target = Vector3.zero;

    private bool isGoIn;
    private bool isGoOut;

    protected bool canMoveMissile = true;

    public virtual void Init(AbsEnemyController enemy) {
        warning.SetActive(true);
        roadBarricade.SetActive(false);
        enemyController = enemy;
        tranShip = enemy.sceneController.shipController.transform;
        zoneUp = enemy.sceneController.cameraFollow.orthographicSize;
        float offset = 2f;
        // The 2 unit offset lifts the exit line above the camera's lower bound: an orthographic
        // size of 5 gives zoneUp 5 and zoneDown -3.
        zoneDown = -enemy.sceneController.cameraFollow.orthographicSize + offset;
        canMoveMissile = true;
        isGoIn = false;
        isGoOut = false;
    }

    public virtual void UpdateWarning() {
        // The isGoIn and isGoOut flags make each swap happen once until the next Init.
        if (!isGoIn && CheckGoIn()) {
            AudioAssistant.Shot("missile_lanuch");
            warning.SetActive(false);
            roadBarricade.SetActive(true);
            isGoIn = true;
        }

        if (!isGoOut && CheckGoOut()) {
            roadBarricade.SetActive(false);
            isGoOut = true;
        }
    }

    public virtual bool CheckGoIn() {
        return enemyController.mTrans.position.y < zoneUp;
    }

    public virtual bool CheckGoOut() {
        return enemyController.mTrans.position.y < zoneDown;
    }

    public virtual void MoveWarning() {
        if (!canMoveMissile)
            return;
        if (enemyController.mTrans.position.y > zoneUp) {
            v3Target.x = tranShip.position.x;
            v3Target.y = mTrans.position.y;
            // Lerp with speedMove times deltaTime closes a small share of the gap each frame,
            // about a sixtieth at 60 frames per second.
            mTrans.position = Vector3.Lerp(mTrans.position, v3Target, speedMove * Time.deltaTime);
        } else {
            v3Target.x = mTrans.position.x;
            v3Target.y = enemyController.transform.position.y;
            enemyController.mTrans.position = v3Target;
        }
    }
}
