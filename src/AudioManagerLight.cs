/*
 * Plays voice and effect clips through AudioController by clip name, then stops them once their
 * playback time has passed. Each play records its clips in currentAudio and schedules StopSound
 * with Invoke, so StopSound acts on the clips of the latest play. PlayHappyPhrase is throttled by
 * isAbleToPlay.
 */
using System.Linq;
using UnityEngine;
using DG.Tweening;
using OBTAVEL.Audio;
using OBTAVEL;

public class AudioManagerLight : MonoBehaviour
{
    [SerializeField] private AudioClip[] startPhrases;
    [SerializeField] private AudioClip[] winPhrases;
    [SerializeField] private AudioClip[] losePhrase;
    [SerializeField] private AudioClip[] randomPhrases;

    string audioToStop;
    AudioClip[] currentAudio;

    bool isAbleToPlay;

    void Start()
    {
        isAbleToPlay = true;
    }

    /// <summary>
    /// Plays the clips by name in the VOICE group and schedules StopSound after the time that Start
    /// returns. That same time is also returned.
    /// </summary>
    private float PlayAllPhrases(AudioClip[] list)
    {
        var names = list.Select(x => x.name).ToArray();

        currentAudio = list;

        float totalTime = AudioController.Play(names).SetGroup(StreamGroup.VOICE).Start();
        Invoke("StopSound", totalTime);

        return totalTime;
    }

    private void EndPhrase(AudioClip[] list, bool isHappy = false)
    {
        var names = list.Select(item => item.name).ToList();

        // With isHappy, one random phrase name is appended to the names that are played.
        if (isHappy)
        {
            var id = Random.Range(0, randomPhrases.Length);
            names.Add(randomPhrases[id].name);
        }

        currentAudio = list;

        Invoke("StopSound", AudioController.Play(names.ToArray()).SetGroup(StreamGroup.VOICE).Start());
    }


    /// <summary>
    /// currentAudio must have been set by an earlier play, or reading its Length throws.
    /// </summary>
    public void StopSound()
    {
        for (int i = 0; i < currentAudio.Length; i++)
        {
            AudioController.StopSound(currentAudio[i].name);
        }
    }


    public void NewStagePhrase()
    {
        PlayAllPhrases(winPhrases);
    }

    public void PlayHappyPhrase()
    {
        if (!isAbleToPlay)
            return;

        // The flag reopens two seconds after the clip's play time. DelayedCall's true argument
        // makes that delay ignore the time scale.
        isAbleToPlay = false;

        var id = Random.Range(0, randomPhrases.Length);
        
        var clip = randomPhrases[id];

        float total = AudioController.PlaySound(clip, StreamGroup.FX);

        currentAudio = new AudioClip[] { clip };

        Invoke("StopSound", total);

        DOVirtual.DelayedCall(total + 2f, () => { isAbleToPlay = true; }, true);
    }

    public void Win()
    {

    }

    public void Lose()
    {

    }

}
