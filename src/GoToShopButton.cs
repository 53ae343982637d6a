/*
 * Wires a button that asks the main menu to open the gem shop, and makes it non-interactable while
 * the gem shop tab is the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoToShopButton : MonoBehaviour
{
    [SerializeField] private Button btnGotoShop;

    public void Init()
    {
        btnGotoShop.onClick.AddListener(OnClickGoToShop);
        EventMainMenuManager.instance.delegateChangeTabIndex += SetStateButton;
    }

    public void SetStateButton(int index)
    {
        btnGotoShop.interactable = !(index == (int)TabIndex.GEM_SHOP);
    }

    private void OnClickGoToShop()
    {
        EventMainMenuManager.instance.OnGoToShop();
    }
}
