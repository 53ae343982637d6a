/*
 * Shows a user-data value and its maximum as "value/max", for example 3/10. The value is refreshed
 * when either the shown type or the maximum type changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleDataUIShowWithMax : SimpleDataUIShow
{
    Text txtShowValue;
    [SerializeField]
    USER_DATA_SIMPLE typeMax;

    public override void Init(DataController dataController)
    {
        // Must exist before base.Init, whose first refresh writes the text.
        txtShowValue = GetComponent<Text>();
        base.Init(dataController);
    }

    protected override void UpdateData(USER_DATA_SIMPLE typeShow)
    {
        base.UpdateData(typeShow);
        // Reacts to changes of either the shown type or the maximum type, since both appear in the
        // text.
        if (this.typeShow != typeShow && typeMax != typeShow) return;

        //Unlimited fuel
        if (this.typeShow == USER_DATA_SIMPLE.FUEL && dataController.UserProfile.dataPlayer.isUnlimitedEnergy)
        {
            if (txtShowValue != null)
            {
                txtShowValue.text = "∞";
            }
            return;
        }

        long valueQuantity = dataController.UserProfile.GetQuantitySimpleData(this.typeShow);
        long valueMaxShow = dataController.UserProfile.GetQuantitySimpleData(typeMax);

        if (txtShowValue != null)
        {
            txtShowValue.text = string.Format("{0}/{1}", valueQuantity, valueMaxShow);
        }
    }
}
