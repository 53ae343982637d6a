using UnityEngine;

/// <summary>
/// Sorting layer and order of every renderer on this object and its children, effects added later
/// included.
/// </summary>
public class SortLayer : MonoBehaviour
{
    public void ChangeNameLayer(string nameLayer)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingLayerName = nameLayer;
        }
    }

    public void IncreaseOrderLayer(int step)
    {
        Renderer[] renderers = GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].sortingOrder += step;
        }
    }

    public void DecreaseOrderLayer(int step)
    {
        IncreaseOrderLayer(-step);
    }
}
