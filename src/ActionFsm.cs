/*
 * A single action that a state controller runs through Act.
 */
using UnityEngine;

public abstract class ActionFsm : MonoBehaviour
{
    public abstract void Act(StateControllerFsm controller);
}
