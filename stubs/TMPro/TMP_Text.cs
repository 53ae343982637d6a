// Stand-in for TMPro's TMP_Text and TextMeshProUGUI: hold their string; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic, ILayoutElement
    {
        public string text = "";
    }

    public class TextMeshProUGUI : TMP_Text { }
}
