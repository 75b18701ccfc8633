namespace OBTAVEL.ADS
{
    /// <summary>
    /// Where a banner sits on the screen. Undefined is for ads that have no place (interstitial,
    /// rewarded); None asks for no change.
    /// </summary>
    public enum AdPosition
    {
        Undefined,
        None,
        Top,
        TopLeft,
        TopRight,
        Bottom,
        BottomLeft,
        BottomRight,
        Center,
        CenterLeft,
        CenterRight
    }
}
