using UnityEngine.Timeline;

namespace OBTAVEL.Playables
{
    /// <summary>
    /// A timeline track of sound clips; a game's subclass names the clip types it accepts.
    /// </summary>
    public class AudioPlayTrack : TrackAsset
    {
    }
}
