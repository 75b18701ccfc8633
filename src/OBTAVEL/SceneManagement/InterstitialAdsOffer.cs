using System.Collections.Generic;
using OBTAVEL.ADS.Core;

namespace OBTAVEL.SceneManagement
{
    /// <summary>
    /// Scene names in this set are ones where interstitials are not allowed.
    /// </summary>
    [InitializeSceneOffer]
    public class InterstitialAdsOffer : InterstitialAdsBaseOffer
    {
        /// <summary>
        /// Holds scene names, so each Scenes value added here is stored as a string.
        /// </summary>
        private readonly HashSet<string> not_allowed_interstitial;
        public InterstitialAdsOffer()
        {
            var scenes_list = new HashSet<string>();

            // Add your own scenes
            scenes_list.Add(Scenes.None);
            scenes_list.Add(Scenes.MainMenu);
            scenes_list.Add(Scenes.RateMeScene);
            scenes_list.Add(Scenes.PurchaseMeNew);
            scenes_list.Add(Scenes.HomeADSBox);
            scenes_list.Add(Scenes.Intro);
            scenes_list.Add(Scenes.PlaygroundSky);
            scenes_list.Add(Scenes.PlayGroundSpace);
            scenes_list.Add(Scenes.FightSuper_Fire);
            scenes_list.Add(Scenes.FightSuper_Ice);
            scenes_list.Add(Scenes.FightSuper_Meteor);
            scenes_list.Add(Scenes.FightSuper_Water);
            scenes_list.Add(Scenes.FightSuper_Stone);
            scenes_list.Add(Scenes.GameRefillPipes);
            scenes_list.Add(Scenes.CatScene1);
            scenes_list.Add(Scenes.CatScene2);
            scenes_list.Add(Scenes.CatScene3);
            scenes_list.Add(Scenes.CatScene3_1);
            scenes_list.Add(Scenes.CatScene4);
            scenes_list.Add(Scenes.PlayGround_Fire);
            scenes_list.Add(Scenes.PlayGround_Ice);
            scenes_list.Add(Scenes.PlayGround_Meteor);
            scenes_list.Add(Scenes.PlayGround_Stone);
            scenes_list.Add(Scenes.PlayGround_Water);
            scenes_list.Add(Scenes.AllFight);
            scenes_list.Add(Scenes.PlaygroundRoad);
            scenes_list.Add(Scenes.DressUp);

            not_allowed_interstitial = scenes_list;
        }

        public override HashSet<string> ScenesList() { return not_allowed_interstitial; }

        /// <summary>
        /// Always returns false, so no interstitial is shown from this offer in any scene, listed
        /// or not.
        /// </summary>
        public override bool CanBeShown(string current_scene)
        {
            return false;
        }
    }
}
