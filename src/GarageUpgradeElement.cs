using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One upgrade row of the garage; its index is the row of GarageController.UpgradeItem. A row at
/// its top level shows the max mark instead of the price, and its button does nothing.
/// </summary>
public class GarageUpgradeElement : MonoBehaviour
{
    public Button btnUpgrade;
    [SerializeField]
    private Text txtPrice;
    [SerializeField]
    private Text txtStatus;
    [SerializeField]
    private GameObject objMax;
    [SerializeField]
    private CanvasGroup canvasNotify;

    private int index;
    private GarageController controller;

    /// <summary>
    /// Call once. Each call adds another listener to the button.
    /// </summary>
    public void InitConstant(int index, GarageController controller)
    {
        this.index = index;
        this.controller = controller;
        btnUpgrade.onClick.AddListener(OnClickUpgrade);
    }

    public void InitState(bool canUpgrade, string price, string status)
    {
        btnUpgrade.interactable = canUpgrade;
        txtPrice.gameObject.SetActive(canUpgrade);
        txtPrice.text = price;
        txtStatus.text = status;
        objMax.SetActive(!canUpgrade);
    }

    public void InitStateEnough(bool isEnough)
    {
        canvasNotify.alpha = isEnough ? 1 : 0;
    }

    private void OnClickUpgrade()
    {
        controller.UpgradeItem(index);
    }
}
