/*
 * Builds the ad mediation settings. A platform-specific asset from Resources seeds the static
 * settings property, and EditorOBTAVELSettings creates that asset when it is absent. In the
 * editor, Load returns a fixed set of Dummy providers; on players other than Android and iOS it
 * returns no providers. On Android and iOS it uses a cached download or polls a remote endpoint
 * until the data parses, then merges the previous settings into the result and replaces settings.
 * The two pairs of Find methods match each MediationInfo by network to a type, or to a static
 * factory, marked with AdsProviderNetAttribute.
 */
using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using OBTAVEL.ADS;

namespace OBTAVEL.ADS.Core {
	public class AdsSettings {
		/// <summary>
		/// Field initializers run before the static constructor, so the constructor sees either the
		/// loaded asset or null. The name joins the prefix and the platform suffix, e.g.
		/// "AdsSettingsIOS" for an iPhone target.
		/// </summary>
		public static AdsSettingsData settings { get; private set; } = Resources.Load<AdsSettingsData>(resources_main_path + GetPlatformName());
		const string resources_main_path = "AdsSettings";
		const string time_stamp_remote_update_prefs = "adsremotelasttime";
		const string remote_file_name = "AdsRemoteOrder";
 
		static AdsSettings()
		{
			if (!settings) {
				// The asset path mirrors the Resources.Load name, so later loads find the created
				// asset.
				settings = EditorOBTAVELSettings.CreateAsset<AdsSettingsData>("Assets/Resources/" + resources_main_path + GetPlatformName() + ".asset");
			}
		}

		/// <summary>
		/// Any target not listed, Android included, falls back to the "Android" suffix.
		/// </summary>
		static string GetPlatformName()
		{
			switch (EditorOBTAVELSettings.GetTargetPlatform()) {
				case RuntimePlatform.IPhonePlayer:
					return "IOS";
				case RuntimePlatform.OSXPlayer:
					return "OSX";
				case RuntimePlatform.WindowsPlayer:
					return "Windows";
			}
			return "Android";
		}

		/// <summary>
		/// In-memory settings for editor runs: index 0 is a plain Dummy entry and indices 1 to 14
		/// are Dummy entries with second arguments "1" to "14". The int arrays are orders of
		/// indices into providers: interstitial and rewarded try 1 then 0, and banner tries 1, 0,
		/// then 2 to 14.
		/// </summary>
		public static AdsSettingsData CreateForEditor()
		{
			var s = ScriptableObject.CreateInstance<AdsSettingsData>();
			s.providers = new MediationInfo[] {
				new MediationInfo ("Dummy"),
				new MediationInfo ("Dummy", "1", string.Empty),
				new MediationInfo ("Dummy", "2", string.Empty),
				new MediationInfo ("Dummy", "3", string.Empty),
				new MediationInfo ("Dummy", "4", string.Empty),
				new MediationInfo ("Dummy", "5", string.Empty),
				new MediationInfo ("Dummy", "6", string.Empty),
				new MediationInfo ("Dummy", "7", string.Empty),
				new MediationInfo ("Dummy", "8", string.Empty),
				new MediationInfo ("Dummy", "9", string.Empty),
				new MediationInfo ("Dummy", "10", string.Empty),
				new MediationInfo ("Dummy", "11", string.Empty),
				new MediationInfo ("Dummy", "12", string.Empty),
				new MediationInfo ("Dummy", "13", string.Empty),
				new MediationInfo ("Dummy", "14", string.Empty),
			};
			// The chained assignment makes Interstitial and Rewarded the same array instance.
			s.Interstitial = s.Rewarded = new int[] { 1, 0 };
			s.Banner = new int[] { 1, 0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };
			return s;
		}

		/// <summary>
		/// Finds the provider types in current method domain
		/// </summary>
		/// <param name="providers">The info about providers to search for matching types</param>
		/// <param name="result">The resulting search</param>
		public static void FindProviderTypes(MediationInfo[] providers, Type[] result)
		{
			FindProviderTypes(typeof(AdsSettings).Assembly, providers, result);
		}

