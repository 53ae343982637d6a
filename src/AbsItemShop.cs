/*
 * Shop item asset with gold and diamond prices. nameItem looks up its localized text on every read
 * and ignores assignments.
 */
using UnityEngine;

public class AbsItemShop : ScriptableObject
{
    public int id;
    public KeyLocalizationConfig keyLocalizationName;
    public int priceGold;
    public int priceDiamond;
    public string nameItem { get => Localization.Get(keyLocalizationName.ToString()); private set { } }
}
