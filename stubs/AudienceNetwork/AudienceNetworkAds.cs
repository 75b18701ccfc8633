// Stand-in for Facebook Audience Network's ad classes (AdView, InterstitialAd, RewardedVideoAd).
// src's FacebookProvider only declares fields of these types and calls none of their members,
// so they are empty here; no Facebook SDK runs.
namespace AudienceNetwork
{
    public class AdView
    {
    }

    public class InterstitialAd
    {
    }

    public class RewardedVideoAd
    {
    }
}
