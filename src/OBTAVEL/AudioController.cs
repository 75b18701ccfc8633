using OBTAVEL.Audio;
using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The sound player under the game's name, with the one-call forms and its streams.
    /// </summary>
    public class AudioController : AudioControllerBase
    {
        public static PlayingSound PlaySound(string name, StreamGroup group = StreamGroup.FX, float volume = 1f, bool loop = false)
        {
            return Play(name).SetGroup(group).Volume(volume).Loop(loop).Start();
        }

        /// <summary>
        /// Plays a clip that the caller holds, under its name.
        /// </summary>
        public static PlayingSound PlaySound(AudioClip clip, StreamGroup group)
        {
            return PlaySound(clip.name, group);
        }

        /// <summary>
        /// Plays a voice line in the language of the game.
        /// </summary>
        public static void PlayVoice(string name)
        {
            Play(name).SetGroup(StreamGroup.VOICE).Start();
        }

        public static AudioGroup GetGroup(StreamGroup group)
        {
            return Group(group);
        }

        public static void MuteStreams(StreamGroup group, bool mute, bool save)
        {
            Group(group).Mute(mute, save);
        }
    }
}
