/*
 * Turns the object about z by speedRotation degrees every frame, so its speed follows the frame
 * rate.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour
{
    public float speedRotation;
    void Update()
    {
        transform.Rotate(new Vector3(0, 0, 1) * speedRotation);
    }
}
