/*
 * Each time the object is enabled, it shows a randomly chosen logo sprite that differs from the
 * one shown last time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeScreenController : MonoBehaviour
{
    public Image logo;
    public Sprite[] logoVariants;

    private int index;

    void OnEnable ()
    {
        ChangeLogo();
    }

    private void ChangeLogo ()
    {
        // The last index is kept on the game controller, so it survives this object being disabled
        // or recreated.
        int lastIndex = C_Game_Controller.Instance.lastIndexLogo;

        do
        {
            index = Random.Range(0, logoVariants.Length);
        } while (index == lastIndex && logoVariants.Length > 1);

        C_Game_Controller.Instance.lastIndexLogo = index;
        
        logo.sprite = logoVariants[index];
    }
}
