using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// The game's sound player, all static: clips are loaded by name from Resources and played
    /// through AudioSources on one object kept across scenes, with a child object for each
    /// StreamGroup. A sound started in the MUSIC group ends the music that was playing.
    /// </summary>
    public class AudioControllerBase : MonoBehaviour
    {
        static AudioControllerBase instance;
        static bool paused;

        readonly List<PlayingSound> sounds = new List<PlayingSound>();
        readonly Dictionary<StreamGroup, GameObject> groups = new Dictionary<StreamGroup, GameObject>();

        static AudioControllerBase Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject holder = new GameObject("AudioController");
                    DontDestroyOnLoad(holder);
                    instance = holder.AddComponent<AudioControllerBase>();
                    paused = false;
                    foreach (StreamGroup group in System.Enum.GetValues(typeof(StreamGroup)))
                    {
                        GameObject stream = new GameObject(group.ToString());
                        stream.transform.SetParent(holder.transform, false);
                        instance.groups[group] = stream;
                    }
                }
                return instance;
            }
        }

        public static AudioHandler Play(string name)
        {
            return new AudioHandler(name);
        }

        public static bool IsSoundPlaying(string name)
        {
            return Playing(name) != null;
        }

        static PlayingSound Playing(string name)
        {
            return Instance.sounds.Find(s => s.name == name && s.IsPlaying);
        }

        /// <summary>
        /// Stops every sound of that name, loops too.
        /// </summary>
        public static void StopSound(string name)
        {
            foreach (PlayingSound sound in Instance.sounds.ToArray())
            {
                if (sound.name == name) sound.Stop();
            }
        }

        /// <summary>
        /// Holds every sound that plays where it is, or lets the held ones go on.
        /// </summary>
        public static void Pause(bool pause)
        {
            paused = pause;
            foreach (PlayingSound sound in Instance.sounds)
            {
                if (pause) sound.source.Pause();
                else sound.source.UnPause();
            }
        }

        /// <summary>
        /// Starts the sound the handler describes. When it allows no duplicate and a sound of that
        /// name plays, that one is given back instead.
        /// </summary>
        internal static PlayingSound Start(AudioHandler handler)
        {
            AudioControllerBase controller = Instance;
            if (!handler.allow_duplicate)
            {
                PlayingSound same = Playing(handler.name);
                if (same != null) return same;
            }
            if (handler.group == StreamGroup.MUSIC)
            {
                foreach (PlayingSound sound in controller.sounds)
                {
                    if (sound.group == StreamGroup.MUSIC) sound.Stop();
                }
            }
            AudioSource source = controller.groups[handler.group].AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(handler.name);
            source.volume = handler.volume;
            source.loop = handler.loop;
            source.Play();
            PlayingSound started = new PlayingSound(handler.name, handler.group, source);
            controller.sounds.Add(started);
            return started;
        }

        /// <summary>
        /// Fades what is fading and lets go of the sounds that have ended; none end while the
        /// sounds are held.
        /// </summary>
        void Update()
        {
            if (paused) return;
            foreach (PlayingSound sound in sounds.ToArray())
            {
                sound.Fade();
                if (!sound.IsPlaying)
                {
                    sounds.Remove(sound);
                    Destroy(sound.source);
                }
            }
        }
    }
}
