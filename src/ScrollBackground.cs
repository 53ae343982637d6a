using UnityEngine;

/// <summary>
/// Road picture whose texture scrolls down with the road each frame; an effect material laid over
/// it scrolls in step.
/// </summary>
public class ScrollBackground : MonoBehaviour
{
    [SerializeField] protected Renderer rendererBg;

    [HideInInspector]
    public Transform mTransf;

    protected StepMoveEnemyManager stepMoveEnemyManager;
    protected Material materialBg;
    protected Material materialFx;
    private Vector2 v2Offset;

    public virtual void Init(ScenePlayController scenePlayController)
    {
        stepMoveEnemyManager = scenePlayController.stepMoveEnemyManager;
        mTransf = transform;
        materialBg = rendererBg.material;
    }

    public virtual void UpdateFrame()
    {
        // One texture height spans the picture's height.
        v2Offset.y = Mathf.Repeat(v2Offset.y + stepMoveEnemyManager.stepRoadSpeed / mTransf.lossyScale.y, 1f);
        if (materialBg != null)
        {
            materialBg.mainTextureOffset = v2Offset;
        }
        if (materialFx != null)
        {
            materialFx.mainTextureOffset = v2Offset;
        }
    }

    public void AddFxBG(Material material)
    {
        materialFx = material;
    }

    public void RemoveFxBg()
    {
        materialFx = null;
    }
}
