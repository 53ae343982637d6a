// Stand-in for UnityEngine.ScriptableObject: a data asset, loaded from assets/data/<name>.json.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
