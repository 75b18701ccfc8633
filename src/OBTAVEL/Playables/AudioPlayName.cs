using UnityEngine;
using UnityEngine.Playables;

namespace OBTAVEL.Playables
{
    /// <summary>
    /// A timeline clip that plays a sound by its name through the audio system.
    /// </summary>
    public class AudioPlayName : PlayableAsset
    {
        public string soundName;

        public override PlayableBehaviour CreatePlayable(GameObject owner)
        {
            return new AudioPlayBehaviour(soundName);
        }
    }
}
