/*
 * Drives one big-pack entry in the gem shop. It shows the background, title, description and
 * purchase limit, and sends clicks on buy to the controller with the entry's index. The price
 * shows the localized loading text until InitPrice supplies the real one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopElementBigPack : MonoBehaviour
{
    [SerializeField]
    Image imgBackgound;

    [SerializeField]
    Text txtPriceTMP;

    [SerializeField]
    Button btnBuy;

    [SerializeField]
    Text txtTittlePack;

    [SerializeField]
    Text txtDescription;

    [SerializeField]
    Text txtLimitAmount;

    [SerializeField]
    GameObject objLimitAmount;

    GemShopController controller;
    int index;

    /// <summary>
    /// Each call adds another click listener, so calling it twice makes one click call the
    /// controller twice.
    /// </summary>
    public void InitConstant(int index, GemShopController controller, Sprite sprBG, string tittleName, string des, KeyLocalizationConfig keyTitleName, KeyLocalizationConfig keyDes)
    {
        this.index = index;
        imgBackgound.sprite = sprBG;
        txtTittlePack.text = tittleName;
        txtDescription.text = des;
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        // Setting the UILocalize key lets the text be localized again from the key.
        txtTittlePack.GetComponent<UILocalize>().key = keyTitleName.ToString();
        txtDescription.GetComponent<UILocalize>().key = keyDes.ToString();
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuy);
    }

    public void SetLimitAmount(bool isHaveLimit, string value)
    {
        // The limit badge is hidden when there is no limit, but the text is still assigned.
        objLimitAmount.SetActive(isHaveLimit);
        txtLimitAmount.text = value;
    }

    public void SetStateActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }

    public void InitPrice(string Price)
    {
        System.Console.Write("Price = " + Price);
        txtPriceTMP.text = Price;
    }

    void OnClickBuy()
    {
        // The index given to InitConstant tells the controller which big pack was chosen.
        controller.OnClickBuyBigPack(index);
    }
}
