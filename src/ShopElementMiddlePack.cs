/*
 * Drives one middle-pack entry in the gem shop, showing its avatar, amount and price. Clicks on
 * buy go to the controller with the entry's index. The price shows loading text until InitPrice is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopElementMiddlePack : MonoBehaviour
{
    [SerializeField]
    Image imgAvatar;

    [SerializeField]
    Text txtAmount;

    [SerializeField]
    Text txtPriceTMP;

    [SerializeField]
    Button btnBuy;

    GemShopController controller;
    int index;

    public void InitConstant(int index, GemShopController controller, Sprite avatar)
    {
        this.index = index;
        imgAvatar.sprite = avatar;
        this.controller = controller;
        // Each InitConstant call adds a further listener to the buy button.
        btnBuy.onClick.AddListener(OnClickBuy);
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
    }

    public void SetAmountReceive(string amount)
    {
        txtAmount.text = amount;
    }

    public void SetStateActive(bool isActive)
    {
        this.gameObject.SetActive(isActive);
    }

    public void InitPrice(string Price)
    {
        txtPriceTMP.text = Price;
    }

    void OnClickBuy()
    {
        // Sends the stored index back so the controller can find the pack.
        controller.OnClickBuyMiddle(index);
    }
}
