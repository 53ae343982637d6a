/*
 * Drives one mini-pack entry in the gem shop. It shows the avatar, amount and price, and remembers
 * the gift type. On click, diamond entries raise a reward-video event and every other type goes to
 * the controller as a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopElementMiniPack : MonoBehaviour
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
    TypeGift typeGift;

    public void InitConstant(int index, GemShopController controller, Sprite avatar, TypeGift typeGift)
    {
        this.index = index;
        // Stored so OnClickBuy can choose between the video path and the purchase path.
        this.typeGift = typeGift;
        imgAvatar.sprite = avatar;
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuy);
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        System.Console.Write("InitConstant index = " + index + " typeGift = " + typeGift);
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
        // Diamond entries never reach the controller's buy method; they only dispatch
        // ShowRewardVideo with value 0.
        if (typeGift == TypeGift.DIAMOND)
        {
            EventManager.Instance.DispathEvent(new EventInfo(EventType.ShowRewardVideo, 0));
        }
        else
        {
            controller.OnClickBuyMini(index);
        }
    }
}
