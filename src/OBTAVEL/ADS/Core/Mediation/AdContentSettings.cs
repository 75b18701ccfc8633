namespace OBTAVEL.ADS.Core.Mediation
{
	/// <summary>
	///  A place to store content settings for your ad requests.
	/// </summary>
	public class AdContentSettings
	{
		/// <summary>
		///  Add key-value pair for indicating whether or not the request for ad is for child-directed
		///  treatment when using Google. To learn more, see the
		///  <see href="https://developers.google.com/admob/android/targeting">Restrict Ads by Age</see>
		///  guide.
		/// </summary>
		public bool tagged_for_children;

		/// <summary>
		///  Add key-value pair for indicating whether or not your app's traffic is primarily
		///  child-directed. To learn more, see the
		///  <see href="https://developers.google.com/admob/ios/targeting">Restrict Ads by Age</see>
		///  guide.
		/// </summary>
		public bool is_designed_for_families;

		/// <summary>
		/// Defaults to ContentRating.None when the constructor is not given a value.
		/// </summary>
		public ContentRating content_rating;

		/// <summary>
		/// Only stores the flags. Nothing here passes them to an ad network.
		/// </summary>
		public AdContentSettings(bool tagged_for_children, bool is_designed_for_families, ContentRating content_rating = ContentRating.None)
		{
			this.tagged_for_children = tagged_for_children;
			this.is_designed_for_families = is_designed_for_families;
			this.content_rating = content_rating;
		}
	}
}
