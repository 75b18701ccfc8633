/*
 * Interstitial waterfall manager built on AdManagerBase. After the base handling of a shown or
 * closed ad, it raises AdsInterop.InterstitialShown or InterstitialClosed. It uses AdsManager's
 * shared minimum request interval.
 */
using OBTAVEL;
using OBTAVEL.ADS;
using PlayerPrefs = OBTAVEL.PlayerPrefsHeap;
namespace OBTAVEL.ADS.Core
{
	sealed class InterstitialManager : AdManagerBase
	{
		public InterstitialManager(int[] settings, ProviderStatus[] available_providers, InterstitialManager source = null)
			: base(AdType.Interstitial, settings, available_providers, source)
		{
		}
		protected override float GetMinimumRequestInterval()
		{
			return AdsManager.minumum_request_interval;
		}

		protected override void OnShown(StatusListener handler)
		{
			base.OnShown(handler);
			AdsInterop.InterstitialShown();
		}

		protected override void OnClosed(StatusListener handler)
		{
			base.OnClosed(handler);
			AdsInterop.InterstitialClosed();
		}
	}
}
