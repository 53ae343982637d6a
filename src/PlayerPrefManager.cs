/*
 * Stores player progress in Unity PlayerPrefs under fixed string keys, most of them templates that
 * string.Format fills with an id, index, level, version or enum value. Each getter returns a fixed
 * or caller-given default when its key is absent, and each setter writes straight through; only
 * the DayNearestOutGame setter calls PlayerPrefs.Save. The four user-data setters share one path:
 * they write the value, then raise UpdateData with the enum value. Long values are kept as decimal
 * strings and dates as the string of DateTime.ToBinary, since PlayerPrefs stores only ints, floats
 * and strings.
 */
using System;
using UnityEngine;

public static class PlayerPrefManager
{
    /// <summary>
    /// Listeners get only which value changed, not the value itself, and read it back through the
    /// getter of the matching type.
    /// </summary>
    public delegate void SimpleMethod(USER_DATA_SIMPLE typeData);
    public static SimpleMethod UpdateData;

    /// <summary>
    /// Public and not const, and never read or written inside this class.
    /// </summary>
    public static string keyFirstTimePlay = "KEY_FIRST_TIME_PLAY";

    private const string KEY_DAY_NEAREST_OUT_GAME = "KEY_DAY_NEAREST_OUT_GAME";
    /// <summary>
    /// The slot takes the version string, so every version has its own flag.
    /// </summary>
    private const string KEY_FIRST_TIME_UPDATE = "KEY_FIRST_TIME_UPDATE_{0}";
    private const string KEY_VERSION_INSTALL_GAME = "KEY_VERSION_INSTALL_GAME";
    private const string KEY_DAY_INSTALL_GAME = "KEY_DAY_INSTALL_GAME";
    /// <summary>
    /// The slot takes a level number, giving one flag per level.
    /// </summary>
    private const string KEY_LOGED_PASS_LEVEL_EXP = "KEY_LOGED_PASS_LEVEL_EXP_{0}";

    /// <summary>
    /// The four user-data templates differ by prefix, so one enum value can hold an int, a long, a
    /// float and a string side by side; the slot gets the enum name as string.Format prints it.
    /// </summary>
    private const string KEY_USER_DATA_INT = "USER_DATA_{0}";
    private const string KEY_USER_DATA_LONG = "USER_DATA_LONG_{0}";
    private const string KEY_USER_DATA_FLOAT = "USER_DATA_FLOAT_{0}";
    private const string KEY_USER_DATA_STRING = "USER_DATA_STRING_{0}";

    private const string KEY_QUANTITY_VEHICLE = "VEHICLE_QUANTITY_{0}";
    private const string KEY_LEVEL_ARMOR_VEHICLE = "VEHICLE_LEVEL_ARMOR_{0}";
    private const string KEY_LEVEL_MACHINE_GUN_VEHICLE = "VEHICLE_LEVEL_MACHINE_GUN_{0}";
    private const string KEY_LEVEL_EXTRA_GUN_VEHICLE = "VEHICLE_LEVEL_EXTRA_GUN_{0}";
    private const string KEY_LEVEL_ADVANCE_GUN_VEHICLE = "VEHICLE_LEVEL_ADVANCE_GUN_{0}";
    private const string KEY_INDEX_GUN_SET_VEHICLE = "VEHICLE_INDEX_GUN_SET_{0}";
    /// <summary>
    /// Two slots, vehicle id then skin index: vehicle 3 with skin 2 becomes
    /// VEHICLE_UNLOCK_SKIN_3_2.
    /// </summary>
    private const string KEY_UNLOCK_SKIN_VEHICLE = "VEHICLE_UNLOCK_SKIN_{0}_{1}";
    private const string KEY_CURRENT_SKIN_VEHICLE = "VEHICLE_CURRENT_SKIN_{0}";

    private const string KEY_QUANTITY_DRONE = "DRONE_QUANTITY_{0}";
    private const string KEY_LEVEL_DRONE = "DRONE_LEVEL_{0}";
    private const string KEY_RANK_DRONE = "DRONE_RANK_{0}";

    private const string KEY_QUANTITY_PICK_UP = "PICK_UP_QUANTITY_{0}";
    private const string KEY_LEVEL_PICK_UP = "PICK_UP_LEVEL_{0}";

    private const string KEY_QUANTITY_GUN_SET = "GUN_SET_QUANTITY_{0}";
    private const string KEY_QUANTITY_AVATAR = "AVATAR_QUANTITY_{0}";
    private const string KEY_QUANTITY_JOB = "JOB_QUANTITY_{0}";

