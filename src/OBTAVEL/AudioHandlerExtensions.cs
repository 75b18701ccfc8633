using OBTAVEL.Audio;

namespace OBTAVEL
{
    /// <summary>
    /// The sound builder's setters in their static form.
    /// </summary>
    public static class AudioHandlerExtensions
    {
        public static AudioHandler SetGroup(this AudioHandler handler, StreamGroup group)
        {
            return handler.SetGroup(group);
        }
    }
}
