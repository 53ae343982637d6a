/*
 * Tracks an item id and its count. AddItem adds the given amount, so a negative amount lowers the
 * count.
 */
using UnityEngine;

public class AbsItemInventory
{
    public int id;
    public int quantity;

    public void AddItem(int inputQuantity)
    {
        quantity += inputQuantity;
    }
}
