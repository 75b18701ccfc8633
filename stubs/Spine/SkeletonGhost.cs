// Stand-in for spine-unity's SkeletonGhost module, which draws fading copies of a moving skeleton.
// Nothing is drawn; the component keeps whether ghosting is on.
using UnityEngine;

namespace Spine.Unity.Modules
{
    public class SkeletonGhost : MonoBehaviour
    {
        public bool ghostingEnabled = true;
    }
}
