/*
 * Moves the floor rect last or first among its siblings, so it draws above or beneath them.
 */
using UnityEngine;

public class UIGateScript : MonoBehaviour
{

    [SerializeField]
    private RectTransform recFloor;

    public void SetFloorToLastIndex ()
    {
        recFloor.SetAsLastSibling();
    }

    public void SetFloorToFisrtIndex()
    {
        recFloor.SetAsFirstSibling();
    }
}
