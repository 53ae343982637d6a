/*
 * Holds the game data as one ScriptableObject asset, grouped by inspector headers. The helpers
 * index the lists directly: on an empty list the two getters throw, and GetRandomMissionIndex
 * returns 0, which is not a valid index.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's read-only data. The shop lists are ordered by the DataConfig.HASH_ID_* tables,
/// listDataReward by IndexCommon and listLevelBoss by boss level.
/// </summary>
[CreateAssetMenu(menuName = "Data/DataInput", fileName = "DataInputController.asset")]
public class DataInputController : ScriptableObject
{
    [Header("Shop")]
    public List<ShopDataVehicle> listDataVehicle;
    public List<ShopDataGunSet> listDataGunSet;
    public List<ShopDataPickUp> listDataPickUp;
    public List<ShopDataDrone> listDataDrone;
    public List<ShopDataAvatar> listDataAvatar;
    public Data.DX.DataUpdateVehicle dataUpdateVehicle;

    [Header("Gem Shop")]
    public List<ShopDataBigPack> listBigPacks;
    public List<ShopDataMiniPack> listMiniPacks;
    public List<ShopDataMiddlePack> listMiddlePacks;
    public List<ShopDataSpecialPack> listSpecialPacks;
    public List<int> listGemBuyToPlayContinues;

    [Header("Job")]
    public List<JobBase> listJobBase;
    public List<DataJob> listJobs;

    [Header("Mission")]
    public List<ShopDataMission> listDataMissions;

    [Header("Level")]
    public List<UserExp> listUserExp;
    public List<LevelBossData> listLevelBoss;
    /// <summary>
    /// The tutorial boss level is a separate entry outside listLevelBoss, so GetLevelBossData never
    /// returns it.
    /// </summary>
    public LevelBossData levelBossTut1;

    [Header("Reward")]
    public DataDailyLogin dailyGifts;
    public List<DataVideoReward> listDataReward;
    public List<DataVideoReward> listRewardDaily;
    public List<WatchBoxData> listWatchBoxData;
    public List<DataPiggyBank> listPiggyBanks;
    public NotifyDictionary listDataNotifies;

    [Header("Music")]
    public List<SongData> listSongDatas;

    [Header("Game Play")]
    public DataBlockDictionary listDataBlocks;
    /// <summary>
    /// DataController falls back to element 0 of this array when no fever data is assigned to it.
    /// </summary>
    public DataResourceFever[] dataTempestLevel;
    public float timeStartGame;
    public float gameSpeedWithNitro;
    public float speedWithDroneFreeze;

    public ShopDataVehicle GetShopDataVehicle(int hashIndex)
    {
        // hashIndex is used as the list position with no range check.
        return listDataVehicle[hashIndex];
    }

    /// <summary>
    /// Boss levels past the last entry keep the last boss.
    /// </summary>
    public LevelBossData GetLevelBossData(int levelBoss)
    {
        // Clamp also keeps negative levels at the first entry; with 9 entries, level 12 reads
        // index 8 and level -3 reads index 0.
        return listLevelBoss[Mathf.Clamp(levelBoss, 0, listLevelBoss.Count - 1)];
    }

    public int GetRandomMissionIndex()
    {
        // The integer Random.Range excludes its upper bound, so with 5 missions the result is 0 to
        // 4, and it can repeat the current mission.
        return Random.Range(0, listDataMissions.Count);
    }
}
