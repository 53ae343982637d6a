using UnityEngine;

/// <summary>
/// Scenery of a bonus level, taken from the pool when the level starts and updated each frame.
/// </summary>
public class AbsBonus : MonoBehaviour
{
    protected Transform mTrans;
    protected ScenePlayController scenePlayController;

    public virtual void Init(Vector3 posStart)
    {
        scenePlayController = ScenePlayController.instance;
        mTrans = transform;
        mTrans.position = posStart;
    }

    public virtual void UpdateFrame()
    {
    }
}