		/// <summary>
		/// Finds the provider types in assembly domain
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <param name="providers">The providers.</param>
		/// <param name="result_types">The result types.</param>
		public static void FindProviderTypes(Assembly assembly, MediationInfo[] providers, Type[] result_types)
		{
			// Null arrays or an empty provider list leave the result untouched.
			if (result_types == null || providers == null || providers.Length == 0) {
				return;
			}
			// Every type in the assembly that has the attribute and implements IAdProvider is
			// written to each result slot whose provider network matches. result_types must be at
			// least as long as providers, and unmatched slots keep their old value. If two types
			// claim one network, the later one in GetTypes order wins.
			var attribute_type = typeof(AdsProviderNetAttribute);
			var interface_type = typeof(IAdProvider);
			var types = assembly.GetTypes();
			for (int i = 0; i < types.Length; i++) {
				var attributes = types[i].GetCustomAttributes(attribute_type, false);
				if (attributes.Length > 0 && interface_type.IsAssignableFrom(types[i])) {
					var attr = (AdsProviderNetAttribute)attributes[0];
					var net = attr.network;
					for (int j = 0; j < providers.Length; j++) {
						if (providers[j].net == net) {
							result_types[j] = types[i];
						}
					}
				}
			}
		}

		/// <summary>
		/// Finds the provider creators in current method domain
		/// </summary>
		/// <param name="providers">The info about providers to search for matching types</param>
		/// <param name="result">The resulting search</param>
		public static void FindCreateProviders(MediationInfo[] providers, Func<IAdProvider>[] result)
		{
			FindCreateProviders(typeof(AdsSettings).Assembly, providers, result);
		}

		/// <summary>
		/// Finds the provider creators in given assembly
		/// </summary>
		/// <param name="assembly">The assembly.</param>
		/// <param name="providers">The providers.</param>
		/// <param name="result">The resulting search</param>
		public static void FindCreateProviders(Assembly assembly, MediationInfo[] providers, Func<IAdProvider>[] result)
		{
			// Null arrays or an empty provider list leave the result untouched.
			if (result == null || providers == null || providers.Length == 0) {
				return;
			}
			var attribute_type = typeof(AdsProviderNetAttribute);
			var interface_type = typeof(IAdProvider);
			var types = assembly.GetTypes();
			for (int i = 0; i < types.Length; i++) {
				var attributes = types[i].GetCustomAttributes(attribute_type, false);
				if (attributes.Length > 0 && interface_type.IsAssignableFrom(types[i])) {
					var attr = (AdsProviderNetAttribute)attributes[0];
					Func<IAdProvider> creator = null;
					var net = attr.network;
					for (int j = 0; j < providers.Length; j++) {
						if (providers[j].net == net) {
							// The factory is resolved once per type, on its first matching
							// provider, and that delegate is reused for later matching indices. If
							// the static method is missing or CreateDelegate throws, break leaves
							// the loop, so no index is filled for that type.
							if (creator == null) {
								var method_info = types[i].GetMethod(AdsProviderNetAttribute.method, BindingFlags.Static | BindingFlags.Public);
								if (method_info == null) {
									break;
								}
								try {
									creator = (Func<IAdProvider>)Delegate.CreateDelegate(typeof(Func<IAdProvider>), method_info);
								}
								catch (Exception e) {
									Utils.LogException(e, AdsManager.error_tag);
								}
								if (creator == null) {
									break;
								}
							}
							result[j] = creator;
						}
					}
				}
			}
		}

