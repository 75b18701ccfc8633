/*
 * Runs the road part of a level that ends in a boss fight. On start it marks the game controller
 * as in this road stage, picks the hero and boss objects whose names match the current enums, and
 * plays a DOTween chain of delayed calls. The chain depends on whether fuel or time ran out and on
 * the hero, and always ends in DelayLoadNextLevel. That method shows an ad, plays the "hp - 48"
 * clip and reveals the continue button after the clip's length. LoadNextLevel then clears the road
 * flag and switches scene by boss, while the intro button's static event kills every pending
 * tween.
 */
using System;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine;
using DG.Tweening;
using OBTAVEL.SceneManagement;

public class C_RoadMyltController : MonoBehaviour
{
    /// <summary>
    /// Candidate hero objects; every one whose name equals currentHero's enum string is activated.
    /// </summary>
    public GameObject[] Heroes;
    /// <summary>
    /// Matched by name to currentBoss; the chosen one stays inactive until ShowBoss or
    /// ShowBossInPos runs.
    /// </summary>
    public GameObject[] Bosses;
    public GameObject Trash;
    public GameObject bossParent;
    private GameObject Hero;
    private GameObject Boss;
    /// <summary>
    /// Seconds of the "hp - 48" clip, used to hold the continue button back until that sound has
    /// played.
    /// </summary>
    private float delay;
    public GameObject continue_button;

    public delegate void CallBackMoveToroad(Vector3 pos);
    public static event CallBackMoveToroad MoveToRoad;
    private List<Tween> tw = new List<Tween>();

    void Awake()
    {
        // Set in Awake so the flag is already true when any Start in the scene runs; LoadNextLevel
        // clears it again.
        C_Game_Controller.Instance.isRoadMylt = true;
    }
    // Use this for initialization
    void Start ()
	{
	    delay = LocalizationManager.GetSound("hp - 48").length;
        
        // Hero and Boss must be found before Action, because ShowBossInPos uses Boss immediately
        // and the delayed callbacks use Hero.
        SpawnHero();
	    SpawnBoss();
        Action();
    }

    void OnEnable()
    {
        // Pairing this with the removal in OnDisable keeps the static event from calling into a
        // disabled or destroyed controller.
        GoToSceneButtonExtended.GoToIntroPressed += StopDotweenAction;
    }

    void OnDisable()
    {
        GoToSceneButtonExtended.GoToIntroPressed -= StopDotweenAction;
    }

    private void SpawnHero()
    {
        foreach (var hero in Heroes)
        {
            // The loop does not stop on a match, so if several names matched, all are activated
            // and the last becomes Hero; with no match Hero stays null.
            if (hero.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                Hero = hero;
                Hero.SetActive(true);
            }
        }

    }

    private void SpawnBoss()
    {
        foreach (var boss in Bosses)
        {
            // Stops at the first name match and, unlike SpawnHero, does not activate it.
            if (boss.name.Equals(C_Game_Controller.Instance.currentBoss.ToString()))
            {
                Boss = boss;
                break;
            }
        }
    }

    private void ShowBoss()
    {
        Boss.SetActive(true);
        // worldPositionStays true keeps the boss where it is on screen while making it follow
        // bossParent from now on.
        Boss.transform.SetParent(bossParent.transform, true);
        Trash.SetActive(true);
        Trash.transform.SetParent(bossParent.transform, true);
    }

    private void ShowBossInPos()
    {
        Boss.SetActive(true);
        Boss.transform.SetParent(bossParent.transform, true);
        Trash.SetActive(true);
        Trash.transform.SetParent(bossParent.transform, true);
        PlaygroundController.Instance.SpeadSlowForRoadMylt();

    }
    private void Jump()
    {
        // The playground is stopped before the hero jumps toward bossParent.
        PlaygroundController.Instance.StopForRoadMylt();
        Hero.GetComponent<AHeroRoadController>().Jump(bossParent.transform);
    }

