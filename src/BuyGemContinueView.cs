/*
 * Connects the continue-offer screen's widgets to its controller: it shows the gem amount and the
 * price as text, and sends Buy button clicks to the controller's OnBuyPack.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyGemContinueView : MonoBehaviour {
    [SerializeField]
    private Text txtGemReceived;
    [SerializeField]
    private Text txtPrice;
    [SerializeField]
    private Button btnClickBuy;

    private BuyGemContinueController controller;

    /// <summary>
    /// Run this once before the first click, since the controller stays null until then; each call
    /// adds another click listener.
    /// </summary>
    public void InitConstant(BuyGemContinueController controller) {
        btnClickBuy.onClick.AddListener(OnClickBuy);
        this.controller = controller;
    }

    public void SetGemReceived(string gemReceived) {
        txtGemReceived.text = gemReceived;
    }

    public void SetPrice(string price) {
        txtPrice.text = price;
    }

    private void OnClickBuy() {
        controller.OnBuyPack();
    }
}
