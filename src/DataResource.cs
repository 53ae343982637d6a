/*
 * Holds the sprites, textures, Spine animations and materials for cars, guns, drones, missions,
 * rivals, traps and enemies, some in enum-keyed dictionaries serialized by Odin. After
 * deserialization, OnAfterDeserialize rebuilds spriteGuns, headLights and spriteEnemys, nested
 * levels included, so that each dictionary uses a custom enum comparer. Later reads of those
 * fields see the rebuilt copies. GetAvatarRival maps a rival avatar index to a sprite, with -1
 * meaning the default avatar.
 */
using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;

[CreateAssetMenu(menuName = "Data/DataResource", fileName = "DataResourceController.asset")]
public class DataResource : SerializedScriptableObject
{
    [Header("Sprite Car")]
    public Sprite[] listShadowCar;
    public Sprite[] listIconCarLevelUp;
    public Sprite[] listGunSetSprite;
    public CarSprite[] listCarIndexSprite;

    [Header("Sprite Gun Car")]
    public Dictionary<IndexGunSet, Sprite[]> lsMainGunPlinth;
    public Dictionary<IndexGunSet, Sprite[]> lsMainGunHeads;
    public Dictionary<IndexGunSet, Sprite[]> lsSideGunPlinth;
    public Dictionary<IndexGunSet, Sprite[]> lsSideGunHeads;

    [Header("Bullet")]
    public Dictionary<IndexGunSet, Dictionary<IdWeapon, Sprite>> spriteGuns;

    [Header("Background")]
    public Texture[] listBgItem;
    public Sprite[] listWarningTrap;

    [Header("Item")]
    public Sprite[] listIconItem;

    [Header("CarAnimation")]
    public SkeletonDataAsset[] listCarUIAnim;
    public SkeletonDataAsset[] listCarPlayAnim;

    [Header("Drone")]
    public Sprite[] listDroneBigSize;
    public Sprite[] listRankDrone;
    public Sprite[] listImageLevelDrone;
    public Sprite imageDroneLocker;

    [Header("Mission")]
    public Sprite[] listIconMissions;
    public Sprite[] listCarMisssions;

    [Header("Job")]
    public Sprite[] listIconJob;
    public Sprite sprJobWaiting;


    public Sprite sprMissionAvaialble;
    public Sprite sprMissionNotAvaialble;

    public Sprite[] listIconReward;

    [Header("Avatar Rival")]
    public Sprite[] listAvatarBoss;
    public Sprite[] listAvatarRival;
    public Sprite avatarRivalDefault;
    public Sprite[] listCarRivals;

    [Header("Avatar Gem Pack")]
    public Sprite[] listMiniGemPackAvatar;
    public Sprite[] listMiddleGemPackAvatar;
    public Sprite[] listBigGemPackAvatar;
    public Sprite[] listSpecialGemPackAvatar;

    public GameObject[] listFxIconReward;

    public Sprite[] listSpriteNumberNofitication;

    [Header("Trap")]
    public Sprite[] listSpriteTrap1Destroy;
    public Sprite[] listSpriteTrap2Destroy;

    [Header("Other")]
    public Sprite spriteTick;
    public Sprite spriteDunno;
    public Sprite sprUp;
    public Sprite sprDown;
    public Sprite sprFever;
    public Sprite sprFever2;
    public Sprite sprFeverUnlock;
    public Sprite sprFever2Unlock;
    [Header("Button")]
    public Sprite spriteButtonPurple;
    public Sprite spriteButtonGray;
    public Sprite spriteButtonYellow;
    public Sprite sprMission;

    public Sprite sprPiggy;

    [Header("Button Language")]
    public Sprite spriteButtonSelected;
    public Sprite spriteButtonUnSelect;

    [Header("Enemy")]
    public Sprite[] listMapPreview;

    public SpriteEnemyDictionary spriteTrapNormal;
    public Sprite spriteTrap1Destroy;
    public Sprite spriteTrap2Destroy;
    public Dictionary<IdEnemy, ListSprite> spriteEnemys;
    public Dictionary<IdEnemy, Dictionary<IdVehicle, Sprite>> headLights;

    public Material matGrayScale;

    /// <summary>
    /// Any index other than -1 goes straight into listAvatarRival, so it must lie within that
    /// array.
    /// </summary>
    public Sprite GetAvatarRival(int index)
    {
        if (index == -1)
        {
            return avatarRivalDefault;
        }

        return listAvatarRival[index];
    }

    /// <summary>
    /// Runs after Odin has filled the fields. The order of the three helpers does not matter, since
    /// each one touches a different field.
    /// </summary>
    protected override void OnAfterDeserialize()
    {
        OnDeserializeGunSet();
        OnDeserializeHeadLights();
        OnDeserializeEnemy();
    }

    protected virtual void OnDeserializeGunSet()
    {
        // Count is read directly, so spriteGuns must have deserialized to a non-null dictionary.
        // Copying only the outer level would keep inner dictionaries with the default comparer, so
        // the loop rebuilds each inner dictionary with IdWeaponEnumComparer.
        Dictionary<IndexGunSet, Dictionary<IdWeapon, Sprite>> gunSetSprites =
            new Dictionary<IndexGunSet, Dictionary<IdWeapon, Sprite>>(this.spriteGuns.Count, new GunSetEnumComparer());

        foreach (KeyValuePair<IndexGunSet, Dictionary<IdWeapon, Sprite>> pair in this.spriteGuns)
        {
            Dictionary<IdWeapon, Sprite> weaponSprites =
                new Dictionary<IdWeapon, Sprite>(pair.Value, new IdWeaponEnumComparer());

            gunSetSprites.Add(pair.Key, weaponSprites);
        }

        this.spriteGuns = gunSetSprites;
    }

    protected virtual void OnDeserializeEnemy()
    {
        // spriteEnemys has no nested dictionary, so one copy with IdEnemyEnumComparer replaces it
        // completely.
        Dictionary<IdEnemy, ListSprite> enemySprites =
            new Dictionary<IdEnemy, ListSprite>(this.spriteEnemys, new IdEnemyEnumComparer());
        this.spriteEnemys = enemySprites;
    }

    protected virtual void OnDeserializeHeadLights()
    {
        // This is the same two-level rebuild as for gun sets: outer keys use IdEnemyEnumComparer
        // and inner keys use IdVehicleEnumComparer.
        Dictionary<IdEnemy, Dictionary<IdVehicle, Sprite>> enemyHeadLights =
            new Dictionary<IdEnemy, Dictionary<IdVehicle, Sprite>>(this.headLights.Count, new IdEnemyEnumComparer());
        foreach (KeyValuePair<IdEnemy, Dictionary<IdVehicle, Sprite>> pair in this.headLights)
        {
            Dictionary<IdVehicle, Sprite> vehicleHeadLights =
                new Dictionary<IdVehicle, Sprite>(pair.Value, new IdVehicleEnumComparer());

            enemyHeadLights.Add(pair.Key, vehicleHeadLights);
        }

        this.headLights = enemyHeadLights;
    }
}
