/*
 * Holds one stream's AudioSources and sets each one's volume to its own volume times the stream's
 * volume, or to 0 while muted. The volumes are set again after every add, volume change or mute.
 * The stream's volume and mute are read from PlayerPrefs when the group is created, and are
 * written back only when a call asks to save.
 */
using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// A stream of the sound player: its sources, its volume and whether it is muted, each kept
    /// for later runs when asked.
    /// </summary>
    public class AudioGroup
    {
        readonly string prefs_key;
        readonly GameObject holder;
        readonly Dictionary<AudioSource, float> own_volumes = new Dictionary<AudioSource, float>();
        float volume;
        bool muted;

        internal AudioGroup(StreamGroup group, GameObject holder)
        {
            this.holder = holder;
            prefs_key = "Audio" + group;
            // Stored as a whole percent, 100 when absent; SetVolume truncates, so 0.555 is saved
            // as 55 and read back as 0.55.
            volume = PlayerPrefs.GetInt(prefs_key + "Volume", 100) / 100f;
            muted = PlayerPrefs.GetInt(prefs_key + "Muted", 0) == 1;
        }

        internal AudioSource Add(float own_volume)
        {
            AudioSource source = holder.AddComponent<AudioSource>();
            own_volumes[source] = own_volume;
            Apply();
            return source;
        }

        public bool IsMuted()
        {
            return muted;
        }

        public void SetVolume(float volume, bool save)
        {
            this.volume = volume;
            if (save) PlayerPrefs.SetInt(prefs_key + "Volume", (int)(volume * 100));
            Apply();
        }

        internal void Mute(bool mute, bool save)
        {
            muted = mute;
            if (save) PlayerPrefs.SetInt(prefs_key + "Muted", mute ? 1 : 0);
            Apply();
        }

        void Apply()
        {
            // Iterates over a copy so that sources already destroyed can be removed from the
            // dictionary during the loop.
            foreach (KeyValuePair<AudioSource, float> pair in new List<KeyValuePair<AudioSource, float>>(own_volumes))
            {
                if (pair.Key == null) own_volumes.Remove(pair.Key);
                else pair.Key.volume = muted ? 0 : pair.Value * volume;
            }
        }
    }
}
