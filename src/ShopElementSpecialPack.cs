/*
 * Drives one special-pack entry in the gem shop: background, reward image, one-time-offer badge,
 * title, description, amount, coin bonus and sale state. The sale state hooks the entry into the
 * main menu's special timer so the countdown text updates on each tick. SetActiveStateSale and
 * SetDeactiveStateSale must be paired, because the first subscribes to that timer and the second
 * unsubscribes. Clicks on buy go to the controller with the entry's index.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ShopElementSpecialPack : MonoBehaviour
{
    [SerializeField]
    Image imgAvatar;

    [SerializeField] TextMeshProUGUI txtPriceTMP;

    [SerializeField]
    Button btnBuy;

    [SerializeField]
    Text txtTittlePack;

    [SerializeField]
    Text txtAmount;

    [SerializeField]
    Text txtDescription;

    [SerializeField]
    GameObject objTimeCount;

    [SerializeField]
    Text txtCoolDown;

    [SerializeField]
    GameObject objSale;

    [SerializeField]
    Text txtSale;

    [SerializeField]
    Image imgReward;

    [SerializeField]
    GameObject objOneTimeOffer;

    [SerializeField]
    GameObject objCoinReward;

    [SerializeField]
    Text txtAmountCoinReward;

    GemShopController controller;
    int index;

    public void InitConstant(int index, GemShopController controller, Sprite BG, Sprite sprReward, string tittleName, string des, KeyLocalizationConfig keyTitleName, KeyLocalizationConfig keyDes, bool isOneTimeOffer)
    {
        this.index = index;
        imgAvatar.sprite = BG;
        imgReward.sprite = sprReward;
        objOneTimeOffer.SetActive(isOneTimeOffer);
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        // Title and description are optional on the prefab, so each is set only when its reference
        // is assigned.
        if (txtTittlePack != null)
        {
            txtTittlePack.text = tittleName;
            txtTittlePack.GetComponent<UILocalize>().key = keyTitleName.ToString();
        }
        if (txtDescription != null)
        {
            txtDescription.text = des;
            txtDescription.GetComponent<UILocalize>().key = keyDes.ToString();
        }
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuy);
    }

    public void SetActiveStateSale(string percentSale)
    {
        objTimeCount.SetActive(true);
        objSale.SetActive(true);
        txtSale.text = percentSale;
        // Each call adds another subscription, so a second call without SetDeactiveStateSale in
        // between runs SetCountDown twice per tick.
        EventMainMenuManager.instance.delegateOnSpecialTimeChange += SetCountDown;
    }

    void SetCountDown(System.TimeSpan timeSpan)
    {
        // Hours come from TotalHours, so they do not wrap at a day: 1 day 2 h 5 m 9 s shows as
        // 26:05:09.
        string value = string.Format("{0:00}:{1:00}:{2:00}", ((int)timeSpan.TotalHours), timeSpan.Minutes, timeSpan.Seconds);
        txtCoolDown.text = value;
    }

    public void SetDeactiveStateSale()
    {
        objTimeCount.SetActive(false);
        objSale.SetActive(false);
        // Detaches the countdown so this entry stops receiving timer ticks.
        EventMainMenuManager.instance.delegateOnSpecialTimeChange -= SetCountDown;
    }


    public void SetAmountReceive(string amount, bool isHaveBonus, string amountBonus)
    {
        txtAmount.text = amount;
        objCoinReward.SetActive(isHaveBonus);
        // The bonus text is left untouched when there is no bonus, since its object is hidden.
        if (isHaveBonus)
        {
            txtAmountCoinReward.text = amountBonus;
        }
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
        controller.OnClickBuySpecial(index);
    }
}
