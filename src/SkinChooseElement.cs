/// <summary>
/// One skin tile of the garage: its buy button unlocks the skin with gems, and choosing an
/// unlocked skin equips it.
/// </summary>
public class SkinChooseElement : BaseCustomizeTabElement
{
    public void SetActive(bool isActive)
    {
        gameObject.SetActive(isActive);
    }

    protected override void OnClickChoose()
    {
        base.OnClickChoose();
        controller.ChooseSkin(index);
    }

    protected override void OnClickUpgrade()
    {
        base.OnClickUpgrade();
        controller.BuySkin(index);
    }
}
