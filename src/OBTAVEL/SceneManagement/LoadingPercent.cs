/*
 * Prints scene loading progress as percentage text in the required Text component. The text is
 * blank on each enable, then follows SceneLoaderBase.OnLoadProgressChange until disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL.SceneManagement
{
    [RequireComponent(typeof(Text))]
    public class LoadingPercent : MonoBehaviour
    {
        Text percent_field;
        void Awake()
        {
            percent_field = GetComponent<Text>();
        }

        void OnEnable()
        {
            percent_field.text = string.Empty;
            SceneLoaderBase.OnLoadProgressChange += UpdatePercent;
        }

        void OnDisable()
        {
            SceneLoaderBase.OnLoadProgressChange -= UpdatePercent;
        }
        void UpdatePercent(float percent)
        {
            // P1 multiplies by 100 and keeps one decimal, e.g. 0.456 gives 45.6 %, with spacing
            // set by culture.
            percent_field.text = percent.ToString("P1");
        }
    }
}
