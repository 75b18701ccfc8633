using UnityEngine;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// A started sound. Empty stands for none: stopping it does nothing.
    /// </summary>
    public class PlayingSound
    {
        public static readonly PlayingSound Empty = new PlayingSound(null, StreamGroup.FX, null);

        internal readonly string name;
        internal readonly StreamGroup group;
        internal readonly AudioSource source;
        float fade_start = -1;
        float fade_time;
        float fade_volume;

        internal PlayingSound(string name, StreamGroup group, AudioSource source)
        {
            this.name = name;
            this.group = group;
            this.source = source;
        }

        internal bool IsPlaying
        {
            get { return source != null && source.isPlaying; }
        }

        /// <summary>
        /// Stops the sound; with a fade time above 0 its volume first falls to nothing over that many
        /// seconds.
        /// </summary>
        public void Stop(float fadeTime = 0)
        {
            if (source == null) return;
            if (fadeTime > 0)
            {
                fade_start = Time.unscaledTime;
                fade_time = fadeTime;
                fade_volume = source.volume;
            }
            else source.Stop();
        }

        internal void Fade()
        {
            if (fade_start < 0 || !IsPlaying) return;
            float left = 1 - (Time.unscaledTime - fade_start) / fade_time;
            if (left > 0) source.volume = fade_volume * left;
            else source.Stop();
        }
    }
}
