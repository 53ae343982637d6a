/*
 * Base cell for one garage item. InitConstant stores the item's index and the GarageController and
 * routes the upgrade and choose buttons to virtual handlers that do nothing here, so subclasses
 * supply the behaviour. SetStateUnlocked shows the equip image for owned items and the upgrade
 * button for locked ones. SetBeChoose toggles the highlight, the equip sprite and the localized
 * equip or equipped label.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseCustomizeTabElement : MonoBehaviour
{
    [SerializeField] Image imgIcon;
    [SerializeField] Image imgEquip;
    [SerializeField] Sprite sprEquip;
    [SerializeField] Sprite sprEquipped;
    [SerializeField] Button btnUpgrade;
    [SerializeField] Button btnChoose;
    [SerializeField] GameObject objBeChoose;
    [SerializeField] Text txtPrice;
    [SerializeField] Text txtEquip;

    protected int index;
    protected GarageController controller;

    public void InitConstant(int index, GarageController controller)
    {
        this.index = index;
        this.controller = controller;
        // Listeners accumulate, so InitConstant should run once per cell.
        btnUpgrade.onClick.AddListener(OnClickUpgrade);
        btnChoose.onClick.AddListener(OnClickChoose);
    }


    public void SetIcon(Sprite icon)
    {
        imgIcon.sprite = icon;
        // Resizes the icon to the sprite's own pixel size, so icons of different sizes keep their
        // proportions.
        imgIcon.SetNativeSize();
    }

    public void SetPrice(string price)
    {
        txtPrice.text = price;
    }

    public void SetStateUnlocked(bool isUnlocked)
    {
        imgEquip.gameObject.SetActive(isUnlocked);
        btnUpgrade.gameObject.SetActive(!isUnlocked);
    }

    public void SetBeChoose(bool isChoosed)
    {
        objBeChoose.SetActive(isChoosed);
        imgEquip.sprite = (isChoosed) ? sprEquipped : sprEquip;
        // The chosen item shows the equipped label and the others show the equip label, both
        // looked up through Localization.
        txtEquip.text = (!isChoosed) ? Localization.Get(KeyLocalizationConfig.shop_car_btn_equip.ToString()) : Localization.Get(KeyLocalizationConfig.shop_car_btn_equiped.ToString());
    }

    protected virtual void OnClickChoose()
    {

    }

    protected virtual void OnClickUpgrade()
    {

    }
}
