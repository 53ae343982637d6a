// Stand-in for UnityEngine.UI.Image: holds sprite, fill and color; nothing is drawn.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {
        public Sprite sprite;
        public float fillAmount = 1f;
        public bool preserveAspect;

        public void SetNativeSize() { }
    }
}
