using UnityEngine;

namespace OBTAVEL.PurchaseDialogue
{
    /// <summary>
    /// The in-app purchase dialogue: opening it shows its panel.
    /// </summary>
    public class PurchaseDialogueUI : MonoBehaviour
    {
        public void OpenDialogue()
        {
            gameObject.SetActive(true);
        }
    }
}
