namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// One ad network as the managers drive it. A provider class also carries
    /// [AdsProviderNet(network)] and a public static Create().
    /// </summary>
    public interface IAdProvider
    {
        /// <summary>
        /// Starts the network; the provider reports with listener.OnInitialized.
        /// </summary>
        void Init(MediationInfo info, IAdProviderListener listener, bool children_tagged, bool for_families);

        void SetLocation(string location);

        void SetConsent(bool consent);

        /// <summary>
        /// Loads an ad of the type; false when the request is refused.
        /// </summary>
        bool RequestAd(AdType type, bool position_changed, bool size_changed);

        void DisposeAd(AdType type);

        bool IsAdReady(AdType type);

        void ShowAd(AdType type);

        void HideAd(AdType type);

        string GetMediationName(AdType type);
    }
}
