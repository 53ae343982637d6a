/*
 * Stores a vehicle's armor level, three base gun levels, chosen skin index, per-skin unlock flags
 * sized by the constructor, and its advance gun set; the level properties return the base fields
 * as they are.
 */
using UnityEngine;

public class VehicleInventory : AbsItemInventory {
    public int levelAmor;
    public int baseLevelMachineGun;
    public int baseLevelSideGun;
    public int baseLevelAdvanceGun;
    public int currentSkin;
    public bool[] listStateUnlockSkin;
    public IndexGunSet indexGunAdvance;

    public VehicleInventory(int amountSkin) {
        listStateUnlockSkin = new bool[amountSkin];
    }

    public int levelMachineGun {
        get { return baseLevelMachineGun; }
    }

    public int levelExtraGun {
        get { return baseLevelSideGun; }
    }

    public int levelAdvanceGun {
        get { return baseLevelAdvanceGun; }
    }
}
