using OBTAVEL.Audio;
using UnityEngine.Playables;

namespace OBTAVEL.Playables
{
    /// <summary>
    /// Plays a sound by name through the audio system while its timeline clip plays: it starts
    /// when the timeline reaches the clip and stops at the clip's end.
    /// </summary>
    public class AudioPlayBehaviour : PlayableBehaviour
    {
        readonly string soundName;
        PlayingSound sound = PlayingSound.Empty;

        public AudioPlayBehaviour(string soundName)
        {
            this.soundName = soundName;
        }

        public override void OnBehaviourPlay()
        {
            sound = AudioControllerBase.Play(soundName).Start();
        }

        public override void OnBehaviourPause()
        {
            sound.Stop();
        }
    }
}
