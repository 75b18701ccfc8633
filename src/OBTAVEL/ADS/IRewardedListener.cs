namespace OBTAVEL.ADS
{
    /// <summary>
    /// An interstitial listener that also hears when a rewarded video was watched to its end.
    /// </summary>
    public interface IRewardedListener : IInterstitialListener
    {
        void OnCompleted();
    }
}
