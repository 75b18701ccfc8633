/*
 * In Awake, reads the camera's aspect ratio and sets its orthographic size for screens near 16:9
 * or near 4:3. In the 4:3 case it also shifts and rescales every listed Resize object using that
 * object's own offsets and scales. Any other aspect leaves the camera and objects untouched.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraAspectBehaviour : MonoBehaviour
{
    public Scene z;

    [Tooltip("Objecs to resize (put Resize.cs script on them)")]
    public Resize[] toResize;

    [Header("Camera Settings")]
    [Tooltip("Camera zoom value for 16:9")]
    public float cameraZoom16_9;

    [Tooltip("Camera zoom value for 4:3")]
    public float cameraZoom4_3;

    [Tooltip("Camera needed to resize")]
    public Camera camToResize;


    void Awake()
    {
        // Truncated to an int, e.g. 16/9 = 1.777… gives 177 and 4/3 = 1.333… gives 133.
        int assetAspect = (int)(camToResize.aspect*100);

        // Values 171 to 179 count as 16:9 and 130 to 140 as 4:3; a 16:10 screen gives 160 and
        // matches neither.
        if (assetAspect == 177 || (assetAspect < 180 && assetAspect > 170) )
        {
            // 16:9
            camToResize.orthographicSize = cameraZoom16_9;


        }
        else if (assetAspect == 133 || (assetAspect <= 140 && assetAspect >= 130) )
        {
            // 4:3
            Reposition(toResize);
            Rescale(toResize);
            camToResize.orthographicSize = cameraZoom4_3;
        }

    }


    void Reposition(Resize[] items)
    {
        foreach (Resize item in items)
        {
            // Offsets are added to the current local position, so they apply once per Awake.
            item.transform.localPosition = new Vector3(item.transform.localPosition.x + item.xOffset, item.transform.localPosition.y + item.yOffset, item.transform.localPosition.z);

        }

    }

    void Rescale(Resize[] items)
    {
        foreach (Resize item in items)
        {
            //If there is new scale value
            if (item.scaleX != 0)
            {
                item.transform.localScale = new Vector3(item.scaleX, item.transform.localScale.y, item.transform.localScale.z);
            }
            if (item.scaleY != 0)
            {
                item.transform.localScale = new Vector3(item.transform.localScale.x, item.scaleY, item.transform.localScale.z);
            }
            
        }

    }

}
