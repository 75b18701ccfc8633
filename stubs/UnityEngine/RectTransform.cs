// Stand-in for Unity's RectTransform: a Transform with anchors, pivot and size. The rect and the
// anchored position follow Unity's layout formulas from the parent's rect; nothing is drawn.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta = new Vector2(100, 100);

        Rect ParentRect
        {
            get { return parent is RectTransform p ? p.rect : new Rect(0, 0, 0, 0); }
        }

        /// <summary>
        /// The rectangle in local units around the pivot: the size is sizeDelta plus the part of
        /// the parent's size that the anchors span.
        /// </summary>
        public Rect rect
        {
            get
            {
                Rect p = ParentRect;
                float width = sizeDelta.x + p.width * (anchorMax.x - anchorMin.x);
                float height = sizeDelta.y + p.height * (anchorMax.y - anchorMin.y);
                return new Rect(-pivot.x * width, -pivot.y * height, width, height);
            }
        }

        /// <summary>
        /// The pivot's position from the anchors' reference point, the point between the anchors
        /// that the pivot weighs.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get
            {
                Vector2 reference = AnchorReference();
                return new Vector2(localPosition.x - reference.x, localPosition.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(reference.x + value.x, reference.y + value.y, localPosition.z);
            }
        }

        Vector2 AnchorReference()
        {
            Rect p = ParentRect;
            return new Vector2(
                p.x + p.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x),
                p.y + p.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
        }

        /// <summary>
        /// Whether a world point lies in the rect, as seen along the z axis.
        /// </summary>
        internal bool Contains(Vector3 world)
        {
            Vector3 local = InverseTransformPoint(world);
            Rect r = rect;
            return local.x >= r.x && local.x <= r.x + r.width && local.y >= r.y && local.y <= r.y + r.height;
        }
    }
}
