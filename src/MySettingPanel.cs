/*
 * Shows and hides a settings panel and the blocker behind it, scaling the panel in and out on
 * unscaled time. Opening pauses game time and audio once the scale-up ends. Closing restores both
 * when the scale-down ends, and a blocker click also restores them at once. The panel starts
 * hidden without animation on enable and listens to CanvasBlocker clicks and KeyListener presses
 * while enabled. OnSettingsShown listeners hear the new state immediately, before any tween
 * finishes.
 */
using UnityEngine;
using DG.Tweening;

public class MySettingPanel : MonoBehaviour
{
    private bool pannel_shown;
    public RectTransform pannel;
    public GameObject blocker;
    public bool contains_external_links = true;
    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;
    public delegate void Callback(bool is_shown);


    public static event Callback OnSettingsShown;

  
    public void OnEnable()
    {
        // Hiding without a tween skips the completion step, so no pause or resume runs during
        // setup.
        ShowPannel(false, false);

        OBTAVEL.CanvasBlocker.OnClick += OnBlockerClick;

        OBTAVEL.KeyListener.OnKeyPressed += EscPressed;
    }

    public void OnDisable()
    {
        
        OBTAVEL.CanvasBlocker.OnClick -= OnBlockerClick;

        OBTAVEL.KeyListener.OnKeyPressed -= EscPressed;
    }

    /// <summary>
    /// Any key that KeyListener reports saves player prefs and opens the panel, but never closes
    /// it.
    /// </summary>
    private void EscPressed(KeyCode k)
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        ShowPannel(true);
    }

    private void OnBlockerClick()
    {
        ShowPannel(false);
        Time.timeScale = 1;
        OBTAVEL.Audio.AudioControllerBase.Pause(false);

     }

    public void ShowPannel(bool param, bool use_tween = true)
    {
        pannel_shown = param;

        if (use_tween)
        {
            // The panel and blocker are switched on before growing from scale 0, so the opening
            // tween is visible.
            if (pannel_shown)
            {
                ActivatePanelObjects(pannel_shown);
            }

            pannel.DOScale(!pannel_shown ? 0 : 1, anim_duration).SetEase(easing).SetUpdate(true).OnComplete(() =>
            {
                if (pannel_shown)
                {
                    // Pause waits for the tween to end; the tween runs on unscaled time, so a
                    // closing one still ends while timeScale is 0.
                    OBTAVEL.Audio.AudioControllerBase.Pause(true);
                    Time.timeScale = 0;
                }
                if (!pannel_shown)
                {
                    ActivatePanelObjects(pannel_shown);

                    Time.timeScale = 1;
                    OBTAVEL.Audio.AudioControllerBase.Pause(false);
                }
            });
        }
        else
        {
            pannel.localScale = !pannel_shown ? Vector3.zero : Vector3.one;
            ActivatePanelObjects(pannel_shown);
        }

        if (OnSettingsShown != null)
        {
            OnSettingsShown(param);
        }
    }

    private void ActivatePanelObjects(bool param)
    {
        pannel.gameObject.SetActive(param);
        blocker.SetActive(param);
    }
    public void OpenSettingsPannel()
    {
        ShowPannel(!pannel_shown);
    }

    public bool IsStatic
    {
        get
        {
            return false;
        }
    }

   
    public void Show(bool param)
    {
        if(!param) ShowPannel(false, false);
    }
}
