/*
 * Builds an in-memory snapshot of the player's saved state. Plain stats and flags come from
 * PlayerPrefManager. Each inventory list is filled by walking a catalogue from DataInputController
 * and keeping only entries whose saved quantity is at least 1. LoadData runs the full load.
 * LoadFakeDataTutorial keeps the saved stats and rivals but swaps vehicles, drones and pickups for
 * a fixed tutorial loadout, and leaves jobs, avatars and gun sets unloaded. Every loader except
 * GetDataRival appends to its list without clearing it, so loading twice into the same instance
 * keeps the earlier entries.
 */
using System.Collections.Generic;

[System.Serializable]
public class DataPlayer
{
    public string nameUser;
    public string idUser;
    public long coin;
    public int diamond;
    public int goldCash;
    public int fuel;
    public int level;
    public int exp;
    public int fuelMax;
    public float sensitivity;
    public int indexJob;
    public int currentIndexMission;
    public int currentMissionLevel;
    public int currentMissionAmountCollection;
    public int RepInOneLevel;
    public int RepMax;
    public int levelBoss;
    public int avatarIndex;
    public int numberPlayWithLevelExp;
    public int numberPlayInGame;
    public int countTimePlayToPlayAds;
    public bool isUnlimitedEnergy;
    public bool isBuyX2Coin;
    public int numberTimeOpenChest;
    public int dayPlayGame;
    public int sessionTimeLatest;
    public int timeWatchVideoDailyToday;
    public bool isActiveMission;
    public bool isBoughtTimeVoyagerPack;
    public int currentIndexDataWatchBox;
    public bool isBought3DronePack;
    /// <summary>
    /// Filled by GetDataSimpleUser with the saved job slots in the order one, two, three; it is
    /// appended to, not cleared.
    /// </summary>
    public List<int> listCurrentIndexJob = new List<int>();
    /// <summary>
    /// Only an initial value: GetDataSimpleUser overwrites it from saved data, and
    /// LoadFakeDataTutorial overwrites it again with the tutorial vehicle.
    /// </summary>
    public int idVehicleSelect = (int)IdVehicle.VEHICLE1;
    public List<VehicleInventory> listVehicleInventory = new List<VehicleInventory>();
    public List<PickupInventory> listPickUpInventory = new List<PickupInventory>();
    public List<DataInventoryAvatar> listAvatarInventory = new List<DataInventoryAvatar>();
    public List<DroneInventory> listDroneInventory = new List<DroneInventory>();
    public List<JobInventory> listJobInventory = new List<JobInventory>();
    public List<GunSetInventory> listGunSetInventory = new List<GunSetInventory>();
    /// <summary>
    /// The only list cleared before it is filled, by GetDataRival.
    /// </summary>
    public List<RivalData> listRivalData = new List<RivalData>();

    /// <summary>
    /// Stats are read first, then each inventory is filled from its catalogue. Each loader walks
    /// its input from index 0, so catalogue order becomes inventory order.
    /// </summary>
    public void LoadData(DataInputController inputData)
    {
        GetDataSimpleUser();
        GetDataJob(inputData.listJobBase);
        GetDataVehicle(inputData.listDataVehicle, inputData.listDataGunSet);
        GetDataPickUp(inputData.listDataPickUp);
        GetDataAvatar(inputData.listDataAvatar);
        GetDataDrone(inputData.listDataDrone);
        GetDataGunSet(inputData.listDataGunSet);
        GetDataRival();
    }

    /// <summary>
    /// Stats and rivals still come from saved data, while the vehicle, drone and pickup inventories
    /// get fixed values; the job, avatar and gun-set lists are not touched.
    /// </summary>
    public void LoadFakeDataTutorial(DataInputController inputData)
    {
        GetDataSimpleUser();
        GetDataRival();

        // The tutorial vehicle id becomes a catalogue position through DataConfig.HASH_ID_VEHICLE,
        // so listDataVehicle must be ordered the way that table expects.
        const int idVehicleFakeTut = (int)IdVehicle.VEHICLE9;
        int indexVehicle = DataConfig.HASH_ID_VEHICLE[idVehicleFakeTut];
        ShopDataVehicle dataVehicle = inputData.listDataVehicle[indexVehicle];
        GetDataVehicleFake(dataVehicle, inputData.listDataGunSet);
        // This must come after GetDataSimpleUser, which writes the saved selection into the same
        // field; in the other order, the saved vehicle would stay selected.
        idVehicleSelect = idVehicleFakeTut;

        GetDataDroneFakeTut(inputData.listDataDrone);
        GetDataPickUpFakeTut(inputData.listDataPickUp);

    }

