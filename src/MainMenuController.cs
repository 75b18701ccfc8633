/*
 * Runs the main menu intro. On a first visit it loops rain and waits for outside calls to the
 * public Set methods, which play one-shot effects. SetTitleSound ends the intro: it marks the
 * intro as seen, then one second later stops the animator, starts the looping menu music and shows
 * the UI. When the shared controller's flag is already set, Start skips the intro and goes
 * straight to the end state.
 */
using UnityEngine;
using OBTAVEL;
using UnityEngine.UI;

public class MainMenuController : MonoBehaviour
{
    public GameObject camera;
    public GameObject canvas;
    public SpriteRenderer[] allObjectPartTwo;
    public GameObject UIElements;
    public Animator anim;
    public OBTAVEL.Audio.PlayingSound rainSounds = OBTAVEL.Audio.PlayingSound.Empty;
    /// <summary>
    /// Both SetTitleSound and ActivatePartTwo start this track, so either path ends on the same
    /// music.
    /// </summary>
    string BackMusic = "Menu_loop";

    void Start()
    {
        // SetTitleSound sets myltPlay to true, so once the title has been reached, later starts of
        // this menu skip the rain and intro.
        if (!C_Game_Controller.Instance.myltPlay)
        {
            PlayRain();
        } else
        {
            ActivatePartTwo();    
        }      
    }

    void ShowUIElements()
    {
        UIElements.SetActive(true);
    }

    public void SetThunder()
    {
        OBTAVEL.AudioController.PlaySound("THUNDER", OBTAVEL.StreamGroup.FX);
    }

    public void SetFlash()
    {
        OBTAVEL.AudioController.PlaySound("flash", OBTAVEL.StreamGroup.FX);
    }

    public void SetWhooh()
    {
        OBTAVEL.AudioController.PlaySound("super_whooh", OBTAVEL.StreamGroup.FX);
    }

    public void SetLogoFallSound()
    {
        OBTAVEL.AudioController.PlaySound("mt_boom_big", OBTAVEL.StreamGroup.FX);
    }

    public void SetTitleSound()
    {
        C_Game_Controller.Instance.myltPlay = true;
        AudioController.PlaySound("WHOOSH", StreamGroup.FX);
        // Runs after a 1-second delay. It does part of what ActivatePartTwo does: the animator
        // stops driving the scene, the music starts at volume 2 and the UI appears.
        OBTAVEL.DelayedCallHandler.Invoke(this, () =>
        {
            anim.enabled = false;
            AudioController.Play(BackMusic).SetGroup(StreamGroup.MUSIC).SetLoop().Volume(2f).Start();
            ShowUIElements();
        },
        1);        
    }

    void PlayRain()
    {
        // Duplicates are disallowed, and the returned handle is kept so this loop can be stopped
        // later with a fade.
        rainSounds = AudioController.Play("wt_rain_loop").AllowDuplicate(false).Loop().Start(); 
    }    

    private void StopPlayRain()
    {
        rainSounds.Stop(10);
    }

    void ActivatePartTwo()
    {
        anim.enabled = false;

        AudioController.Play(BackMusic).SetGroup(StreamGroup.MUSIC).SetLoop().Volume(2f).Start();
        
        canvas.SetActive(true);
        foreach (SpriteRenderer sprite in allObjectPartTwo)
        {
            sprite.enabled = true;
        }

        // The camera is placed directly rather than tweened, and z is kept at -10.
        camera.transform.localPosition = new Vector3(0, -16.1f, -10);
    }
}
