// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: hold color, material and raycastTarget; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public interface ILayoutElement { }

    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public Material material;
        public bool raycastTarget = true;

        public RectTransform rectTransform => transform as RectTransform;

        /// <summary>
        /// Sets color alpha at once; Unity fades the CanvasRenderer alpha over duration instead.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
    }

    public abstract class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }
}
