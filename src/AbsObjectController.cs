/*
 * Base for pooled scene objects. InitFisrt runs once to store the pool id, the pool manager and
 * cached references, and Init places the object on each reuse. Deactivating the object returns its
 * GameObject to the pool entry for its id and removes it from the scene's object list. Because of
 * this, InitFisrt must have run before the first deactivation.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbsObjectController : MonoBehaviour
{
    [HideInInspector]
    public int id;
    protected ObjectPoolManager poolManage;
    protected ScenePlayController scenePlayController;
    [HideInInspector]
    public Transform mTrans;
    public GameObject mObj { get; set; }

    protected virtual void OnDisable()
    {
        poolManage.dicPoolGameObj[id].Store(gameObject);
        scenePlayController.listObjectController.Remove(this);
    }

    public virtual void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        this.id = id;
        this.poolManage = poolManage;
        scenePlayController = ScenePlayController.instance;
        mObj = gameObject;
        mTrans = transform;
    }

    public virtual void Init(Vector3 posStart)
    {
        mTrans.position = posStart;
    }

    public virtual void UpdateFrame()
    {

    }

}
