/*
 * Inventory item that adds only a public integer level to AbsItemInventory.
 */
using UnityEngine;

public class PickupInventory : AbsItemInventory
{
    public int level;
}
