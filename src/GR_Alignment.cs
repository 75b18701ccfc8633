/*
 * Moves this object to an edge or the centre of the main camera's orthographic view. Each axis is
 * handled on its own: left, center or right for x, and top, center or bottom for y. When a
 * SpriteRenderer is present and WithSprite is set, edge positions are pulled inward by half the
 * sprite's size so the whole sprite stays on screen. xOffset and yOffset are then added. Start
 * calls SetAlignment once; GetAlignedPosition computes the position without moving anything.
 */
using UnityEngine;

public class GR_Alignment : MonoBehaviour
{
    public enum vAlignment
    {
        none = 0,
        top = 1,
        center = 2,
        bottom = 3
    }

    public enum hAlignment
    {
        none = 0,
        left = 1,
        center = 2,
        right = 3
    }
    /// <summary>
    /// A value of none on either axis leaves that coordinate at the object's current position.
    /// </summary>
    public vAlignment vAlign;
    public hAlignment hAlign;
    public float xOffset;
    public float yOffset;

    /// <summary>
    /// When true and a SpriteRenderer exists, edges are inset by the sprite's half-extents;
    /// otherwise the object's pivot sits on the view edge.
    /// </summary>
    public bool WithSprite = true;
    bool rendererIncluded;

    Vector2 camPosition;
    SpriteRenderer renderer;
    float rendererX;
    float rendererY;

    // Use this for initialization
    void Start()
    {
        SetAlignment();
    }

    /// <summary>
    /// Extents are half the sprite's world-space bounds. This expects renderer to have been set by
    /// GetAlignedPosition first.
    /// </summary>
    void GetRenderBounds()
    {
        rendererX = renderer.bounds.extents.x;
        rendererY = renderer.bounds.extents.y;
    }

    public Vector3 GetAlignedPosition()
    {
        // The renderer is fetched on every call, so adding or removing the sprite between calls
        // changes the result.
        renderer = this.GetComponent<SpriteRenderer>();
        if (renderer && WithSprite)
        {
            rendererIncluded = true;
        }
        else
        {
            rendererIncluded = false;
        }
        // Camera.main must exist. Only x and y of the camera are used.
        camPosition = Camera.main.transform.position;

        // Starting from the current position keeps z, and any axis set to none, unchanged.
        Vector3 AlignedPosition = transform.position;

        if (rendererIncluded)
        {
            GetRenderBounds();

            switch (hAlign)
            {
                case hAlignment.left:
                    // Half the view width is orthographicSize * aspect. Example: size 5, aspect
                    // 16/9, camera x 0, extents x 0.5 gives 0 - 8.89 + 0.5 = -8.39.
                    AlignedPosition.x = camPosition.x - Camera.main.orthographicSize * Camera.main.aspect + rendererX;
                    break;
                case hAlignment.center:
                    AlignedPosition.x = camPosition.x;
                    break;
                case hAlignment.right:
                    AlignedPosition.x = (Camera.main.orthographicSize * Camera.main.aspect) + camPosition.x - rendererX;
                    break;

            }
            switch (vAlign)
            {
                case vAlignment.top:
                    // orthographicSize is half the view height, so camera y plus size is the top
                    // edge. Subtracting rendererY keeps the sprite's top on that edge.
                    AlignedPosition.y = Camera.main.orthographicSize + camPosition.y - rendererY;
                    break;
                case vAlignment.center:
                    AlignedPosition.y = camPosition.y;
                    break;
                case vAlignment.bottom:
                    AlignedPosition.y = camPosition.y - Camera.main.orthographicSize + rendererY;
                    break;

            }
        }
        else
        {
            switch (hAlign)
            {
                case hAlignment.left:
                    AlignedPosition.x = camPosition.x - Camera.main.orthographicSize * Camera.main.aspect;
                    break;
                case hAlignment.center:
                    AlignedPosition.x = camPosition.x;
                    break;
                case hAlignment.right:
                    AlignedPosition.x = (Camera.main.orthographicSize * Camera.main.aspect) + camPosition.x;
                    break;

            }
            switch (vAlign)
            {
                case vAlignment.top:
                    AlignedPosition.y = Camera.main.orthographicSize + camPosition.y;
                    break;
                case vAlignment.center:
                    AlignedPosition.y = camPosition.y;
                    break;
                case vAlignment.bottom:
                    AlignedPosition.y = camPosition.y - Camera.main.orthographicSize;
                    break;

            }
        }
        // Offsets are added in world units after alignment, including on axes set to none.
        return AlignedPosition + new Vector3(xOffset, yOffset);
    }

    /// <summary>
    /// Call this again after the camera moves, resizes or changes aspect.
    /// </summary>
    public void SetAlignment()
    {
        transform.position = GetAlignedPosition();
    }

}
