/*
 * Special pack asset that adds a description, a one-time-offer flag and extra package entries. It
 * also holds an optional coin bonus indexed by player level.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataSpeacialPack", fileName = "Speacial_Pack_1.asset")]
public class ShopDataSpecialPack : ShopDataBasePack
{
    public KeyLocalizationConfig keyLocalizationDes;
    public string Description
    {
        get { return Localization.Get(keyLocalizationDes.ToString()); }
        private set { }
    }

    public bool isOneTimeOffer;
    public List<SpecialPackInfor> specialPackInfor;
    public int[] listCoinBonus;
    public bool IsHaveBonus
    {
        get
        {
            return listCoinBonus.Length > 0;
        }
    }
    public int AmountCoinBonus
    {
        get
        {
            // An empty listCoinBonus yields 0. Otherwise level 1 reads the first entry, level 2
            // the second, and so on.
            if (!IsHaveBonus) return 0;

            var playerLevel = DataController.instance.UserProfile.dataPlayer.level;
            return listCoinBonus[playerLevel - 1];
        }
    }
    public Avatar_index_Special avatarSpecial;

    /// <summary>
    /// Matches the pack's own package index first, then each entry in specialPackInfor, so a
    /// purchase of any listed package counts as this pack.
    /// </summary>
    public override bool IsOwnThisIdPackage(int idPackage)
    {
        if (packageStringIndex == idPackage) return true;

        for (int i = 0; i < specialPackInfor.Count; i++)
        {
            if (specialPackInfor[i].packageStringIndex == idPackage) return true;
        }

        return false;
    }
}
