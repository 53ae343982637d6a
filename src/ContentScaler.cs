using UnityEngine;

/// <summary>
/// Shrinks scroll content laid out for the reference resolution so that it fits the width of a
/// narrower screen; wider screens keep the content as it is.
/// </summary>
public class ContentScaler : MonoBehaviour
{
    [SerializeField]
    private Vector2 referenceResolution = new Vector2(1080, 1920);

    public void Init()
    {
        float screenRatio = (float)Screen.width / Screen.height;
        float referenceRatio = referenceResolution.x / referenceResolution.y;
        if (screenRatio >= referenceRatio)
        {
            return;
        }

        transform.localScale = Vector3.one * (screenRatio / referenceRatio);
    }
}
