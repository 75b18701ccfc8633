/*
 * Turns event strings into calls to static AppLovinProvider handlers. The ad type and event kind
 * come from substrings of the event, and the zone id is the text after the last '|'.
 */
using System;
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation
{
	public class AppLovinEventListener : MonoBehaviour
	{
		private AdType GetAdType(string ev)
		{
			// Checks run in order, so an event containing both INTER and REWARD maps to
			// Interstitial. No match gives (AdType)255.
			if (ev.Contains("INTER"))
				return AdType.Interstitial;
			if (ev.Contains("REWARD"))
				return AdType.Rewarded;
			if (ev.Contains("BANNER"))
				return AdType.Banner;
			return (AdType)255;
		}
		private string GetZoneID(string ev)
		{
			// With no '|', LastIndexOf gives -1, so index is 0 and the whole string is returned;
			// "X|Z1" gives "Z1".
			int index = ev.LastIndexOf('|') + 1;
			return index <= ev.Length ? ev.Substring(index) : String.Empty;
		}
		private void onAppLovinEventReceived(string ev)
		{
			var zone_id = GetZoneID(ev);
			Debug.Log("onAppLovinEventReceived :: " + ev);
			// DISPLAYED and HIDDEN are tested before LOAD. Any other event containing LOAD is a
			// load result, and a failure if it also contains FAIL.
			if (ev.Contains("DISPLAYED")) {
				AppLovinProvider.OnAdShown(GetAdType(ev), zone_id);
			} else if (ev.Contains("HIDDEN")) {
				AppLovinProvider.OnAdClosed(GetAdType(ev), zone_id);
			} else if (ev.Contains("LOAD")) {
				bool loaded = !ev.Contains("FAIL");
				AppLovinProvider.OnAdReadyChanged(GetAdType(ev), zone_id, loaded, string.Empty);
			} else if (ev.Contains("APPROVED")) {
				AppLovinProvider.OnAdCompleted(GetAdType(ev), zone_id);
			} else if (ev.Contains("CLICKED")) {
				AppLovinProvider.OnAdClicked(GetAdType(ev), zone_id);
			}
		}
	}
}
