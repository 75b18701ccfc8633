/*
 * Lists the scenes that SceneLoader.SwitchToScene can load: the loader passes a member's
 * ToString() to LoadSceneAsync, so renaming a member changes which scene it opens.
 */
namespace OBTAVEL
{
    /// <summary>
    /// The game's scenes; each member's name is its scene's name. None means no scene.
    /// </summary>
    public enum Scenes
    {
        /// <summary>
        /// Value zero, the enum's default, and what GetTargetScene returns before the first switch.
        /// </summary>
        None,
        MainMenu,
        RateMeScene,
        PurchaseMeNew,
        HomeADSBox,
        Intro,
        DressUp,
        DressOff,
        AllFight,
        PlaygroundSky,
        PlaygroundRoad,
        PlayGroundSpace,
        PlayGround_Fire,
        PlayGround_Ice,
        PlayGround_Meteor,
        PlayGround_Stone,
        PlayGround_Water,
        Fight_Fire,
        Fight_Ice,
        Fight_Meteor,
        Fight_Stone,
        Fight_Water,
        FightSuper_Fire,
        FightSuper_Ice,
        FightSuper_Meteor,
        FightSuper_Stone,
        FightSuper_Water,
        GameRefillPipes,
        GameRefillMirrors,
        GameRefillSliceIce,
        GameRefillWires,
        CatScene1,
        CatScene2,
        CatScene3,
        CatScene3_1,
        CatScene4,
        RoadMylt
    }
}
