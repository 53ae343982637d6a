using UnityEngine;

/// <summary>
/// One cloud of a bonus level: it drifts from start toward end at speedScroll and jumps back once it
/// has gone howFarToGo, so it loops inside its own band.
/// </summary>
public class ScrollItem : MonoBehaviour
{
    [SerializeField]
    private float speedScroll = 5f;

    private Transform mTrans;
    private Vector3 direction;
    private float howFarToGo;
    private float distanceMoved;
    private Vector3 tempPos;

    public void Init(Vector3 posStart, Vector3 posEnd, float howFarToGo)
    {
        mTrans = transform;
        direction = posEnd - posStart;
        direction.z = 0;
        direction = direction.normalized;
        this.howFarToGo = howFarToGo;
        distanceMoved = 0;
    }

    public void Move()
    {
        float step = speedScroll * Time.deltaTime;
        distanceMoved += step;
        tempPos = mTrans.position + direction * step;
        if (distanceMoved >= howFarToGo)
        {
            tempPos -= direction * distanceMoved;
            distanceMoved = 0;
        }
        mTrans.position = tempPos;
    }

    public void ZoomIn(float z)
    {
        SetDepth(z);
    }

    public void ZoomOut(float z)
    {
        SetDepth(z);
    }

    private void SetDepth(float z)
    {
        tempPos = mTrans.position;
        tempPos.z = z;
        mTrans.position = tempPos;
    }
}
