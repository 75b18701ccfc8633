// Stand-in for Unity's AnimatorClipInfo: the game only declares fields of it.
namespace UnityEngine
{
    public struct AnimatorClipInfo
    {
    }
}
