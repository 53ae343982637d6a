/*
 * Unity UI panel for the unlimited-energy offer, with price and countdown texts, buy and back
 * buttons, and a Spine mascot. InitConstant has to run first, because it stores the controller and
 * attaches the button listeners. The buy button forwards to the controller's OnClickBuy.
 */
using Sirenix.OdinInspector;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferUnlimitView : MonoBehaviour
{
    [SerializeField] private Text txtTimeRemain;
    [SerializeField] private Text txtContentChatBox;
    [SerializeField] private Text txtOldPrice;
    [SerializeField] private Text txtNewPrice;
    [SerializeField] private Text txtPercentSale;
    [SerializeField] private Text txtContentButtonBuy;
    [SerializeField] private Button btnBuy;
    [SerializeField] private SkeletonGraphic skeletonGraphicMascot;
    [SpineAnimation] public string animFun;
    [SpineAnimation] public string animSad;
    [SerializeField] private Button btnBack;
    [SerializeField] private Transform transfFxHeart;

    private SpecialOffUnlimitController controller;

    public void InitConstant(SpecialOffUnlimitController controller)
    {
        this.controller = controller;
        btnBuy.onClick.AddListener(OnClickBuyButton);
        btnBack.onClick.AddListener(OnClosePanel);
    }

    /// <summary>
    /// Loops the cheerful mascot animation on track 0 each time the panel state is reset.
    /// </summary>
    public void InitState() { skeletonGraphicMascot.AnimationState.SetAnimation(0, animFun, true); }

    /// <summary>
    /// Only plays the sad animation once, with a sound. It does not hide the panel.
    /// </summary>
    void OnClosePanel()
    {
        skeletonGraphicMascot.AnimationState.SetAnimation(0, animSad, false);
        AudioAssistant.Shot("mascot_sad");
    }

    public void ShowCounter(string timeShow) { txtTimeRemain.text = timeShow; }

    public void SetContentChat(string content) { txtContentChatBox.text = content; }

    public void SetContentBuy(string content) { txtContentButtonBuy.text = content; }

    /// <summary>
    /// The heart effect is spawned at transfFxHeart's world position.
    /// </summary>
    public void ShowHeartFx() { DataController.instance.SpawnerHeartFx(transfFxHeart.position); }

    public void SetOldPrice(string oldPrice) { txtOldPrice.text = oldPrice; }

    /// <summary>
    /// The percent text is shown exactly as passed. The caller supplies any formatting.
    /// </summary>
    public void SetOfferNewPrice(string newPrice, string percentOff)
    {
        txtPercentSale.text = percentOff;
        txtNewPrice.text    = newPrice;
    }

    void OnClickBuyButton() { controller.OnClickBuy(); }
}
