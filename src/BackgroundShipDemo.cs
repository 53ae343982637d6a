/*
 * Scrolls a texture on this object's renderer. Start builds a new Unlit/Texture material whose
 * texture matches the zone of the current boss level. Update then adds speedBg to the texture's y
 * offset every frame, so the speed is per frame rather than per second.
 */
using UnityEngine;

public class BackgroundShipDemo : MonoBehaviour {

    [SerializeField]
    protected float speedBg;
    protected Material materialBg;
    protected Renderer renderBg;
    protected Vector2 cacheDistance = Vector2.zero;
    // Use this for initialization
    void Start () {
        renderBg = gameObject.GetComponent<Renderer>();
        InitBackground();
    }

    public virtual void InitBackground()
    {
        var zone = DataController.instance.UserProfile.levelBossData.typeZone;
        // BACKGROUND

        renderBg.material = new Material(Shader.Find("Unlit/Texture"));
        // The zone enum value indexes listBgItem, so the list order must follow the enum order.
        renderBg.material.mainTexture = DataController.instance.dataResource.listBgItem[(int)zone];
        materialBg = renderBg.material;

    }
    
    // Update is called once per frame
    void Update () {
        cacheDistance.y += speedBg;

        materialBg.mainTextureOffset = cacheDistance;
    }
}
