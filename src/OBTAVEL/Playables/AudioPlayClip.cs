using UnityEngine;
using UnityEngine.Playables;

namespace OBTAVEL.Playables
{
    /// <summary>
    /// A timeline clip that plays an AudioClip through the audio system, under the clip's name.
    /// </summary>
    public class AudioPlayClip : PlayableAsset
    {
        public AudioClip clip;

        public override PlayableBehaviour CreatePlayable(GameObject owner)
        {
            return new AudioPlayBehaviour(clip.name);
        }
    }
}
