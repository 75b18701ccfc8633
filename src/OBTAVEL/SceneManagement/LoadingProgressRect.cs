/*
 * Moves the RectTransform's right anchor to match scene loading progress. It starts at 0 on each
 * enable and follows SceneLoaderBase.OnLoadProgressChange until disabled.
 */
using UnityEngine;

namespace OBTAVEL.SceneManagement
{
    [RequireComponent(typeof(RectTransform))]
    public class LoadingProgressRect : MonoBehaviour
    {
        RectTransform rectTransform;
        void Awake()
        {
            rectTransform = GetComponent<RectTransform>();
        }

        void OnEnable()
        {
            OnLoadProgressChange(0);
            SceneLoaderBase.OnLoadProgressChange += OnLoadProgressChange;
        }

        void OnDisable()
        {
            SceneLoaderBase.OnLoadProgressChange -= OnLoadProgressChange;
        }
        void OnLoadProgressChange(float percent)
        {
            // With anchorMin.x at 0, a progress of 0.25 puts the right edge a quarter of the way
            // across the parent.
            rectTransform.anchorMax = new Vector2(percent, 1);
        }
    }
}
