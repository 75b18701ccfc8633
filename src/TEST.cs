using UnityEngine;
using OBTAVEL.PurchaseDialogue;

/// <summary>
/// Test hook that opens the purchase dialogue.
/// </summary>
public class TEST : MonoBehaviour
{
    public PurchaseDialogueUI panel;

    // Start is called before the first frame update
    void Start()
    {        
        
    }

    public void Open()
    {
        // panel must be assigned in the Inspector.
        panel.OpenDialogue();
    }

}
