// Stand-in for Unity's AnimationClip: the game only declares fields of it.
namespace UnityEngine
{
    public class AnimationClip : Object
    {
    }
}
