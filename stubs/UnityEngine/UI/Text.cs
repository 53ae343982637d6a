// Stand-in for UnityEngine.UI.Text: holds its string and text settings; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic, ILayoutElement
    {
        public string text = "";
        public int fontSize = 14;
    }
}
