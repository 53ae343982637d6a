using UnityEngine;

/// <summary>
/// Scene root with the Android Back key (Escape): it closes the pop-up shown last, and only with
/// no pop-up shown goes to OnBaseBack.
/// </summary>
public abstract class BaseScene : MonoBehaviour
{
    protected virtual void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }

        if (BackObj.HandleBackKey())
        {
            return;
        }

        OnBaseBack();
    }

    protected virtual void OnBaseBack()
    {
    }
}