    /// <summary>
    /// The one rival key with no slot, so it holds a single value for all rivals, while the other
    /// rival keys are per index.
    /// </summary>
    private const string KEY_NUMBER_RIVAL = "RIVAL_NUMBER";
    private const string KEY_RIVAL_NAME = "RIVAL_NAME_{0}";
    private const string KEY_RIVAL_SCORE = "RIVAL_SCORE_{0}";
    private const string KEY_RIVAL_SCORE_CHANGE = "RIVAL_SCORE_CHANGE_{0}";
    private const string KEY_RIVAL_ID_SPRITE = "RIVAL_ID_SPRITE_{0}";
    private const string KEY_RIVAL_PLAYED = "RIVAL_PLAYED_{0}";
    private const string KEY_RIVAL_BOSS = "RIVAL_BOSS_{0}";

    /// <summary>
    /// The slot is a boss level, not a rival index.
    /// </summary>
    private const string KEY_SCORE_BOSS = "SCORE_BOSS_{0}";

    #region General

    // With no saved value the last exit counts as yesterday: the first launch is a new play day,
    // but not a return after a long absence.
    public static DateTime DayNearestOutGame
    {
        get
        {
            if (!PlayerPrefs.HasKey(KEY_DAY_NEAREST_OUT_GAME))
            {
                return DateTime.Now.Date.AddDays(-1);
            }
            // The saved string is the decimal ToBinary value written by the setter, so FromBinary
            // also restores its DateTimeKind; text that is not a number makes Convert.ToInt64
            // throw a FormatException.
            return DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString(KEY_DAY_NEAREST_OUT_GAME)));
        }
        set
        {
            PlayerPrefs.SetString(KEY_DAY_NEAREST_OUT_GAME, value.ToBinary().ToString());
            // The only setter here that saves at once; the others stay in memory until some later
            // Save or Unity's own save on quit.
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// True until MarkAsNotFirstTimeUpdate is called with the exact same string, since a version
    /// not seen before reads the default 0.
    /// </summary>
    public static bool IsFirstTimeUpdate(string version)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_FIRST_TIME_UPDATE, version), 0) == 0;
    }

    public static void MarkAsNotFirstTimeUpdate(string version)
    {
        PlayerPrefs.SetInt(string.Format(KEY_FIRST_TIME_UPDATE, version), 1);
    }

    public static void SetVersionInstallGame(string version)
    {
        PlayerPrefs.SetString(KEY_VERSION_INSTALL_GAME, version);
    }

    /// <summary>
    /// Stores today at midnight in the same ToBinary string form that DayNearestOutGame uses; no
    /// method here reads it back.
    /// </summary>
    public static void SetDayInstallGame()
    {
        PlayerPrefs.SetString(KEY_DAY_INSTALL_GAME, DateTime.Now.Date.ToBinary().ToString());
    }

    /// <summary>
    /// Writes a per-level flag of 1; this class has no reader for it.
    /// </summary>
    public static void MarkLogedPassLevelExp(int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LOGED_PASS_LEVEL_EXP, level), 1);
    }

    /// <summary>
    /// Raw pass-through for keys built by the caller; no template or prefix is applied.
    /// </summary>
    public static int GetInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    #endregion

    #region User Data Simple

    /// <summary>
    /// Reads the int slot only; a value stored for the same enum by the float, long or string
    /// setter sits under another key and is not seen.
    /// </summary>
    public static int GetDataUserSimple(USER_DATA_SIMPLE typeData, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_USER_DATA_INT, typeData), defaultValue);
    }

    /// <summary>
    /// Returns 0 both when the key is missing and when the text does not parse as a long, for
    /// example "12.5" or a number past long range.
    /// </summary>
    public static long GetDataUserSimpleLong(USER_DATA_SIMPLE typeData)
    {
        long value;
        return long.TryParse(PlayerPrefs.GetString(string.Format(KEY_USER_DATA_LONG, typeData), "0"), out value) ? value : 0;
    }

    /// <summary>
    /// The float and string getters have no built-in default, so the caller must give one.
    /// </summary>
    public static float GetDataUserSimpleFloat(USER_DATA_SIMPLE typeData, float defaultValue)
    {
        return PlayerPrefs.GetFloat(string.Format(KEY_USER_DATA_FLOAT, typeData), defaultValue);
    }

    public static string GetDataUserSimpleString(USER_DATA_SIMPLE typeData, string defaultValue)
    {
        return PlayerPrefs.GetString(string.Format(KEY_USER_DATA_STRING, typeData), defaultValue);
    }

    /// <summary>
    /// Writes before notifying, so a listener that reads the value back in UpdateData already sees
    /// the new value.
    /// </summary>
    public static void SetDataUserSimple(USER_DATA_SIMPLE typeData, int value)
    {
        PlayerPrefs.SetInt(string.Format(KEY_USER_DATA_INT, typeData), value);
        OnUpdateData(typeData);
    }

    /// <summary>
    /// Overload choice decides the key: SetDataUserSimple(t, 5) writes the int slot and
    /// SetDataUserSimple(t, 5f) writes the float slot, so the value must be read with the getter of
    /// the same type.
    /// </summary>
    public static void SetDataUserSimple(USER_DATA_SIMPLE typeData, float value)
    {
        PlayerPrefs.SetFloat(string.Format(KEY_USER_DATA_FLOAT, typeData), value);
        OnUpdateData(typeData);
    }

    /// <summary>
    /// Kept as text because PlayerPrefs has no long type; GetDataUserSimpleLong parses it back.
    /// </summary>
    public static void SetDataUserSimpleLong(USER_DATA_SIMPLE typeData, long value)
    {
        PlayerPrefs.SetString(string.Format(KEY_USER_DATA_LONG, typeData), value.ToString());
        OnUpdateData(typeData);
    }

    public static void SetDataUserSimpleString(USER_DATA_SIMPLE typeData, string value)
    {
        PlayerPrefs.SetString(string.Format(KEY_USER_DATA_STRING, typeData), value);
        OnUpdateData(typeData);
    }

    /// <summary>
    /// With several listeners, one that throws stops the rest from running, and by then the value
    /// is already written.
    /// </summary>
    private static void OnUpdateData(USER_DATA_SIMPLE typeData)
    {
        if (UpdateData != null)
        {
            UpdateData(typeData);
        }
    }

    #endregion

    #region Vehicle

    public static int GetQuantityVehicle(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_QUANTITY_VEHICLE, id), 0);
    }

    public static void SetQuantityVehicle(int id, int quantity)
    {
        PlayerPrefs.SetInt(string.Format(KEY_QUANTITY_VEHICLE, id), quantity);
    }

    /// <summary>
    /// Level getters take the caller's default for a vehicle with nothing saved; the quantity,
    /// gun-set index and skin getters fall back to 0.
    /// </summary>
    public static int GetLevelArmorVehicle(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_ARMOR_VEHICLE, id), defaultValue);
    }

    public static void SetLevelArmorVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_ARMOR_VEHICLE, id), level);
    }

    public static int GetLevelMachineGunVehicle(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_MACHINE_GUN_VEHICLE, id), defaultValue);
    }

    public static void SetLevelMachineGunVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_MACHINE_GUN_VEHICLE, id), level);
    }

    public static int GetLevelExtraGunVehicle(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_EXTRA_GUN_VEHICLE, id), defaultValue);
    }

    public static void SetLevelExtraGunVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_EXTRA_GUN_VEHICLE, id), level);
    }

    public static int GetLevelAdvanceGunVehicle(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_ADVANCE_GUN_VEHICLE, id), defaultValue);
    }

    public static void SetLevelAdvanceGunVehicle(int id, int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_ADVANCE_GUN_VEHICLE, id), level);
    }

    public static int GetIndexGunSetVehicle(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_INDEX_GUN_SET_VEHICLE, id), 0);
    }

    public static void SetIndexGunSetVehicle(int id, int indexGunSet)
    {
        PlayerPrefs.SetInt(string.Format(KEY_INDEX_GUN_SET_VEHICLE, id), indexGunSet);
    }

    /// <summary>
    /// Only a stored 1 counts as unlocked, and the setter can only write 1, so nothing here locks a
    /// skin again.
    /// </summary>
    public static bool GetUnlockStateSkin(int id, int indexSkin)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_UNLOCK_SKIN_VEHICLE, id, indexSkin), 0) == 1;
    }

    public static void SetUnlockStateSkin(int id, int indexSkin)
    {
        PlayerPrefs.SetInt(string.Format(KEY_UNLOCK_SKIN_VEHICLE, id, indexSkin), 1);
    }

    public static int GetCurrentSkin(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_CURRENT_SKIN_VEHICLE, id), 0);
    }

    /// <summary>
    /// Writes any index without consulting GetUnlockStateSkin.
    /// </summary>
    public static void SetCurrentSkin(int id, int indexSkin)
    {
        PlayerPrefs.SetInt(string.Format(KEY_CURRENT_SKIN_VEHICLE, id), indexSkin);
    }

    #endregion

    #region Drone

    /// <summary>
    /// Drone quantity falls back to 0, while drone level and rank take the caller's default.
    /// </summary>
    public static int GetQuantityDrone(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_QUANTITY_DRONE, id), 0);
    }

    public static void SetQuantityDrone(int id, int quantity)
    {
        PlayerPrefs.SetInt(string.Format(KEY_QUANTITY_DRONE, id), quantity);
    }

    public static int GetLevelDrone(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_DRONE, id), defaultValue);
    }

    public static void SetLevelDrone(int id, int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_DRONE, id), level);
    }

    public static int GetRankDrone(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_RANK_DRONE, id), defaultValue);
    }

    public static void SetRankDrone(int id, int rank)
    {
        PlayerPrefs.SetInt(string.Format(KEY_RANK_DRONE, id), rank);
    }

    #endregion

    #region Pick Up, Gun Set, Avatar, Job

    public static int GetQuantityPickUp(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_QUANTITY_PICK_UP, id), 0);
    }

    public static void SetQuantityPickUp(int id, int quantity)
    {
        PlayerPrefs.SetInt(string.Format(KEY_QUANTITY_PICK_UP, id), quantity);
    }

    public static int GetLevelPickUp(int id, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_LEVEL_PICK_UP, id), defaultValue);
    }

    /// <summary>
    /// Writes the same key that GetLevelPickUp reads.
    /// </summary>
    public static void SetLevelPickUP(int id, int level)
    {
        PlayerPrefs.SetInt(string.Format(KEY_LEVEL_PICK_UP, id), level);
    }

    public static int GetQuantityGunSet(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_QUANTITY_GUN_SET, id), 0);
    }

    public static void SetQuantityGunSet(int id, int quantity)
    {
        PlayerPrefs.SetInt(string.Format(KEY_QUANTITY_GUN_SET, id), quantity);
    }

    public static int GetQuantityAvatar(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_QUANTITY_AVATAR, id), 0);
    }

    public static void SetQuantityAvatar(int id, int quantity)
    {
        PlayerPrefs.SetInt(string.Format(KEY_QUANTITY_AVATAR, id), quantity);
    }

    public static int GetQuantityJob(int id)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_QUANTITY_JOB, id), 0);
    }

    public static void SetQuantityJob(int id, int quantity)
    {
        PlayerPrefs.SetInt(string.Format(KEY_QUANTITY_JOB, id), quantity);
    }

    #endregion

    #region Rival and Boss

    /// <summary>
    /// The count is stored apart from the per-index rival keys, and nothing here checks it against
    /// which indexes hold data.
    /// </summary>
    public static int GetNumberRival()
    {
        return PlayerPrefs.GetInt(KEY_NUMBER_RIVAL, 0);
    }

    public static void SetNumberRival(int number)
    {
        PlayerPrefs.SetInt(KEY_NUMBER_RIVAL, number);
    }

    /// <summary>
    /// An index with no saved name reads as empty text.
    /// </summary>
    public static string GetRivalName(int index)
    {
        return PlayerPrefs.GetString(string.Format(KEY_RIVAL_NAME, index), string.Empty);
    }

    public static void SetRivalName(int index, string name)
    {
        PlayerPrefs.SetString(string.Format(KEY_RIVAL_NAME, index), name);
    }

    public static int GetRivalScore(int index, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_RIVAL_SCORE, index), defaultValue);
    }

    public static void SetRivalScore(int index, int score)
    {
        PlayerPrefs.SetInt(string.Format(KEY_RIVAL_SCORE, index), score);
    }

    public static int GetRivalScoreChange(int index)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_RIVAL_SCORE_CHANGE, index), 0);
    }

    public static void SetRivalScoreChange(int index, int scoreChange)
    {
        PlayerPrefs.SetInt(string.Format(KEY_RIVAL_SCORE_CHANGE, index), scoreChange);
    }

    public static int GetRivalIdSprite(int index)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_RIVAL_ID_SPRITE, index), 0);
    }

    public static void SetRivalIdSprite(int index, int idSprite)
    {
        PlayerPrefs.SetInt(string.Format(KEY_RIVAL_ID_SPRITE, index), idSprite);
    }

    /// <summary>
    /// Only a stored 1 reads as true; SetRivalPlayed writes 1 or 0 from its flag.
    /// </summary>
    public static bool IsRivalPlayed(int index)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_RIVAL_PLAYED, index), 0) == 1;
    }

    public static void SetRivalPlayed(int index, bool played)
    {
        PlayerPrefs.SetInt(string.Format(KEY_RIVAL_PLAYED, index), played ? 1 : 0);
    }

    /// <summary>
    /// Same 1-or-0 encoding as the played flag, written by SetRivalBoss.
    /// </summary>
    public static bool IsRivaBoss(int index)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_RIVAL_BOSS, index), 0) == 1;
    }

    public static void SetRivalBoss(int index, bool isBoss)
    {
        PlayerPrefs.SetInt(string.Format(KEY_RIVAL_BOSS, index), isBoss ? 1 : 0);
    }

    /// <summary>
    /// Defaults to -1 rather than 0, so a saved score of 0 can be told apart from no score.
    /// </summary>
    public static int GetScoreBoss(int levelBoss)
    {
        return PlayerPrefs.GetInt(string.Format(KEY_SCORE_BOSS, levelBoss), -1);
    }

    public static void SetScoreBoss(int levelBoss, int score)
    {
        PlayerPrefs.SetInt(string.Format(KEY_SCORE_BOSS, levelBoss), score);
    }

    #endregion
}
