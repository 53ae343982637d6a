/*
 * Runs the timed pickups a vehicle collects during play: magnet, power-up, double coin, nitro
 * booster, armor and the two fever bonus levels, along with instant drone and HP pickups. Timed
 * items share one pattern. An Add method reloads the item's seconds counter, calls the matching
 * Active method only if its isCountForEnd flag is not yet set, and then sets that flag.
 * UpdateInfoItem, driven once per frame, subtracts Time.deltaTime from each flagged counter and
 * calls the Deactive method at zero or below. Init must run first, since it wires the armor
 * listener, builds every effect and starts the opening boost; starting a fever zeroes all
 * counters, so running items end on the next update.
 */
using UnityEngine;
using System.Collections;

public class ItemVehicleController : MonoBehaviour
{

    [HideInInspector]
    public ScenePlayController scenePlayController;
    [HideInInspector]
    public AbsVehicleController vehicleController;

    /// <summary>
    /// Supplies the effect prefabs that InitFx instantiates, indexed by the IdEffectVehicle
    /// constants.
    /// </summary>
    public DataEffectVehicle effectVehicle;

    /// <summary>
    /// Anchors that InitFx parents each effect instance to at local position zero;
    /// fxBoosterNitroClear, fxDestroyGun and fxLanding all share tranFxCenter.
    /// </summary>
    public Transform tranFxMagnet;
    public Transform tranFxX2Rep;
    public Transform tranBoosterNitro;
    public Transform tranFxHp;
    public Transform tranFxDrone;
    public Transform tranFxAddHpDrone;
    public Transform tranFxDroneShield;
    public Transform tranFxCenter;

    /// <summary>
    /// Effect instances exist only after InitFx, so every method that toggles one needs Init to
    /// have run.
    /// </summary>
    [HideInInspector]
    public GameObject fxMagnet;
    [HideInInspector]
    public GameObject fx_X2Rep;
    [HideInInspector]
    public GameObject fxBoosterNitro;
    [HideInInspector]
    public GameObject fxBoosterNitroClear;
    [HideInInspector]
    public GameObject fxHp;
    [HideInInspector]
    public GameObject fxDrone;
    [HideInInspector]
    public GameObject fxDroneHp;
    [HideInInspector]
    public GameObject fxDroneShield;
    [HideInInspector]
    public GameObject fxDestroyGun;
    [HideInInspector]
    public GameObject fxLanding;

    // time item in seconds
    private float counterFever1 = 0;
    private float counterFever2 = 0;
    private float counterMagnet = 0;
    private float counterBooster = 0;
    private float counterDoubleCoin = 0;
    private float counterPowerUp = 0;
    private float counterAmor = 0;
    // check count for end of item
    private bool isCountForEndFever1 = false; // khung tr?i
    private bool isCountForEndFever2 = false; // khung l?a
    private bool isCountForEndMagnet = false; 
    private bool isCountForEndBooster = false;
    private bool isCountForEndDoubleCoin = false;
    private bool isCountForEndPowerUp = false;
    private bool isCountForEndAmor = false;
    // check for prepare end counter fever2
    private bool isCountForPrepareEndFever2 = false;
    /// <summary>
    /// Game speed saved when a boost starts, handed back to DecreaseGameSpeed when the boost ends.
    /// </summary>
    private float tempGameSpeed;
    IEnumerator deactiveXpFx;
    IEnumerator deactiveHpFx;

    /// <summary>
    /// Stores the vehicle and its scene controller, subscribes OffShield to armor changes, builds
    /// the effects and starts the opening boost for timeStartGame seconds.
    /// </summary>
    public void Init(AbsVehicleController vehicleController) {
        this.vehicleController = vehicleController;
        this.scenePlayController = vehicleController.scenePlayController;
        ScenePlayController.instance.evenGamePlayManager.OnPlayerAmorChange += OffShield;
        // Must come before the boost, which turns fxBoosterNitro on.
        InitFx();
        ActiveBooterStartGame(DataController.instance.dataInput.timeStartGame);
    }

