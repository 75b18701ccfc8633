/*
 * Registers a provider under the AdNetwork.Facebook key through the AdsProviderNet attribute and
 * declares wrappers for its banner, interstitial and rewarded ads. Parameter processing and
 * consent updates do nothing, every listener setter returns false, and the agent fields are never
 * assigned, so each agent getter returns null. Each nested agent keeps a network ad object and a
 * placement id alongside the behaviour it inherits from its base agent.
 */
using System;
using OBTAVEL.ADS.Core.Mediation.Agents;
using OBTAVEL.ADS.Core.Mediation.Common;
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation
{
	[AdsProviderNet(AdNetwork.Facebook)]
	public class FacebookProvider : AdProviderBase
	{
		private static FacebookProvider instance;
		private const string network = AdNetwork.Facebook;

		static GameObject ad_handler;

		private event Action OnOrientationChanged;

		/// <summary>
		/// Returns a new instance on every call.
		/// </summary>
		public static AdProviderBase Create()
		{
			return new FacebookProvider();
		}
		private FacebookProvider() { }

		[Serializable]
		public class FacebookParams
		{
			public string banner_PlacementID = string.Empty;
			public string inter_PlacementID = string.Empty;
			public string reward_PlacementID = string.Empty;

			public FacebookParams() { }
			public FacebookParams(string banner_PlacementID, string inter_PlacementID, string reward_PlacementID)
			{
			}

			public bool IsValid()
			{
				return false;
			}

			public string GetNotEmptyParams()
			{
				return string.Empty;
			}
		}

		private FacebookParams settings;

        #region banner agent wrapper
        /// <summary>
        /// Banner wrapper around the network's AdView, driven through the BannerBaseAgent
        /// overrides.
        /// </summary>
        class BannerAgent : BannerBaseAgent
        {
            public BannerAgent(string placementID, IBannerListener listener) : base (listener)
            {

            }

            AudienceNetwork.AdView ad_view;
            string placementID;

            public void OnOrientationChanged()
			{
				
			}

			bool ad_visible;
			bool size_ok;

			void UpdateAd() { }

            public override void LoadAd(bool position_changed, bool size_changed) {}

            public override void DisposeAd() {}

			public override void HideAd() {}

			void MoveAdOutOfScreen() {}

            public override bool IsAdReady()
			{
				return false;
			}

            public override void ShowAd() {}

			bool IsSupportedSize(AdSize size) { return false; }

			AdSize ConvertSize(AdSize size)
			{
				// Maps every requested size to the same 468x60 size.
				return AdSize.IAB_fullsize_banner_468x60;
			}

			/// <summary>
			/// Both outputs are set to 0, as C# requires every out parameter to be assigned before
			/// returning.
			/// </summary>
			void ConvertPosition(AdPosition pos, out double x, out double y, AdSize size)
			{
				x = 0;
				y = 0;
			}
        }
        #endregion //banner agent wrapper

        #region interstitial agent wrapper
        /// <summary>
        /// Interstitial wrapper around the network's InterstitialAd.
        /// </summary>
        class InterstitialAgent : InterstitialBaseAgent
        {
            public InterstitialAgent(string placementID, IInterstitialListener listener) : base(listener)
            {
            }

            AudienceNetwork.InterstitialAd interstitialAd;
            string placementID;

            public override void DisposeAd() { }

            public override void LoadAd(bool position_changed, bool size_changed) { }

            public override bool IsAdReady()
            {
                return false;
            }

            public override void ShowAd() { }

            public override void AdClosed() { }
        }
        #endregion //interstitial agent wrapper


        #region rewarded agent wrapper
        /// <summary>
        /// Rewarded wrapper around the network's RewardedVideoAd.
        /// </summary>
        class RewardedAgent : RewardedBaseAgent
        {
            public RewardedAgent(string placementID, IRewardedListener listener) : base(listener)
            {

            }

            AudienceNetwork.RewardedVideoAd rewardedVideoAd;
            string placementID;

            public override void LoadAd(bool position_changed, bool size_changed) { }

            public override void DisposeAd() { }

            public override bool IsAdReady()
            {
				return false;
            }

            public override void ShowAd() { }

            public override void AdClosed() { }
        }
        #endregion //rewarded agent wrapper

        #region providers listeners

        /// <summary>
        /// Demo placement ids; the banner one differs from the others by a prefix joined with '#'.
        /// </summary>
        const string demo_placement = "YOUR_PLACEMENT_ID";
        const string demo_banner_placement = "IMG_16_9_APP_INSTALL#YOUR_PLACEMENT_ID";
        const string demo_interstitial_placement = "YOUR_PLACEMENT_ID";
        const string demo_rewarded_placement = "YOUR_PLACEMENT_ID";


		protected override void ProcessParams(string json_settings)
        {
		}

        protected override void UpdateConsent()
        {
        }

		/// <summary>
		/// Reports the network key this provider is registered under.
		/// </summary>
		protected override string GetNetwork()
        {
            return network;
        }
		
        
		/// <summary>
		/// banner, interstitial and rewarded are never assigned in this class, so these getters
		/// return null.
		/// </summary>
		BannerAgent banner;
        protected override IBannerAgent GetBannerAgent() { return banner; }

		InterstitialAgent interstitial;
        protected override IInterstitialAgent GetInterstitialAgent() { return interstitial; }

		RewardedAgent rewarded;
        protected override IRewardedAgent GetReweardedAgent() { return rewarded; }

		/// <summary>
		/// Each setter rejects its listener and leaves the agent fields unset.
		/// </summary>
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
		#endregion //providers listeners
	}
}
