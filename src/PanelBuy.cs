/*
 * Shows and hides a pause panel by scaling it, freezes the game while it is open, and offers a
 * video that, once watched, closes the panel and calls ChoseAllFight on the intro controller. The
 * panelShow event tells listeners when the panel has opened or closed.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using OBTAVEL;
using OBTAVEL.Audio;

public class PanelBuy : MonoBehaviour
{
    public delegate void Callback(bool show);
    public static event Callback panelShow;

    public IntroController introController;

    public GameObject MaskAfterVideo;

    public AudioSource source;
    public List<AudioClips> audio;


    public RectTransform pannel;
    public float anim_duration = 0.2f;
    public Ease easing = Ease.InCubic;

    public void ShowPannel(bool param, bool use_tween = true)
    {
        if (use_tween)
        {
            // Listeners are told, all tweens paused and time frozen only after the opening tween
            // completes; the instant path changes the scale alone.
            pannel.DOScale(param ? 1 : 0, anim_duration).SetEase(easing).OnComplete(() =>
            {
                if (param)
                {
                    if (panelShow != null)
                        panelShow(true);
                    DOTween.PauseAll();
                    Time.timeScale = 0;
                }
            });
        }
        else
        {
            pannel.localScale = param ? Vector3.one : Vector3.zero;
        }
    }

    public void On_Close()
    {
        // Time, voice streams and tweens are restored before the closing tween is started.
        Time.timeScale = 1;
        if (panelShow != null)
            panelShow(false);
        AudioController.MuteStreams(StreamGroup.VOICE, false, false);
        DOTween.PlayAll();
        StopPlayAudio();
        ShowPannel(false, true);
    }

    public void On_Buy()
    {
        CytarenSdk.PlayVideo(WatchTvCallBack);
    }


    public void WatchTvCallBack()
    {
        On_Close();
        DisplayAfterVideo();
        introController.ChoseAllFight();
    }

    void DisplayAfterVideo()
    {
    }

    private void PlayAudio()
    {
        // Plays the clip whose language matches the current one, else the first clip, so audio
        // must not be empty; playback is skipped while the FX group is muted.
        for (int i = 0; i < audio.Count; i++)
        {
            if (audio[i].language == Languages.GetLanguage())
            {
                source.clip = audio[i].clip;
                if (!AudioController.GetGroup(StreamGroup.FX).IsMuted())
                    source.Play();
                return;
            }
        }
        source.clip = audio[0].clip;
        if (!AudioController.GetGroup(StreamGroup.FX).IsMuted())
            source.Play();
    }

    private void StopPlayAudio()
    {
        source.Stop();
    }
}
