/*
 * Keeps the player's profile in a DataPlayer and writes every change to PlayerPrefs through
 * PlayerPrefManager. Init runs once: it subscribes to PlayerPrefManager.UpdateData, loads or seeds
 * the saved data (running each pending one-time migration step first), builds the job gate
 * dictionary, fetches boss data and counts a new play day. There are two DataPlayer objects, and
 * the dataPlayer property sends all reads and writes to the real one or to a fully upgraded
 * tutorial copy, depending on isLoadFakeData. Update methods follow one pattern: change the
 * in-memory field, then persist it, and spending of currencies also feeds the piggy bank.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserProfileController : MonoBehaviour
{
    /// <summary>
    /// Holds the saved profile; dataPlayer returns it whenever isLoadFakeData is false.
    /// </summary>
    private DataPlayer dataReal = new DataPlayer();
    /// <summary>
    /// Filled by SetUpDataFake with tutorial data and used in place of dataReal while
    /// isLoadFakeData is true.
    /// </summary>
    private DataPlayer dataFullUpgrade = new DataPlayer();

    private bool isLoadFakeData;

    /// <summary>
    /// Every member reads and writes through this property, so while fake data is active the
    /// in-memory changes land on dataFullUpgrade, but the PlayerPrefs writes still happen either
    /// way.
    /// </summary>
    public DataPlayer dataPlayer
    {
        get
        {
            return isLoadFakeData ? dataFullUpgrade : dataReal;
        }
    }

    /// <summary>
    /// Keyed by a job's targetJob id; a missing key counts as false in CanUpdateQuantilyJob.
    /// InitDictionaryListJob only ever adds keys set to true and never removes any, so an id stays
    /// enabled after its job leaves the current slots.
    /// </summary>
    public Dictionary<int, bool> canUpdateQuantityJoy;

    public GameObject hack;

    /// <summary>
    /// Boss data for dataPlayer.levelBoss, refreshed by Init and UpdateLevelBoss, and by
    /// RemoveDataFake, which uses dataReal's boss level.
    /// </summary>
    [HideInInspector]
    public LevelBossData levelBossData;

    public delegate void SingleMethod();
    /// <summary>
    /// Raised by UpdateLevelPlayer after the new level, the reset play counter and the reduced exp
    /// have been saved.
    /// </summary>
    public SingleMethod OnLevelUp;

    /// <summary>
    /// Makes Init run only once; it is set at the very end, after every setup step.
    /// </summary>
    private bool isInit;
    public DataController DataController
    {
        get;
        set;
    }

    /// <summary>
    /// Order matters here: DataController must be assigned before LoadData, which reads
    /// DataController.dataInput, and the job dictionary is built after LoadData so it sees the
    /// loaded job slots. A second call returns at once, so the UpdateData handler is subscribed
    /// only once.
    /// </summary>
    public void Init(DataController dataController)
    {
        if(isInit)
        {
            return;
        }
        DataController = dataController;

        // Subscribed before LoadData, so any UpdateData event raised while loading already reaches
        // UpdateLevelPlayer.
        PlayerPrefManager.UpdateData += UpdateLevelPlayer;
        LoadData();
        canUpdateQuantityJoy = new Dictionary<int, bool>();
        InitDictionaryListJob();

        // Uses the static DataController.instance rather than the DataController property assigned
        // above.
        levelBossData = DataController.instance.dataInput.GetLevelBossData(dataPlayer.levelBoss);

        InitDataDayPlay();
        isInit = true;
    }

    /// <summary>
    /// Maps each job index in listCurrentIndexJob to its DataJob in dataInput.listJobs and enables
    /// that job's targetJob id. Two slots with the same target add one key, and every slot value
    /// must be a valid index into listJobs.
    /// </summary>
    private void InitDictionaryListJob()
    {
        List<int> currentListJob = dataPlayer.listCurrentIndexJob;

        for (int i = 0; i < currentListJob.Count; i++)
        {
            int id = (int)DataController.dataInput.listJobs[currentListJob[i]].targetJob;

            if (!canUpdateQuantityJoy.ContainsKey(id))
            {
                canUpdateQuantityJoy.Add(id, true);
            }
        }
    }

    public void InitDataDayPlay()
    {
        DateTime dayNearest = PlayerPrefManager.DayNearestOutGame;
        DateTime dayCurrent = DateTime.Now;

        // Only calendar dates are compared, so a later day counts once however many days have
        // passed. A time stored late on one day and a launch just after midnight still add one to
        // dayPlayGame.
        if (dayCurrent.Date > dayNearest.Date)
        {
            UpdateDayPlayGame();
        }
    }

    /// <summary>
    /// Stores the moment the app is paused, which InitDataDayPlay compares with the current date on
    /// the next Init.
    /// </summary>
    public void ApplicationPause()
    {
        PlayerPrefManager.DayNearestOutGame = UnbiasedTime.Instance.Now;
    }

    /// <summary>
    /// Handler for PlayerPrefManager.UpdateData. Only EXP updates are acted on, and nothing happens
    /// once the player is at max level.
    /// </summary>
    private void UpdateLevelPlayer(USER_DATA_SIMPLE typeUpdate)
    {
        if (typeUpdate != USER_DATA_SIMPLE.EXP)
        {
            return;
        }

        if (DataController.IsMaxLevel())
        {
            return;
        }

        int currentExp = dataPlayer.exp;
        // The exp needed for the current level, supplied by DataController.
        int expRequireNextLevel = DataController.GetExpRequireToLevelUp();

        // Below the threshold the player only logs one more play at this level.
        if (expRequireNextLevel > currentExp)
        {
            dataPlayer.numberPlayWithLevelExp += 1;
            UpdateNumberPlayWithLevelExp(dataPlayer.numberPlayWithLevelExp);
        }
        else
        {
            // At most one level is gained per event. With exp 250 and 100 needed, the level rises
            // by one and exp drops to 150, so any further level waits for the next EXP update.
            UpdateLevel(1);
            UpdateNumberPlayWithLevelExp(0);
            UpdateExp(-expRequireNextLevel);

            // Counts level-ups in a separate PlayerPrefs key, outside PlayerPrefManager.
            int amountLevelOwe = PlayerPrefs.GetInt("AmountLevelOwe", 0);
            amountLevelOwe += 1;
            PlayerPrefs.SetInt("AmountLevelOwe", amountLevelOwe);

            if (OnLevelUp != null)
            {
                OnLevelUp();
            }
			// Shows the rating prompt only on levels 50, 60, 70, 80, 90 and 100.
			if (dataPlayer.level % 10 == 0 && dataPlayer.level >= 50 && dataPlayer.level <= 100)
			{
				DataController.instance.rateController.Show();
			}
        }
    }

    //=================  Main function=====================//
    public bool IsFirstTimePlayGame()
    {
        // A missing key reads as 0, so a fresh install counts as a first play.
        return PlayerPrefs.GetInt(PlayerPrefManager.keyFirstTimePlay, 0) == 0;
    }

    /// <summary>
    /// Marking every migration key as done means a fresh install never runs the one-time steps in
    /// LoadData, because SetUpDataFirstTime has already written its own starting values.
    /// </summary>
    private void MarkAsNotFirstTime()
    {
        PlayerPrefs.SetInt(PlayerPrefManager.keyFirstTimePlay, 1);

        for (int i = 0; i < ConfigInGame.UPDATE_VERSION_NEED_CHANGE.Length; i++)
        {
            PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[i]);
        }
    }

    /// <summary>
    /// Linear search by id. The other Is...Unlocked and GetData... methods scan their inventory
    /// lists the same way and return the first match, or false or null when there is none.
    /// </summary>
    public bool IsThisCarUnlock(int id)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsThisGunSetUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listGunSetInventory.Count; i++)
        {
            if (dataPlayer.listGunSetInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adds an entry without checking ownership, so a second call for the same id adds a second
    /// entry.
    /// </summary>
    public void UnlockGunSet(int id)
    {
        GunSetInventory gunSetInventory = new GunSetInventory();
        gunSetInventory.quantity = 1;
        gunSetInventory.id = id;
        dataPlayer.listGunSetInventory.Add(gunSetInventory);
        PlayerPrefManager.SetQuantityGunSet(id, 1);
    }

    public bool IsThisDroneUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsThisPickUpUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listPickUpInventory.Count; i++)
        {
            if (dataPlayer.listPickUpInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    public DroneInventory GetDataDrone(int id)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                return dataPlayer.listDroneInventory[i];
            }
        }
        return null;
    }

    public VehicleInventory GetDataVehicle(int id)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                return dataPlayer.listVehicleInventory[i];
            }
        }
        return null;
    }

    public PickupInventory GetDataPickUp(int id)
    {
        for (int i = 0; i < dataPlayer.listPickUpInventory.Count; i++)
        {
            if (dataPlayer.listPickUpInventory[i].id == id)
            {
                return dataPlayer.listPickUpInventory[i];
            }
        }
        return null;
    }

    //ระบบไอเท็ม
    public int GetQuantityJob(int id)
    {
        // Returns 0 when the player has no entry for the id. The loop does not stop at a match, so
        // if several entries share the id, the last one wins.
        int quantity = 0;
        for (int i = 0; i < dataPlayer.listJobInventory.Count; i++)
        {
            if (dataPlayer.listJobInventory[i].id == id)
            {
                quantity = dataPlayer.listJobInventory[i].quantity;
            }
        }
        return quantity;
    }

    public string GetSimpleDataString(USER_DATA_SIMPLE id)
    {
        // Only NAME is supported; any other id logs a message and returns an empty string.
        string amountData = string.Empty;

        switch (id)
        {
            case USER_DATA_SIMPLE.NAME:
                amountData = dataPlayer.nameUser;
                break;
            default:
                Debug.Log(" This type of base data not doing :" + id);
                break;
        }

        return amountData;
    }

    public long GetQuantitySimpleData(USER_DATA_SIMPLE id)
    {
        // Used only by the default branch, which logs and returns 0; every handled case returns
        // directly.
        long amountData = 0;

        switch (id)
        {
            case USER_DATA_SIMPLE.COIN:
                return dataPlayer.coin;

            case USER_DATA_SIMPLE.DIAMOND:
                return dataPlayer.diamond;

            case USER_DATA_SIMPLE.FUEL:
                return dataPlayer.fuel;

            case USER_DATA_SIMPLE.MAX_FUEL:
                return dataPlayer.fuelMax;

            case USER_DATA_SIMPLE.GOLD_CASH:
                return dataPlayer.goldCash;

            case USER_DATA_SIMPLE.INDEX_JOB_ONE:
                // The three job-slot cases need listCurrentIndexJob to hold at least three
                // entries.
                return dataPlayer.listCurrentIndexJob[0];

            case USER_DATA_SIMPLE.INDEX_JOB_TWO:
                return dataPlayer.listCurrentIndexJob[1];

            case USER_DATA_SIMPLE.INDEX_JOB_THREE:
                return dataPlayer.listCurrentIndexJob[2];

            case USER_DATA_SIMPLE.EXP:
                return dataPlayer.exp;

            case USER_DATA_SIMPLE.PLAYER_LEVEL:
                return dataPlayer.level;

            default:
                Debug.Log(" This type of base data not doing :" + id);
                break;
        }

        return amountData;
    }

    public void SetIdSelectCar(int id)
    {
        dataPlayer.idVehicleSelect = id;
        // Like every setter below, this writes the in-memory value first and then the matching
        // PlayerPrefs key, so memory and storage stay in step.
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.ID_VEHICLE_SELECT, id);
    }

    public void UpdateAvatarIndex(int index)
    {
        // Stores the index as given; Version1_8 also goes through this setter when it remaps
        // avatar indices.
        dataPlayer.avatarIndex = index;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, index);
    }

    //Du lieu chung
    public void UpdateReward(TypeGift type, int inputAmount)
    {
        // Maps a gift type to its updater, and types not listed are ignored. For flag and drone
        // gifts inputAmount is unused: a drone gift unlocks the drone if it is missing and
        // otherwise raises its rank by one.
        switch (type)
        {
            case TypeGift.COIN:
                UpdateCoin(inputAmount);
                break;

            case TypeGift.DIAMOND:
                UpdateDiamond(inputAmount);
                break;

            case TypeGift.FUEL:
                UpdateFuel(inputAmount);
                break;

            case TypeGift.EXP:
                UpdateExp(inputAmount);
                break;

            case TypeGift.GOLD_CASH:
                UpdateGoldCash(inputAmount);
                break;

            case TypeGift.MAX_FUEL:
                UpdateMaxFuel(inputAmount);
                break;

            case TypeGift.UNLIMITED_FUEL:
                UpdateUnlimitedEnergy();
                break;

            case TypeGift.DRONE_1:
                UpdateDrone((int)IdDrone.DRONE_NORMAL);
                break;

            case TypeGift.DRONE_2:
                UpdateDrone((int)IdDrone.DRONE_REPAIR);
                break;

            case TypeGift.DRONE_3:
                UpdateDrone((int)IdDrone.DRONE_HOMING);
                break;

            case TypeGift.DRONE_4:
                UpdateDrone((int)IdDrone.DRONE_SHIELD);
                break;

            case TypeGift.DRONE_5:
                UpdateDrone((int)IdDrone.DRONE_LAZER);
                break;
            case TypeGift.DRONE_6:
                UpdateDrone((int)IdDrone.DRONE_SAW);
                break;

            case TypeGift.X2_COIN:
                UpdateX2CoinPack();
                break;
        }
    }

    public void UpdateCoin(long inputCoin)
    {
        dataPlayer.coin += inputCoin;
        PlayerPrefManager.SetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, dataPlayer.coin);
        // Spending, meaning a negative amount, credits its size to the piggy bank.
        // UpdateCoin(-500) lowers coin by 500 and passes 500 to CollectPercentPiggy, while gains
        // leave the piggy bank untouched.
        if (inputCoin < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.Coin, -inputCoin);
        }   
    }

    public void UpdateTimeWatchVideoDailyToday(int amount = 1)
    {
        // The default amount of 1 counts one watched video; ResetTimeWatchVideoDaily sets the
        // count back to 0.
        dataPlayer.timeWatchVideoDailyToday += amount;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY, dataPlayer.timeWatchVideoDailyToday);
      
    }

    public void ResetTimeWatchVideoDaily()
    {
        dataPlayer.timeWatchVideoDailyToday = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.TIME_WATCH_VIDEO_DAILY_TODAY, dataPlayer.timeWatchVideoDailyToday);
    }

    public void UpdateActiveMission()
    {
        // Activating missions immediately assigns a random one through SetUpNewMission.
        dataPlayer.isActiveMission = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_ACTIVE_MISSION, 1);
        SetUpNewMission();
    }

    public void UpdateExp(int inputExp)
    {
        // No level check happens here; level-ups are handled by UpdateLevelPlayer when an EXP
        // update event arrives.
        dataPlayer.exp += inputExp;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.EXP, dataPlayer.exp);
    }

    public void UpdateTimeOpenChest(int amount)
    {
        dataPlayer.numberTimeOpenChest += amount;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_TIME_OPEN_CHEST, dataPlayer.numberTimeOpenChest);
    }

    public void UpdateIndexMission(int newIndex)
    {
        dataPlayer.currentIndexMission = newIndex;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, newIndex);
    }

    public void UpdateLevelCurrentMission(int levelBonus)
    {
        int level = dataPlayer.currentMissionLevel;

        // Adds the bonus to the stored mission level; ResetLevelCurrentMission sets it back to 0.
        level += levelBonus;
        dataPlayer.currentMissionLevel = level;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, level);
    }

    public void ResetLevelCurrentMission()
    {
        dataPlayer.currentMissionLevel = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, dataPlayer.currentMissionLevel);
    }

    public void UpdateCurrentMissionAmount(int amountBonus)
    {
        dataPlayer.currentMissionAmountCollection += amountBonus;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, dataPlayer.currentMissionAmountCollection);
    }

    public void ResetCurrentMissionAmount()
    {
        dataPlayer.currentMissionAmountCollection = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, dataPlayer.currentMissionAmountCollection);
    }

    public void SetUpNewMission()
    {
        // The new index is saved first, then the collected amount and the level are cleared, and
        // only then is OnMissionChange raised, so listeners see a fully reset mission.
        int newIndex = DataController.instance.dataInput.GetRandomMissionIndex();
        UpdateIndexMission(newIndex);

        ResetCurrentMissionAmount();
        ResetLevelCurrentMission();
        EventGlobalManager.Instance.OnMissionChange();
    }

    public void UpdateUserName(string newName)
    {
        // Only the exact empty string is rejected; a name made of spaces is stored.
        if (newName == string.Empty)
        {
            return;
        }

        dataPlayer.nameUser = newName;
        PlayerPrefManager.SetDataUserSimpleString(USER_DATA_SIMPLE.NAME, newName);
    }

    public void UpdateLevel(int inputLevel)
    {
        // Adds to the level rather than setting it; UpdateLevelPlayer passes 1.
        dataPlayer.level += inputLevel;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, dataPlayer.level);
    }

    public void UpdateDiamond(int inputDiamod)
    {
        dataPlayer.diamond += inputDiamod;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.DIAMOND, dataPlayer.diamond);
        // As in UpdateCoin, spending is reported to the piggy bank with its positive size;
        // UpdateGoldCash and UpdateFuel follow the same rule.
        if (inputDiamod < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.Diamod, -inputDiamod);
        }
    }

    public void UpdateGoldCash(int inputGold)
    {
        dataPlayer.goldCash += inputGold;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH, dataPlayer.goldCash);
        if (inputGold < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.GoldCash, -inputGold);
        }
    }

    public void UpdateFuel(int inputFuel)
    {
        dataPlayer.fuel += inputFuel;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.FUEL, dataPlayer.fuel);
        if (inputFuel < 0)
        {
            Singleton<PiggyController>.Instance.CollectPercentPiggy(TypeCollectPiggy.Fuel, -inputFuel);
        } 
    }

    public void UpdateUnlimitedEnergy()
    {
        dataPlayer.isUnlimitedEnergy = true;
        // The extra fuel is positive, so it never reaches the piggy bank.
        UpdateFuel(1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_UNLIMITED_ENERGY, 1);
    }

    public void UpdateX2CoinPack()
    {
        dataPlayer.isBuyX2Coin = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_BUY_X2_COIN, 1);
    }

    public void UpdateBoughtTimeVoyager()
    {
        // The pack grants three ranks in total. If the drone was not owned, unlocking it uses up
        // one of them, so only two are added on top of its starting rank. UpdateRankDrone caps the
        // result at the drone's maxRank.
        int droneId = (int)IdDrone.DRONE_FREEZE;
        int amountRank = 3;

        if (!IsThisDroneUnlocked(droneId))
        {
            UnlockNewDrone(droneId);
            amountRank -= 1;
        }

        UpdateRankDrone(droneId, amountRank);
        dataPlayer.isBoughtTimeVoyagerPack = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_TIME_VOYAGER_PACK, 1);
    }

    public void UpdateBought3DronePack()
    {
        dataPlayer.isBought3DronePack = true;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.IS_BOUGHT_3_DRONE, 1);
    }

    public void UpdateMaxFuel(int inputMaxFuel)
    {
        dataPlayer.fuelMax += inputMaxFuel;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL, dataPlayer.fuelMax);
    }

    public void UpdateRepInOneLevel(int inputScore)
    {
        // Overwrites the value instead of adding to it.
        dataPlayer.RepInOneLevel = inputScore;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_IN_ONE_LEVEL, dataPlayer.RepInOneLevel);
    }

    public void UpdateRepMax(int inputScore)
    {
        // Overwrites the best score; UpdateLevelBoss resets it to 0.
        dataPlayer.RepMax = inputScore;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, dataPlayer.RepMax);
    }

    public void UpdateLevelBoss()
    {
        // Reaching a new boss resets the score progress: RepMax goes to 0 in memory and in
        // PlayerPrefs, and levelBossData is fetched for the new level before that level is saved.
        dataPlayer.levelBoss += 1;
        dataPlayer.RepMax = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);

        levelBossData = DataController.instance.dataInput.GetLevelBossData(dataPlayer.levelBoss);

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, dataPlayer.levelBoss);
    }

    public void UpdateDayPlayGame()
    {
        dataPlayer.dayPlayGame += 1;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.DAY_PLAY_GAME, dataPlayer.dayPlayGame);
    }

    public void UpdateSessionTimeLatest(int sessionTimeLatest)
    {
        // Overwrites the stored length of the latest session.
        dataPlayer.sessionTimeLatest = sessionTimeLatest;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.TIME_SESSION_LATEST, dataPlayer.sessionTimeLatest);
    }

    //==================== Xử lý vật phẩm======================//
    // Xe
    public void UnlockACar(int id)
    {
        // Adds a vehicle entry whose upgrade levels, gun set and skin come from any stored
        // PlayerPrefs values, with armor and machine gun defaulting to level 1. Ownership is not
        // checked, so repeat calls add repeat entries.
        PlayerPrefManager.SetQuantityVehicle(id, 1);

        // HASH_ID_VEHICLE maps the vehicle id to its position in listDataVehicle.
        int hashID = DataConfig.HASH_ID_VEHICLE[id];
        ShopDataVehicle shopData = DataController.dataInput.listDataVehicle[hashID];

        // The skin-state array gets one slot per entry in listQuantityGemUnlockSkin.
        VehicleInventory vehicleInventory = new VehicleInventory(shopData.listQuantityGemUnlockSkin.Length);
        vehicleInventory.quantity = 1;
        vehicleInventory.id = id;
        vehicleInventory.levelAmor = PlayerPrefManager.GetLevelArmorVehicle(id, 1);
        vehicleInventory.baseLevelMachineGun = PlayerPrefManager.GetLevelMachineGunVehicle(id, 1);
        vehicleInventory.baseLevelSideGun = PlayerPrefManager.GetLevelExtraGunVehicle(id);
        vehicleInventory.baseLevelAdvanceGun = PlayerPrefManager.GetLevelAdvanceGunVehicle(id);
        vehicleInventory.indexGunAdvance = (IndexGunSet)PlayerPrefManager.GetIndexGunSetVehicle(id);
        // Skin 0 is marked unlocked before the states are read back, so the first skin always
        // shows as owned.
        PlayerPrefManager.SetUnlockStateSkin(id, 0);
        vehicleInventory.currentSkin = PlayerPrefManager.GetCurrentSkin(id);
        for (int i = 0; i < vehicleInventory.listStateUnlockSkin.Length; i++)
        {
            vehicleInventory.listStateUnlockSkin[i] = PlayerPrefManager.GetUnlockStateSkin(id, i);
        }
        dataPlayer.listVehicleInventory.Add(vehicleInventory);
    }

    public void UpdateSensitivity(float inputSensitivity)
    {
        dataPlayer.sensitivity = inputSensitivity;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.SENSITIVITY, dataPlayer.sensitivity);
    }

    public void UpdateNumberPlayWithLevelExp(int value)
    {
        dataPlayer.numberPlayWithLevelExp = value;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_IN_THIS_LEVEL_EXP, dataPlayer.numberPlayWithLevelExp);
    }

    public void UpdateTimePlayToAdsPlay()
    {
        // Counts plays toward the next rewarded ad; ResetTimePlayAds clears the count.
        dataPlayer.countTimePlayToPlayAds += 1;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_ADS_REWARD, dataPlayer.countTimePlayToPlayAds);
    }

    public void ResetTimePlayAds()
    {
        dataPlayer.countTimePlayToPlayAds = 0;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.NUMBER_PLAY_ADS_REWARD, dataPlayer.countTimePlayToPlayAds);
    }

    public void SetCurrentIndexDataWatchBox(int currentIndex)
    {
        dataPlayer.currentIndexDataWatchBox = currentIndex;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_WATCHBOX_DATA, currentIndex);
    }

    public bool IsThisAvatarUnlocked(int id)
    {
        for (int i = 0; i < dataPlayer.listAvatarInventory.Count; i++)
        {
            if (dataPlayer.listAvatarInventory[i].id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Like UnlockGunSet, this does not check whether the avatar is already owned.
    /// </summary>
    public void UnlockAvatar(int id)
    {
        DataInventoryAvatar avatarInventory = new DataInventoryAvatar();
        avatarInventory.quantity = 1;
        avatarInventory.id = id;
        dataPlayer.listAvatarInventory.Add(avatarInventory);
        PlayerPrefManager.SetQuantityAvatar(id, 1);
    }

    //Upgrade//
    public void UpdateLevelArmorVehicle(int id, int levelBonus)
    {
        // Unlike the drone and pick-up updaters, the vehicle upgrade loops do not break, so every
        // entry with this id is updated, and with no entry the call does nothing.
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].levelAmor += levelBonus;
                PlayerPrefManager.SetLevelArmorVehicle(id, dataPlayer.listVehicleInventory[i].levelAmor);
            }
        }
    }

    public void UpdateLevelMachineGunVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].baseLevelMachineGun += levelBonus;
                PlayerPrefManager.SetLevelMachineGunVehicle(id, dataPlayer.listVehicleInventory[i].baseLevelMachineGun);
            }
        }
    }

    public void UpdateLevelExtraGunVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].baseLevelSideGun += levelBonus;
                PlayerPrefManager.SetLevelExtraGunVehicle(id, dataPlayer.listVehicleInventory[i].baseLevelSideGun);
            }
        }
    }

    public void UpdateLevelAdvanceGunVehicle(int id, int levelBonus)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].baseLevelAdvanceGun += levelBonus;
                PlayerPrefManager.SetLevelAdvanceGunVehicle(id, dataPlayer.listVehicleInventory[i].baseLevelAdvanceGun);
            }
        }
    }

    public void UpdateIndexGunSet(int id, IndexGunSet indexGun)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].indexGunAdvance = indexGun;
                PlayerPrefManager.SetIndexGunSetVehicle(id, (int)dataPlayer.listVehicleInventory[i].indexGunAdvance);
            }
        }
    }

    public void UpdateUnlockSkin(int id, int index)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                // The index must lie within this vehicle's skin array, or the assignment throws.
                dataPlayer.listVehicleInventory[i].listStateUnlockSkin[index] = true;
                PlayerPrefManager.SetUnlockStateSkin(id, index);
            }
        }
    }

    public void UpdateCurrentSkin(int id, int index)
    {
        for (int i = 0; i < dataPlayer.listVehicleInventory.Count; i++)
        {
            if (dataPlayer.listVehicleInventory[i].id == id)
            {
                dataPlayer.listVehicleInventory[i].currentSkin = index;
                PlayerPrefManager.SetCurrentSkin(id, index);
            }
        }
    }

    //Drone
    public void UpdateDrone(int idDrone)
    {
        // Checks ownership through DataController.instance.UserProfile, then either unlocks a
        // missing drone or adds one rank to an owned one.
        if (!DataController.instance.UserProfile.IsThisDroneUnlocked(idDrone))
        {
            UnlockNewDrone(idDrone);
        }
        else
        {
            UpdateRankDrone(idDrone);
        }
    }

    public void UnlockNewDrone(int id)
    {
        DroneInventory droneInventory = new DroneInventory();
        droneInventory.quantity = 1;
        droneInventory.id = id;
        // Level and rank start from the stored PlayerPrefs values, with 1 as the default, so any
        // stored values are picked up.
        droneInventory.level = PlayerPrefManager.GetLevelDrone(id, 1);
        droneInventory.rankMax = PlayerPrefManager.GetRankDrone(id, 1);

        dataPlayer.listDroneInventory.Add(droneInventory);
        PlayerPrefManager.SetQuantityDrone(id, 1);
    }

    public void UpdateLevelDrone(int id, int levelBonus = 1)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            // Stops at the first match, so only one entry per id is changed.
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                dataPlayer.listDroneInventory[i].level += levelBonus;
                PlayerPrefManager.SetLevelDrone(id, dataPlayer.listDroneInventory[i].level);
                break;
            }
        }
    }

    public void UpdateRankDrone(int id, int rankBonus = 1)
    {
        for (int i = 0; i < dataPlayer.listDroneInventory.Count; i++)
        {
            if (dataPlayer.listDroneInventory[i].id == id)
            {
                DroneInventory droneInventory = dataPlayer.listDroneInventory[i];
                int rank = droneInventory.rankMax;
                rank += rankBonus;
                // The rank is capped at the drone's maxRank from listDataDrone. With rankMax 4, a
                // bonus of 2 and maxRank 5, the saved rank is 5.
                int hashID = DataConfig.HASH_ID_DRONE[id];
                int maxRankData = DataController.dataInput.listDataDrone[hashID].maxRank;
                if (rank > maxRankData)
                {
                    rank = maxRankData;
                }
                droneInventory.rankMax = rank;
                PlayerPrefManager.SetRankDrone(id, rank);
                break;
            }
        }
    }

    public void UpdateLevelPickUp(int id, int levelBonus = 1)
    {
        for (int i = 0; i < dataPlayer.listPickUpInventory.Count; i++)
        {
            if (dataPlayer.listPickUpInventory[i].id == id)
            {
                dataPlayer.listPickUpInventory[i].level += levelBonus;
                PlayerPrefManager.SetLevelPickUP(id, dataPlayer.listPickUpInventory[i].level);

                break;
            }
        }
    }

    public void UnlockPickUp(int id)
    {
        PickupInventory newInventory = new PickupInventory();
        newInventory.quantity = 1;
        newInventory.id = id;
        // The level starts from any stored value, with 1 as the default; ownership is not checked.
        newInventory.level = PlayerPrefManager.GetLevelPickUp(id, 1);

        dataPlayer.listPickUpInventory.Add(newInventory);
        PlayerPrefManager.SetQuantityPickUp(id, 1);
    }

    //Other
    public void UpdateQuantityJob(int id, int quantityBonus)
    {
        // Ignored unless the id is enabled in canUpdateQuantityJoy. An existing entry gets the
        // bonus added; otherwise AddJob creates an entry with the bonus as its starting quantity.
        if (!CanUpdateQuantilyJob(id))
        {
            return;
        }

        for (int i = 0; i < dataPlayer.listJobInventory.Count; i++)
        {
            if (dataPlayer.listJobInventory[i].id == id)
            {
                dataPlayer.listJobInventory[i].quantity += quantityBonus;
                PlayerPrefManager.SetQuantityJob(id, dataPlayer.listJobInventory[i].quantity);
                return;
            }
        }

        AddJob(id, quantityBonus);
    }

    private void AddJob(int id, int quantity)
    {
        JobInventory jobInventory = new JobInventory();
        jobInventory.quantity = quantity;
        jobInventory.id = id;
        dataPlayer.listJobInventory.Add(jobInventory);
        // Persists the new entry's quantity so it is there on the next load.
        PlayerPrefManager.SetQuantityJob(id, jobInventory.quantity);
    }

    /// <summary>
    /// Works like the two-argument overload with a bonus of 1.
    /// </summary>
    public void UpdateQuantityJob(int id)
    {
        if (!CanUpdateQuantilyJob(id))
        {
            return;
        }

        for (int i = 0; i < dataPlayer.listJobInventory.Count; i++)
        {
            if (dataPlayer.listJobInventory[i].id == id)
            {
                dataPlayer.listJobInventory[i].quantity += 1;
                PlayerPrefManager.SetQuantityJob(id, dataPlayer.listJobInventory[i].quantity);
                return;
            }
        }
        AddJob(id, 1);
    }

    public bool CanUpdateQuantilyJob(int id)
    {
        // Ids never added by InitDictionaryListJob return false, so their job quantities are not
        // counted.
        if (canUpdateQuantityJoy.ContainsKey(id))
        {
            return canUpdateQuantityJoy[id];
        }

        return false;
    }

    public void UpdateRivalData(List<RivalData> listRivalData)
    {
        // Each rival is stored under its list position, then the count is saved and the in-memory
        // list reference is replaced by the list passed in.
        for (int i = 0; i < listRivalData.Count; i++)
        {
            PlayerPrefManager.SetRivalName(i, listRivalData[i].Name);
            PlayerPrefManager.SetRivalScore(i, listRivalData[i].Score);
            PlayerPrefManager.SetRivalIdSprite(i, listRivalData[i].IdSprite);
            PlayerPrefManager.SetRivalPlayed(i, listRivalData[i].played);
            PlayerPrefManager.SetRivalBoss(i, listRivalData[i].IsBoss);
            PlayerPrefManager.SetRivalScoreChange(i, listRivalData[i].ScoreChange);
        }

        PlayerPrefManager.SetNumberRival(listRivalData.Count);
        dataPlayer.listRivalData = listRivalData;
    }

    /// <summary>
    /// Writes only the stored slot at index; dataPlayer.listRivalData and the saved rival count are
    /// left unchanged.
    /// </summary>
    public void UpdateRivalData(RivalData rivalData, int index)
    {
        PlayerPrefManager.SetRivalName(index, rivalData.Name);
        PlayerPrefManager.SetRivalScore(index, rivalData.Score);
        PlayerPrefManager.SetRivalIdSprite(index, rivalData.IdSprite);
        PlayerPrefManager.SetRivalPlayed(index, rivalData.played);
        PlayerPrefManager.SetRivalBoss(index, rivalData.IsBoss);
        PlayerPrefManager.SetRivalScoreChange(index, rivalData.ScoreChange);
    }

    /// <summary>
    /// Puts the queued job dataPlayer.indexJob into slot index, then moves the queue to the next
    /// job whose canEnable is set, wrapping to the start of listJobs after the last job, and clears
    /// that job's stored quantity.
    /// </summary>
    public void UpdateDataIndexJob(int index)
    {

        int currentIndex = dataPlayer.indexJob;

        // Only slots 0 to 2 have a PlayerPrefs key in the switch below, so other slots change
        // memory only.
        dataPlayer.listCurrentIndexJob[index] = currentIndex;

        switch (index)
        {
            case 0:
                PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_ONE, currentIndex);
                break;
            case 1:
                PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_TWO, currentIndex);
                break;
            case 2:
                PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_THREE, currentIndex);
                break;
        }

        List<DataJob> listDataJob = DataController.dataInput.listJobs;

        // With six jobs, a current index of 5 is the last one, so the search restarts at 0, while
        // a current index of 2 searches 3 to 5. If no job in the searched range has canEnable,
        // currentIndex keeps its value and the same job is queued again.
        if (currentIndex >= DataController.dataInput.listJobs.Count - 1)
        {
            for (int i = 0; i < listDataJob.Count; i++)
            {
                if (listDataJob[i].canEnable)
                {
                    currentIndex = i;
                    break;
                }
            }
        }
        else
        {
            for (int i = currentIndex + 1; i < listDataJob.Count; i++)
            {
                if (listDataJob[i].canEnable)
                {
                    currentIndex = i;
                    break;
                }
            }
        }

        DataJob dataJob = listDataJob[currentIndex];

        int currentQuantity = GetQuantityJob((int)dataJob.targetJob);
        // Adding minus the current quantity brings the job's count to 0, but only when its target
        // id is already enabled in canUpdateQuantityJoy.
        UpdateQuantityJob((int)dataJob.targetJob, -currentQuantity);

        dataPlayer.indexJob = currentIndex;
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_JOB, currentIndex);

        // Rebuilds the gate from the slots after the change, which adds the target of the newly
        // slotted job.
        InitDictionaryListJob();
    }

    private void LoadData()
    {              
        // A fresh install writes default values. Otherwise each migration step whose key in
        // UPDATE_VERSION_NEED_CHANGE is not yet marked runs once and is then marked, in the order
        // listed here.
        if (IsFirstTimePlayGame())
        {
            SetUpDataFirstTime();
            MarkAsNotFirstTime();
        }
        else
        {
            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[0]))
            {
                Version1_4();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[0]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[1]))
            {
                Version1_6();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[1]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[2]))
            {
                Version1_7();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[2]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[3]))
            {
                Version1_8();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[3]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[4]))
            {
                Version1_8_2();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[4]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[5]))
            {
                Version13();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[5]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[7]))
            {
                VersionCode16();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[7]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[8]))
            {
                VersionCode14();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[8]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[9]))
            {
                AddNewMap();
                // Key 9 triggers both the rival check and the grant of base avatars.
                CheckVersion27();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[9]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[10]))
            {
                VersionCode28();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[10]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[11]))
            {
                VersionCode29();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[11]);
            }

            if (PlayerPrefManager.IsFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[12]))
            {
                // Key 12 runs the rival check from AddNewMap again.
                AddNewMap();
                PlayerPrefManager.MarkAsNotFirstTimeUpdate(ConfigInGame.UPDATE_VERSION_NEED_CHANGE[12]);
            }
        }

        // Runs after all the PlayerPrefs writes above, so dataPlayer is filled from the seeded or
        // migrated values.
        dataPlayer.LoadData(DataController.dataInput);

        // Leaves fake mode when the main-menu tutorial is at its fake pre-game step and no result
        // is pending.
        if (MainMenuTutorialManager.IsFirstTimeTutorial && MainMenuTutorialManager.TutorialProcess == (int)MainMenuTutorialManager.MainMenuTutorialProcess.FAKE_PRE_GAME_PLAY && !ResultCollection.Instance.isHasResult)
        {
            RemoveDataFake();
        }
    }

    public void SetUpDataFake()
    {
        // From here on dataPlayer returns dataFullUpgrade, which is filled with tutorial data from
        // dataInput.
        isLoadFakeData = true;
        dataFullUpgrade.LoadFakeDataTutorial(DataController.dataInput);
    }

    public void RemoveDataFake()
    {
        // Boss data is taken from dataReal directly because the flag is still set at this point.
        // Rivals are rerolled and the spawner reset before the switch back.
        levelBossData = DataController.instance.dataInput.GetLevelBossData(dataReal.levelBoss);

        RivalManager.Instance.RandomRival();
        RivalSpawner.Instance.ResetData();

        isLoadFakeData = false;
    }

    private void SetUpDataFirstTime()
    {
        // Writes the starting values to PlayerPrefs only; dataPlayer reads them later in LoadData.
        PlayerPrefManager.SetVersionInstallGame(Application.version);
        PlayerPrefManager.SetDayInstallGame();

        //Money
        PlayerPrefManager.SetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.DIAMOND, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.GOLD_CASH, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL, 1);

        //EXP
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.EXP, 0);

        //Fuel
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.FUEL, 6);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.MAX_FUEL, DataConfig.START_MAX_FUEL);

        //Job
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_ONE, 1);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_TWO, 2);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.INDEX_JOB_THREE, 3);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_INDEX_JOB, 4);

        //Set
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.SENSITIVITY, 1.5f);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX, -1);

        //Boss
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS, 0);

        //Name
        PlayerPrefManager.SetDataUserSimpleString(USER_DATA_SIMPLE.NAME, "ROOKIE");

        //Car
        PlayerPrefManager.SetQuantityVehicle((int)IdVehicle.VEHICLE1, 1);

        // The first vehicle is owned from the start with skin 0 unlocked and selected.
        PlayerPrefManager.SetUnlockStateSkin((int)IdVehicle.VEHICLE1, 0);
        PlayerPrefManager.SetCurrentSkin((int)IdVehicle.VEHICLE1, 0);

        // Every gun set priced at zero diamonds or less is owned from the start.
        for (int i = 0; i < DataController.dataInput.listDataGunSet.Count; i++)
        {
            if (DataController.dataInput.listDataGunSet[i].priceDiamond <= 0)
            {
                PlayerPrefManager.SetQuantityGunSet(DataController.dataInput.listDataGunSet[i].id, 1);
            }
        }

        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.DAMAGE, 1);
        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.HEALTH_PACK, 1);
        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.MAGNETIC_FIELD, 1);
        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.NITRO, 1);
        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.REP_BOOST, 1);
        // Pickup FEVER_1 is written with a quantity of 0, so it is not owned.
        PlayerPrefManager.SetQuantityPickUp((int)IdPickUp.FEVER_1, 0);

        //Mission
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, -1);

        //Avatar

        for (int i = 0; i < DataController.dataInput.listDataAvatar.Count; i++)
        {
            // Every avatar flagged isBaseAvatar is owned from the start.
            ShopDataAvatar data = DataController.dataInput.listDataAvatar[i];
            if (data.isBaseAvatar)
            {
                PlayerPrefManager.SetQuantityAvatar(data.id, 1);
            }
        }

        // Rolls the starting rival list.
        RivalManager.Instance.RandomRival();
    }

    private void Version1_4()
    {
        // Copies a coin total stored as an int into the long slot; zero or negative values are
        // left as they are.
        int coin = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.COIN, 0);

        if (coin > 0)
        {
            PlayerPrefManager.SetDataUserSimpleLong(USER_DATA_SIMPLE.COIN, coin);
        }
    }

    private void Version1_6()
    {
        // Rerolls rivals, then marks as played every rival whose score is below RepMax.
        RivalManager.Instance.RandomRival();

        for (int i = 0; i < dataPlayer.listRivalData.Count; i++)
        {
            if (dataPlayer.listRivalData[i].Score < dataPlayer.RepMax)
            {
                dataPlayer.listRivalData[i].played = true;
            }
        }
    }

    private void Version1_7()
    {
        int levelCurrent = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.PLAYER_LEVEL);

        // Integer division rounds down to a multiple of 10. Level 37 gives 30, so levels 10, 20
        // and 30 are marked, and below level 10 nothing is marked.
        int numberPlay = levelCurrent / 10 * 10;

        for (int i = 10; i <= numberPlay; i += 10)
        {
            PlayerPrefManager.MarkLogedPassLevelExp(i);
        }

        PlayerPrefManager.SetDayInstallGame();
    }

    private void Version1_8()
    {
        int indexBeforeUpdate = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.USER_AVATAR_INDEX);
        // Remaps the stored avatar index through a fixed table; for example, 1 becomes 8 and 17
        // becomes 4. Indices outside 0 to 17 keep their stored value.
        switch (indexBeforeUpdate)
        {
            case 0:
                UpdateAvatarIndex(0);
                break;
            case 1:
                UpdateAvatarIndex(8);
                break;
            case 2:
                UpdateAvatarIndex(9);
                break;
            case 3:
                UpdateAvatarIndex(10);
                break;
            case 4:
                UpdateAvatarIndex(11);
                break;
            case 5:
                UpdateAvatarIndex(7);
                break;
            case 6:
                UpdateAvatarIndex(16);
                break;
            case 7:
                UpdateAvatarIndex(5);
                break;
            case 8:
                UpdateAvatarIndex(2);
                break;
            case 9:
                UpdateAvatarIndex(17);
                break;
            case 10:
                UpdateAvatarIndex(12);
                break;
            case 11:
                UpdateAvatarIndex(13);
                break;
            case 12:
                UpdateAvatarIndex(6);
                break;
            case 13:
                UpdateAvatarIndex(14);
                break;
            case 14:
                UpdateAvatarIndex(3);
                break;
            case 15:
                UpdateAvatarIndex(1);
                break;
            case 16:
                UpdateAvatarIndex(15);
                break;
            case 17:
                UpdateAvatarIndex(4);
                break;
        }

        // Any index at or beyond the number of rival avatar sprites falls back to 0, checked
        // against the value read before remapping.
        if (indexBeforeUpdate >= this.DataController.dataResource.listAvatarRival.Length)
        {
            UpdateAvatarIndex(0);
        }
    }

    private void Version1_8_2()
    {
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, -1);
        // Seeds the score for the current boss level from the stored score of rival slot 0,
        // defaulting to 0.
        PlayerPrefManager.SetScoreBoss(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS), PlayerPrefManager.GetRivalScore(0, 0));

        // Deferred by 0.2 seconds through Unity's Invoke so it runs after Init has finished
        // loading dataPlayer. It is looked up by name, so renaming CheckMission breaks it without
        // a compile error.
        Invoke("CheckMission", 0.2f);
    }

    private void CheckMission()
    {
        // Activates missions for players at or above LEVEL_START_MISSION who do not have one yet.
        if (dataPlayer.level >= DataConfig.LEVEL_START_MISSION && !dataPlayer.isActiveMission)
        {
            UpdateActiveMission();
        }
    }

    private void Version13()
    {
        PlayerPrefManager.SetVersionInstallGame(Application.version);
    }

    private void VersionCode14()
    {
        // A save with no active mission keeps its values, and an active mission is reset to
        // mission 0.
        bool isMissionInactive = PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.IS_ACTIVE_MISSION, 0) == 0;

        if (isMissionInactive)
        {
            return;
        }

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL, 0);
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.CURRENT_MISSION_LEVEL_AMOUNT_COLLECTED, 0);
    }

    private void VersionCode16()
    {
        // Clears the best reputation score and rerolls rivals.
        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);

        RivalManager.Instance.RandomRival();
    }

    private void AddNewMap()
    {
        // Rerolls rivals only when no stored rival is flagged as a boss, then resets REP_MAX and
        // seeds the boss score from rival 0, as Version1_8_2 does.
        int count = PlayerPrefManager.GetNumberRival();
        bool hasBoss = false;

        for (int i = 0; i < count; i++)
        {
            if (PlayerPrefManager.IsRivaBoss(i))
            {
                hasBoss = true;
                break;
            }
        }

        if (!hasBoss)
        {
            RivalManager.Instance.RandomRival();
            PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
            PlayerPrefManager.SetScoreBoss(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS), PlayerPrefManager.GetRivalScore(0, 0));
        }
    }

    private void CheckVersion27()
    {

        // Grants every base avatar, the same rule SetUpDataFirstTime applies.
        for (int i = 0; i < DataController.dataInput.listDataAvatar.Count; i++)
        {
            ShopDataAvatar data = DataController.dataInput.listDataAvatar[i];
            if (data.isBaseAvatar)
            {
                PlayerPrefManager.SetQuantityAvatar(data.id, 1);
            }
        }
    }

    private void VersionCode28()
    {
        // Grants the free gun sets as at first launch, then resets RepMax, rerolls rivals and
        // seeds the boss score from rival 0.
        for (int i = 0; i < DataController.dataInput.listDataGunSet.Count; i++)
        {
            if (DataController.dataInput.listDataGunSet[i].priceDiamond <= 0)
            {
                PlayerPrefManager.SetQuantityGunSet(DataController.dataInput.listDataGunSet[i].id, 1);
            }
        }

        PlayerPrefManager.SetDataUserSimple(USER_DATA_SIMPLE.REP_MAX, 0);
        RivalManager.Instance.RandomRival();

        PlayerPrefManager.SetScoreBoss(PlayerPrefManager.GetDataUserSimple(USER_DATA_SIMPLE.LEVEL_BOSS), PlayerPrefManager.GetRivalScore(0, 0));
    }

    private void VersionCode29()
    {
        // Marks skin 0 unlocked for every vehicle in listDataVehicle, owned or not.
        for (int i = 0; i < DataController.dataInput.listDataVehicle.Count; i++)
        {
            int id = DataController.dataInput.listDataVehicle[i].id;
            PlayerPrefManager.SetUnlockStateSkin(id, 0);
        }
    }
}
