using System;
using UnityEngine;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// A started sound: its clips play one after another on one AudioSource, each followed by its
    /// pause, in real time. As a number it is the whole length in seconds. Empty stands for none:
    /// stopping it does nothing.
    /// </summary>
    public class PlayingSound
    {
        public static readonly PlayingSound Empty = new PlayingSound(new AudioHandler((string)null), null, new AudioClip[0]);

        internal readonly AudioHandler handler;
        internal readonly AudioSource source;
        readonly AudioClip[] clips;
        int index;
        float next_at = -1;
        float fade_start = -1;
        float fade_time;
        float fade_volume;
        bool over;

        internal PlayingSound(AudioHandler handler, AudioSource source, AudioClip[] clips)
        {
            this.handler = handler;
            this.source = source;
            this.clips = clips;
        }

        internal string name
        {
            get { return handler.name; }
        }

        internal StreamGroup group
        {
            get { return handler.group; }
        }

        internal bool IsPlaying
        {
            get { return source != null && !over; }
        }

        float Pause(int clip)
        {
            return clip < handler.intervals.Length ? handler.intervals[clip] : 0;
        }

        /// <summary>
        /// The clips' lengths with their pauses.
        /// </summary>
        public static implicit operator float(PlayingSound sound)
        {
            float total = 0;
            for (int i = 0; i < sound.clips.Length; i++) total += sound.clips[i].length + sound.Pause(i);
            return total;
        }

        public PlayingSound OnComplete(Action action)
        {
            handler.on_complete = action;
            return this;
        }

        /// <summary>
        /// Stops the sound; with a fade time above 0 its volume first falls to nothing over that many
        /// seconds.
        /// </summary>
        public void Stop(float fadeTime = 0)
        {
            if (source == null || over) return;
            if (fadeTime > 0)
            {
                fade_start = Time.unscaledTime;
                fade_time = fadeTime;
                fade_volume = source.volume;
            }
            else
            {
                source.Stop();
                over = true;
            }
        }

        internal void Play()
        {
            source.clip = clips[index];
            source.loop = handler.loop && clips.Length == 1;
            source.Play();
        }

        /// <summary>
        /// Fades what is fading, and after each clip's pause plays the next one; after the last, a
        /// looping sound begins again and another ends, calling its completion.
        /// </summary>
        internal void Update(bool paused)
        {
            if (!IsPlaying || (paused && !handler.ignore_pause)) return;
            if (fade_start >= 0)
            {
                float left = 1 - (Time.unscaledTime - fade_start) / fade_time;
                if (left > 0) source.volume = fade_volume * left;
                else Stop();
            }
            if (source.isPlaying || !IsPlaying) return;
            if (next_at < 0) next_at = Time.unscaledTime + Pause(index);
            if (Time.unscaledTime < next_at) return;
            next_at = -1;
            index++;
            if (index == clips.Length && handler.loop) index = 0;
            if (index < clips.Length)
            {
                Play();
                return;
            }
            over = true;
            if (handler.on_complete != null) handler.on_complete();
        }
    }
}
