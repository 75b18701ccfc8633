namespace OBTAVEL.ADS
{
    /// <summary>
    /// The kinds of ad. The names are kept in logs and in PlayerPrefs keys, and 255 is left free
    /// for "no known type".
    /// </summary>
    public enum AdType
    {
        Banner,
        Interstitial,
        Rewarded,
        NativeBanner
    }
}
