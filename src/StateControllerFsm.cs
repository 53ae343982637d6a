using UnityEngine;

/// <summary>
/// Owner of a set of StateFsm states; only currentState is updated.
/// </summary>
public abstract class StateControllerFsm : MonoBehaviour
{
    public StateFsm currentState;
    protected bool isInit;

    public virtual void Init()
    {
    }

    public virtual void UpdateState()
    {
    }

    /// <summary>
    /// Ends the current state, if any, and starts the next one.
    /// </summary>
    public virtual void ChangeState(StateFsm nextState)
    {
        if (currentState != null)
        {
            currentState.EndState();
        }
        currentState = nextState;
        currentState.StartState();
    }
}
