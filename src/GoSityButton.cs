/*
 * Returns the player to the playground scene for the current boss after calling ResetLevels.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL;
public class GoSityButton : MonoBehaviour
{


    public void Action()
    {
     
        // Runs for every boss, including those with no matching case below, which are reset but
        // load no scene.
        C_Game_Controller.Instance.ResetLevels();
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:

                SceneLoader.SwitchToScene(Scenes.PlayGround_Meteor, OBTAVEL.SceneManagement.TransitionMethod.Natural, -1f);
                break;

            case Bosses.WaterMonster:

                SceneLoader.SwitchToScene(Scenes.PlayGround_Water, OBTAVEL.SceneManagement.TransitionMethod.Natural, -1f);

                break;

        }
    }


}
