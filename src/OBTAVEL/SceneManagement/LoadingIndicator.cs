/*
 * Shows scene loading progress as the fill of the required Image. The fill resets to empty on
 * enable and follows the static SceneLoaderBase.OnLoadProgressChange event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
    [RequireComponent(typeof(Image))]
    public class LoadingIndicator : MonoBehaviour
    {
        Image indicator;
        void Awake()
        {
            indicator = GetComponent<Image>();
        }

        void UpdateIndicator(float progress)
        {
            // For example, a progress of 0.5 fills half the image.
            indicator.fillAmount = progress;
        }
        void OnEnable()
        {
            UpdateIndicator(0);
            SceneLoaderBase.OnLoadProgressChange += UpdateIndicator;
        }

        void OnDisable()
        {
            SceneLoaderBase.OnLoadProgressChange -= UpdateIndicator;
        }
    }
}
