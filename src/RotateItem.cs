/*
 * Spins an object about the z axis at speedRotate degrees per second; Init picks one of the two
 * directions at random and must run before Rotate.
 */
using UnityEngine;

public class RotateItem : MonoBehaviour
{
    Vector3 tempRotate;
    public float speedRotate = 100;
    Transform mTrans;

    public virtual void Init()
    {
        mTrans = gameObject.transform;
        tempRotate = Random.Range(0, 2) != 0 ? Vector3.back : Vector3.forward;
    }

    public virtual void Rotate()
    {
        mTrans.Rotate(tempRotate * Time.deltaTime * speedRotate);
    }
}
