using UnityEngine;

/// <summary>
/// The saved piggy-bank state, read and written straight through PlayerPrefs.
/// PiggyFeatureUnLock: -1 not reached yet, 1 unlocked but not shown, 0 shown.
/// PiggyHasCoolDowned: 1 a cooldown ran and its notice is pending, -1 otherwise.
/// </summary>
public class PiggyProfile
{
    private const string KEY_CURRENT_PERCENT = "PIGGY_CURRENT_PERCENT_TO_REWARD";
    private const string KEY_FEATURE_UNLOCK = "PIGGY_FEATURE_UNLOCK";
    private const string KEY_CURRENT_LEVEL = "PIGGY_CURRENT_LEVEL";
    private const string KEY_TIME_START_COOL_DOWN = "PIGGY_TIME_START_COOL_DOWN";
    private const string KEY_HAS_COOL_DOWNED = "PIGGY_HAS_COOL_DOWNED";

    public float CurrentPercentToReward
    {
        get { return PlayerPrefs.GetFloat(KEY_CURRENT_PERCENT, 0f); }
        set { PlayerPrefs.SetFloat(KEY_CURRENT_PERCENT, value); }
    }

    public int PiggyFeatureUnLock
    {
        get { return PlayerPrefs.GetInt(KEY_FEATURE_UNLOCK, -1); }
        set { PlayerPrefs.SetInt(KEY_FEATURE_UNLOCK, value); }
    }

    public int CurrentlevelPiggy
    {
        get { return PlayerPrefs.GetInt(KEY_CURRENT_LEVEL, 0); }
        set { PlayerPrefs.SetInt(KEY_CURRENT_LEVEL, value); }
    }

    public string TimeStartCoolDown
    {
        get { return PlayerPrefs.GetString(KEY_TIME_START_COOL_DOWN, string.Empty); }
        set { PlayerPrefs.SetString(KEY_TIME_START_COOL_DOWN, value); }
    }

    public int PiggyHasCoolDowned
    {
        get { return PlayerPrefs.GetInt(KEY_HAS_COOL_DOWNED, -1); }
        set { PlayerPrefs.SetInt(KEY_HAS_COOL_DOWNED, value); }
    }
}
