/*
 * Runs a vehicle for display with no scene controller: it loads the shop data, forces the advance
 * gun to the demo gun at level 15, loads the skin animation, and fires both weapons every frame
 * from its own Update. Movement, items and lane detection are skipped. The advance gun follows
 * only its cooldown and duration cycle, not CanShoot.
 */
using UnityEngine;
using Spine.Unity;

public class AbsVehicleDemoController : AbsVehicleController
{
    [SerializeField]
    private SkeletonAnimation animVehicle;
    public IndexGunSet idGunDemo;
    public void Init()
    {
        int key = DataConfig.HASH_ID_VEHICLE[id];
        ShopDataVehicle dataVehicleShop = DataController.instance.dataInput.GetShopDataVehicle(key);
        infoParameterShip.Init(this, dataVehicleShop);
        // These overrides are set before InitParameterGun, so the gun parameters are built from
        // the demo gun at level 15.
        infoParameterShip.levelAdvanceGun = 15;
        infoParameterShip.idGunAdvance = idGunDemo;
        infoParameterShip.InitParameterGun();
        stateParameterShip.Init(this);
        publicInfo.Init(this);
        InitAni();
        vehicleUI.Init(this);
        weaponController.InitBullet(this);
        weaponAdvanceController.InitBullet(this);
        posTarget.y = mtrans.position.y;
        posStartTouch = Vector3.zero;
        this.isInit = true;
    }

    public void InitAni()
    {
        int key = DataConfig.HASH_ID_VEHICLE[id];
        // The skin comes from the player's saved data for this vehicle, and the animation asset
        // from the vehicle's hash key.
        int currentSkin = DataController.instance.UserProfile.GetDataVehicle(id).currentSkin;
        animVehicle.skeletonDataAsset = DataController.instance.dataResource.listCarPlayAnim[key];
        animVehicle.initialSkinName = StringHelper.CAR_SKIN_NAME[currentSkin];
        // Passing true rebuilds the skeleton so the new asset and skin take effect.
        animVehicle.Initialize(true);
    }

    void Update()
    {
        UpdateFrame();
    }

    public override void UpdateFrame()
    {
        if (!isInit)
        {
            return;
        }
        //----------------SHOOT--------------
        Shoot();
        SetUpAnimationGunShoot(true);
       
        if (CanShootAdvance())
        {
            ShootAdvance();
        }
    }
    public override bool CanShootAdvance()
    {
        // Same cooldown and duration cycle as the base version, without the CanShoot gate.
        bool result = false;
        tempCoolDown += Time.deltaTime;
        if (tempCoolDown >= infoParameterShip.advanceCoolDown)
        {
            result = true;
            tempDuration += Time.deltaTime;
            if (tempDuration >= infoParameterShip.advanceDuration)
            {
                tempCoolDown = 0;
                tempDuration = 0;
                result = false;
            }
        }
        return result;
    }
}
