using UnityEngine;
using OBTAVEL;
using System;
using OBTAVEL.ADS.Core.Mediation;

namespace OBTAVEL.ADS.Core
{
	[AddComponentMenu("")]
	[AdsProviderNet(AdNetwork.Dummy)]
	public class DummyProvider : MonoBehaviour, IAdProvider, IAdAgentFactory
	{
		public bool banner_visible;
		public bool banner_ready;
		[Header("Banner")]
		protected AdSize banner_size = AdSize.Standard_banner_320x50;
		public AdPosition banner_position = AdPosition.Bottom;
		public float banner_request_delay = 2f;
		public bool native_visible;
		[Header("Native Banner")]
		protected AdSize native_size = AdSize.Native_banner_minimal_320x80;
		public AdPosition native_position = AdPosition.Bottom;
		[Header("Interstitial")]
		public bool interstitial_ready;
		public bool interstitial_visible;
		[Header("Rewarded")]
		public bool rewarded_ready;
		public bool rewarded_visible;

		private IBannerListener bannerListener;
		private IInterstitialListener interstitialListener;
		private IRewardedListener rewardedListener;
		private IAdProviderListener listener;
		public string label;
		/// <summary>
		/// Outside the editor this returns null, so builds get no dummy provider.
		/// </summary>
		public static IAdProvider Create()
		{
			if (Application.isEditor) {
				GameObject holder = new GameObject("[Editor] Ads Provider");
				DontDestroyOnLoad(holder);
				return holder.AddComponent<DummyProvider>();
			}
			return null;

		}
		void IAdProvider.Init(MediationInfo info, IAdProviderListener listener, bool children_tagged, bool for_families)
		{
			this.listener = listener;
			listener.OnInitialized(true, this, "Dummy");
			label = info.label;
			if (!string.IsNullOrEmpty(label)) {
				gameObject.name += " " + label;
			}
		}

		void IAdProvider.SetLocation(string location)
		{
			listener.Log("Dummy Update Location " + location);
		}

		void IAdProvider.SetConsent(bool consent)
		{
			listener.Log("Dummy Update consent " + consent);
		}

		bool IAdAgentFactory.TrySetBannerListener(IBannerListener listener)
		{
			bannerListener = listener;
			return true;
		}

		bool IAdAgentFactory.TrySetInterListener(IInterstitialListener listener)
		{
			interstitialListener = listener;
			return true;
		}
		bool IAdAgentFactory.TrySetRewardedListener(IRewardedListener listener)
		{
			rewardedListener = listener;
			return true;
		}

		bool IAdProvider.RequestAd(AdType type, bool position_changed, bool size_changed)
		{
			switch (type) {
				case AdType.Banner: {
					// Position and size come from the banner listener, so TrySetBannerListener
					// must be called before a banner request.
					banner_position = bannerListener.GetPosition();
					banner_size = bannerListener.GetSize();
					banner_ready = false;
					Action banner_action = () => {
						banner_ready = true;
					};
					// A banner fails when Random.value exceeds 0.4, about 60% of requests, and
					// reports "No Fill" after banner_request_delay seconds.
					if (UnityEngine.Random.value > 0.4f) {
						banner_action = () => {
							bannerListener.OnFailedToLoad("No Fill");
						};
					} else {
						// The loaded callback is chained after the flag setter, so banner_ready is
						// already true when OnLoaded runs.
						banner_action += bannerListener.OnLoaded;
					}
					DelayedCallHandler.Invoke(this, banner_action, banner_request_delay, true, true);
					return true;
				}
				case AdType.Interstitial: {
					interstitial_ready = false;
					interstitial_ready = true;
					interstitialListener.OnLoaded();
					return true;
				}
				case AdType.Rewarded: {
					rewarded_ready = false;
					Action rewarded_action = () => {
						rewarded_ready = true;
					};
					// A rewarded request fails when the value exceeds 0.85, about 15% of requests,
					// and either outcome arrives after 4 seconds.
					if (UnityEngine.Random.value > 0.85f) {
						rewarded_action = () => {
							rewardedListener.OnFailedToLoad("No Fill");
						};
					} else {
						rewarded_action += rewardedListener.OnLoaded;
					}
					DelayedCallHandler.Invoke(this, rewarded_action, 4, true, true);
					return true;
				}
			}
			return false;
		}

		void IAdProvider.DisposeAd(AdType type)
		{
			switch (type) {
				case AdType.Banner: {
					banner_visible = false;
				}
				break;
				case AdType.NativeBanner: {
					native_visible = false;
				}
				break;
			}
		}

		bool IAdProvider.IsAdReady(AdType type)
		{
			return false;
		}

		/// <summary>
		/// Only interstitial and rewarded shows notify a listener; banner and native only set
		/// flags.
		/// </summary>
		void IAdProvider.ShowAd(AdType type)
		{
			switch (type) {
				case AdType.Banner: {
					banner_visible = true;
				}
				break;
				case AdType.Interstitial: {
					interstitial_visible = true;
					interstitialListener.OnShown();
				}
				break;
				case AdType.Rewarded: {
					rewarded_visible = true;
					rewardedListener.OnShown();
				}
				break;
				case AdType.NativeBanner: {
					native_visible = true;
				}
				break;
			}
		}

		void IAdProvider.HideAd(AdType type)
		{
			switch (type) {
				case AdType.Banner: {
					banner_visible = false;
				}
				break;
				case AdType.NativeBanner: {
					native_visible = false;
				}
				break;
			}
		}

		string IAdProvider.GetMediationName(AdType type)
		{
			return "DummyMediation";
		}
	}
}
