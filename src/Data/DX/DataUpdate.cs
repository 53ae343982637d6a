/*
 * Stores per-level gun stats for a vehicle. DataUpdate holds one level's numbers for the main gun,
 * its advanced mode, the side guns, fire rates and advanced timing, the bullet id, hp and bullet
 * speeds. DataUpdateVehicle is an Odin-serialized asset that maps each gun set to a list of
 * DataUpdate indexed by level. Every getter reads dataUpdates[gunSet][level] and returns one
 * field. After loading, the dictionary is rebuilt so its keys are compared with
 * GunSetEnumComparer.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;
namespace Data.DX
{
    /// <summary>
    /// One upgrade level's stats; the Header attributes group the fields in the inspector.
    /// </summary>
    public class DataUpdate
    {
        [Header("Main Gun Data")]
        public float mainDamage;
        public int mainBulletCount;
        [Header("Main Gun Advance Data")]
        public float mainAdvanceDamage;
        public int mainAdavanceBulletCount;

        [Header("Side Gun Data")]
        public float sideDamage;
        public int sideBulletCount;
        /// <summary>
        /// Used only by side guns and returned unchanged by GetSideBulletAngle.
        /// </summary>
        public float sideBulletAngle;

        [Header("FireRate and CoolDown")]
        public float fireRateNormal;
        public float fireRateAdvance;
        public float advanceDuration;
        public float advanceCoolDown;

        [Header("Other")]
        public IdWeapon idBullet;
        /// <summary>
        /// Stored as an int, but GetHp returns it widened to float.
        /// </summary>
        public int hp;

        [Header("Speed Bullet of gun")]
        public float speedBullet;
        public float speedAdvanceBullet;
       
    }
    public class DataUpdateVehicle : SerializedScriptableObject
    {
        /// <summary>
        /// List position is the level, so level 0 is the first entry. A gun set absent from the
        /// dictionary throws KeyNotFoundException, and a level past the list end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Dictionary<IndexGunSet,List<DataUpdate>> dataUpdates;
        public float GetMainDamage(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            // For example, GetMainDamage(IndexGunSet.RAPID, 2) returns the mainDamage of the third
            // entry in the RAPID list.
            return dataUpdates[idGunAdvance][levelGunAdvance].mainDamage;
        }
        public int GetMainBulletCount(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainBulletCount;
        }
        public float GetMainAdvanceDamage(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainAdvanceDamage;
        }

        public int GetMainAdavanceBulletCount(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].mainAdavanceBulletCount;
        }
        public float GetSideDamage(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].sideDamage;
        }

        public int GetSideBulletCount(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].sideBulletCount;
        }
        public float GetSideBulletAngle(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].sideBulletAngle;
        }
        public float GetFireRateNormal(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].fireRateNormal;
        }
        public float GetFireRateAdvance(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].fireRateAdvance;
        }
        public float GetAdvanceDuration(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].advanceDuration;
        }

        public float GetAdvanceCoolDown(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].advanceCoolDown;
        }
        public float GetHp(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].hp;
        }
        public IdWeapon GetIdWeapon(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].idBullet;
        }
        public float GetSpeedBulletNormal(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].speedBullet;
        }
        public float GetSpeedBulletAdvance(IndexGunSet idGunAdvance, int levelGunAdvance)
        {
            return dataUpdates[idGunAdvance][levelGunAdvance].speedAdvanceBullet;
        }
        protected override void OnAfterDeserialize()
        {
            // An asset with no dictionary is left null instead of being wrapped.
            if (dataUpdates == null) return;
            // Copies every entry into a new dictionary that compares keys with GunSetEnumComparer.
            // Because it is copied from a dictionary, it cannot gain duplicate keys.
            dataUpdates = new Dictionary<IndexGunSet, List<DataUpdate>>(dataUpdates, new GunSetEnumComparer());
        }
    }
}
