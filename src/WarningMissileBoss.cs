/*
 * Marks the lane a boss rocket will hit. After a delay it spawns an explosion at that lane's x and
 * the marker's y, hides the marker, and hurts the ship with a camera shake if the ship stands in
 * that lane. SetUpParameter must come before Init, which starts the countdown with the stored
 * delay and caches the lane width.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarningMissileBoss : AbsObjectController {
    [SerializeField]
    private SpriteRenderer spriteWarning;


    private Lane laneSpawnWarning;
    private float timeDelayExplosion;
    private float damageRocket;

    [HideInInspector]
    public DataEnemy dataEnemy;

    AbsVehicleController shipController;
    float widthLane;
    LaneRacingController laneRacingController;

    public override void Init(Vector3 posStart) {
        base.Init(posStart);

        shipController = scenePlayController.shipController;
        laneRacingController = scenePlayController.laneRacingController;

        spriteWarning.enabled = true;
        widthLane = laneRacingController.GetWidthLane();

        StartCoroutine(IExplosionRocket(timeDelayExplosion));
    }

    public virtual void SetUpParameter(Lane laneSpawnWarning, float timeDelayExplosion, float damageRocket, DataEnemy dataEnemy) {
        this.laneSpawnWarning = laneSpawnWarning;
        this.timeDelayExplosion = timeDelayExplosion;
        this.damageRocket = damageRocket;
        this.dataEnemy = dataEnemy;
    }

    IEnumerator IExplosionRocket(float timeDelay) {
        yield return CoroutineUtil.WaitForRealSeconds(timeDelay);

        GameObject effectExplode = scenePlayController.poolManager.SpawnGameObj((int)IdObjIngame.EXPLOSION_ROCKET_BOSS);
        scenePlayController.listObjectController.Add(effectExplode.GetComponent<AbsObjectController>());

        Vector2 posEffectExplode;
        posEffectExplode.x = laneRacingController.GetPosLane(laneSpawnWarning).x;
        posEffectExplode.y = mTrans.position.y;

        effectExplode.GetComponent<PS_Enemy>().Init((Vector3)posEffectExplode, dataEnemy);
        effectExplode.SetActive(true);

        spriteWarning.enabled = false;

        float xPosShip = shipController.mtrans.position.x;
        float xPosLane = laneRacingController.GetPosLane(laneSpawnWarning).x;
        // The two branches together accept any ship x strictly within half a lane width of the
        // lane centre: a lane at x 2 with width 1.5 hits ship x from just above 1.25 to just below
        // 2.75.
        if ((xPosLane <= xPosShip && xPosLane + widthLane * 0.5f > xPosShip) || (xPosLane > xPosShip && xPosLane - widthLane * 0.5f < xPosShip)) {
            AudioAssistant.Shot("boss2_explode");
            shipController.HP(damageRocket, true);
            // Uses the first shake preset configured on ProCamera2DShake.
            Com.LuisPedroFonseca.ProCamera2D.ShakePreset effect = Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.ShakePresets[0];
            Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake(effect);
        }

        // A miss still shows the explosion effect and deactivates the marker.
        gameObject.SetActive(false);
    }
}
