namespace OBTAVEL.ADS
{
    /// <summary>
    /// A banner listener that also hears when a full-screen ad is shown and closed.
    /// </summary>
    public interface IInterstitialListener : IBannerListener
    {
        void OnShown();

        void OnClosed();
    }
}
