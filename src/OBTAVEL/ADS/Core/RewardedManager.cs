namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// Keeps rewarded videos loaded in the configured order of providers.
    /// </summary>
    sealed class RewardedManager : AdManagerBase
    {
        public RewardedManager(int[] settings, ProviderStatus[] available_providers, RewardedManager source = null)
            : base(AdType.Rewarded, settings, available_providers, source)
        {
        }

        /// <summary>
        /// In seconds, as for the other ad types.
        /// </summary>
        protected override float GetMinimumRequestInterval()
        {
            return AdsManager.minumum_request_interval;
        }

        /// <summary>
        /// The base handling runs first, then the global rewarded event is raised.
        /// </summary>
        protected override void OnCompleted(StatusListener handler)
        {
            base.OnCompleted(handler);
            AdsInterop.RewardedCompleted();
        }

        protected override void OnClosed(StatusListener handler)
        {
            base.OnClosed(handler);
            AdsInterop.RewardedClosed();
        }
    }
}
