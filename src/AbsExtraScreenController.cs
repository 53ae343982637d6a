/*
 * Panel that sets its Canvas sortingOrder to 5 when a Canvas is present and, on every disable,
 * notifies EventGlobalManager before running the OnScreenDisable hook.
 */
using UnityEngine;

public class AbsExtraScreenController : AbsController
{
    private Canvas thisCanvas;

    public override void InitConstant()
    {
        base.InitConstant();
        
        thisCanvas = GetComponent<Canvas>();
        if (thisCanvas != null)
        {
            thisCanvas.sortingOrder = 5;
        }
    }

    private void OnDisable()
    {
        EventGlobalManager.Instance.OnExtraScreenClose();
        OnScreenDisable();
    }

    public virtual void OnScreenDisable()
    {

    }
}
