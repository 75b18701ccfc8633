using System.Collections.Generic;
using OBTAVEL.SceneManagement;

namespace OBTAVEL.ADS.Core
{
    /// <summary>
    /// Says after each scene switch whether an interstitial may show in the new scene: its list
    /// holds the scenes where none may.
    /// </summary>
    public abstract class InterstitialAdsBaseOffer : SceneOffer
    {
        public abstract HashSet<string> ScenesList();

        public virtual bool CanBeShown(string current_scene)
        {
            return !ScenesList().Contains(current_scene);
        }

        internal override void Apply(string scene)
        {
            if (CanBeShown(scene) && AdsInterop.manager != null) AdsInterop.manager.ShowAd(AdType.Interstitial);
        }
    }
}
