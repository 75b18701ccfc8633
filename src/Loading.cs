/*
 * Instantly shows the loading overlay and turns on the raycaster.
 */
using UnityEngine;

using DG.Tweening;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public GraphicRaycaster Gr;
    public Image Panel;
    public Text LoadingTxt;

    public void ShowLoading()
    {
        Panel.DOFade(0.5f, 0);
        LoadingTxt.DOFade(1, 0);
        Gr.enabled = true;
    }
}
