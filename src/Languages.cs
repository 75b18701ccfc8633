using UnityEngine;

/// <summary>
/// The language of the game's texts and voices, chosen in the language list and kept in the
/// player's prefs.
/// </summary>
public static class Languages
{
    public enum Language
    {
        English,
        Russian,
        Chinese
    }

    const string prefs_key = "Language";

    public static Language GetLanguage()
    {
        return (Language)PlayerPrefs.GetInt(prefs_key, (int)Language.English);
    }

    public static void SetLanguage(Language language)
    {
        PlayerPrefs.SetInt(prefs_key, (int)language);
        PlayerPrefs.Save();
    }
}
