/*
 * On pointer down, the button shrinks by scalePressed, and on pointer up it goes back to the scale
 * read in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Press feedback of a button: it shrinks while held, unless interactable is off.
/// </summary>
public class ButtonTouchHandler : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool interactable = true;
    [SerializeField]
    private float scalePressed = 0.9f;

    private Vector3 scaleNormal = Vector3.one;
    /// <summary>
    /// Pointer up only undoes a press that really shrank the button, so turning interactable off
    /// while it is held still lets it grow back.
    /// </summary>
    private bool isPressed;

    private void Awake()
    {
        // The resting scale is read from the transform, not assumed to be one; for example, a
        // button at 1.2 shrinks to 1.08.
        scaleNormal = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!interactable)
        {
            return;
        }

        isPressed = true;
        transform.localScale = scaleNormal * scalePressed;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isPressed)
        {
            return;
        }

        isPressed = false;
        transform.localScale = scaleNormal;
    }
}
