/*
 * Inventory item type for gun sets that adds nothing to AbsItemInventory.
 */
using UnityEngine;

public class GunSetInventory : AbsItemInventory
{
    
}
