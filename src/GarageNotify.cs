/*
 * Recomputes the badge number from the selected car's inventory and shop data and sends it through
 * OnChangeStateNotify when that is set. For each entry in typeShows it adds one per step the
 * player can pay, so a type listed twice is counted twice. CountCoin counts 0 for a maxed row and
 * for level 0 of the side and advance gun, matching the price rules of
 * GarageController.UpgradeRow.
 */
using SDK.game;

/// <summary>
/// Badge count for the garage entry: the upgrade rows of the selected car whose next step the
/// player can pay now. Coin steps count for COIN in typeShows, the first side and advance gun steps
/// for DIAMOND.
/// </summary>
public class GarageNotify : BaseNotify
{
    protected override void UpdateAllData()
    {
        int basicStateNumerical = 0;
        int idCar = dataController.UserProfile.dataPlayer.idVehicleSelect;
        VehicleInventory inventory = dataController.UserProfile.GetDataVehicle(idCar);
        if (inventory != null)
        {
            // HASH_ID_VEHICLE turns the selected id into the index that GetShopDataVehicle is
            // given.
            ShopDataVehicle shopData = dataController.dataInput.GetShopDataVehicle(DataConfig.HASH_ID_VEHICLE[idCar]);
            for (int i = 0; i < typeShows.Length; i++)
            {
                if (typeShows[i] == USER_DATA_SIMPLE.COIN)
                {
                    // Each row is tested alone against the same coin total, so two rows that each
                    // fit both count, even when the player cannot pay for both.
                    long coin = dataController.UserProfile.GetQuantitySimpleData(USER_DATA_SIMPLE.COIN);
                    basicStateNumerical += CountCoin(shopData.quantityCoinUpgradeArmor, inventory.levelAmor, false, coin);
                    basicStateNumerical += CountCoin(shopData.quantityCoinUpgradeMachineGun, inventory.levelMachineGun, false, coin);
                    basicStateNumerical += CountCoin(shopData.quantityCoinUpgradeExtraGun, inventory.levelExtraGun, true, coin);
                    basicStateNumerical += CountCoin(shopData.quantityCoinUpgradeAdvanceGun, inventory.levelAdvanceGun, true, coin);
                }
                else if (typeShows[i] == USER_DATA_SIMPLE.DIAMOND)
                {
                    long diamond = dataController.UserProfile.GetQuantitySimpleData(USER_DATA_SIMPLE.DIAMOND);
                    // The length check keeps a row with no levels at all from counting its gem
                    // step.
                    if (inventory.levelExtraGun == 0 && shopData.quantityCoinUpgradeExtraGun.Length > 0 && shopData.sideGunUnlockCostGem <= diamond)
                    {
                        basicStateNumerical++;
                    }
                    if (inventory.levelAdvanceGun == 0 && shopData.quantityCoinUpgradeAdvanceGun.Length > 0 && shopData.AdvanceGunUnlockCostGem <= diamond)
                    {
                        basicStateNumerical++;
                    }
                }
            }
        }

        // With no owned selected car, the count sent is 0.
        if (OnChangeStateNotify != null) OnChangeStateNotify(basicStateNumerical);
    }

    private int CountCoin(int[] listPrice, int level, bool isFirstLevelInGem, long coin)
    {
        if (level >= listPrice.Length || (isFirstLevelInGem && level == 0))
        {
            return 0;
        }

        // Example: at level 1 with prices {100, 300} and 250 coins, 300 is more than 250, so the
        // row counts 0.
        return listPrice[level] <= coin ? 1 : 0;
    }
}
