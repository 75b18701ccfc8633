using UnityEngine;
using UnityEngine.EventSystems;

namespace OBTAVEL.Localization
{
    /// <summary>
    /// A language in the language list: a tap chooses it.
    /// </summary>
    public class LangToggle : MonoBehaviour, IPointerClickHandler
    {
        public Languages.Language lang;

        public void OnPointerClick(PointerEventData eventData)
        {
            Languages.SetLanguage(lang);
        }
    }
}
