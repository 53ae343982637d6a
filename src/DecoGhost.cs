/*
 * Decoration that plays a ghost animation and hides itself four seconds after Init.
 */
using UnityEngine;

public class DecoGhost : AbsDecorateController
{
    [SerializeField] Animation animGhost;
    Vector3 tempPos;
    public override void Init(ScenePlayController scenePlayController, Vector3 v3PosSpawn)
    {
        CoroutineUtil.After(this, 4f, () => { gameObject.SetActive(false); });
        tempPos = Vector3.zero;
        // The spawn position passed in is ignored: x and z stay 0 and only y is random, between 0
        // and 3.
        tempPos.y = Random.Range(0f, 3f);
        base.Init(scenePlayController, tempPos);
        animGhost.Play();
    }

    public override void UpdateFrame()
    {
    }
}
