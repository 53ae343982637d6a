// Stand-in for UnityEngine.CanvasGroup: holds alpha, interactable, blocksRaycasts and ignoreParentGroups.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}
