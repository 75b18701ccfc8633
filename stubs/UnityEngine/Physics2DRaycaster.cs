// Stand-in for Unity's Physics2DRaycaster: on the camera, it lets the event system send the pointer,
// drag and drop handlers to the 2D colliders under the finger in its event mask, where no UI object
// is (StandIn.Pointer).
namespace UnityEngine.EventSystems
{
    public class Physics2DRaycaster : MonoBehaviour
    {
        public LayerMask eventMask { get; set; } = ~0;
    }
}
