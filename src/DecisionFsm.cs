/*
 * Base for FSM decisions; subclasses return true or false for the given state controller.
 */
using UnityEngine;

public abstract class DecisionFsm : MonoBehaviour
{
    public abstract bool Decide(StateControllerFsm controller);
}
