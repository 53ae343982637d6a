/*
 * Shows a user-data value as text, read from the profile's string form of the configured type.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleDataShowString : SimpleDataUIShow
{
    Text txtShow;

    public override void Init(DataController dataController)
    {
        // Fetched before base.Init, because base.Init refreshes at once; otherwise the first
        // refresh would skip the still-null text.
        txtShow = GetComponent<Text>();
        base.Init(dataController);
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        // The update event fires for every data type, so other types are ignored.
        if (this.typeShow != typeShow) return;

        var stringShow = dataController.UserProfile.GetSimpleDataString(typeShow);
        if(txtShow != null)
        {
            txtShow.text = stringShow;
        }
    }
}
