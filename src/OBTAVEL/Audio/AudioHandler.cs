namespace OBTAVEL.Audio
{
    /// <summary>
    /// A sound not started yet, set up in a chain; nothing plays until Start.
    /// </summary>
    public class AudioHandler
    {
        internal readonly string name;
        internal StreamGroup group = StreamGroup.FX;
        internal float volume = 1f;
        internal bool loop;
        internal bool allow_duplicate = true;

        internal AudioHandler(string name)
        {
            this.name = name;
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

        public PlayingSound Start()
        {
            return AudioControllerBase.Start(this);
        }
    }
}
