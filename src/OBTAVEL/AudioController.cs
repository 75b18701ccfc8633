using OBTAVEL.Audio;

namespace OBTAVEL
{
    /// <summary>
    /// The sound player under the game's name, with the one-call forms.
    /// </summary>
    public class AudioController : AudioControllerBase
    {
        public static PlayingSound PlaySound(string name, StreamGroup group)
        {
            return Play(name).SetGroup(group).Start();
        }
    }
}
