/*
 * Counts the reasons to show the crew badge and passes the count to OnChangeStateNotify. For each
 * type in typeShows it reads the player's amount. COIN adds one per unlocked drone below its
 * rankMax whose next upgrade that amount covers. GOLD_CASH adds one if the amount reaches the
 * chest cost. Other types add nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using SDK.game;

public class CrewNotify : BaseNotify
{
    protected override void UpdateAllData()
    {
        int basicStateNumerical = 0;
        for (int i = 0; i < typeShows.Length; i++)
        {
            long quantityNow = dataController.UserProfile.GetQuantitySimpleData(typeShows[i]);
            if (typeShows[i] == USER_DATA_SIMPLE.COIN)
            {
                List<ShopDataDrone> listDroneData = dataController.dataInput.listDataDrone;
                for (int j = 0; j < listDroneData.Count; j++)
                {
                    ShopDataDrone droneData = listDroneData[j];
                    if (dataController.UserProfile.IsThisDroneUnlocked(droneData.id))
                    {
                        DroneInventory userDrone = dataController.UserProfile.GetDataDrone(droneData.id);
                        // Drones at rankMax are skipped, matching the crew screen, where they need
                        // a chest rather than coins.
                        bool isFullRank = userDrone.GetCurrentRank == userDrone.rankMax;
                        if (!isFullRank)
                        {
                            int currentLevel = userDrone.level;
                            long priceCoin = droneData.quantityCoinUpgrade[currentLevel];
                            if (priceCoin <= quantityNow)
                            {
                                basicStateNumerical++;
                            }
                        }
                    }
                }
            }
            else if (typeShows[i] == USER_DATA_SIMPLE.GOLD_CASH)
            {
                // The chest counts once, however many chests the gold cash could pay for.
                if (quantityNow >= DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST)
                {
                    basicStateNumerical++;
                }
            }
        }

        if (OnChangeStateNotify != null) OnChangeStateNotify(basicStateNumerical);
    }
}
