/*
 * Sends the player to the fight scene that matches the current boss.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL;
public class GoFightButton : MonoBehaviour
{


    public void Action()
    {
        // Only LavaMonster and WaterMonster switch scenes; for any other boss the click has no
        // effect.
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:

                SceneLoader.SwitchToScene(Scenes.Fight_Meteor, OBTAVEL.SceneManagement.TransitionMethod.Natural, -1f);
                      break;

            case Bosses.WaterMonster:
               
                    SceneLoader.SwitchToScene(Scenes.Fight_Water, OBTAVEL.SceneManagement.TransitionMethod.Natural, -1f);
              
                break;

        }
    }
}
