/*
 * Network names compared with == against MediationInfo.net and AdsProviderNetAttribute.network in
 * AdsSettings, so spelling and case must match the settings data exactly.
 */
using UnityEngine;

namespace OBTAVEL.ADS.Core.Mediation
{
	public class AdNetwork
	{
		public const string Facebook = "Facebook";
		public const string Applovin = "AppLovin";
		public const string MyTarget = "myTarget";
		public const string InMobi = "InMobi";
		public const string MobFox = "MobFox";
		public const string Chartboost = "Chartboost";
		public const string Vungle = "Vungle";
		public const string Kidoz = "Kidoz";
		public const string UnityAds = "Unity";
		public const string Admob = "AdMob";
		public const string AdmobRewarded = "AdMobRewarded";
		public const string OBTAVELTarget = "OBTAVELTarget";
		public const string Dummy = "Dummy";
	}
}
