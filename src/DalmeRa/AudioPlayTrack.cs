/*
 * Violet Timeline track that accepts AudioPlayClip and AudioPlayName clips and adds no behaviour
 * to its base.
 */
using UnityEngine.Timeline;
using OBTAVEL.Playables;

namespace DalmeRa
{
    [TrackColor(0.4f, 0.05f, 0.77f)]
    [TrackClipType(typeof(AudioPlayClip))]
    [TrackClipType(typeof(AudioPlayName))]
    public class AudioPlayTrack : OBTAVEL.Playables.AudioPlayTrack
    {}
}
