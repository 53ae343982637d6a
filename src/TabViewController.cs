/*
 * Every tab click and each OPEN_SHOP event go through ChangeTab, which scrolls the main screens to
 * that page and disables only that tab's button. It also hides the shop mascot on the shop tab and
 * reports the index to EventMainMenuManager. InitConstant must run first, because ChangeTab reads
 * the menu controller it stores. OnDestroy removes the listener with the same delegate instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bottom tab bar: listButtonTab[i] shows listMainScreenController[i] by scrolling the main
/// screens to page i and raising delegateChangeTabIndex. The shop tab also opens on OPEN_SHOP.
/// </summary>
public class TabViewController : MonoBehaviour
{
    [SerializeField]
    private Button[] listButtonTab;
    [SerializeField]
    private ScrollRect mainScrollRect;
    [SerializeField]
    private GameObject objMascotShop;

    private UISceneMenuController menuController;
    private Action<object> onOpenShop;

    public void InitConstant(UISceneMenuController menuController)
    {
        this.menuController = menuController;

        for (int i = 0; i < listButtonTab.Length; i++)
        {
            // A copy is made on each pass because every lambda would otherwise share the loop
            // variable and open tab Length.
            int index = i;
            listButtonTab[i].onClick.AddListener(() => OnClickTab(index));
        }

        onOpenShop = (param) => ChangeTab((int)TabIndex.GEM_SHOP);
        this.RegisterListener(EventID.OPEN_SHOP, onOpenShop);

        objMascotShop.SetActive(false);
        ChangeTab((int)TabIndex.LOBBY);
    }

    private void OnDestroy()
    {
        if (onOpenShop != null)
        {
            this.RemoveListener(EventID.OPEN_SHOP, onOpenShop);
        }
    }

    public void ShowMascotShop()
    {
        objMascotShop.SetActive(true);
    }

    public void GoToLobby()
    {
        ChangeTab((int)TabIndex.LOBBY);
    }

    private void OnClickTab(int index)
    {
        AudioAssistant.Shot("UI_setting_profile");
        ChangeTab(index);
    }

    private void ChangeTab(int index)
    {
        int numberPage = menuController.listMainScreenController.Length;
        // Pages are spread evenly from 0 to 1: with 4 pages, index 2 gives 2/3. A single page
        // gives 0, which avoids dividing by zero.
        mainScrollRect.horizontalNormalizedPosition = numberPage > 1 ? (float)index / (numberPage - 1) : 0;

        for (int i = 0; i < listButtonTab.Length; i++)
        {
            listButtonTab[i].interactable = i != index;
        }

        if (index == (int)TabIndex.GEM_SHOP)
        {
            objMascotShop.SetActive(false);
        }

        EventMainMenuManager.instance.OnChangeTabIndex(index);
    }
}
