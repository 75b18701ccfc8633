using UnityEngine;
using UnityEngine.UI;

namespace OBTAVEL
{
    /// <summary>
    /// A script for a UI button: the button's click calls OnButtonClick.
    /// </summary>
    [RequireComponent(typeof(Button))]
    public abstract class ButtonClickHandler : MonoBehaviour
    {
        void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnButtonClick);
        }

        protected abstract void OnButtonClick();
    }
}
