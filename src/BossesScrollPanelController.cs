/*
 * Shows the bosses panel and sets the fade overlay from param.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using OBTAVEL.Extensions;

public class BossesScrollPanelController : MonoBehaviour
{
    public GameObject fade;
    public RectTransform pannel;

    public float anim_duration = 0.2f;

    public Ease easing = Ease.InCubic;

    public delegate void Callback(bool show);

    public static event Callback panelShow;

 
    public void ShowPannel(bool param, bool use_tween = true)
    {
        // The panel is activated even when param is false; only the fade follows param.
        pannel.gameObject.SetActive(true);

        fade.SetActive(param);
    }
}
