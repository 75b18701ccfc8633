namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// A provider that makes an agent for an ad type once it is given that type's listener; false
    /// when it does not serve the type.
    /// </summary>
    public interface IAdAgentFactory
    {
        bool TrySetBannerListener(IBannerListener listener);

        bool TrySetInterListener(IInterstitialListener listener);

        bool TrySetRewardedListener(IRewardedListener listener);
    }
}
