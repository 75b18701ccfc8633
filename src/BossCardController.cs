/*
 * Handles a tap on a boss selection card. Action stores the card's boss as the current boss,
 * notifies the ad manager for the stone and water bosses, and plays a click sound and a scale
 * shake. A free card loads DressUp right away. A rewarded card loads DressUp only from the success
 * callback of a rewarded ad. GoToNextScene then maps the stored boss to its fight scene.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.Extensions;  
using UnityEngine;

public class BossCardController : MonoBehaviour
{ 
    public Bosses target;
    public bool rewarded = false;
    
    public void Action()
    {
        AnalyticsManager.LogEvent("Target Boss:", target.ToString());
        C_Game_Controller.Instance.currentBoss = target;
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                break;
            case Bosses.StoneMonster:
                ADVideoManager.Instance.OnEnterStoneBossGame();
                break;
            case Bosses.WaterMonster:
                ADVideoManager.Instance.OnEnterWaterBossGame();
                break;
            case Bosses.IceMonster:
                break;
            case Bosses.FireMonster:
                break;
        }

        AudioController.Play(OBTAVELSettings.settings.click_btn_sound).IgnorePause().Start();
        // Finishing any running tweens first resets the scale, so fast repeated taps do not stack
        // shakes.
        this.transform.DOKill(true);
        this.transform.DOShakeScale(0.2f, .2f, 1, 1f);
        if (rewarded)
        {
            // The boolean result only decides what gets logged. The scene change depends on
            // OnSuccessfull being called.
            if (ManagerGoogle.TryShowRewardedVideoAd(OnSuccessfull, OnFail, false, false))
            {
                Debug.Log("LOADED!!!");
            }
            else
            {
                Debug.Log("UNLOADED!!!");
            }
        }
        else
        {
            SceneLoader.SwitchToScene(Scenes.DressUp);
        }


    }

    public void GoToNextScene()
    {
        // Some bosses share scenes: IceMonster uses Fight_Water and FireMonster uses Fight_Meteor.
        // A value with no case here leaves the scene unchanged.
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Meteor);
                break;
            case Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Stone);             
                break;
            case Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Water);       
                break;
            case Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Water);
                break;
            case Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Meteor);
                break;
        }
    }

    private void OnSuccessfull()
    {
        Debug.Log("SUCCESSFULL!!!");
        SceneLoader.SwitchToScene(Scenes.DressUp); 
    }

    private void OnFail()
    {
        // A failed ad only logs, so the player stays on this card screen.
        Debug.Log("FAIL!!!");
    }
}
