using UnityEngine;

/// <summary>
/// One state of a StateControllerFsm. The controller calls StartState on entry, UpdateState each
/// frame while current, and EndState on leaving.
/// </summary>
public abstract class StateFsm : MonoBehaviour
{
    protected bool isInit;
    public bool isStartState;

    public virtual void Init(StateControllerFsm stateController)
    {
        isInit = true;
    }

    public virtual void StartState()
    {
        isStartState = true;
    }

    public virtual void UpdateState()
    {
    }

    public virtual void EndState()
    {
        isStartState = false;
    }
}
