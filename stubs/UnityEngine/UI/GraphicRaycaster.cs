// Stand-in for UnityEngine.UI.GraphicRaycaster: a marker component; no raycasts are made.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class GraphicRaycaster : UIBehaviour { }
}