    private void Attack()
    {
        Hero.GetComponent<AHeroRoadController>().Atack();
    }
    private void RunDubler()
    {
        Hero.GetComponent<AHeroRoadController>().RunDubler(bossParent.transform);
    }
    private void AttackDubler()
    {
        Hero.GetComponent<AHeroRoadController>().AtackDubler();
    }

    private void Atack()
    {
        Hero.GetComponent<AHeroRoadController>().Atack();
    }

    private void Action()
    {
        // Fuel end is checked before time end; with neither flag set nothing is scheduled and the
        // continue button never appears.
        if (C_Game_Controller.Instance.fuelEnd)
        {

            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.SuperHippa:
                    ShowBossInPos();
                    // Timeline: boss shown at once, Attack at 3 s, DelayLoadNextLevel at 4 s.
                    DOVirtual.DelayedCall(3, () => { Attack(); DOVirtual.DelayedCall(1f, DelayLoadNextLevel); });
                    break;

                case global::Heroes.SpiderHippa:
                    // Timeline: Jump at 1 s, boss shown at 6 s, AttackDubler and
                    // DelayLoadNextLevel together at 9 s.
                    DOVirtual.DelayedCall(1, () => { Jump(); DOVirtual.DelayedCall(5, () => { ShowBoss(); DOVirtual.DelayedCall(3f,() => {AttackDubler(); DelayLoadNextLevel();}); }); });
                    break;

                case global::Heroes.IronHippa:
                    DOVirtual.DelayedCall(1, () => { Jump(); DOVirtual.DelayedCall(5, () => { ShowBoss(); DOVirtual.DelayedCall(3f, () => { AttackDubler(); DelayLoadNextLevel(); }); }); });
                    break;
            }
        }
        else if (C_Game_Controller.Instance.timelEnd)
        {
            // When time ran out every hero follows the same show, attack at 3 s, finish at 4 s
            // path.
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.SuperHippa:
                    ShowBossInPos();
                    DOVirtual.DelayedCall(3, () => { Attack(); DOVirtual.DelayedCall(1f, DelayLoadNextLevel); });
                    break;

                case global::Heroes.SpiderHippa:
                    ShowBossInPos();
                    DOVirtual.DelayedCall(3, () => { Attack(); DOVirtual.DelayedCall(1f, DelayLoadNextLevel); });
                    break;

                case global::Heroes.IronHippa:
                    ShowBossInPos();
                    DOVirtual.DelayedCall(3, () => { Attack(); DOVirtual.DelayedCall(1f, DelayLoadNextLevel); });
                    break;
            }
        }
    }

   

    void DelayLoadNextLevel()
    {
        Debug.Log("roadlevelovertobossScene");
        
        
        // The ERSANSAN SDK type gets a full video; any other type gets an interstitial.
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN)
        {
            CytarenSdk.PlayFullVideoTime();
        }
        else
        {
            CytarenSdk.Instance.ShowInterstitial();
        }

        AudioController.PlaySound("hp - 48");
        // E.g. a 2.5 s clip makes the button appear 2.5 s after the sound starts.
        DOVirtual.DelayedCall(delay, () => { continue_button.SetActive(true); });
    }

    public void LoadNextLevel()
    {
        C_Game_Controller.Instance.isRoadMylt = false;
        AudioControllerBase.ReleaseLeaveMusic();
        // A boss value not listed here leaves the current scene loaded.
        switch (C_Game_Controller.Instance.currentBoss)
        {
               
            case global::Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Meteor);
                break;
            case global::Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Water);
                break;
            case global::Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Stone);
                break;
            case global::Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Fire);
                break;
            case global::Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.PlayGround_Ice);
                break;
        }
    }

    private void StopDotweenAction()
    {
        // Kills all DOTween tweens globally, including the pending DelayedCall chain from Action,
        // so no step fires after leaving for the intro.
        DOTween.Clear(false);
    }

    /// <summary>
    /// Pauses or resumes every tween in DOTween, not only those started by this controller.
    /// </summary>
    private void PauseAllTweens(bool pause)
    {
        if (pause)
        {
            DOTween.PauseAll();
        }
        else
        {
            DOTween.PlayAll();
        }

    }

}
