/*
 * Shared base for GoogleAdsProvider and GoogleRewardedProvider that parses their settings and
 * configures their ad agents. ProcessParams fills settings either by parsing a JSON string or,
 * when that string equals demo_id, from the subclass's GetDemoParams, and subclasses then judge
 * the result. TrySetAdParams pushes the provider's content settings, the chosen ad unit and the
 * consent value into an agent. The default agent getters return null and the listener setters
 * return false, so a subclass overrides only the ad types it serves.
 */
using OBTAVEL.ADS.Core.Mediation.Agents;
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation.Common
{
    public abstract class GoogleBaseProvider : AdProviderBase
    {
        protected GoogleAdsParams settings;

        /// <summary>
        /// Serializable so JsonUtility can fill the public fields, which means JSON keys must match
        /// the field names exactly.
        /// </summary>
        [System.Serializable]
        public class GoogleAdsParams
        {
            public string AppID = string.Empty;
            public string banner_AdUnit = string.Empty;
            public string inter_AdUnit = string.Empty;
            public string reward_AdUnit = string.Empty;

            public GoogleAdsParams() { }
            public GoogleAdsParams(string AppID, string banner_AdUnit, string inter_AdUnit, string reward_AdUnit)
            {
                this.AppID = AppID;
                this.banner_AdUnit = banner_AdUnit;
                this.inter_AdUnit = inter_AdUnit;
                this.reward_AdUnit = reward_AdUnit;
            }

            public string GetNotEmptyParams()
            {
                // Lists the names, not the values, of the fields that are set; with only AppID and
                // inter_AdUnit set it returns "[ AppID  inter_AdUnit ]".
                string ret = "[";
                if (string.IsNullOrEmpty(AppID) == false) ret += " AppID ";
                if (string.IsNullOrEmpty(banner_AdUnit) == false) ret += " banner_AdUnit ";
                if (string.IsNullOrEmpty(inter_AdUnit) == false) ret += " inter_AdUnit ";
                if (string.IsNullOrEmpty(reward_AdUnit) == false) ret += " reward_AdUnit ";
                ret += "]";
                return ret;
            }

        }

        /// <summary>
        /// Static, so the app id is shared by every subclass instance.
        /// </summary>
        static bool initialized;
        static string APP_ID = string.Empty;
        protected abstract GoogleAdsParams GetDemoParams();

        protected GoogleBaseProvider() : base()
        {
            // Copies the configured app id into the shared APP_ID unless initialized is set.
            if (!initialized)
            {
                APP_ID = AdsSettings.settings.admob_app_id;
            }
        }

        protected string demo_app_id
        {
            get
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                    return "ca-app-pub-3940256099942544~1458002511";
                else
                    return "ca-app-pub-3940256099942544~3347511713";
            }
        }

        protected override void ProcessParams(string json_settings)
        {
            LogMessage("processing JSON params", false);
            // json_settings must not be null, since Equals is called on it; an exact match with
            // demo_id selects the subclass's demo parameters instead of parsing.
            settings = !json_settings.Equals(demo_id) ?
                        JsonUtility.FromJson<GoogleAdsParams>(json_settings) : GetDemoParams();
            LogMessage("processing params " + settings.GetNotEmptyParams(), false);
        }

        protected override void UpdateConsent() { base.UpdateConsent(); }

        protected override IBannerAgent GetBannerAgent()
        {
            return null;
        }

        protected override IInterstitialAgent GetInterstitialAgent()
        {
            return null;
        }

        protected override IRewardedAgent GetReweardedAgent()
        {
            return null;
        }

        protected bool TrySetAdParams(GoogleAdAgent agent, string ad_unit)
        {
            // A null agent is left untouched and reported as false.
            if (agent != null)
            {
                agent.SetAdContentSettings(ad_content_settings);
                agent.SetAdUnit(ad_unit);
                agent.SetConsent(consent);
                return true;
            }
            return false;
        }

        public override bool TrySetBannerListener(IBannerListener listener)
        {
            return false;
        }

        public override bool TrySetInterListener(IInterstitialListener listener)
        {
            return false;
        }

        public override bool TrySetRewardedListener(IRewardedListener listener)
        {
            return false;
        }

        public override string GetMediationName(AdType type)
        {
            string medName = string.Empty;
            try
            {
                // Any exception from the base lookup is swallowed, and an empty or failed result
                // falls back to the network name.
                medName = base.GetMediationName(type);
            }
            catch { }
            return string.IsNullOrEmpty(medName) ? GetNetwork() : medName;
        }

        /// <summary>
        /// Holds the ad unit and content settings pushed in by TrySetAdParams; the setters are
        /// virtual so subclasses can react when they change.
        /// </summary>
        protected abstract class GoogleAdAgent : AdAgent
        {
            public GoogleAdAgent(IBannerListener listener) : base(listener) { }

            protected string ad_unit;
            protected AdContentSettings ad_content_settings;

            public virtual void SetAdUnit(string ad_unit)
            {
                this.ad_unit = ad_unit;
            }

            public virtual void SetAdContentSettings(AdContentSettings ad_content_settings)
            {
                this.ad_content_settings = ad_content_settings;
            }
        }
    }
}
