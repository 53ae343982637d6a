/*
 * Mini pack asset whose coin amount grows with player level.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "DataShop/DataMiniPack", fileName = "MiniPackShop_1.asset")]
public class ShopDataMiniPack : ShopDataBasePack
{
    public Avatar_Index_Mini avatarMini;

    public override int GetAmount()
    {
        if(idGoodRewardType == TypeGift.COIN)
        {
            int playerLevel = DataController.instance.UserProfile.dataPlayer.level;
            // For levels past the end of the array the last entry is used. With 5 amounts, level 3
            // reads amounts[2] and level 7 reads amounts[4].
            if(amounts.Length <= playerLevel)
            {
                return amounts[amounts.Length - 1];
            }
            else
            {
                return amounts[playerLevel - 1];
            }
        }
        else
        {
            return amounts[0];
        }        
    }
}
