/*
 * Shop asset for a drone, holding bullet stats, per-level damage, upgrade cost and duration
 * arrays, and a localized description.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataDrone", fileName = "Drone.asset")]
public class ShopDataDrone : AbsItemShop
{
    public float speedBullet;
    public float fireRate;
    public float[] damageOverLevel;
    public KeyLocalizationConfig keyLocalizationContent;
    public string content
    {
        get { return Localization.Get(keyLocalizationContent.ToString()); }
        private set { }
    }

    public int maxRank;
    public long[] quantityCoinUpgrade;
    public float[] listDurationOverLevel;

    public float GetDuration(int level)
    {
        // Levels are 1-based, so level 1 reads listDurationOverLevel[0].
        return listDurationOverLevel[level - 1];
    }

    /// <summary>
    /// Unity calls this when the asset is edited. It only logs the three lengths when the per-level
    /// arrays disagree and changes nothing.
    /// </summary>
    public virtual void OnValidate()
    {
        if (damageOverLevel.Length != quantityCoinUpgrade.Length || damageOverLevel.Length != listDurationOverLevel.Length)
        {
            Debug.LogErrorFormat(this, "damageOverLevel = {0}, quantityCoinUpgrade = {1}, listDurationOverLevel = {2}", damageOverLevel.Length, quantityCoinUpgrade.Length, listDurationOverLevel.Length);
        }
    }
}
