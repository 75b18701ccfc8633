/*
 * Loads a scene chosen by the current boss stored in C_Game_Controller. GoToFight maps five bosses
 * onto three fight scenes, so some bosses share a scene. GoToPlayground first clears isRoadLevel,
 * isSkyLevel, isRoadMylt and isFightLevel. It then loads a separate playground scene for each of
 * the five bosses.
 */
using UnityEngine;
using OBTAVEL;

public class PerehodTest : MonoBehaviour {

    public void GoToFight()
    {
        // A boss value missing from these cases causes no scene change.
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Meteor);
                break;
            case Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Water);
                break;
            case Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Stone);
                break;
            // The fire boss shares the meteor fight scene with the lava boss, though it has its
            // own playground.
            case Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Meteor);
                break;
            // The ice boss shares the water fight scene with the water boss, though it has its own
            // playground.
            case Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Water);
                break;
        }
    }
    public void GoToPlayground()
    {
        // The flags are cleared before the switch, so they are already false when the scene change
        // starts.
        C_Game_Controller.Instance.isRoadLevel = false;
        C_Game_Controller.Instance.isSkyLevel = false;
        C_Game_Controller.Instance.isRoadMylt = false;
        C_Game_Controller.Instance.isFightLevel = false;
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Meteor);
                break;
            case Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Water);
                break;
            case Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Stone);
                break;
            case Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Fire);
                break;
            case Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Ice);
                break;
        }
    }
}
