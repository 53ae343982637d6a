using UnityEngine;

/// <summary>
/// Edge of the area the ship may drive in. Init puts the marker at its viewport point of the
/// zoomed-in camera view, moved inward by inset; (0, 0.5) is the left edge, (0.5, 1) the top.
/// </summary>
public class DetectPositionSide : MonoBehaviour
{
    [SerializeField] private Vector2 viewportPoint = new Vector2(0.5f, 0.5f);
    [SerializeField] private float inset = 0.5f;

    public void Init()
    {
        ScenePlayController scenePlayController = ScenePlayController.instance;
        Camera cam = scenePlayController.cameraFollow;
        float halfHeight = scenePlayController.cameraController.sizeCamZoomIn;
        float halfWidth = halfHeight * cam.aspect;

        Vector3 position;
        position.x = (viewportPoint.x * 2f - 1f) * (halfWidth - inset);
        position.y = cam.transform.position.y + (viewportPoint.y * 2f - 1f) * (halfHeight - inset);
        position.z = 0;
        transform.position = position;
    }
}
