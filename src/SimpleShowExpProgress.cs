/*
 * Fills a progress image with the player's experience toward the next level.
 */
using UnityEngine;

public class SimpleShowExpProgress : SimpleDataUIShow
{
    UnityEngine.UI.Image imgProgress;

    public override void Init(DataController dataController)
    {
        imgProgress = GetComponent<UnityEngine.UI.Image>();
        // typeShow is forced to EXP before base.Init, so the first refresh and the event filter
        // use EXP whatever the inspector says.
        this.typeShow = USER_DATA_SIMPLE.EXP;
        base.Init(dataController);
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        if (this.typeShow != typeShow) return;

        int currentValue = (int)dataController.UserProfile.GetQuantitySimpleData(USER_DATA_SIMPLE.EXP);
        int maxValue = dataController.GetExpRequireToLevelUp();

        if (imgProgress != null)
        {
            // With 30 experience and 120 required, the fill is 0.25.
            imgProgress.fillAmount = (float)currentValue / (float)maxValue;
        }
    }
}
