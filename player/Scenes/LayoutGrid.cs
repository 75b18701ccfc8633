// What a GridLayoutGroup on a scene's panel does: it places the panel's active children in rows
// of so many cells from its top left corner, in their sibling order, each frame.
using UnityEngine;

public class LayoutGrid : MonoBehaviour
{
    public int columns = 3;
    public Vector2 cell = Vector2.one;

    void LateUpdate()
    {
        Rect area = ((RectTransform)transform).rect;
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            child.localPosition = new Vector3(area.x + cell.x * (i % columns + 0.5f), area.y + area.height - cell.y * (i / columns + 0.5f), 0);
            i++;
        }
    }
}
