/*
 * Holds the player vehicle's combat and pick-up stats for one run. Init stores the controller and
 * then fills values in a required order: InitDataGun reads the saved upgrade levels and the
 * upgrade table, InitParameterGun looks up gun, speed and HP values in that table by those levels,
 * InitDataItem reads pick-up durations and values by owned level, and InitDataPoint copies score
 * and cash factors from shop data. Incoming damage goes through DoHP, which spends armor before
 * HP.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class InfoParameterVehicle
{
    #region Parmeter
    /// <summary>
    /// Defaults used only until InitParameterGun overwrites them from the upgrade table.
    /// </summary>
    public float fireRateNormal = 0.2f;
    public float advanceFireRate = 0.2f;
    public float speedBullet;
    public float speedAdvanceBullet;
    public float advanceCoolDown;
    public float advanceDuration;
    public float advanceMainGunDamage;
    public int advanceMainGunCount;
    public float damageMainGun;
    public float damageSideGun;
    public float hpMax;
    public float hpCurrent;
    public float amorMax;
    public float amor;
    public float angleSideGun;
    public int levelAmor;
    public int levelMainGun;
    public int levelAdvanceGun;
    public IndexGunSet idGunAdvance;
    public int bulletBonus;
    public int levelSideGun;

    public int levelBulletMax = 12;
    #endregion
    /// <summary>
    /// Upgrade lookup table, assigned in InitDataGun; it must be set before InitParameterGun,
    /// GetNumberBullet or GetBulletId, which all read it.
    /// </summary>
    public Data.DX.DataUpdateVehicle dataUpdateVehicle = null;
    /// <summary>
    /// Assigned in Init; InitDataGun reads its id to find this vehicle's saved levels.
    /// </summary>
    private AbsVehicleController shipController = null;
    #region Parameter Item
    /// <summary>
    /// Pick-up defaults, replaced by InitDataItem from the pick-up tables.
    /// </summary>
    public float maxTimeFever1 = 8;
    public float maxTimeFever2 = 8;
    public float valueCoinInFever1 = 1;
    public float valueCoinInFever2 = 1;

    public float maxTimeMagnet = 3;

    public float healthPack = 5;

    public float maxTimeNitro = 3;

    public float maxDamage = 5;

    public float maxTimeRepBoost = 5;
    #endregion

    /// <summary>
    /// Score and cash factors, copied from ShopDataVehicle in InitDataPoint.
    /// </summary>
    public float factorPointDistance = 0;
    public float factorPointDestroyEnemy = 0;
    public int factorCashValue = 0;
    /// <summary>
    /// The side gun counts as present once it has any level above zero.
    /// </summary>
    public bool IsHasExtraGun {
        get {
            return levelSideGun > 0;
        }
    }

    /// <summary>
    /// Strictly below half: with hpMax 100, HP 50 is false and 49.9 is true.
    /// </summary>
    public bool IsHpBelow50Percent {
        get {
            return hpCurrent < hpMax / 2;
        }
    }

    public IdBonusLevel bonusLevelCurrent;

    /// <summary>
    /// Does nothing once armor is gone. The change event fires before clamping, so listeners may
    /// get a negative value on the final tick: armor 0.5 minus 1 reports -0.5, then stores 0. The
    /// HUD armor bar clamps that to empty.
    /// </summary>
    public void MinusAmorOverTime(float amount) {
        if (amor <= 0) return;
        amor -= amount;
        ScenePlayController.instance.evenGamePlayManager.OnPlayerAmorChange(amorMax, amor);
        if (amor < 0) amor = 0;
    }

    /// <summary>
    /// Armor absorbs the hit first, and damage beyond the remaining armor is not carried to HP:
    /// armor 3 hit by 5 becomes 0 with HP unchanged, and only later hits lower HP. No event is
    /// raised here and HP can go below zero.
    /// </summary>
    public void DoHP(float amount) {
        if (amor > 0) {
            if (amor >= amount) {
                amor -= amount;
            }
            else {
                amor = 0;
            }
        }
        else {
            hpCurrent -= amount; ;
        }
    }

    /// <summary>
    /// Raises cap and current armor by the same amount, so worn armor keeps its deficit: max 10,
    /// current 4, add 5 gives 15 and 9.
    /// </summary>
    public void AddAmor(float maxAmor) {
        amorMax += maxAmor;
        amor += maxAmor;
    }

    /// <summary>
    /// Slot 0 is the main gun, its table count plus bulletBonus; slot 3 always returns 2; every
    /// other slot uses the side gun count for levelSideGun.
    /// </summary>
    public int GetNumberBullet(int index) {
        if (index == 0) return dataUpdateVehicle.GetMainBulletCount(idGunAdvance, levelMainGun) + bulletBonus;
        else if (index == 3) {
            return 2;
        }
        return dataUpdateVehicle.GetSideBulletCount(idGunAdvance, levelSideGun);
    }

    /// <summary>
    /// Slot 0 uses the main gun level and any other slot the side gun level, both under the same
    /// idGunAdvance set.
    /// </summary>
    public IdWeapon GetBulletId(int index) {
        if (index == 0) {
            return dataUpdateVehicle.GetIdWeapon(idGunAdvance, levelMainGun);
        }
        return dataUpdateVehicle.GetIdWeapon(idGunAdvance, levelSideGun);
    }

    /// <summary>
    /// Order matters: shipController is set first because InitDataGun reads its id, and
    /// InitParameterGun needs the table and levels InitDataGun fills.
    /// </summary>
    public void Init(AbsVehicleController shipController, ShopDataVehicle dataVehicle) {
        this.shipController = shipController;
        InitDataGun();
        InitParameterGun();
        InitDataItem();
        InitDataPoint(dataVehicle);
    }

    /// <summary>
    /// If the profile has no entry for this vehicle, the level fields keep their current values,
    /// which are zero on a fresh instance.
    /// </summary>
    public virtual void InitDataGun() {
        dataUpdateVehicle = DataController.instance.dataInput.dataUpdateVehicle;
        var dataVehicle = DataController.instance.UserProfile.GetDataVehicle(shipController.id);
        if (dataVehicle != null) {
            levelAmor = dataVehicle.levelAmor;
            levelMainGun = dataVehicle.levelMachineGun;
            levelSideGun = dataVehicle.levelExtraGun;
            idGunAdvance = dataVehicle.indexGunAdvance;
            levelAdvanceGun = dataVehicle.levelAdvanceGun;
        }
    }

    /// <summary>
    /// Each value is looked up by the gun set and the level of the part it belongs to; normal
    /// bullet speed uses the side gun level and HP the armor level. Current HP starts full.
    /// </summary>
    public void InitParameterGun() {
        fireRateNormal = dataUpdateVehicle.GetFireRateNormal(idGunAdvance, levelMainGun);
        advanceFireRate = dataUpdateVehicle.GetFireRateAdvance(idGunAdvance, levelAdvanceGun);
        advanceDuration = dataUpdateVehicle.GetAdvanceDuration(idGunAdvance, levelAdvanceGun);
        advanceCoolDown = dataUpdateVehicle.GetAdvanceCoolDown(idGunAdvance, levelAdvanceGun);
        damageMainGun = dataUpdateVehicle.GetMainDamage(idGunAdvance, levelMainGun);
        damageSideGun = dataUpdateVehicle.GetSideDamage(idGunAdvance, levelSideGun);
        advanceMainGunCount = dataUpdateVehicle.GetMainAdavanceBulletCount(idGunAdvance, levelAdvanceGun);
        advanceMainGunDamage = dataUpdateVehicle.GetMainAdvanceDamage(idGunAdvance, levelAdvanceGun);
        speedBullet = dataUpdateVehicle.GetSpeedBulletNormal(idGunAdvance, levelSideGun);
        speedAdvanceBullet = dataUpdateVehicle.GetSpeedBulletAdvance(idGunAdvance, levelAdvanceGun);
        hpMax = dataUpdateVehicle.GetHp(idGunAdvance, levelAmor);
        hpCurrent = hpMax;
        angleSideGun = dataUpdateVehicle.GetSideBulletAngle(idGunAdvance, levelSideGun);
    }

    /// <summary>
    /// Saved pick-up levels become table indexes by subtracting 1, so level 3 reads entry 2 of each
    /// duration or value array.
    /// </summary>
    public virtual void InitDataItem() {
        DataController dataCT = DataController.instance;
        // The FEVER_1 and FEVER_2 pick-ups may be locked; a locked one uses table index 0.
        int levelFever1 = 0, levelFever2 = 0;
        if (dataCT.UserProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_1)) {
            levelFever1 = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.FEVER_1).level - 1;
        }
        if (dataCT.UserProfile.IsThisPickUpUnlocked((int)IdPickUp.FEVER_2)) {
            levelFever2 = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.FEVER_2).level - 1;
        }

        // These five pick-ups are read without an unlock check, unlike the two fever ones above.
        int levelMagnet = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.MAGNETIC_FIELD).level - 1;
        int levelHealthPack = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.HEALTH_PACK).level - 1;
        int levelDamage = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.DAMAGE).level - 1;
        int levelNitro = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.NITRO).level - 1;
        int levelRepBoost = dataCT.UserProfile.GetDataPickUp((int)IdPickUp.REP_BOOST).level - 1;

        // HASH_ID_PICK_UP turns a pick-up id into its position in listDataPickUp.
        this.maxTimeFever1 = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.FEVER_1]].duration[levelFever1];
        this.maxTimeFever2 = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.FEVER_2]].duration[levelFever2];
        this.valueCoinInFever1 = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.FEVER_1]].value[levelFever1];
        this.valueCoinInFever2 = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.FEVER_2]].value[levelFever2];

        this.maxTimeMagnet = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.MAGNETIC_FIELD]].duration[levelMagnet];

        // The health pack amount comes from the value table, not the duration table.
        this.healthPack = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.HEALTH_PACK]].value[levelHealthPack];

        // maxDamage is read from the DAMAGE pick-up's duration table.
        this.maxDamage = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.DAMAGE]].duration[levelDamage];

        this.maxTimeNitro = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.NITRO]].duration[levelNitro];

        this.maxTimeRepBoost = dataCT.dataInput.listDataPickUp[DataConfig.HASH_ID_PICK_UP[(int)IdPickUp.REP_BOOST]].duration[levelRepBoost];
    }

    /// <summary>
    /// Copies the three factors straight from the shop record; a null record throws here.
    /// </summary>
    public virtual void InitDataPoint(ShopDataVehicle dataVehicle) {
        this.factorPointDistance = dataVehicle.factorPointDistance;
        this.factorPointDestroyEnemy = dataVehicle.factorPointDestroyEnemy;
        this.factorCashValue = dataVehicle.factorCashValue;
    }
}
