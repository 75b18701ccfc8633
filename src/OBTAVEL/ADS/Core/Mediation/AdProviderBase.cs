/*
 * Wraps one ad network behind IAdProvider. Init stores the listener, builds the content settings
 * and reads the saved user consent before passing the entry's settings to the subclass. Per-type
 * calls go through GetAgent to the subclass's agent getters, and a type with no agent turns each
 * call into a no-op or a false result. Consent changes are stored and then pushed to the agents.
 */
using OBTAVEL.ADS.Core.Mediation.Agents;

namespace OBTAVEL.ADS.Core.Mediation
{
    /// <summary>
    /// Base of the network providers: Init hands the entry's settings to ProcessParams, which
    /// ends by reporting OnInitialized; each ad type's calls go to that type's agent, which the
    /// provider makes once it is given the type's listener.
    /// </summary>
    public abstract class AdProviderBase : IAdProvider, IAdAgentFactory
    {
        /// <summary>
        /// The settings that ask for the network's test ads.
        /// </summary>
        protected const string demo_id = "demo";

        /// <summary>
        /// Seeded from AdsSettings in Init and replaced by SetConsent; subclasses read it when they
        /// set up agents.
        /// </summary>
        protected bool consent;
        protected AdContentSettings ad_content_settings;

        /// <summary>
        /// Stays null until Init runs, so OnInitialized must not be called before Init.
        /// </summary>
        IAdProviderListener listener;

        protected abstract string GetNetwork();

        /// <summary>
        /// Subclasses must end by calling OnInitialized, or the provider listener never hears the
        /// result.
        /// </summary>
        protected virtual void ProcessParams(string json_settings)
        {
        }

        /// <summary>
        /// Gives the consent to every agent made so far.
        /// </summary>
        protected virtual void UpdateConsent()
        {
            foreach (AdType type in new[] { AdType.Banner, AdType.Interstitial, AdType.Rewarded })
            {
                // A null agent is skipped, so only agents that already exist get the consent
                // value.
                GetAgent(type)?.SetConsent(consent);
            }
        }

        protected abstract IBannerAgent GetBannerAgent();

        protected abstract IInterstitialAgent GetInterstitialAgent();

        protected abstract IRewardedAgent GetReweardedAgent();

        IAdAgent GetAgent(AdType type)
        {
            switch (type)
            {
                case AdType.Banner:
                    return GetBannerAgent();
                case AdType.Interstitial:
                    return GetInterstitialAgent();
                case AdType.Rewarded:
                    return GetReweardedAgent();
            }
            // Reached for any other AdType value; callers treat null as "type not supported".
            return null;
        }

        /// <summary>
        /// The base returns false, so the provider supports no banners unless a subclass overrides
        /// this.
        /// </summary>
        public virtual bool TrySetBannerListener(IBannerListener listener)
        {
            return false;
        }

        public virtual bool TrySetInterListener(IInterstitialListener listener)
        {
            return false;
        }

        public virtual bool TrySetRewardedListener(IRewardedListener listener)
        {
            return false;
        }

        /// <summary>
        /// The agent's mediation name; throws when the type has no agent.
        /// </summary>
        public virtual string GetMediationName(AdType type)
        {
            return GetAgent(type).GetMediationName();
        }

        /// <summary>
        /// Errors always reach AdsManager, but other messages are dropped while no listener is set;
        /// both are prefixed with the network name and ": ".
        /// </summary>
        protected void LogMessage(string message, bool isError)
        {
            if (isError)
            {
                AdsManager.LogError(GetNetwork() + ": " + message);
            }
            else if (listener != null)
            {
                listener.Log(GetNetwork() + ": " + message);
            }
        }

        protected void OnInitialized(bool success, string message)
        {
            listener.OnInitialized(success, this, message);
        }

        public void Init(MediationInfo info, IAdProviderListener listener, bool children_tagged, bool for_families)
        {
            // The listener is set first so that ProcessParams can log and report OnInitialized.
            this.listener = listener;
            ad_content_settings = new AdContentSettings(children_tagged, for_families);
            // Consent is read before ProcessParams so subclasses see the saved value during setup.
            consent = AdsSettings.settings.userConsent;
            ProcessParams(info.settings);
        }

        public void SetLocation(string location)
        {
            LogMessage("location " + location, false);
        }

        public void SetConsent(bool consent)
        {
            this.consent = consent;
            UpdateConsent();
        }

        public bool RequestAd(AdType type, bool position_changed, bool size_changed)
        {
            IAdAgent agent = GetAgent(type);
            // False tells the caller that this provider cannot serve the type.
            if (agent == null) return false;
            agent.LoadAd(position_changed, size_changed);
            return true;
        }

        public void DisposeAd(AdType type)
        {
            GetAgent(type)?.DisposeAd();
        }

        public bool IsAdReady(AdType type)
        {
            IAdAgent agent = GetAgent(type);
            return agent != null && agent.IsAdReady();
        }

        public void ShowAd(AdType type)
        {
            GetAgent(type)?.ShowAd();
        }

        public void HideAd(AdType type)
        {
            // Only banners can be hidden; the call does nothing for other types.
            if (type == AdType.Banner) GetBannerAgent()?.HideAd();
        }
    }
}
