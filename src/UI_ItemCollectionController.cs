/*
 * Shows the current mission's collection progress as collected/needed next to the mission icon,
 * and ticks it when the target is reached. InitConstant decides once whether the panel appears.
 * With no active mission (index -1) or no needed amount (-1), it hides the panel and neither
 * builds the viewer nor subscribes, so the other methods work only on the shown path. On the shown
 * path the starting count comes from saved player data, and each OnMissionCollection event
 * replaces the text with the new count.
 */
using UnityEngine;
using System.Text;
using DG.Tweening;

public class UI_ItemCollectionController : AbsSceneGamePlayController, IListenObserver
{
    private UI_ItemCollectionViewer itemCollectionViewer;
    private StringBuilder sbItemCollection;

    private int maxMissionCollection;
    private int currentMissionCollection;
    public override void InitConstant()
    {
        base.InitConstant();
        if ( CheckCanShow())
        {
            SetActivePanel(true);
            itemCollectionViewer = GetComponent<UI_ItemCollectionViewer>();
            itemCollectionViewer.InitConstant(this);
            sbItemCollection = new StringBuilder();

            maxMissionCollection = dataController.GetAmountNeededMissionCollection();
            currentMissionCollection = dataController.UserProfile.dataPlayer.currentMissionAmountCollection;

            // The mission index selects the mission's data, and its itemMission value indexes
            // listIconMissions.
            int index = dataController.UserProfile.dataPlayer.currentIndexMission;
            ShopDataMission shopDataMission = dataController.dataInput.listDataMissions[index];
            Sprite iconMission = dataController.dataResource.listIconMissions[(int)shopDataMission.itemMission];
            SetIcon(iconMission);
            SetTextItemCollect(currentMissionCollection, maxMissionCollection);
            InitListenObserver();
        }
        else
        {
            SetActivePanel(false);
        }
    }

    private bool CheckCanShow ()
    {
        return (dataController.UserProfile.dataPlayer.currentIndexMission != -1 && !IsOutOfMission());
    }

    private bool IsOutOfMission ()
    {
        return (dataController.GetAmountNeededMissionCollection() == -1);
    }

    public void InitListenObserver()
    {
        
        scenePlayController.evenGamePlayManager.OnMissionCollection += OnMissionCollection;
    }

    public void SetIcon(Sprite icon)
    {
        itemCollectionViewer.SetIcon(icon);
    }

    public void SetStateComplete(bool state)
    {
        itemCollectionViewer.StateComplete(state);
    }

    public void SetTextItemCollect (int amountCollect, int maxCollection)
    {
        // One builder is cleared and reused, so each call writes a fresh string such as 3/5
        // instead of appending to the previous one.
        sbItemCollection.Remove(0, sbItemCollection.Length);
        sbItemCollection.AppendFormat("{0}/{1}", amountCollect, maxCollection);
        itemCollectionViewer.SetTextItemCollect(sbItemCollection.ToString());
    }

    private void OnMissionCollection(int value)
    {
        SetTextItemCollect(value, maxMissionCollection);
        // The test is equality, not greater-or-equal: with a target of 5, the tick appears only on
        // the event that carries exactly 5.
        if ( value == maxMissionCollection)
        {
            SetStateComplete(true);
        }
    }
}
