namespace OBTAVEL.ADS.Core.Mediation.Agents
{
    /// <summary>
    /// One network's ad of one type, as a provider drives it.
    /// </summary>
    public interface IAdAgent
    {
        void ShowAd();

        void SetConsent(bool consent);

        bool IsAdReady();

        void DisposeAd();

        void AdReadyChanged(bool ready, string error = "");

        void OnAdReadyChanged(bool ready, string error = "");

        void AdClicked();

        void LoadAd(bool position_changed, bool size_changed);

        string GetMediationName();
    }
}
