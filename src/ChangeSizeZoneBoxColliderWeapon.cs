using UnityEngine;

/// <summary>
/// Places four collider zones just outside the camera's visible area and repositions them each time
/// the camera reports a size change. They are placed around world x 0 and y 0 as absolute
/// positions, so they do not follow the camera's x. Each zone sits half its collider size plus a
/// 0.2 margin beyond the screen edge.
/// </summary>
public class ChangeSizeZoneBoxColliderWeapon : MonoBehaviour {
	[SerializeField]
	private Transform tranZoneUp;
	[SerializeField]
	private Transform tranZoneDown;
	[SerializeField]
	private Transform tranZoneLeft;
	[SerializeField]
	private Transform tranZoneRight;
	[SerializeField]
	private Transform bg;
	[SerializeField]
	private Camera cam;
	private const float offsize = 0.2f;
	private float distanceFromBgToCam;
	private Vector3 cachePosisionSizeZone = Vector3.zero;

	void Start () {
		cam.GetComponent<CameraController>().ChangeCameraSize += ChangeZoneWeapon;
		// Fixed depth used to work out the visible half-height in perspective mode.
		distanceFromBgToCam = 12.0f;
		// The first placement runs here, so the zones are correct before any zoom happens.
		ChangeZoneWeapon();
	}

	public virtual void ChangeZoneWeapon() {
        // Orthographic example: size 5 and aspect 0.5 give a half-width of 2.5. A top collider 1
        // unit tall then sits at y = 5 + 0.5 + 0.2 = 5.7, and the bottom one at −5.7.
        if (cam.orthographic) {
            float width = cam.orthographicSize * cam.aspect;
            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = cam.orthographicSize + tranZoneUp.GetComponent<BoxCollider2D>().size.y * 0.5f + offsize;
            tranZoneUp.position = cachePosisionSizeZone;
            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = -cachePosisionSizeZone.y;
            tranZoneDown.position = cachePosisionSizeZone;
            cachePosisionSizeZone.x = width + tranZoneRight.GetComponent<BoxCollider2D>().size.x * 0.5f + offsize;
            cachePosisionSizeZone.y = 0;
            tranZoneRight.position = cachePosisionSizeZone;
            cachePosisionSizeZone.x = -cachePosisionSizeZone.x;
            cachePosisionSizeZone.y = 0;
            tranZoneLeft.position = cachePosisionSizeZone;
        } else {
            // The visible half-height at that depth is depth × tan(half the field of view); the
            // half-width is that value times the aspect.
            float heigth = distanceFromBgToCam * Mathf.Tan(cam.fieldOfView * 0.5f * Mathf.Deg2Rad);
            float width = heigth * cam.aspect;
            tranZoneLeft.position = new Vector3(-(width + tranZoneLeft.GetComponent<BoxCollider2D>().size.x * 0.5f + offsize), 0, 0);
            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = heigth + tranZoneUp.GetComponent<BoxCollider2D>().size.y * 0.5f + offsize;
            tranZoneUp.position = cachePosisionSizeZone;
            cachePosisionSizeZone.x = 0;
            cachePosisionSizeZone.y = -cachePosisionSizeZone.y;
            tranZoneDown.position = cachePosisionSizeZone;
            cachePosisionSizeZone.x = width + tranZoneRight.GetComponent<BoxCollider2D>().size.x * 0.5f + offsize;
            cachePosisionSizeZone.y = 0;
            tranZoneRight.position = cachePosisionSizeZone;
            cachePosisionSizeZone.x = -cachePosisionSizeZone.x;
            cachePosisionSizeZone.y = 0;
            tranZoneLeft.position = cachePosisionSizeZone;
        }
	}
}
