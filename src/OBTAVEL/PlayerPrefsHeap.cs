namespace OBTAVEL
{
    /// <summary>
    /// The game's name for PlayerPrefs: the interstitial manager imports it as PlayerPrefs but
    /// reads and writes nothing through it.
    /// </summary>
    public static class PlayerPrefsHeap
    {
    }
}
