namespace OBTAVEL.ADS
{
    /// <summary>
    /// The ads manager as the game sees it, through AdsInterop.manager.
    /// </summary>
    public interface IAdsManager
    {
        void InitAds(bool ads_enabled, bool children_tagged, bool for_families, bool non_personalized);

        void InitAds(bool ads_enabled);

        void SetConsent(bool consent);

        bool ShowAd(AdType type);

        bool HideAd(AdType type);

        bool IsAdLoaded(AdType type);

        void GetLastInfo(AdType type, out string label, out string mediation);

        IAdStatus[] GetStatus(AdType type);
    }
}
