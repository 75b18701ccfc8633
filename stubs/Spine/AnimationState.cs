// Stand-in for the Spine runtime's AnimationState, TrackEntry, Animation and Event. There is no
// skeleton data: every animation lasts one second and has no events. Track time advances once a
// frame (SkeletonAnimation) on scaled time times the entry's TimeScale, and the state raises
// Start, Complete and End as Spine does: Start when an entry becomes current, Complete each time
// it reaches the end of its animation (a looping one every second, a non-looping one once), End
// when it is replaced (SetAnimation, or its queued successor starts) or its track is cleared.
// A non-looping entry that has completed stays current, holding its last frame.
using System;
using System.Collections.Generic;

namespace Spine
{
    /// <summary>
    /// An animation of the skeleton data, known by name; it lasts one second.
    /// </summary>
    public class Animation
    {
        internal Animation(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public float Duration { get; } = 1f;
    }

    /// <summary>
    /// A key of an animation. With no skeleton data no animation has one; src names the type only.
    /// </summary>
    public class Event
    {
        internal Event()
        {
        }
    }

    /// <summary>
    /// One play of an animation on a track.
    /// </summary>
    public class TrackEntry
    {
        internal readonly bool loop;
        /// <summary>
        /// Queued: when to start, on the previous entry's track time. Current: how long (on its
        /// own time) it waits before its time runs.
        /// </summary>
        internal float delay;
        internal TrackEntry next;
        internal bool completed;

        internal TrackEntry(Animation animation, bool loop)
        {
            Animation = animation;
            this.loop = loop;
        }

        public Animation Animation { get; }

        /// <summary>
        /// Multiplies the scaled time that this entry's track time advances by.
        /// </summary>
        public float TimeScale { get; set; } = 1f;

        /// <summary>
        /// Seconds played since the entry became current (loops included); setting it moves the
        /// animation there without raising Complete for the part skipped.
        /// </summary>
        public float TrackTime { get; set; }
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);

        enum Kind
        {
            Start,
            Complete,
            End
        }

        readonly SkeletonData data;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        readonly List<(Kind, TrackEntry)> queue = new List<(Kind, TrackEntry)>();
        bool draining;

        public event TrackEntryDelegate Start;

        public event TrackEntryDelegate Complete;

        public event TrackEntryDelegate End;

        internal AnimationState(SkeletonData data)
        {
            this.data = data;
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        /// <summary>
        /// Plays the named animation on the track at once, replacing (and ending) the current entry
        /// and dropping the entries queued after it. Start and End are raised before this returns.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(data.FindAnimation(animationName), loop);
            Expand(trackIndex);
            Stop(trackIndex);
            tracks[trackIndex] = entry;
            queue.Add((Kind.Start, entry));
            Drain();
            return entry;
        }

        /// <summary>
        /// Queues the named animation after the last entry of the track. A delay above 0 counts
        /// from the start of that entry; 0 or less is added to its end (a looping one's end of the
        /// loop it is in). On an empty track the entry starts now and waits the delay.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry entry = new TrackEntry(data.FindAnimation(animationName), loop);
            Expand(trackIndex);
            TrackEntry last = tracks[trackIndex];
            if (last == null)
            {
                tracks[trackIndex] = entry;
                entry.delay = delay;
                queue.Add((Kind.Start, entry));
                Drain();
                return entry;
            }
            while (last.next != null) last = last.next;
            last.next = entry;
            if (delay <= 0)
            {
                float duration = last.Animation.Duration;
                if (last.loop) delay += duration * (1 + (int)(last.TrackTime / duration));
                else delay += Math.Max(duration, last.TrackTime);
            }
            entry.delay = delay;
            return entry;
        }

        public void ClearTrack(int trackIndex)
        {
            Stop(trackIndex);
            Drain();
        }

        public void ClearTracks()
        {
            for (int i = 0; i < tracks.Count; i++) Stop(i);
            Drain();
        }

        /// <summary>
        /// Ends the current entry of the track, if any, and drops what was queued after it.
        /// </summary>
        void Stop(int trackIndex)
        {
            TrackEntry current = GetCurrent(trackIndex);
            if (current == null) return;
            tracks[trackIndex] = null;
            current.next = null;
            queue.Add((Kind.End, current));
        }

        void Expand(int trackIndex)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
        }

        /// <summary>
        /// Advances every track by delta seconds (already scaled by Time.timeScale), then raises
        /// the events that came due.
        /// </summary>
        internal void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                float time = delta * entry.TimeScale;
                if (entry.delay > 0)
                {
                    entry.delay -= time;
                    if (entry.delay > 0) continue;
                    time = -entry.delay;
                    entry.delay = 0;
                }
                Advance(i, entry, time);
            }
            Drain();
        }

        /// <summary>
        /// Moves the entry's track time on; when the queued entry's delay is reached, that one
        /// takes the track and the time left over runs on it.
        /// </summary>
        void Advance(int trackIndex, TrackEntry entry, float time)
        {
            while (true)
            {
                TrackEntry next = entry.next;
                float from = entry.TrackTime, to = from + time;
                if (next == null || to < next.delay)
                {
                    entry.TrackTime = to;
                    Completes(entry, from, to);
                    return;
                }
                float end = Math.Max(next.delay, from);
                entry.TrackTime = end;
                Completes(entry, from, end);
                float left = entry.TimeScale == 0 ? 0 : (to - end) / entry.TimeScale;
                entry.next = null;
                next.delay = 0;
                tracks[trackIndex] = next;
                queue.Add((Kind.End, entry));
                queue.Add((Kind.Start, next));
                entry = next;
                time = left * next.TimeScale;
            }
        }

        void Completes(TrackEntry entry, float from, float to)
        {
            float duration = entry.Animation.Duration;
            if (entry.loop)
            {
                int loops = (int)Math.Floor(to / duration) - (int)Math.Floor(from / duration);
                for (int i = 0; i < loops; i++) queue.Add((Kind.Complete, entry));
            }
            else if (!entry.completed && to >= duration)
            {
                entry.completed = true;
                queue.Add((Kind.Complete, entry));
            }
        }

        /// <summary>
        /// Raises the queued events in order. A handler's own SetAnimation or ClearTrack adds its
        /// events to the end of this same run, as Spine's event queue does.
        /// </summary>
        void Drain()
        {
            if (draining) return;
            draining = true;
            try
            {
                for (int i = 0; i < queue.Count; i++)
                {
                    (Kind kind, TrackEntry entry) = queue[i];
                    TrackEntryDelegate handlers = kind == Kind.Start ? Start : kind == Kind.Complete ? Complete : End;
                    handlers?.Invoke(entry);
                }
            }
            finally
            {
                queue.Clear();
                draining = false;
            }
        }
    }
}