    /// <summary>
    /// Missing keys fall back to the given defaults: fuelMax 5, current mission -1, selected
    /// vehicle VEHICLE1, sensitivity 1, otherwise 0.
    /// </summary>
    private void GetDataSimpleUser()
    {
        // Coin is the only long counter and is read through the long getter; the other counters
        // are ints.
        coin = PlayerPrefManager.GetDataUserSimpleLong(USER_DATA_SIMPLE.COIN);
        level = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL);
        diamond = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.DIAMOND);
        fuel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.FUEL);
        exp = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.EXP);
        fuelMax = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL, 5);
        goldCash = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH);
        // A player with no saved mission gets -1, which is not a valid list index, so code using
        // currentIndexMission has to test for it before indexing.
        currentIndexMission = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, -1);

        currentMissionLevel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL);
        currentMissionAmountCollection = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED);

        // The three slots are appended rather than assigned, so they land at positions 0 to 2 only
        // when the list starts empty.
        listCurrentIndexJob.Add(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_ONE));
        listCurrentIndexJob.Add(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_TWO));
        listCurrentIndexJob.Add(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_THREE));
        indexJob = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_JOB);
        idVehicleSelect = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.ID_VEHICLE_SELECT, (int)IdVehicle.VEHICLE1);
        currentIndexDataWatchBox = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_WATCHBOX_DATA);

        sensitivity = PlayerPrefManager.GetDataUserSimpleFloat(USER_DATA_SIMPLE.SENSITIVITY, 1f);

        avatarIndex = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX);

        // When nothing is saved, the name and id fall back to fixed non-empty strings.
        nameUser = PlayerPrefManager.GetDataUserSimpleString(USER_DATA_SIMPLE.NAME, "ROOKIE");
        idUser = PlayerPrefManager.GetDataUserSimpleString(USER_DATA_SIMPLE.ID_PLAYER, "Kakashi");

        RepInOneLevel = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.REP_IN_ONE_LEVEL);
        RepMax = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.REP_MAX);

        levelBoss = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS);


        numberPlayWithLevelExp = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_IN_THIS_LEVEL_EXP);
        numberPlayInGame = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_IN_GAME);
        countTimePlayToPlayAds = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_ADS_REWARD);
        // Flags are stored as ints and only the value 1 reads as true; 0, 2 or -1 all read as
        // false.
        isUnlimitedEnergy = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY) == 1;

        numberTimeOpenChest = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.NUMBER_TIME_OPEN_CHEST);

        dayPlayGame = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.DAY_PLAY_GAME);
        sessionTimeLatest = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.TIME_SESSION_LATEST);
        timeWatchVideoDailyToday = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY);

        isActiveMission = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_ACTIVE_MISSION) == 1;
        isBoughtTimeVoyagerPack = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_TIME_VOYAGER_PACK) == 1;
        isBought3DronePack = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_3_DRONE) == 1;
        isBuyX2Coin = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_BUY_X2_COIN, 0) == 1;
    }

    /// <summary>
    /// Turns every owned vehicle into a VehicleInventory. A vehicle with a saved quantity of 0 or
    /// less is skipped and gets no entry.
    /// </summary>
    private void GetDataVehicle(List<ShopDataVehicle> listDataVehiclesShop, List<ShopDataGunSet> listGunSet)
    {
        for (int idx = 0; idx < listDataVehiclesShop.Count; idx++)
        {
            int id = listDataVehiclesShop[idx].id;
            int quantity = PlayerPrefManager.GetQuantityVehicle(id);
            if (quantity >= 1)
            {
                // The skin-state array is sized from the catalogue's skin price list, so a vehicle
                // with 4 skin prices gets 4 unlock flags, each filled below by skin index.
                VehicleInventory vehicle = new VehicleInventory(listDataVehiclesShop[idx].listQuantityGemUnlockSkin.Length);
                vehicle.quantity = quantity;
                vehicle.id = id;
                // Armor and machine-gun levels default to 1 when nothing is saved; side and
                // advanced gun levels use the getter's own default.
                vehicle.levelAmor = PlayerPrefManager.GetLevelArmorVehicle(id, 1);
                vehicle.baseLevelMachineGun = PlayerPrefManager.GetLevelMachineGunVehicle(id, 1);
                vehicle.baseLevelSideGun = PlayerPrefManager.GetLevelExtraGunVehicle(id);
                vehicle.baseLevelAdvanceGun = PlayerPrefManager.GetLevelAdvanceGunVehicle(id);
                vehicle.indexGunAdvance = (IndexGunSet)PlayerPrefManager.GetIndexGunSetVehicle(id);

                for (int idxSkin = 0; idxSkin < vehicle.listStateUnlockSkin.Length; idxSkin++)
                {
                    vehicle.listStateUnlockSkin[idxSkin] = PlayerPrefManager.GetUnlockStateSkin(id, idxSkin);
                }
                vehicle.currentSkin = PlayerPrefManager.GetCurrentSkin(id);
                listVehicleInventory.Add(vehicle);
            }
        }
    }

    /// <summary>
    /// Builds the single tutorial vehicle with quantity 1, armor level 1, the RAPID gun set and
    /// skin 0, without reading its saved quantity or levels.
    /// </summary>
    private void GetDataVehicleFake(ShopDataVehicle inputDataFakeVehicle, List<ShopDataGunSet> listGunSet)
    {
        VehicleInventory vehicle = new VehicleInventory(inputDataFakeVehicle.listQuantityGemUnlockSkin.Length);
        vehicle.quantity = 1;
        int id = inputDataFakeVehicle.id;
        vehicle.id = id;
        vehicle.levelAmor = 1;
        // Each gun level equals the length of its coin upgrade list, so a machine gun with 10
        // upgrade prices starts at level 10.
        vehicle.baseLevelMachineGun = inputDataFakeVehicle.quantityCoinUpgradeMachineGun.Length;
        vehicle.baseLevelSideGun = inputDataFakeVehicle.quantityCoinUpgradeExtraGun.Length;
        vehicle.baseLevelAdvanceGun = inputDataFakeVehicle.quantityCoinUpgradeAdvanceGun.Length;
        vehicle.indexGunAdvance = IndexGunSet.RAPID;
        for (int idxSkin = 0; idxSkin < vehicle.listStateUnlockSkin.Length; idxSkin++)
        {
            // Skin unlock states are still read from saved data, even for the tutorial vehicle.
            vehicle.listStateUnlockSkin[idxSkin] = PlayerPrefManager.GetUnlockStateSkin(id, idxSkin);
        }
        vehicle.currentSkin = 0;
        listVehicleInventory.Add(vehicle);
    }

    private void GetDataAvatar(List<ShopDataAvatar> listAvatars)
    {
        for (int idx = 0; idx < listAvatars.Count; idx++)
        {
            int id = listAvatars[idx].id;
            int quantity = PlayerPrefManager.GetQuantityAvatar(id);

            if (quantity >= 1)
            {
                DataInventoryAvatar avatar = new DataInventoryAvatar();
                avatar.quantity = quantity;
                avatar.id = id;
                listAvatarInventory.Add(avatar);
            }
        }
    }

    private void GetDataPickUp(List<ShopDataPickUp> listPickups)
    {
        for (int idx = 0; idx < listPickups.Count; idx++)
        {
            int id = listPickups[idx].id;
            int quantity = PlayerPrefManager.GetQuantityPickUp(id);

            if (quantity >= 1)
            {
                PickupInventory pickup = new PickupInventory();
                pickup.quantity = quantity;
                pickup.id = id;
                // Pickup level defaults to 1 when none is saved.
                pickup.level = PlayerPrefManager.GetLevelPickUp(id, 1);
                listPickUpInventory.Add(pickup);
            }
        }
    }

    /// <summary>
    /// The FEVER_1 pickup is left out, NITRO is given at level 1, and every other pickup is given
    /// at its maximum level, one of each.
    /// </summary>
    private void GetDataPickUpFakeTut(List<ShopDataPickUp> listPickups)
    {
        for (int idx = 0; idx < listPickups.Count; idx++)
        {
            if (listPickups[idx].id != (int)IdPickUp.FEVER_1)
            {
                PickupInventory pickup = new PickupInventory();
                pickup.quantity = 1;
                int id = listPickups[idx].id;
                pickup.id = id;

                if (id == (int)IdPickUp.NITRO)
                {
                    pickup.level = 1;
                }
                else
                {
                    // For example, a pickup with 5 upgrade prices is given at level 5.
                    pickup.level = listPickups[idx].quanityCoinUpgrade.Length;
                }

                listPickUpInventory.Add(pickup);
            }
        }
    }

    private void GetDataGunSet(List<ShopDataGunSet> listGunSet)
    {
        for (int idx = 0; idx < listGunSet.Count; idx++)
        {
            int id = listGunSet[idx].id;
            int quantity = PlayerPrefManager.GetQuantityGunSet(id);

            if (quantity >= 1)
            {
                GunSetInventory gunSet = new GunSetInventory();
                gunSet.quantity = quantity;
                gunSet.id = id;
                listGunSetInventory.Add(gunSet);
            }
        }
    }

    private void GetDataJob(List<JobBase> listJob)
    {
        for (int idx = 0; idx < listJob.Count; idx++)
        {
            // Jobs are matched by idJob, not by an id field as in the shop catalogues.
            int id = listJob[idx].idJob;
            int quantity = PlayerPrefManager.GetQuantityJob(id);
            if (quantity >= 1)
            {
                JobInventory job = new JobInventory();
                job.quantity = quantity;
                job.id = id;

                listJobInventory.Add(job);
            }
        }
    }

    private void GetDataDrone(List<ShopDataDrone> listDrones)
    {
        for (int idx = 0; idx < listDrones.Count; idx++)
        {
            int id = listDrones[idx].id;
            int quantity = PlayerPrefManager.GetQuantityDrone(id);

            if (quantity >= 1)
            {
                DroneInventory drone = new DroneInventory();
                drone.quantity = quantity;
                drone.id = id;
                // Both level and rank default to 1 when nothing is saved for this drone.
                drone.level = PlayerPrefManager.GetLevelDrone(id, 1);
                drone.rankMax = PlayerPrefManager.GetRankDrone(id, 1);
                listDroneInventory.Add(drone);
            }
        }
    }

    /// <summary>
    /// Gives every catalogue drone at quantity 1, level 1 and rank 1, and reads no saved drone
    /// data.
    /// </summary>
    private void GetDataDroneFakeTut(List<ShopDataDrone> listDrones)
    {
        for (int idx = 0; idx < listDrones.Count; idx++)
        {
            int id = listDrones[idx].id; DroneInventory drone = new DroneInventory();
            drone.quantity = 1;
            drone.id = id;
            drone.level = 1;
            drone.rankMax = 1;

            listDroneInventory.Add(drone);
        }
    }

    /// <summary>
    /// The saved rival count sets how many per-index entries are read; with a count of 0, the list
    /// ends up empty.
    /// </summary>
    private void GetDataRival()
    {
        // Clearing first makes a repeated call replace the rival list instead of growing it.
        listRivalData.Clear();
        int number = PlayerPrefManager.GetNumberRival();
        for (int idx = 0; idx < number; idx++)
        {
            RivalData data = new RivalData();
            data.Name = PlayerPrefManager.GetRivalName(idx);
            data.Score = PlayerPrefManager.GetRivalScore(idx);
            data.ScoreChange = PlayerPrefManager.GetRivalScoreChange(idx);
            data.IdSprite = PlayerPrefManager.GetRivalIdSprite(idx);
            data.played = PlayerPrefManager.IsRivalPlayed(idx);
            data.IsBoss = PlayerPrefManager.IsRivaBoss(idx);
            // isAppear is not read from saved data and starts as false on every load.
            data.isAppear = false;

            listRivalData.Add(data);
        }

    }
}
