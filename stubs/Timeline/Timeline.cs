// Stand-in for Unity's Timeline (UnityEngine.Timeline): a TimelineAsset holds tracks, a track holds
// clips at their start times, each clip an asset of a type its track accepts (TrackClipType).
// TrackColor only colours the track in the editor.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TrackColorAttribute : Attribute
    {
        public TrackColorAttribute(float r, float g, float b)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class TrackClipTypeAttribute : Attribute
    {
        public TrackClipTypeAttribute(Type clipClass)
        {
            inspectedType = clipClass;
        }

        public readonly Type inspectedType;
    }

    public class TimelineClip
    {
        public double start { get; set; }

        public double duration { get; set; } = 1;

        public double end
        {
            get { return start + duration; }
        }

        public PlayableAsset asset { get; set; }
    }

    public class TrackAsset : PlayableAsset
    {
        readonly List<TimelineClip> clips = new List<TimelineClip>();

        public IEnumerable<TimelineClip> GetClips()
        {
            return clips;
        }

        /// <summary>
        /// A clip with a new asset of that type, after the track's last clip; only a type the track
        /// names in its TrackClipType attributes.
        /// </summary>
        public TimelineClip CreateClip<T>() where T : PlayableAsset
        {
            if (!GetType().GetCustomAttributes(typeof(TrackClipTypeAttribute), true).Any(a => ((TrackClipTypeAttribute)a).inspectedType.IsAssignableFrom(typeof(T))))
            {
                throw new InvalidOperationException("Clips of type " + typeof(T) + " are not permitted on tracks of type " + GetType());
            }
            TimelineClip clip = new TimelineClip { start = clips.Count > 0 ? clips.Max(c => c.end) : 0, asset = CreateInstance<T>() };
            clips.Add(clip);
            return clip;
        }
    }

    public class TimelineAsset : PlayableAsset
    {
        readonly List<TrackAsset> tracks = new List<TrackAsset>();

        public T CreateTrack<T>(TrackAsset parent, string name) where T : TrackAsset
        {
            T track = CreateInstance<T>();
            track.name = name;
            tracks.Add(track);
            return track;
        }

        public IEnumerable<TrackAsset> GetOutputTracks()
        {
            return tracks;
        }

        /// <summary>
        /// Till the end of the last clip.
        /// </summary>
        public double duration
        {
            get { return tracks.SelectMany(t => t.GetClips()).Select(c => c.end).DefaultIfEmpty(0).Max(); }
        }
    }
}
