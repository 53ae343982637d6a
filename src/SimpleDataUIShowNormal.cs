/*
 * Shows a user-data quantity as text, shortened through Utils.RoundBigNumber.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleDataUIShowNormal : SimpleDataUIShow
{
    Text txtShowValue;

    public override void Init(DataController dataController)
    {
        // Looked up before base.Init so the immediate first refresh can write to it.
        txtShowValue = GetComponent<Text>();
        base.Init(dataController);
    }
    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        if (this.typeShow != typeShow) return;

        if (txtShowValue != null)
        {
            txtShowValue.text = Utils.RoundBigNumber(dataController.UserProfile.GetQuantitySimpleData(typeShow));
        }
    }
}
