/*
 * Drives the crew screen. It reads the drone catalogue from dataController.dataInput and the owned
 * drones from UserProfile, then pushes lock state, rank progress, price text, rank badges and
 * notify badges into CrewView by catalogue index. InitConstant builds the view, subscribes to
 * PlayerPrefManager.UpdateData for the chest badge and runs InitState. UpgradeItem and
 * OpenChestDrone change the profile, then refresh either one element or the whole screen.
 * Reordering changes only display order, never which element an index names.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using SDK.game;

public class CrewController : AbsMainMenuController
{
    private CrewView crewViewer;

    public override void InitConstant()
    {
        base.InitConstant();
        crewViewer = GetComponent<CrewView>();
        // The view must be built before UpdateNotifyOpenChest and InitState run, because both
        // write into its elements. The call with GOLD_CASH sets the chest badge once without
        // waiting for a data change.
        crewViewer.InitConstant(dataController.dataInput.listDataDrone, this);

        PlayerPrefManager.UpdateData += UpdateNotifyOpenChest;
        UpdateNotifyOpenChest(USER_DATA_SIMPLE.GOLD_CASH);
        InitState();
    }

    private void OnDestroy()
    {
        // Removes the static-event subscription added in InitConstant, so a destroyed controller
        // is no longer called back.
        PlayerPrefManager.UpdateData -= UpdateNotifyOpenChest;
    }

    public override void InitState()
    {
        base.InitState();
        List<ShopDataDrone> listDroneData = dataController.dataInput.listDataDrone;
        string info = string.Empty;
        // Catalogue index i is also the index of the element CrewView created for that drone, so
        // each view call here passes i.
        for (int i = 0; i < listDroneData.Count; i++)
        {
            ShopDataDrone droneData = listDroneData[i];
            bool isUnlock = dataController.UserProfile.IsThisDroneUnlocked(droneData.id);
            crewViewer.SetLocked(i, isUnlock);

            // A locked drone only gets the locked look; its progress, price and rank badge are not
            // touched.
            if (!isUnlock) continue;

            DroneInventory userDrone = dataController.UserProfile.GetDataDrone(droneData.id);
            int maxRank = userDrone.rankMax;
            int currentRank = userDrone.GetCurrentRank;

            bool isFullRank = currentRank == maxRank;
            bool isFullLevelOfDrone = currentRank == droneData.maxRank;
            // The price text has three cases. If currentRank equals the catalogue maxRank, it
            // shows the maxed label. Otherwise, if currentRank equals the owned rankMax, it shows
            // the open-box label, since a chest is needed to go further. Otherwise it shows the
            // next upgrade price, quantityCoinUpgrade at the owned level, with the coin label.
            // Example: rank 2 with rankMax 2 and catalogue maxRank 4 gives the open-box label.
            info = !isFullLevelOfDrone
                ? (!isFullRank ? string.Format("{0}金币", droneData.quantityCoinUpgrade[userDrone.level])
                    : Localization.Get(KeyLocalizationConfig.crew_open_box.ToString()))
                : Localization.Get(KeyLocalizationConfig.crew_maxed.ToString());

            crewViewer.InitProcess(i, currentRank, maxRank, userDrone.GetCurrentLevelAtRank);
            crewViewer.InitPrice(i, isFullRank, info);
            // listRankDrone is zero-based, so rankMax 1 picks the first badge.
            crewViewer.SetRank(i, dataController.dataResource.listRankDrone[maxRank - 1]);
        }

        crewViewer.UpdateDroneFound(string.Format("已找到: {0}/{1}", dataController.UserProfile.dataPlayer.listDroneInventory.Count,
            listDroneData.Count));
        // Ordering runs after every element is updated, because SortList reads unlock state and
        // rankMax from the profile.
        OrderList();
        InitStateNotify();
    }

    private void UpdateNotifyOpenChest(USER_DATA_SIMPLE typeShow)
    {
        // Only gold-cash changes affect the chest badge; other data updates are ignored.
        if (typeShow != USER_DATA_SIMPLE.GOLD_CASH) return;
        crewViewer.InitStateNotiOpenChest(dataController.UserProfile.dataPlayer.goldCash >= DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST);
    }

    private void InitStateNotify()
    {
        List<ShopDataDrone> listDroneData = dataController.dataInput.listDataDrone;
        long currentPriceCoin = dataController.UserProfile.dataPlayer.coin;
        for (int i = 0; i < listDroneData.Count; i++)
        {
            ShopDataDrone droneData = listDroneData[i];
            if (dataController.UserProfile.IsThisDroneUnlocked(droneData.id))
            {
                DroneInventory userDrone = dataController.UserProfile.GetDataDrone(droneData.id);
                bool isFullRank = userDrone.GetCurrentRank == userDrone.rankMax;
                // A drone at its rankMax cannot be upgraded with coins, so its badge is hidden
                // whatever the balance.
                if (isFullRank)
                {
                    crewViewer.InitStateNotify(i, false);
                    continue;
                }

                long priceCoin = droneData.quantityCoinUpgrade[userDrone.level];
                bool isEnough = priceCoin <= currentPriceCoin;
                crewViewer.InitStateNotify(i, isEnough);
            }
        }
    }

    /// <summary>
    /// Refreshes one element by the same rules as the loop in InitState. It reads the price only
    /// below the catalogue maxRank and formats it through Utils.RoundBigNumber.
    /// </summary>
    private void InitStateDrone(int index)
    {
        ShopDataDrone droneData = dataController.dataInput.listDataDrone[index];
        DroneInventory userDrone = dataController.UserProfile.GetDataDrone(droneData.id);
        string info = string.Empty;

        long priceCoin = 0;

        bool isUnlock = dataController.UserProfile.IsThisDroneUnlocked(droneData.id);
        crewViewer.SetLocked(index, isUnlock);
        if (!isUnlock) return;

        userDrone = dataController.UserProfile.GetDataDrone(droneData.id);

        int maxRank = userDrone.rankMax;
        int currentRank = userDrone.GetCurrentRank;
        bool isFullRank = currentRank == maxRank;
        bool isFullLevelOfDrone = currentRank == droneData.maxRank;

        if (!isFullLevelOfDrone)
        {
            priceCoin = droneData.quantityCoinUpgrade[userDrone.level];
        }

        info = !isFullLevelOfDrone
            ? (!isFullRank ? string.Format("{0}金币", Utils.RoundBigNumber(priceCoin))
                : Localization.Get(KeyLocalizationConfig.crew_open_box.ToString()))
            : Localization.Get(KeyLocalizationConfig.crew_maxed.ToString());

        crewViewer.InitProcess(index, currentRank, maxRank, userDrone.GetCurrentLevelAtRank);
        crewViewer.InitPrice(index, isFullRank, info);
        crewViewer.SetRank(index, dataController.dataResource.listRankDrone[maxRank - 1]);
    }

    public void UpgradeItem(int index)
    {
        ShopDataDrone droneData = dataController.dataInput.listDataDrone[index];
        DroneInventory userDrone = dataController.UserProfile.GetDataDrone(droneData.id);

        // The price is read at the current level before anything changes. If it exceeds the
        // balance, the exchange popup is offered for that amount and nothing is spent.
        long priceCoin = droneData.quantityCoinUpgrade[userDrone.level];

        if (priceCoin > dataController.UserProfile.dataPlayer.coin)
        {
            AudioAssistant.Shot("crashed_countdown");

            dataController.exchangecontroller.ShowPopUpExchange(priceCoin, TypeGift.COIN);
            return;
        }

        // The effect is placed before UpdateLevelDrone, so GetCurrentRank still gives the slot
        // being filled.
        crewViewer.ShowFxUpgrade(index, userDrone.GetCurrentRank);

        dataController.UserProfile.UpdateLevelDrone(droneData.id, 1);
        AudioAssistant.Shot("UI_upgrade_crew");
        dataController.UserProfile.UpdateCoin(-priceCoin);

        // Only this element is redrawn, but every badge is recomputed, because the lower coin
        // balance may make other upgrades unaffordable.
        InitStateDrone(index);
        InitStateNotify();
    }

    public void OpenChestDrone()
    {
        int quantityItem = dataController.UserProfile.dataPlayer.goldCash;
        // Opening a chest costs AMOUNT_GEAR_TO_OPEN_CHEST gold cash; below that, the player is
        // asked to go to the shop.
        if (quantityItem < DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST)
        {
            AudioAssistant.Shot("crashed_countdown");
            dataController.popUpManager.ShowAskQuestion(Localization.Get(KeyLocalizationConfig.pop_up_ask_buy_gear.ToString()), EventMainMenuManager.instance.OnGoToShop, null);
            return;
        }

        int idDroneRandom = dataController.GetRandomIdDroneChest();

        // A result of -1 is handled as no drone left to give: a confirm popup is shown and no gold
        // cash is taken.
        if (idDroneRandom == -1)
        {
            AudioAssistant.Shot("crashed_countdown");
            dataController.popUpManager.ShowComfirm(Localization.Get(KeyLocalizationConfig.pop_up_confirm_open_all_crew.ToString()), null);
            return;
        }

        // The rolled id goes to ResultCollection before the profile changes, and the cost is paid
        // before the drone is unlocked or ranked.
        ResultCollection.Instance.SetIdDrone(idDroneRandom);

        dataController.UserProfile.UpdateGoldCash(-DataConfig.AMOUNT_GEAR_TO_OPEN_CHEST);

        // A new drone is unlocked, and a drone already owned gains one rank. Both paths open the
        // C_RESULT panel. From the second owned drone on, the rate prompt and the three-drone
        // popup check also run.
        if (!dataController.UserProfile.IsThisDroneUnlocked(idDroneRandom))
        {
            dataController.UserProfile.UnlockNewDrone(idDroneRandom);
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int) MenuPanel.C_RESULT, true);
            if (dataController.UserProfile.dataPlayer.listDroneInventory.Count >= 2)
            {
                DataController.instance.rateController.Show();
                UISceneMenuController.instance.CheckShowPopUp3Drone();
            }
        }
        else
        {
            dataController.UserProfile.UpdateRankDrone(idDroneRandom, 1);
            EventMainMenuManager.instance.OnClickOpenExtraPanel((int) MenuPanel.C_RESULT, true);
        }

        AudioAssistant.Shot("UI_setting_profile");
        // A full InitState follows, because unlocking or ranking up can change lock state, rankMax
        // and display order.
        InitState();
    }

    public void SelectDrone(int index)
    {
        string info = string.Empty;
        ShopDataDrone dataDrone = dataController.dataInput.listDataDrone[index];
        // Rich-text tags show the name at size 20 in black, then the description in italics.
        info = string.Format("<size=20><color=black>{0}</color></size>\n<i>{1}</i>", dataDrone.nameItem, dataDrone.content);
        crewViewer.SelectDrone(index, info);
        AudioAssistant.Shot("UI_Select_crew");
    }

    private void OrderList()
    {
        List<ShopDataDrone> listDroneData = dataController.dataInput.listDataDrone;
        List<int> listIndex = new List<int>();
        for (int i = 0; i < listDroneData.Count; i++)
            listIndex.Add(i);

        listIndex.Sort(SortList);

        crewViewer.OrderList(listIndex);
    }

    /// <summary>
    /// Comparison for OrderList. Unlocked drones come before locked ones, and locked drones keep
    /// catalogue order. Unlocked drones sort by rankMax from highest to lowest, with catalogue
    /// index breaking ties. Example: index 0 locked, index 1 unlocked with rankMax 2 and index 2
    /// unlocked with rankMax 3 give the order 2, 1, 0.
    /// </summary>
    private int SortList(int indexOne, int indexTwo)
    {
        List<ShopDataDrone> listDroneData = dataController.dataInput.listDataDrone;
        int id = listDroneData[indexOne].id;
        bool isUnlockThisDroneOne = dataController.UserProfile.IsThisDroneUnlocked(id);

        int idTwo = listDroneData[indexTwo].id;
        bool isUnlockThisDroneTwo = dataController.UserProfile.IsThisDroneUnlocked(idTwo);

        if (isUnlockThisDroneOne.CompareTo(isUnlockThisDroneTwo) != 0)
        {
            // bool.CompareTo puts true after false, so comparing two with one reverses that and
            // puts the unlocked drone first.
            return isUnlockThisDroneTwo.CompareTo(isUnlockThisDroneOne);
        }

        if (isUnlockThisDroneOne == false) return indexOne.CompareTo(indexTwo);

        int maxRankOne = dataController.UserProfile.GetDataDrone(id).rankMax;
        int maxRankTwo = dataController.UserProfile.GetDataDrone(idTwo).rankMax;
        if (maxRankOne.CompareTo(maxRankTwo) == 0)
        {
            return indexOne.CompareTo(indexTwo);
        }

        return maxRankTwo.CompareTo(maxRankOne);
    }
}
