// Stand-in for UnityEngine.Playables: the namespace the scripts import; PlayableDirector holds nothing and plays nothing.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
    }
}
