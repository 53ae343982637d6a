/*
 * Builds one reward slot per reward entry by cloning a template element under a parent. The
 * controller then sets each slot's icon, amount or text by index and reads its image transform.
 * Slot indexes follow creation order, which matches the controller's reward enumeration.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using RewardAds;

public class UI_VideoRewardView : MonoBehaviour
{
    [SerializeField]
    private RewardAds.RewardElement rewardElement;
    [SerializeField]
    private Transform transElementParent;
    [SerializeField]
    private Text txtDescription;

    private List<RewardAds.RewardElement> listRewardElements = new List<RewardAds.RewardElement>();

    public void InitConstant(int numberEnement, UI_VideoRewardController controller)
    {
        // Appends the clones to the list without clearing it, so slot i is the i-th clone created.
        for (int i = 0; i < numberEnement; i++)
        {
            RewardAds.RewardElement clone = Instantiate(rewardElement);
            clone.InitConstant(i, controller);
            // With worldPositionStays false, the clone takes its local layout under the parent
            // instead of keeping its world placement.
            clone.transform.SetParent(transElementParent, false );
            listRewardElements.Add(clone);
        }
    }

    public void SetDecription (string desciption)
    {
        // Turns each two-character backslash-n sequence in the data text into a real line break.
        txtDescription.text = desciption.Replace(@"\n", "\n");
    }

    public void SetIcon( int index ,  Sprite sprIcon )
    {
        listRewardElements[index].SetIcon(sprIcon);
    }

    public void SetValue(int index , int value )
    {
        listRewardElements[index].SetAmount(value );
    }

    public void SetValue(int index, string value)
    {
        listRewardElements[index].SetValueString(value);
    }

    public Transform GetTransform (int index )
    {
        // OnResultFinish uses this as the starting point of the currency effect.
        return listRewardElements[index].GetTransformImage();
    }
}
