using UnityEngine;

namespace ChartboostSDK
{
	/// <summary>
	/// This enum is the result of all available click errors, use it 
	/// to check the error in the OnInterstitialClickFailEvent 
	/// and OnRewardedVideoClickFailEvent events.
	/// </summary>
	public enum CBClickError
	{
		/// <summary>The URL is invalid or empty.</summary>
		UriInvalid,
		/// <summary>The URL of the Chartboost store is unrecognized or unsupported.</summary>
		UriUnrecognized,
		/// <summary>The click failed due to an age gate failure when trying to open URL.</summary>
		AgeGateFailure,
		/// <summary>An internal error occurred when trying to click.</summary>
		Internal
	}
}
