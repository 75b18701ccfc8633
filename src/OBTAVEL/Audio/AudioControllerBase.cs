using System.Collections.Generic;
using UnityEngine;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// The game's sound player, all static: clips are loaded by name from Resources (a voice
    /// through LocalizationManager) and played through AudioSources on one object kept across
    /// scenes, with a child object for each StreamGroup. A sound started in the MUSIC group ends
    /// the music that was playing; music goes on across scenes until a scene releases it.
    /// </summary>
    public class AudioControllerBase : MonoBehaviour
    {
        static AudioControllerBase instance;
        static bool paused;

        readonly List<PlayingSound> sounds = new List<PlayingSound>();
        readonly Dictionary<StreamGroup, AudioGroup> groups = new Dictionary<StreamGroup, AudioGroup>();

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
                        instance.groups[group] = new AudioGroup(group, stream);
                    }
                }
                return instance;
            }
        }

        public static AudioHandler Play(string name)
        {
            return new AudioHandler(name);
        }

        /// <summary>
        /// The clips play one after another as one sound.
        /// </summary>
        public static AudioHandler Play(string[] names)
        {
            return new AudioHandler(names);
        }

        public static bool IsSoundPlaying(string name)
        {
            return Playing(name) != null;
        }

        /// <summary>
        /// A sound of that name that plays and is not held by the pause.
        /// </summary>
        static PlayingSound Playing(string name)
        {
            return Instance.sounds.Find(s => s.name == name && s.IsPlaying && !(paused && !s.handler.ignore_pause));
        }

        internal static AudioGroup Group(StreamGroup group)
        {
            return Instance.groups[group];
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
        /// Plays a track in the MUSIC group, in place of the one that plays.
        /// </summary>
        public static void PlayMusic(string name, float volume = 1f, bool loop = true)
        {
            Play(name).SetGroup(StreamGroup.MUSIC).Volume(volume).Loop(loop).Start();
        }

        /// <summary>
        /// The MUSIC group's volume; kept for later runs when asked.
        /// </summary>
        public static void SetMusicVolume(float volume, bool save = false)
        {
            Group(StreamGroup.MUSIC).SetVolume(volume, save);
        }

        /// <summary>
        /// Stops the music that an earlier scene left playing.
        /// </summary>
        public static void ReleaseLeaveMusic()
        {
            foreach (PlayingSound sound in Instance.sounds.ToArray())
            {
                if (sound.group == StreamGroup.MUSIC) sound.Stop();
            }
        }

        /// <summary>
        /// Stops every sound, the music too when asked.
        /// </summary>
        public static void Release(bool withMusic)
        {
            foreach (PlayingSound sound in Instance.sounds.ToArray())
            {
                if (withMusic || sound.group != StreamGroup.MUSIC) sound.Stop();
            }
        }

        /// <summary>
        /// Holds every sound that plays where it is, but those that ignore the pause, or lets the
        /// held ones go on.
        /// </summary>
        public static void Pause(bool pause)
        {
            paused = pause;
            foreach (PlayingSound sound in Instance.sounds)
            {
                if (sound.handler.ignore_pause) continue;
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
            if (handler.group == StreamGroup.MUSIC) ReleaseLeaveMusic();
            AudioClip[] clips = new AudioClip[handler.names.Length];
            for (int i = 0; i < clips.Length; i++)
            {
                clips[i] = handler.group == StreamGroup.VOICE ? LocalizationManager.GetSound(handler.names[i]) : Resources.Load<AudioClip>(handler.names[i]);
            }
            AudioSource source = controller.groups[handler.group].Add(handler.volume);
            PlayingSound started = new PlayingSound(handler, source, clips);
            started.Play();
            controller.sounds.Add(started);
            return started;
        }

        /// <summary>
        /// Moves the sounds on and lets go of those that have ended; none move while the sounds are
        /// held, but those that ignore the pause.
        /// </summary>
        void Update()
        {
            foreach (PlayingSound sound in sounds.ToArray())
            {
                sound.Update(paused);
                if (!sound.IsPlaying)
                {
                    sounds.Remove(sound);
                    Destroy(sound.source);
                }
            }
        }
    }
}
