/*
 * Builds a set of scene names from Scenes enum members once, in the constructor. ScenesList hands
 * out that same set. CanBeShown answers false for whatever scene name it is given.
 */
using System.Collections.Generic;
using OBTAVEL.ADS.Core;

namespace OBTAVEL.SceneManagement
{
    [InitializeSceneOffer]
    public class InterstitialAdsOffer : InterstitialAdsBaseOffer
    {
        /// <summary>
        /// Filled only in the constructor. ScenesList returns this instance itself, so any change a
        /// caller makes to it stays for later calls.
        /// </summary>
        private readonly HashSet<string> not_allowed_interstitial;
        public InterstitialAdsOffer()
        {
            // Names come from the enum's ToString, e.g. Scenes.Intro becomes "Intro". The HashSet
            // keeps one copy of any repeated name.
            var scenes_list = new HashSet<string>();

            // Add your own scenes
            scenes_list.Add(Scenes.None.ToString());
            scenes_list.Add(Scenes.MainMenu.ToString());
            scenes_list.Add(Scenes.RateMeScene.ToString());
            scenes_list.Add(Scenes.PurchaseMeNew.ToString());
            scenes_list.Add(Scenes.HomeADSBox.ToString());
            scenes_list.Add(Scenes.Intro.ToString());
            scenes_list.Add(Scenes.PlaygroundSky.ToString());
            scenes_list.Add(Scenes.PlayGroundSpace.ToString());
            scenes_list.Add(Scenes.FightSuper_Fire.ToString());
            scenes_list.Add(Scenes.FightSuper_Ice.ToString());
            scenes_list.Add(Scenes.FightSuper_Meteor.ToString());
            scenes_list.Add(Scenes.FightSuper_Water.ToString());
            scenes_list.Add(Scenes.FightSuper_Stone.ToString());
            scenes_list.Add(Scenes.GameRefillPipes.ToString());
            scenes_list.Add(Scenes.CatScene1.ToString());
            scenes_list.Add(Scenes.CatScene2.ToString());
            scenes_list.Add(Scenes.CatScene3.ToString());
            scenes_list.Add(Scenes.CatScene3_1.ToString());
            scenes_list.Add(Scenes.CatScene4.ToString());
            scenes_list.Add(Scenes.PlayGround_Fire.ToString());
            scenes_list.Add(Scenes.PlayGround_Ice.ToString());
            scenes_list.Add(Scenes.PlayGround_Meteor.ToString());
            scenes_list.Add(Scenes.PlayGround_Stone.ToString());
            scenes_list.Add(Scenes.PlayGround_Water.ToString());
            scenes_list.Add(Scenes.AllFight.ToString());
            scenes_list.Add(Scenes.PlaygroundRoad.ToString());
            scenes_list.Add(Scenes.DressUp.ToString());

            not_allowed_interstitial = scenes_list;
        }

        public override HashSet<string> ScenesList() { return not_allowed_interstitial; }

        public override bool CanBeShown(string current_scene)
        {
            // The answer ignores both current_scene and the scene set, so every scene, listed or
            // not, gets false.
            return false;
        }
    }
}
