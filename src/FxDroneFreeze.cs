/*
 * Freeze background effect spawned by the freeze drone. InitFisrt caches the renderer's material
 * and draws it on the Background layer at order 2. Init adds that material to the main scrolling
 * background and OnDisable removes it, so hiding the pooled object ends the effect.
 */
using UnityEngine;

public class FxDroneFreeze : AbsObjectController
{
    [HideInInspector]
    public Material effectBgTexture;

    public Renderer renderBgFx;
    private Color colorBg;

    protected override void OnDisable()
    {
        base.OnDisable();
        scenePlayController.backgroundManager.scrollBackgroundMain.RemoveFxBg();
    }

    public override void InitFisrt(int id, ObjectPoolManager poolManage)
    {
        base.InitFisrt(id, poolManage);
        effectBgTexture = renderBgFx.material;
        renderBgFx.sortingLayerName = "Background";
        renderBgFx.sortingOrder = 2;
    }

    public override void Init(Vector3 posStart)
    {
        base.Init(posStart);
        scenePlayController.backgroundManager.scrollBackgroundMain.AddFxBG(this.effectBgTexture);
    }
}
