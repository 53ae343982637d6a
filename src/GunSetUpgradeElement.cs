/// <summary>
/// Customize-tab element for gun sets: choosing selects the set through the controller, while
/// upgrading buys the set and then selects it.
/// </summary>
public class GunSetUpgradeElement : BaseCustomizeTabElement
{
    protected override void OnClickChoose()
    {
        base.OnClickChoose();
        controller.ChooseGunSet(index);
    }

   

    protected override void OnClickUpgrade()
    {
        base.OnClickUpgrade();
        controller.BuyGunSet(index);
        controller.ChooseGunSet(index);
    }

}
