/*
 * Builds and updates the row of daily gift items for DailyLoginController. InitConstant clones one
 * DailyItem per gift in list order, so the index the controller passes to each setter is the gift
 * index. Each setter just forwards to that item. A claim click grays the button, stops its image
 * taking clicks and kills its tweens, and only then calls the controller's OnClaimReward.
 * SetUpNotify turns on a panel showing the big sprite of the drone a gift gives.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class DailyLoginViewer : MonoBehaviour
{
    [SerializeField] DailyItem itemElement;
    [SerializeField] Transform transElementParent;
    [SerializeField] Button btnClaim;
    [SerializeField] Text txtClaim;
    [SerializeField] GameObject notify;
    [SerializeField] Image imageReward;
    /// <summary>
    /// Gray applied to the claim label once a reward is claimed.
    /// </summary>
    readonly Color COLOR_TEXT_CLAIM = new Color32(184, 184, 184, 255);
    DailyLoginController controller;
    List<DailyItem> listItemElements = new List<DailyItem>();
    public void InitConstant(DailyLoginController controller)
    {
        this.controller = controller;
        // Each run of InitConstant adds another listener and another full set of items, so it is
        // meant to run once per viewer.
        btnClaim.onClick.AddListener(OnClickClaim);
        for (int i = 0; i < controller.dailyGifts.lsDailyGift.Count; i++)
        {
            DailyItem item = Instantiate(itemElement);
            item.Init(i, controller);
            // Passing false keeps the clone's local layout values under the new parent instead of
            // its world position.
            item.transform.SetParent(transElementParent, false);
            listItemElements.Add(item);
        }
    }
    private void OnClickClaim()
    {
        Image image = btnClaim.GetComponent<Image>();
        image.sprite = DataController.instance.dataResource.spriteButtonGray;
        txtClaim.color = COLOR_TEXT_CLAIM;
        // With its image no longer a raycast target, the button's image stops receiving clicks
        // after the first claim.
        image.raycastTarget = false;
        // Stops any DOTween tweens still running on the button's transform.
        btnClaim.transform.DOKill();
        controller.OnClaimReward();
    }
    public void SetDayCount(int index, int day)
    {
        listItemElements[index].SetDayCount(day);
    }
    public void SetItemNumber(int index, int valueItem)
    {
        listItemElements[index].SetItemNumber(valueItem);
    }
    public void SetItemImage(int index, TypeGift gift)
    {
        listItemElements[index].SetItemImage(gift);
    }
    public void SetHightlight(int index, bool state)
    {
        listItemElements[index].SetHightLight(state);
    }
    public void SetRewarded(int index, bool state)
    {
        listItemElements[index].SetRewarded(state);
    }
    /// <summary>
    /// The controller uses this as the start point of the currency effect.
    /// </summary>
    public Transform GetTransform(int index)
    {
        return listItemElements[index].transform;
    }
    public void SetUpNotify(TypeGift typeGift)
    {
        notify.SetActive(true);
        // Stays null for any non-drone type. In that case the panel still turns on, but
        // imageReward keeps its previous sprite.
        Sprite sprite = null;
        switch (typeGift)
        {
            case TypeGift.DRONE_1:
                // Two lookups: the IdDrone value goes through DataConfig.HASH_ID_DRONE to get the
                // index into listDroneBigSize.
                int idHash = DataConfig.HASH_ID_DRONE[(int)IdDrone.DRONE_NORMAL];
                sprite = DataController.instance.dataResource.listDroneBigSize[idHash];
                break;
            case TypeGift.DRONE_2:
                int idHash1 = DataConfig.HASH_ID_DRONE[(int)IdDrone.DRONE_REPAIR];
                sprite = DataController.instance.dataResource.listDroneBigSize[idHash1];
                break;
            case TypeGift.DRONE_3:
                int idHash2 = DataConfig.HASH_ID_DRONE[(int)IdDrone.DRONE_HOMING];
                sprite = DataController.instance.dataResource.listDroneBigSize[idHash2];
                break;
            case TypeGift.DRONE_4:
                int idHash3 = DataConfig.HASH_ID_DRONE[(int)IdDrone.DRONE_SHIELD];
                sprite = DataController.instance.dataResource.listDroneBigSize[idHash3];
                break;
            case TypeGift.DRONE_5:
                int idHash4 = DataConfig.HASH_ID_DRONE[(int)IdDrone.DRONE_LAZER];
                sprite = DataController.instance.dataResource.listDroneBigSize[idHash4];
                break;
            case TypeGift.DRONE_6:
                int idHash5 = DataConfig.HASH_ID_DRONE[(int)IdDrone.DRONE_SAW];
                sprite = DataController.instance.dataResource.listDroneBigSize[idHash5];
                break;
        }
        if(sprite != null)
        {
            imageReward.sprite = sprite;
        }
    }
}
