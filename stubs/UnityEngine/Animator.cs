// Stand-in for Unity's Animator. Nothing is animated: a scene builder gives an Animator its clips
// (StandIn.Host.AddClip: a state or trigger name, a length, events at times), and the engine plays
// them on scaled time, calling each event's function on the scripts of the Animator's object when
// its time comes. The first clip plays whenever the Animator becomes active and enabled; a trigger
// or a bool set true plays the clip of that name.
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        internal sealed class Clip
        {
            public string name;
            public float length;
            public bool loop;
            public (float time, string function)[] events;
        }

        internal readonly List<Clip> clips = new List<Clip>();
        Clip playing;
        float clip_time;
        bool was_active;

        public void SetTrigger(string name)
        {
            Play(name);
        }

        /// <summary>
        /// A trigger is used as it is set, so there is none waiting to take back.
        /// </summary>
        public void ResetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
            if (value) Play(name);
        }

        /// <summary>
        /// Playback of a recording; there is no recording here.
        /// </summary>
        public void StartPlayback()
        {
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(playing?.name);
        }

        void Play(string name)
        {
            if (!isActiveAndEnabled) return;
            Clip clip = clips.Find(c => c.name == name);
            if (clip == null) return;
            playing = clip;
            clip_time = 0;
            Fire(-1, 0);
        }

        /// <summary>
        /// Moves the playing clip on by the frame's time and calls the events passed over; a
        /// looping clip starts again at its end, another stays at its end.
        /// </summary>
        internal void Tick(float seconds)
        {
            bool active = isActiveAndEnabled;
            if (active && !was_active)
            {
                was_active = true;
                playing = null;
                if (clips.Count > 0) Play(clips[0].name);
                return;
            }
            was_active = active;
            if (!active || playing == null) return;
            float from = clip_time;
            clip_time += seconds;
            Fire(from, clip_time);
            while (playing != null && playing.loop && playing.length > 0 && clip_time >= playing.length)
            {
                clip_time -= playing.length;
                Fire(-1, clip_time);
            }
        }

        void Fire(float from, float to)
        {
            Clip clip = playing;
            foreach ((float time, string function) in clip.events)
            {
                if (time > from && time <= to && playing == clip && isActiveAndEnabled) Engine.AnimationEvent(gameObject, function);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state)
        {
            this.state = state;
        }

        public bool IsName(string name)
        {
            return state == name;
        }
    }
}
