using UnityEngine;

namespace OBTAVEL
{
    /// <summary>
    /// The voice lines of the game's language, from Resources by language and key.
    /// </summary>
    public static class LocalizationManager
    {
        public static AudioClip GetSound(string key)
        {
            return Resources.Load<AudioClip>(Languages.GetLanguage() + "/" + key);
        }
    }
}
