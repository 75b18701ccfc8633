using System;

namespace OBTAVEL.Audio
{
    /// <summary>
    /// A sound not started yet, set up in a chain; nothing plays until Start. Several names play
    /// one after another, each followed by its pause.
    /// </summary>
    public class AudioHandler
    {
        internal readonly string[] names;
        internal StreamGroup group = StreamGroup.FX;
        internal float volume = 1f;
        internal bool loop;
        internal bool allow_duplicate = true;
        internal bool ignore_pause;
        internal float[] intervals = new float[0];
        internal Action on_complete;

        internal AudioHandler(params string[] names)
        {
            this.names = names;
        }

        internal string name
        {
            get { return names[0]; }
        }

        public AudioHandler SetGroup(StreamGroup group)
        {
            this.group = group;
            return this;
        }

        public AudioHandler Volume(float volume)
        {
            this.volume = volume;
            return this;
        }

        public AudioHandler SetVolume(float volume)
        {
            return Volume(volume);
        }

        public AudioHandler Loop(bool loop = true)
        {
            this.loop = loop;
            return this;
        }

        public AudioHandler SetLoop(bool loop = true)
        {
            return Loop(loop);
        }

        /// <summary>
        /// With false, Start plays nothing new while a sound of this name plays.
        /// </summary>
        public AudioHandler AllowDuplicate(bool allow)
        {
            allow_duplicate = allow;
            return this;
        }

        /// <summary>
        /// The sound goes on while the sounds are paused.
        /// </summary>
        public AudioHandler IgnorePause()
        {
            ignore_pause = true;
            return this;
        }

        /// <summary>
        /// The pause after each clip, in seconds; values past the last clip are not used.
        /// </summary>
        public AudioHandler SetIntervals(params float[] intervals)
        {
            this.intervals = intervals;
            return this;
        }

        /// <summary>
        /// Called once the last clip and its pause are over.
        /// </summary>
        public AudioHandler OnComplete(Action action)
        {
            on_complete = action;
            return this;
        }

        public PlayingSound Start()
        {
            return AudioControllerBase.Start(this);
        }
    }
}