    /// <summary>
    /// Instantiates one copy of each effect prefab under its anchor; each keeps its prefab's active
    /// state until an Active or Deactive method toggles it.
    /// </summary>
    public virtual void InitFx() {
        fxMagnet = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_MAGNET]);
        fxMagnet.transform.parent = tranFxMagnet;
        fxMagnet.transform.localPosition = Vector3.zero;

        fx_X2Rep = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_X2_REP]);
        fx_X2Rep.transform.parent = tranFxX2Rep;
        fx_X2Rep.transform.localPosition = Vector3.zero;

        fxBoosterNitro = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_BOOSTER_NITRO]);
        fxBoosterNitro.transform.parent = tranBoosterNitro;
        fxBoosterNitro.transform.localPosition = Vector3.zero;

        fxBoosterNitroClear = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_BOOTER_NITRO_CLEAR]);
        fxBoosterNitroClear.transform.parent = tranFxCenter;
        fxBoosterNitroClear.transform.localPosition = Vector3.zero;

        fxHp = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_HP]);
        fxHp.transform.parent = tranFxHp;
        fxHp.transform.localPosition = Vector3.zero;

        fxDrone = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_DRONE]);
        fxDrone.transform.parent = tranFxDrone;
        fxDrone.transform.localPosition = Vector3.zero;

        fxDroneHp = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_HP_DRONE]);
        fxDroneHp.transform.parent = tranFxAddHpDrone;
        fxDroneHp.transform.localPosition = Vector3.zero;

        fxDroneShield = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_DRONE_SHIELD]);
        fxDroneShield.transform.parent = tranFxDroneShield;
        fxDroneShield.transform.localPosition = Vector3.zero;

        fxDestroyGun = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_DESTROY_GUN]);
        fxDestroyGun.transform.parent = tranFxCenter;
        fxDestroyGun.transform.localPosition = Vector3.zero;

        fxLanding = Instantiate(effectVehicle.fxVehicle[IdEffectVehicle.FX_TEMPEST_LANDING]);
        fxLanding.transform.parent = tranFxCenter;
        fxLanding.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// The first swipe ends the boost through DeactiveBooster, which does nothing unless a boost is
    /// running.
    /// </summary>
    public virtual  void InitListener() {
        // h?y nitro khi l?n ??u ch?m màn hình
        scenePlayController.playerInput.OnFirstTimeSwipe += DeactiveBooster;
    }

    /// <summary>
    /// update each frame with time run out of items
    /// </summary>
    public void UpdateInfoItem() {
        // Each call subtracts Time.deltaTime, so calling this more than once per frame drains
        // every counter faster.
        UpdateMarget();
        UpdateBoosterNitro();
        UpdatePowerUp();
        UpdateDoubleCoin();
        UpdateFever1();
        UpdateFever2();
        UpdateAmor();
    }

    /// <summary>
    /// Add item and handle collision
    /// </summary>
    /// <param name="idItem"></param>
    /// <param name="item"></param>
    public virtual void AddItem(int idItem, AbsItemInGame item) {
        // During fever 1, items that ItemCanActiveWhenPlayRival rejects are only collided, with no
        // effect and no HandleItemCollection; fever 2 applies no such filter.
        if (vehicleController.stateParameterShip.isFever1 && !scenePlayController.itemController.ItemCanActiveWhenPlayRival((IdItemInGame)idItem)) {
            item.HandleCollision();
            return;
        }
        // Ids without a case still reach the collision and collection calls below.
        switch (idItem) {
            case (int)IdItemInGame.POWER_UP:
                AddPowerUp();
                break;
            case (int)IdItemInGame.DRONE:
                AddDrone();
                break;
            case (int)IdItemInGame.DOUBLE_COIN:
                AddDoubleCoin();
                break;
            case (int)IdItemInGame.MAGNET:
                AddMagnet(vehicleController.infoParameterShip.maxTimeMagnet);
                break;
            case (int)IdItemInGame.BOOSTER_NITRO:
                AddNitroBooster();
                break;
            case (int)IdItemInGame.HP:
                AddHp();
                break;
            case (int)IdItemInGame.FEVER:
                AddFever();
                break;
        }
        item.HandleCollision();
        item.HandleItemCollection();
    }

    /// <summary>
    /// Raises the main gun level by one, stopping at levelBulletMax; AddItem does not call it.
    /// </summary>
    public virtual  void AddBullet() {
        if (vehicleController.infoParameterShip.levelMainGun < vehicleController.infoParameterShip.levelBulletMax) {
            vehicleController.infoParameterShip.levelMainGun++;
        }
    }

    /// <summary>
    /// Every pickup resets the countdown to maxDamage seconds, but ActivePowerUp runs only when no
    /// countdown is active, so bulletBonus rises by one per countdown, not per pickup.
    /// </summary>
    public virtual void AddPowerUp() {
        AudioAssistant.Shot("Damage");
        counterPowerUp = vehicleController.infoParameterShip.maxDamage;
        if (isCountForEndPowerUp == true)
            return;
        ActivePowerUp();
        isCountForEndPowerUp = true;
    }

    /// <summary>
    /// The new time replaces what is left rather than adding to it: picking up 8 s with 3 s
    /// remaining leaves 8 s.
    /// </summary>
    public virtual  void AddMagnet(float timeActive) {
        AudioAssistant.Shot("Magnet");
        counterMagnet = timeActive;
        if (isCountForEndMagnet == true)
            return;
        ActiveMagnet();
        isCountForEndMagnet = true;
    }

    /// <summary>
    /// Same reload-then-activate-once pattern, using maxTimeRepBoost as the duration.
    /// </summary>
    public virtual  void AddDoubleCoin() {
        AudioAssistant.Shot("score");
        counterDoubleCoin = vehicleController.infoParameterShip.maxTimeRepBoost;
        if (isCountForEndDoubleCoin == true)
            return;
        ActiveDoubleCoin();
        isCountForEndDoubleCoin = true;
    }

    /// <summary>
    /// ActiveBooster extends a running boost only when maxTimeNitro is longer than the time left.
    /// </summary>
    public virtual  void AddNitroBooster() {
        AudioAssistant.Shot("nitro");
        ActiveBooster(vehicleController.infoParameterShip.maxTimeNitro);
    }

    /// <summary>
    /// With no free position nothing happens; otherwise the drone effect shows, a drone is
    /// requested there and drone positions are reset.
    /// </summary>
    public virtual  void AddDrone() {
        DronePositionState positionDrone = vehicleController.publicInfo.GetDroneAvailablePosition();
        if (positionDrone == null) return;
        fxDrone.SetActive(true);
        scenePlayController.spawnDroneController.RequestSpawnDrone(positionDrone);
        scenePlayController.spawnDroneController.ResetPositionDrone();
    }

    /// <summary>
    /// Adds healthPack, clamps at hpMax and reports (hpMax, hpCurrent). Example: 90 plus 25 with a
    /// maximum of 100 gives 100.
    /// </summary>
    public virtual void AddHp() {
        AudioAssistant.Shot("Hp");
        vehicleController.infoParameterShip.hpCurrent += vehicleController.infoParameterShip.healthPack;
        if (vehicleController.infoParameterShip.hpCurrent > vehicleController.infoParameterShip.hpMax) {
            vehicleController.infoParameterShip.hpCurrent = vehicleController.infoParameterShip.hpMax;
        }
        scenePlayController.evenGamePlayManager.OnPlayerHPChange.Invoke(vehicleController.infoParameterShip.hpMax,
                                                                 vehicleController.infoParameterShip.hpCurrent);

        // If the flash is already visible no second coroutine starts, so the first one still hides
        // it at its original time.
        if (fxHp.activeInHierarchy == false) {
            fxHp.SetActive(true);
            StartCoroutine(DeactiveFx(fxHp, 1f));
        }
    }

    /// <summary>
    /// Listener on OnPlayerAmorChange from Init; acts only once armor is zero or below, hiding the
    /// shield effect and disabling its collider.
    /// </summary>
    void OffShield(float amorMax, float amor) {
        if (amor > 0) {
            return;
        }
        fxDroneShield.SetActive(false);
        vehicleController.mColliderShield.enabled = false;
    }

    /// <summary>
    /// spawnFeverController.RequestSpawn picks the fever; any other result starts nothing.
    /// </summary>
    public virtual void AddFever() {
        IdBonusLevel idBonusLevel = scenePlayController.spawnFeverController.RequestSpawn();
        if (idBonusLevel == IdBonusLevel.FEVER1) {
            AddFever1();
        } else if (idBonusLevel == IdBonusLevel.FEVER2) {
            AddFever2();
        }
    }

    /// <summary>
    /// RemoveAllBuffer zeroes every counter, this one included, so the fever time must be set after
    /// it; other flagged items end on the next update and all drones are destroyed.
    /// </summary>
    public virtual  void AddFever1() {
        RemoveAllBuffer();
        counterFever1 = vehicleController.infoParameterShip.maxTimeFever1;
        if (isCountForEndFever1 == true)
            return;
        ActiveFever1();
        isCountForEndFever1 = true;
    }

    /// <summary>
    /// Also arms the one-off warning that UpdateFever2 sends half a second before the end. A repeat
    /// pickup while counting reloads the time but does not re-arm the warning.
    /// </summary>
    public virtual  void AddFever2() {
        RemoveAllBuffer();
        counterFever2 = vehicleController.infoParameterShip.maxTimeFever2;
        if (isCountForEndFever2 == true)
            return;
        ActiveFever2();
        isCountForEndFever2 = true;
        isCountForPrepareEndFever2 = true;
    }

    /// <summary>
    /// Hides fx after waiting duration seconds.
    /// </summary>
    IEnumerator DeactiveFx(GameObject fx, float duration) {
        yield return Yielders.Get(duration);
        fx.SetActive(false);
    }

    /// <summary>
    /// ACTIVE
    /// </summary>
    public void ActiveMagnet()
    {
        fxMagnet.SetActive(true);
        vehicleController.stateParameterShip.isMagnetting = true;
    }

    /// <summary>
    /// Runs once per power-up countdown; DeactivePowerUp undoes the bulletBonus step, and both
    /// refresh the gun UI.
    /// </summary>
    public void ActivePowerUp()
    {
        vehicleController.stateParameterShip.isPowerUp = true;
        vehicleController.infoParameterShip.bulletBonus++;
        vehicleController.vehicleUI.SetUpGun();
    }

    /// <summary>
    /// Acts as its own Add step: each call reloads counterAmor with duration and adds amountAmor on
    /// top of the current armor.
    /// </summary>
    public void ActiveAmor(float amountAmor, float duration) {
        counterAmor = duration;
        vehicleController.infoParameterShip.AddAmor(amountAmor);
        vehicleController.stateParameterShip.isAmoring = true;
        // The shield is switched on after this event, so OffShield, which listens to the same
        // event, cannot leave it off even when armor is still zero.
        scenePlayController.evenGamePlayManager.OnPlayerAmorChange.Invoke(vehicleController.infoParameterShip.amorMax, vehicleController.infoParameterShip.amor);
        fxDroneShield.SetActive(true);
        vehicleController.mColliderShield.enabled = true;
        if (isCountForEndAmor == true)
            return;
        isCountForEndAmor = true;
    }

    public void ActiveBooster(float timeBoosting)
    {
        // A boost that is already running, or still ending, is only extended, and only if the new
        // time is longer; its countdown runs again. Speed, camera and collider are not applied a
        // second time.
        if (vehicleController.stateParameterShip.isBoosting) {
            if (timeBoosting > counterBooster) {
                counterBooster = timeBoosting;
            }
            isCountForEndBooster = true;
            return;
        }
        counterBooster = timeBoosting;
        fxBoosterNitro.SetActive(true);
        // Saved before IncreaseGameSpeed so IDeactiveBooster can return to this speed.
        tempGameSpeed = scenePlayController.gameSpeed;
        vehicleController.stateParameterShip.isBoosting = true;
        vehicleController.mBigCollider.enabled = true;
        scenePlayController.cameraController.ZoomOut(1);
        scenePlayController.gameSpeedManager.IncreaseGameSpeed(DataController.instance.dataInput.gameSpeedWithNitro);

        if (isCountForEndBooster == true)
            return;
        isCountForEndBooster = true;
    }

    /// <summary>
    /// Like the first start in ActiveBooster, but the camera does not zoom out; when a boost is
    /// already running, the countdown flag is not set again.
    /// </summary>
    public void ActiveBooterStartGame(float timeBoosting) {
        if (vehicleController.stateParameterShip.isBoosting) {
            if (timeBoosting > counterBooster) {
                counterBooster = timeBoosting;
            }
            return;
        }
        counterBooster = timeBoosting;
        fxBoosterNitro.SetActive(true);
        tempGameSpeed = scenePlayController.gameSpeed;
        vehicleController.stateParameterShip.isBoosting = true;
        vehicleController.mBigCollider.enabled = true;
        scenePlayController.gameSpeedManager.IncreaseGameSpeed(DataController.instance.dataInput.gameSpeedWithNitro);

        if (isCountForEndBooster == true)
            return;
        isCountForEndBooster = true;
    }


    public void ActiveDoubleCoin()
    {
        fx_X2Rep.SetActive(true);
        vehicleController.stateParameterShip.is2xCoin = true;
        scenePlayController.evenGamePlayManager.OnActiveRepBoost?.Invoke();
    }

    /// <summary>
    /// The isFever1 guard makes a second call change nothing. dataTempestLevel[0] is copied into
    /// dataFever, which DeactiveFever1 reads later for its landing delay.
    /// </summary>
    public void ActiveFever1() {
        if (vehicleController.stateParameterShip.isFever1) {
            return;
        }
        vehicleController.stateParameterShip.isFever1 = true;
        vehicleController.infoParameterShip.bonusLevelCurrent = IdBonusLevel.FEVER1;
        DataController.instance.dataFever = DataController.instance.dataInput.dataTempestLevel[0];
        scenePlayController.evenGamePlayManager.OnStartBonusLevel.Invoke(IdBonusLevel.FEVER1);
        scenePlayController.spawnEnemyController.DeleteEnemyNoItem();
        fxDestroyGun.SetActive(true);
        vehicleController.anim.SetUpAni(TypeStateFly.GO_UP);
        AudioAssistant.Shot("transform_up");
    }

    /// <summary>
    /// Mirrors ActiveFever1, using dataTempestLevel[1] and the FEVER2 id.
    /// </summary>
    public void ActiveFever2() {
        if (vehicleController.stateParameterShip.isFever2) {
            return;
        }
        vehicleController.stateParameterShip.isFever2 = true;
        vehicleController.infoParameterShip.bonusLevelCurrent = IdBonusLevel.FEVER2;
        DataController.instance.dataFever = DataController.instance.dataInput.dataTempestLevel[1];
        scenePlayController.evenGamePlayManager.OnStartBonusLevel.Invoke(IdBonusLevel.FEVER2);
        scenePlayController.spawnEnemyController.DeleteEnemyNoItem();
        fxDestroyGun.SetActive(true);
        vehicleController.anim.SetUpAni(TypeStateFly.GO_UP);
        AudioAssistant.Shot("transform_up");
    }

    /// <summary>
    /// END
    /// </summary>
    public void DeactiveMagnet()
    {
        fxMagnet.SetActive(false);
        // While fever 1 runs, isMagnetting stays set even though the magnet countdown and effect
        // have ended, as happens when RemoveAllBuffer cuts the magnet short.
        if (vehicleController.stateParameterShip.isFever1 == false)
        {
            vehicleController.stateParameterShip.isMagnetting = false;
        }
    }

    public void DeactivePowerUp()
    {       
        vehicleController.infoParameterShip.bulletBonus--;
        vehicleController.stateParameterShip.isPowerUp = false;       
        vehicleController.vehicleUI.SetUpGun();
    }

    /// <summary>
    /// Returns while the armor countdown flag is set. UpdateAmor clears the flag before calling, so
    /// only expiry gets past this guard. Sending (0, 0) also makes OffShield disable the shield
    /// collider.
    /// </summary>
    public void DeactiveAmor() {
        if (isCountForEndAmor == true)
            return;
        fxDroneShield.SetActive(false);
        vehicleController.infoParameterShip.amor = 0;
        vehicleController.infoParameterShip.amorMax = 0;
        vehicleController.stateParameterShip.isAmoring = false;
        scenePlayController.evenGamePlayManager.OnPlayerAmorChange.Invoke(0, 0);
    }

    /// <summary>
    /// Clearing the flag stops UpdateBoosterNitro counting. If ActiveBooster runs during the
    /// coroutine's 0.2 s wait it sets the flag again, and the coroutine reads that to cancel the
    /// shutdown.
    /// </summary>
    public void DeactiveBooster()
    {
        if (!vehicleController.stateParameterShip.isBoosting)
            return;
        isCountForEndBooster = false;
        StartCoroutine(IDeactiveBooster());
    }

    /// <summary>
    /// Enemy spawning is paused across the change back to normal speed. It resumes after 0.1 s
    /// multiplied by the restored game speed, once enemies carrying items have been deleted. A
    /// boost picked up in the first 0.2 s keeps the boost on.
    /// </summary>
    protected virtual IEnumerator IDeactiveBooster() {
        fxBoosterNitroClear.SetActive(true);
        scenePlayController.evenGamePlayManager.delaySpawnEnemy(true);
        AudioAssistant.Shot("nitro_end");
        yield return Yielders.Get(0.2f);
        if (isCountForEndBooster) {
            scenePlayController.evenGamePlayManager.delaySpawnEnemy(false);
            yield break;
        }
        fxBoosterNitro.SetActive(false);
        vehicleController.stateParameterShip.isBoosting = false;
        vehicleController.mBigCollider.enabled = false;
        scenePlayController.cameraController.ZoomIn(1);
        // tempGameSpeed holds the speed saved when the boost started.
        scenePlayController.gameSpeedManager.DecreaseGameSpeed(tempGameSpeed);
        scenePlayController.spawnEnemyController.DeleteEnemyWithItem();
        // Example: with a restored gameSpeed of 5, spawning resumes after 0.5 s.
        yield return Yielders.Get(0.1f * scenePlayController.gameSpeed);
        scenePlayController.evenGamePlayManager.delaySpawnEnemy(false);
    }

    public void DeactiveDoubleCoin()
    {
        fx_X2Rep.SetActive(false);
        vehicleController.stateParameterShip.is2xCoin = false;
        scenePlayController.evenGamePlayManager.OnDeActiveRepBoost?.Invoke();
    }

    /// <summary>
    /// isFever1 is cleared at once, so AddItem stops filtering straight away; the landing effect
    /// waits dataFever.timeChangeState seconds, using the data ActiveFever1 loaded.
    /// </summary>
    public void DeactiveFever1()
    {
        vehicleController.stateParameterShip.isFever1 = false;
        vehicleController.anim.SetUpAni(TypeStateFly.GO_DOWN);
        AudioAssistant.Shot("transform_down");
        scenePlayController.evenGamePlayManager.OnEndBonusLevel(IdBonusLevel.FEVER1);
        CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => {
            fxLanding.SetActive(true);
        });
    }

    /// <summary>
    /// Same steps as DeactiveFever1, for fever 2.
    /// </summary>
    public void DeactiveFever2()
    {
        vehicleController.stateParameterShip.isFever2 = false;
        vehicleController.anim.SetUpAni(TypeStateFly.GO_DOWN);
        AudioAssistant.Shot("transform_down");
        scenePlayController.evenGamePlayManager.OnEndBonusLevel(IdBonusLevel.FEVER2);
        CoroutineUtil.After(this, DataController.instance.dataFever.timeChangeState, () => {
            fxLanding.SetActive(true);
        });
    }

    public void PrepareFever2EndCounter() {
        scenePlayController.evenGamePlayManager.OnBeforeEndBonusLevel(IdBonusLevel.FEVER2);
    }

    public void RemoveAllBuffer()
    {
        // Counters are zeroed but flags are left set, so each running countdown ends through its
        // own Deactive call on the next update.
        ResetItemInUpdate();
        scenePlayController.spawnDroneController.DestroyAllDrone();
    }

    /// <summary>
    /// UpdateItem
    /// </summary>

    void UpdateMarget()
    {
        // Same countdown shape as the other updates: skip when not flagged, subtract the frame
        // time, then deactivate and clear the flag at zero or below.
        if (isCountForEndMagnet == false)
        {
            return;
        }
        counterMagnet -= Time.deltaTime;
        if (counterMagnet <= 0)
        {
            DeactiveMagnet();
            isCountForEndMagnet = false;
        }
    }

    void UpdateBoosterNitro()
    {
        if (isCountForEndBooster == false)
        {
            return;
        }
        counterBooster -= Time.deltaTime;
        if (counterBooster <= 0)
        {
            // Cleared before DeactiveBooster, which clears it as well; ActiveBooster may set it
            // again during the shutdown wait.
            isCountForEndBooster = false;
            DeactiveBooster();
        }
    }

    public void UpdateAmor() {
        if (isCountForEndAmor == false) {
            return;
        }
        counterAmor -= Time.deltaTime;
        // Armor also drains by 20 per second while the countdown runs: a 3 s shield loses 60 in
        // total.
        vehicleController.infoParameterShip.MinusAmorOverTime(20 * Time.deltaTime);
        if (counterAmor <= 0) {
            // Must be cleared before DeactiveAmor, whose guard returns while the flag is set.
            isCountForEndAmor = false;
            DeactiveAmor();
        }
    }

    void UpdatePowerUp()
    {
        if (isCountForEndPowerUp == false)
        {
            return;
        }
        counterPowerUp -= Time.deltaTime;
        if (counterPowerUp <= 0)
        {
            DeactivePowerUp();
            isCountForEndPowerUp = false;
        }
    }

    void UpdateDoubleCoin()
    {
        if (isCountForEndDoubleCoin == false)
        {
            return;
        }
        counterDoubleCoin -= Time.deltaTime;
        if (counterDoubleCoin <= 0)
        {
            DeactiveDoubleCoin();
            isCountForEndDoubleCoin = false;
        }
    }

    private void UpdateFever1()
    {
        if (isCountForEndFever1 == false)
        {
            return;
        }
        counterFever1 -= Time.deltaTime;
        if (counterFever1 <= 0)
        {
            DeactiveFever1();
            isCountForEndFever1 = false;
        }
    }

    private void UpdateFever2()
    {
        if (isCountForEndFever2 == false)
        {
            return;
        }
        counterFever2 -= Time.deltaTime;
        if (counterFever2 <= 0)
        {
            DeactiveFever2();
            isCountForEndFever2 = false;
        }
        // This is checked after the end test. One long frame that takes the counter from above 0.5
        // to zero or below therefore sends the end of fever 2 before this warning. With 10 s of
        // fever the warning fires once, about 9.5 s in.
        if (isCountForPrepareEndFever2 && (counterFever2-0.5f) < 0) {
            PrepareFever2EndCounter();
            isCountForPrepareEndFever2 = false;
        }
    }

    /// <summary>
    /// Leaves every isCountForEnd flag as it is.
    /// </summary>
    void ResetItemInUpdate()
    {
        counterMagnet = 0;
        counterPowerUp = 0;
        counterDoubleCoin = 0;
        counterBooster = 0;
        counterFever1 = 0;
        counterFever2 = 0;
        counterAmor = 0;
    }

    /// <summary>
    /// True while fever 1, fever 2 or the booster is counting down; magnet, power-up, double coin
    /// and armor are not included.
    /// </summary>
    public bool HaveItemCountDown() {
        return (isCountForEndFever1 || isCountForEndFever2 || isCountForEndBooster);
    }
}
