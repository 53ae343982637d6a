/*
 * Every frame, sets the object's x and z to zero and keeps only its y position.
 */
using UnityEngine;

public class hexa_arrow : MonoBehaviour {
    void Update () {
        transform.position = new Vector3(0, transform.position.y, 0);
	}
	}
