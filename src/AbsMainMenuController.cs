/// <summary>
/// Base menu controller whose UpdateState does nothing unless a subclass overrides it.
/// </summary>
public class AbsMainMenuController : AbsController
{
    public virtual void UpdateState() {
    }
}
