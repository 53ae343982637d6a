/*
 * Holds the collection counter text, the mission icon and the completion tick.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_ItemCollectionViewer : MonoBehaviour
{
    [SerializeField]
    private Text txtItemCollect;
    [SerializeField]
    private Image iItemCollect;
    [SerializeField]
    private Image tickItemCompleted;

    private UI_ItemCollectionController itemCollectionController;

    public void InitConstant(UI_ItemCollectionController itemCollectionController)
    {
        this.itemCollectionController = itemCollectionController;
    }

    public void SetTextItemCollect(string amountCollect)
    {
        txtItemCollect.text = amountCollect;
    }

    public void SetIcon (Sprite icon)
    {
        iItemCollect.sprite = icon;
        // The image takes its native size first and then a 0.6 scale, so a 100 by 80 sprite ends
        // up at 60 by 48.
        iItemCollect.SetNativeSize();
        iItemCollect.transform.localScale = Vector3.one * 0.6f;
    }

    public void StateComplete(bool state )
    {
        // Only the tick image's enabled flag changes; the text and the icon stay as they are.
        tickItemCompleted.enabled = state;
    }
}
