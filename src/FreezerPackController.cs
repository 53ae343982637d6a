/*
 * Shop entry for the freezer pack. InitConstant routes the Buy button to the GemShopController and
 * shows a localized loading label until InitPrice replaces it with the real price. InitState hides
 * the whole panel once the player data shows the timed Voyager pack was bought.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class FreezerPackController : MonoBehaviour
{
    [SerializeField]
    private Image imgAvatar;
    [SerializeField]
    private TMPro.TextMeshProUGUI txtPriceTMP;      // Giá Nút Buy
    [SerializeField]
    private Button btnBuy;      // Nút Buy

    [SerializeField]
    private Text txtTittlePack;      // Tiêu đề của Voyager Pack
    [SerializeField]
    private Text txtAmount;
    [SerializeField]
    private Text txtDescription;    // Mô tả của Voyager Pack

    [SerializeField]
    private GameObject objTimeCount;
    [SerializeField]
    private Text txtCoolDown;   // Số thời gian của đếm thời gian

    [SerializeField]
    private Image imgReward;
    [SerializeField]
    private GameObject objOneTimeOffer;
    [SerializeField]
    private GameObject objCoinReward;
    [SerializeField]
    private Text txtAmountCoinReward;

    private GemShopController controller;

    public void InitConstant(GemShopController controller)
    {
        this.controller = controller;
        // Default text
        btnBuy.onClick.AddListener(OnClickBuy);
        txtPriceTMP.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
    }

    private void SetCountDown(System.TimeSpan timeSpan)
    {
        // Uses total hours, so spans over a day keep counting up: 1 day 2 h 3 min 4 s shows as
        // 26:03:04.
        string cooldown = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        txtCoolDown.text = cooldown;
    }

    public void InitState()
    {
        if (DataController.instance.UserProfile.dataPlayer.isBoughtTimeVoyagerPack)
        {
            // Only deactivates a panel that is active; once bought, the method returns without
            // further setup.
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            return;
        }
    }

    public void InitPrice(string Price)
    {
        txtPriceTMP.text = Price;
    }

    private void OnClickBuy()
    {
        controller.OnClickBuyFreezePack();
    }
}
