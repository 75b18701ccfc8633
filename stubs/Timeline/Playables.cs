// Stand-in for Unity's Playables (UnityEngine.Playables): a clip's asset makes the behaviour that
// plays it, and a PlayableDirector plays a timeline with the engine's frames (game time): each
// clip's behaviour starts when the director's time reaches the clip and pauses at its end.
using System.Collections.Generic;
using UnityEngine.Timeline;

namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        /// <summary>
        /// The behaviour that plays this asset's clip for the director's object; none by default.
        /// </summary>
        public virtual PlayableBehaviour CreatePlayable(GameObject owner)
        {
            return null;
        }
    }

    public class PlayableBehaviour
    {
        public virtual void OnBehaviourPlay()
        {
        }

        public virtual void OnBehaviourPause()
        {
        }
    }

    public class PlayableDirector : MonoBehaviour
    {
        public PlayableAsset playableAsset;
        public bool playOnAwake = true;

        readonly Dictionary<TimelineClip, PlayableBehaviour> playing = new Dictionary<TimelineClip, PlayableBehaviour>();
        readonly HashSet<TimelineClip> done = new HashSet<TimelineClip>();
        bool running;

        public double time { get; set; }

        void Awake()
        {
            if (playOnAwake) Play();
        }

        /// <summary>
        /// Plays the timeline from its start.
        /// </summary>
        public void Play()
        {
            Stop();
            time = 0;
            running = true;
        }

        /// <summary>
        /// Ends the clips that play and the timeline.
        /// </summary>
        public void Stop()
        {
            foreach (PlayableBehaviour behaviour in playing.Values) behaviour?.OnBehaviourPause();
            playing.Clear();
            done.Clear();
            running = false;
        }

        void Update()
        {
            if (!running || !(playableAsset is TimelineAsset timeline)) return;
            time += Time.deltaTime;
            foreach (TrackAsset track in timeline.GetOutputTracks())
            {
                foreach (TimelineClip clip in track.GetClips())
                {
                    if (time >= clip.start && !done.Contains(clip) && !playing.ContainsKey(clip))
                    {
                        PlayableBehaviour behaviour = clip.asset.CreatePlayable(gameObject);
                        playing[clip] = behaviour;
                        behaviour?.OnBehaviourPlay();
                    }
                    if (time >= clip.end && playing.TryGetValue(clip, out PlayableBehaviour started))
                    {
                        playing.Remove(clip);
                        done.Add(clip);
                        started?.OnBehaviourPause();
                    }
                }
            }
            if (time >= timeline.duration) Stop();
        }
    }
}
