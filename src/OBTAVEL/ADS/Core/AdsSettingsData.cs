/*
 * Serializable settings asset holding the waterfall orders (Banner, Interstitial, Rewarded, as
 * indices into providers), the provider list and privacy flags. Each flag is a byte where 1 is
 * true, 0 is false and 2 means not given. Overwrite(string) sets all three flags to 2 before
 * parsing, so flags absent from the JSON stay 2. Overwrite(AdsSettingsData) then replaces any
 * remaining 2 with the fallback's value.
 */
using System;
using UnityEngine;

namespace OBTAVEL.ADS.Core
{
	[Serializable]
	public class AdsSettingsData : ScriptableObject
	{
		public int[] Banner;
		public int[] Interstitial;
		public int[] Rewarded;
		public MediationInfo[] providers;
		public string Location;
		public string admob_app_id;
		/// <summary>
		/// Defaults to 1, so a new asset reports childrenTagged as true.
		/// </summary>
		[SerializeField]
		byte children_tagged = 1;
		public bool childrenTagged {
			get {
				// Only 1 reads as true; the unset marker 2 reads as false.
				return children_tagged == 1;
			}
			set {
				children_tagged = value ? (byte)1 : (byte)0;
			}
		}
		[SerializeField]
		byte for_families;
		public bool forFamilies {
			get {
				return for_families == 1;
			}
			set {
				for_families = value ? (byte)1 : (byte)0;
			}
		}
		[SerializeField]
		byte user_consent;
		public bool userConsent {
			get {
				return user_consent == 1;
			}
			set {
				user_consent = value ? (byte)1 : (byte)0;
			}
		}
		/// <summary>
		/// First tries the JSON as this class's own field layout. If that throws or leaves
		/// providers null, it parses the JSON as AdsRemoteSettings and converts it with
		/// ParseAndOverwriteTo. Returns false for null or empty text, or when both attempts fail.
		/// </summary>
		internal bool Overwrite(string jsonData)
		{
			if (string.IsNullOrEmpty(jsonData))
				return false;
			children_tagged = for_families = user_consent = 2;
			try {
				UnityEngine.JsonUtility.FromJsonOverwrite(jsonData, this);
				if (providers != null) {
					return true;
				}
			}
			catch {
				//Do nothing!
			}
			try {
				var remote = UnityEngine.JsonUtility.FromJson<AdsRemoteSettings>(jsonData);
				remote.ParseAndOverwriteTo(this);
				return true;
			}
			catch (Exception e) {
				Utils.LogException(e, AdsManager.error_tag);
			}
			return false;
		}
		/// <summary>
		/// An empty provider list is taken whole from data. Otherwise, empty provider settings are
		/// copied from equal entries in data. A low OBTAVELTarget entry is appended if none is
		/// present, and its index is added to the end of each kept order.
		/// </summary>
		internal void Overwrite(AdsSettingsData data)
		{
			if (providers == null || providers.Length == 0) {
				providers = data.providers;
			} else if (data.providers != null && data.providers.Length > 0) {
				var target = MediationInfo.CreateOBTAVELTargetLow();
				bool has_target = false;
				for (int i = 0; i < providers.Length; i++) {
					MediationInfo pr = providers[i];
					if (string.IsNullOrEmpty(pr.settings)) {
						for (int j = 0; j < data.providers.Length; j++) {
							if (pr.Equals(data.providers[j])) {
								pr.settings = data.providers[j].settings;
							}
						}
					}
					if (!has_target && pr.Equals(target)) {
						has_target = true;
					}
				}
				if (!has_target) {
					providers = Utils.CopyAndAddToEnd(providers, target);
				}
				// An order is cleared whenever the fallback's order is empty. Example: 3 providers
				// with no target become 4, and a Banner order of [2,0] becomes [2,0,3].
				if (data.Banner == null || data.Banner.Length == 0) {
					Banner = new int[0];
				} else if (!has_target) {
					Banner = Utils.CopyAndAddToEnd(Banner, providers.Length - 1);
				}
				if (data.Interstitial == null || data.Interstitial.Length == 0) {
					Interstitial = new int[0];
				} else if (!has_target) {
					Interstitial = Utils.CopyAndAddToEnd(Interstitial, providers.Length - 1);
				}
				if (data.Rewarded == null || data.Rewarded.Length == 0) {
					Rewarded = new int[0];
				} else if (!has_target) {
					Rewarded = Utils.CopyAndAddToEnd(Rewarded, providers.Length - 1);
				}
			}
			// Scalar values fall back only when missing: an empty app id, or a flag still at the
			// marker 2.
			if (string.IsNullOrEmpty(this.admob_app_id)) {
				admob_app_id = data.admob_app_id;
			}
			if (children_tagged == 2) {
				children_tagged = data.children_tagged;
			}
			if (for_families == 2) {
				for_families = data.for_families;
			}
			if (user_consent == 2) {
				user_consent = data.user_consent;
			}
		}
	}
}
