// Stand-in for Unity's AudioClip and AudioSource. Nothing is heard: a source plays its clip for
// the clip's length in real (unscaled) time, or until stopped if it loops, and each Play is one
// line of the trace, "sound <clip> (<object>)", the object being where the source sits.
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A clip; one from Resources is a placeholder of one second of silence.
    /// </summary>
    public class AudioClip : Object
    {
        internal float clip_length = 1f;

        public float length
        {
            get { return clip_length; }
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        internal bool paused;
        double started;

        public AudioClip clip { get; set; }

        public float volume { get; set; } = 1f;

        public bool loop { get; set; }

        public bool isPlaying
        {
            get { return playing && !paused && clip != null && (loop || Time.unscaled - started < clip.length); }
        }

        public void Play()
        {
            if (clip == null) return;
            playing = true;
            started = Time.unscaled;
            Engine.Trace("sound", clip.name + " (" + gameObject.name + ")");
        }

        public void Stop()
        {
            playing = paused = false;
        }

        /// <summary>
        /// Holds the sound where it is; UnPause goes on from there.
        /// </summary>
        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            started = Time.unscaled - started;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            started = Time.unscaled - started;
        }
    }
}