		/// <summary>
		/// Calls complete at least once. On the remote path it may be called twice: once with the
		/// current settings after the first failed attempt, and again with the downloaded result.
		/// </summary>
		public static void Load(Action<AdsSettingsData> complete)
		{
			if (Application.isEditor) {
				AdsManager.Log("AdsRemoteSettings loaded for Editor");
				complete(CreateForEditor());
			} else {
				var result = ScriptableObject.CreateInstance<AdsSettingsData>();
				var platform = Application.platform;
				if (platform != RuntimePlatform.Android && platform != RuntimePlatform.IPhonePlayer) {
					result.providers = new MediationInfo[0];
					settings = result;
					complete(result);
				} else {
					string cached_file = Path.Combine(Application.temporaryCachePath, remote_file_name);
					// The cache is used only while the one-hour span since the timestamp pref has
					// not passed. An older cache, a read error or a parse failure falls through to
					// the download.
					if (File.Exists(cached_file) && !Utils.HasTimePassed(time_stamp_remote_update_prefs, new TimeSpan(1, 0, 0), true)) {

						string data = null;
						try {
							data = File.ReadAllText(cached_file);
						}
						catch (Exception e) {
							Utils.LogException(e, AdsManager.error_tag);
						}
						// A failed read leaves data null, and Overwrite(null) returns false.
						if (result.Overwrite(data)) {
							AdsManager.Log("AdsRemoteSettings loaded from cache");
							// Before the parsed data replaces settings, any blanks in it are
							// filled from the asset loaded at startup.
							result.Overwrite(settings);
							settings = result;
							complete(result);
							return;
						}
					}
					CoroutineHandler.Start(LoadRemoteAction(complete, result), false);
				}
			}
		}
		/// <summary>
		/// Loops until the data parses. It waits while there is no network, then requests the
		/// rules. After an HTTP error, an empty body or data that Overwrite rejects, it waits 20
		/// seconds and tries again.
		/// </summary>
		static IEnumerator LoadRemoteAction(Action<AdsSettingsData> complete, AdsSettingsData result)
		{
			string jsonData;
			// Platform code sent to the server: "1" for iPhone, "0" otherwise.
			string platformName = (Application.platform == RuntimePlatform.IPhonePlayer) ? "1" : "0";
			var applicationAlias = ConstSettings.GetApplicationAlias();
			// The hash parameter is the MD5 of the unescaped alias, the platform code and a fixed
			// suffix, in that order; only the bundle parameter is URL-escaped.
			string urlGetContent = "https://promo.example/Scr/getmediationrules.php" +
				"?platform=" + platformName +
				"&bundle=" + WWW.EscapeURL(applicationAlias) +
				"&hash=" + Utils.Md5Sum(applicationAlias + platformName + "MEDIATION_HASH_SECRET");
			bool activeLocal = false;
			AdsManager.Log("LoadRemote:" + urlGetContent);
			while (true) {
				while (Application.internetReachability == NetworkReachability.NotReachable) {
					yield return null;
				}
				jsonData = null;
				using (var loader = UnityWebRequest.Get(urlGetContent)) {
					yield return loader.SendWebRequest();
					while (loader.isDone == false) {
						yield return null;
					}
					if (loader.isHttpError || loader.isNetworkError) {
						AdsManager.LogError("AdsRemoteSettings load failed with error: " + loader.error + " |Core:" + loader.responseCode);
					} else {
						jsonData = loader.downloadHandler.text.Trim();
					}
				}
				if (string.IsNullOrEmpty(jsonData)) {
					AdsManager.LogError("AdsRemoteSettings downloaded empty data");
				} else {
					if (result.Overwrite(jsonData)) {
						break;
					}
				}
				// After the first failed attempt the caller gets the current settings, so it is
				// not held up by the network; later failures do not call it again.
				if (!activeLocal) {
					activeLocal = true;
					complete(settings);
				}
				yield return new WaitForSeconds(20f);
			}
			// A local copy is captured for the closure, and writing the cache is deferred to the
			// next frame.
			var json_data = jsonData;
			NextFrameCall.Add(() => {
                SaveRemoteToCache(json_data);
            });
			// Restarts the one-hour cache window that Load checks.
			Utils.SetCurrentTimeToPref(time_stamp_remote_update_prefs);
			if (!string.IsNullOrEmpty(result.Location)) {
				AnalyticsManager.Log("OBTAVEL_AdEvent", "locality", result.Location);
			}
			// Same merge as the cache path: blanks in the downloaded data are filled from the
			// previous settings.
			result.Overwrite(settings);
			settings = result;
			AdsManager.Log("AdsRemoteSettings loaded new version");
			complete(result);
		}
		public static void SaveRemoteToCache(string json_data)
		{
			try {
				var cached_file = Path.Combine(Application.temporaryCachePath, remote_file_name);
				File.WriteAllText(cached_file, json_data);
			}
			catch (Exception e) {
				Utils.LogException(e, AdsManager.error_tag);
			}
		}
	}
}
