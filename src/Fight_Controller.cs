/*
 * Runs one boss fight round. Start sets up music, hero, boss and a half-full health bar, then
 * starts the super-attack cooldowns and a per-second critical-situation timer, and subscribes to
 * static events from bullets, the boss and the hero. The Health fill is a tug-of-war: boss shots
 * and streams drain it, hero hits refill it. Reaching zero calls BossWinBlock and reaching full
 * calls HeroWinBlock; each shows an ad and raises BossWin or HeroWin once, guarded by
 * level_finished. Update turns taps into UserTappedEmpty and UserUp events. Handlers are removed
 * on disable, on destroy and at round end, because the events are static.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

using DG.Tweening;

using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.SceneManagement;

public class Fight_Controller : MonoBehaviour {

    /// <summary>
    /// All events are static, so they outlive this object; every subscriber has to unsubscribe
    /// itself.
    /// </summary>
    public delegate void CallBack();
    public static event CallBack LevelWon;
    public static event CallBack CriticalSituation;
    public static event CallBack TimeEnd;

    public static event CallBack StreamInPlayer;
    public static event CallBack StreamStopInPlayer;

    public static event CallBack UserTappedEmpty;
    public static event CallBack UserUp;

    public static event CallBack BossWin;
    public static event CallBack HeroWin;

    /// <summary>
    /// Static marker created in Start and moved to the world point of each tap, so other classes
    /// can read where the player tapped.
    /// </summary>
    public static GameObject tapPosition;

    public GameObject Camera1;
    public GameObject Camera2;

    public CloudsControler cloudsController;
    public UIController UIManager;

    public Image Health;
    public Image SuperAttackButtonIndicator;
    public Button SuperAtackBtn;
    public Image SuperAttackButton2Indicator;
    public Button SuperAtackBtn2;

    public GameObject BossesParent;
    public GameObject HeroesParrent;

    public GameObject Boss;
    public GameObject[] Heroes;
    public Sprite[] HeroesImages;

    public GameObject weather;

    private GameObject Hero;

    private float timercurrent;
    /// <summary>
    /// These count seconds up to timeToSuperHuk1 and timeToSuperHuk2 while the super-attack buttons
    /// are locked.
    /// </summary>
    private int superHuk1Timer;
    private int superHuk2Timer;
    private int timerClick;
    private int timer;

    /// <summary>
    /// Set by the first win or loss; after that Update ignores input, and the other outcome can no
    /// longer fire.
    /// </summary>
    private bool level_finished;

    private static TweenCallback onCompleteCallback;

    /// <summary>
    /// Cached, so the critical-situation loop reuses one wait object instead of allocating one each
    /// second.
    /// </summary>
    private WaitForSeconds waiter = new WaitForSeconds(1);

    private float DefaultSpeed = 4.5f;
    private float timeforlevel = 45;

    /// <summary>
    /// Fill at or below minHealth counts as empty, so rounding leftovers such as 0.009 still end
    /// the round.
    /// </summary>
    private float maxHealth = 1;
    private float minHealth = 0.01f;

    /// <summary>
    /// The round starts with the bar half full, so both sides need the same amount of fill change
    /// to win.
    /// </summary>
    private float startValue = 0.5f;

    private int timeToSuperHuk1 = 10;
    private int timeToSuperHuk2 = 15;

    /// <summary>
    /// The next threshold in seconds; it grows by 30 each time, so CriticalSituation fires at 30,
    /// 60, 90 and so on.
    /// </summary>
    private int timerCompareValue = 30;

    /// <summary>
    /// Stays true only when the selected hero is SpiderHippa.
    /// </summary>
    private bool isSuperHero = true;

    /// <summary>
    /// Static, so the values carry over between rounds; WinLevel and FailLewel set both back to
    /// false.
    /// </summary>
    public static bool isAuraActive;
    public static bool isStreamActive;

    void Start ()
    {
        if (cloudsController != null)
        {
            cloudsController.Init();
        }

        C_Game_Controller.Instance.isFightLevel = true;

        AudioControllerBase.ReleaseLeaveMusic();

        // The int Random.Range(1, 4) gives 1, 2 or 3, so one of three loop tracks is chosen.
        string songName = "Loop " + Random.Range(1, 4).ToString() + " song";

        AudioControllerBase.PlayMusic(songName, 1.0f, true);
        AudioControllerBase.SetMusicVolume(0.5f, false);

        // global:: is needed because the Heroes field hides the Heroes enum inside this class.
        if (C_Game_Controller.Instance.currentHero != global::Heroes.SpiderHippa)
        {
            isSuperHero = false;
        }

        if (Health != null)
        {
            Health.fillAmount = startValue;
        }

        tapPosition = new GameObject();

        SetBoss();

        SetHero();

        ReloadSuperAttackIndicator();
        ReloadSuperAttack2Indicator();

        // Started by name so that StopCoroutine("CheckCriticalSituation") in the win and loss
        // blocks can stop it; Unity stops a coroutine by string only if it was started by string.
        StartCoroutine("CheckCriticalSituation");

        // Subscribing comes last, so no shot or stream handler runs before the health bar, hero
        // and buttons are set up.
        Subscribe();
    }

    IEnumerator CheckCriticalSituation()
    {
        while (true)
        {
            // One tick per second, so timer counts elapsed seconds. The loop ends only when the
            // coroutine is stopped.
            yield return waiter;

            timer++;

            if (timer >= timerCompareValue)
            {
                timerCompareValue += 30;
                if (CriticalSituation != null)
                {
                    CriticalSituation();
                }
            }
        }
    }

    bool IsPointerOverUIObject()
    {
        // Without an EventSystem no UI can be hit, so the tap is treated as a tap on the game
        // world.
        EventSystem eventSystem = EventSystem.current;
        if (eventSystem == null)
        {
            return false;
        }
        PointerEventData eventDataCurrentPosition = new PointerEventData(eventSystem);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        // Any raycaster hit counts, so a press, hold or release over any raycast target is kept
        // from the game.
        eventSystem.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }

    void Update()
    {
        if (!level_finished)
        {
            if (cloudsController != null)
            {
                cloudsController.Process();
            }

            if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
            {
                if (IsPointerOverUIObject())
                {
                    // Returning here also skips UserUp, so a release over UI raises no UserUp.
                    return;
                }
            }

            if (Input.GetMouseButtonDown(0))
            {
                GameObject underPointer = CheckPoint();

                if (underPointer != null)
                {
                    Vector3 screenPos = Input.mousePosition;

                    if (isSuperHero)
                    {
                        // A depth of 10 puts the tap point 10 units in front of the camera.
                        tapPosition.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 10.0f));
                    }
                    else
                    {
                        tapPosition.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 10.0f));
                    }

                    // The three cases together mean that only the case of an active stream with no
                    // aura blocks the event.
                    if ((!isStreamActive && !isAuraActive) || (isStreamActive && isAuraActive) || (!isStreamActive && isAuraActive)) {
                        // Taps on objects tagged "Personage" are not empty taps.
                        if (!underPointer.tag.Equals("Personage"))
                        {
                            if (UserTappedEmpty != null)
                            {
                                UserTappedEmpty();
                            }
                        }
                    }
                }
                else
                {
                    Vector3 screenPos = Input.mousePosition;

                    if (isSuperHero)
                    {
                        tapPosition.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 10.0f));
                    }
                    else
                    {
                        tapPosition.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, 10.0f));
                    }

                    if ((!isStreamActive && !isAuraActive) || (isStreamActive && isAuraActive) || (!isStreamActive && isAuraActive))
                    {
                        if (UserTappedEmpty != null)
                        {
                            UserTappedEmpty();
                        }
                    }
                }
            }

            if (Input.GetMouseButtonUp(0))
            {
                if (UserUp != null)
                {
                    UserUp();
                }
            }
        }
    }

    void OnDestroy ()
    {
        // OnDisable and OnDestroy can both run for one object; removing a handler that is no
        // longer attached does nothing, so calling Unsubscribe twice is harmless.
        Unsubscribe();

        StopAllCoroutines();
    }

    protected void OnDisable ()
    {
        Unsubscribe();

        StopAllCoroutines();
    }

    void Subscribe ()
    {
        // Every += here must have a matching -= in Unsubscribe; a handler left on a static event
        // keeps pointing at this object after it is gone.
        ABullet_fight.ShotInPlayer += MinusHealth;

        ABossFight.ShotInBoss += PlusHealth;

        ABossFight.ShotInBossSuper += PlusHealthSuper;
        ABossFight.ShotInBossSuper2 += PlusHealthSuper2;

        ABossFight.BossFailEndSpeak += DestroyAllHeroesInscene;
        ABossFight.BossFailEndSpeak += DelayedVictory;

        ABossFight.BossWinEndSpeak += DelayedFail;

        // StreamGo and AuraDisactive start the drain; StreamStop and AuraActive stop it.
        ABossFight.StreamGo += PlayMinusHealth;
        ABossFight.StreamStop += StopMinusHealth;

        AHeroFight.AuraActive += StopMinusHealth;
        AHeroFight.AuraDisactive += PlayMinusHealth;

        AHeroFight.WebInHero += PlayMinusHealthSpider;
        AHeroFight.WebFreeOutHero += StopMinusHealthSpider;

        AHeroFight.SuperAttack1 += ReloadSuperAttackIndicator;
        AHeroFight.SuperAttack2 += ReloadSuperAttack2Indicator;

        GoToSceneButtonExtended.GoToIntroPressed += StopDotweenAction;
    }

    void Unsubscribe ()
    {
        ABullet_fight.ShotInPlayer -= MinusHealth;

        ABossFight.ShotInBoss -= PlusHealth;

        ABossFight.ShotInBossSuper -= PlusHealthSuper;
        ABossFight.ShotInBossSuper2 -= PlusHealthSuper2;

        ABossFight.BossFailEndSpeak -= DestroyAllHeroesInscene;
        ABossFight.BossFailEndSpeak -= DelayedVictory;

        ABossFight.BossWinEndSpeak -= DelayedFail;

        ABossFight.StreamGo -= PlayMinusHealth;
        ABossFight.StreamStop -= StopMinusHealth;

        AHeroFight.AuraActive -= StopMinusHealth;
        AHeroFight.AuraDisactive -= PlayMinusHealth;

        AHeroFight.WebInHero -= PlayMinusHealthSpider;
        AHeroFight.WebFreeOutHero -= StopMinusHealthSpider;

        AHeroFight.SuperAttack1 -= ReloadSuperAttackIndicator;
        AHeroFight.SuperAttack2 -= ReloadSuperAttack2Indicator;

        GoToSceneButtonExtended.GoToIntroPressed -= StopDotweenAction;
    }
    
    public void ReloadSuperAttackIndicator ()
    {
        StartCoroutine(ReloadSuperHuk1());
    }

    public void ReloadSuperAttack2Indicator()
    {
        StartCoroutine(ReloadSuperHuk2());
    }

    public IEnumerator ReloadSuperHuk1 ()
    {
        SuperAtackBtn.interactable = false;
        superHuk1Timer = 0;

        // The counter goes up once per second, so the button unlocks after about timeToSuperHuk1
        // seconds (10).
        while (superHuk1Timer != timeToSuperHuk1)
        {
            superHuk1Timer ++;
            yield return new WaitForSeconds(1.0f);
        }

        SuperAtackBtn.interactable = true;
    }

    public IEnumerator ReloadSuperHuk2()
    {
        SuperAtackBtn2.interactable = false;
        superHuk2Timer = 0;

        while (superHuk2Timer != timeToSuperHuk2)
        {
            superHuk2Timer++;
            yield return new WaitForSeconds(1.0f);
        }

        SuperAtackBtn2.interactable = true;
    }


    private void MinusHealth ()
    {
        MinusHealthOldVersion ();
    }

    private void MinusHealthOldVersion()
    {
        if (Health != null)
        {
            // The check before subtracting also ends the round when a shot hits an already empty
            // bar.
            if (Health.fillAmount <= minHealth)
            {
                Health.fillAmount = 0f;
                BossWinBlock();
            }
            else
            {
                // Each bullet takes 0.05. From 0.06 the fill drops to 0.01, which is at or below
                // minHealth, so it is set to 0 and the boss wins.
                Health.fillAmount -= .05f;

                if (Health.fillAmount <= minHealth)
                {
                    Health.fillAmount = 0f;
                    BossWinBlock();
                }
            }
        }
    }

    private void PlusHealthOld (float indexPlus)
    {
        if (Health != null)
        {
            if (Health.fillAmount >= maxHealth)
            {
                Health.fillAmount = maxHealth;
                HeroWinBlock();
            }
            else
            {
                // For example, 0.95 plus a super hit of 0.1 gives 1.05; it is clamped to 1 and the
                // hero wins.
                Health.fillAmount += indexPlus;

                if (Health.fillAmount >= maxHealth)
                {
                    Health.fillAmount = maxHealth;
                    HeroWinBlock();
                }
            }
        }
    }

    private void PlayMinusHealthOld ()
    {
        if (Health != null)
        {
            // Drain only starts while some fill is left, a stream is active and no aura protects
            // the hero.
            if (Health.fillAmount > 0.001f)
            {
                if (isStreamActive)
                {
                    if (!isAuraActive)
                    {
                        if (StreamInPlayer != null)
                        {
                            StreamInPlayer();
                        }

                        // The duration is proportional to the fill left, so the rate stays at 0.05
                        // per second: a full bar drains in 20 s and a half bar in 10 s.
                        float drainTime = Health.fillAmount * 20.0f;

                        // The tween ends at 0 and then calls BossWinBlock; killing the tween first
                        // keeps this from running.
                        Health.DOFillAmount(0f, drainTime).OnComplete ( () =>
                        {
                            BossWinBlock();
                        });
                    }
                }
            }
        }
    }

    private void PlusHealth ()
    {
        PlusHealthOld(0.01f);
    }

    private void PlusHealthSuper ()
    {
        ShakeCameras();

        PlusHealthOld (0.1f);
    }

    private void PlusHealthSuper2()
    {
        ShakeCameras();

        PlusHealthOld(0.2f);
    }

    private void PlayMinusHealth ()
    {
        PlayMinusHealthOld();
    }

    private void PlayMinusHealthSpider()
    {
        if (Health != null)
        {
            if (Health.fillAmount > 0.001f)
            {
                if (isStreamActive)
                {
                    if (!isAuraActive)
                    {
                        // Same drain as the boss stream, but at 50 s per full bar (0.02 per
                        // second), and without raising StreamInPlayer.
                        float drainTime = Health.fillAmount * 50.0f;

                        Health.DOFillAmount(0f, drainTime).OnComplete(() =>
                        {
                            BossWinBlock();
                        });
                    }
                }
            }
        }
    }

    private void StopMinusHealth ()
    {
        if (StreamStopInPlayer != null)
        {
            StreamStopInPlayer();
        }

        if (Health != null)
        {
            // DOKill stops the running drain tween, so the fill stays where it is and its
            // OnComplete loss callback never fires.
            Health.DOKill();
        }

        if (weather != null)
        {
            // Weather tweens are stopped here as well.
            weather.transform.DOKill();
        }
    }

    private void StopMinusHealthSpider ()
    {
        if (Health != null)
        {
            Health.DOKill();
        }
    }

    /// <summary>
    /// The ad is shown once, when the round ends. The outcome itself is applied only when BossWin
    /// has listeners.
    /// </summary>
    private void BossWinBlock()
    {
        // Both outcome blocks share level_finished, so after the first outcome any later call
        // returns here.
        if (level_finished) return;

        // Which ad call is used depends on the active ad SDK type.
        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN)
        {
            CytarenSdk.PlayFullVideoTime();
        }
        else
        {
            CytarenSdk.Instance.ShowInterstitial();
        }

        // Stopping by name works only because Start started this coroutine by name.
        StopCoroutine("CheckCriticalSituation");

        // level_finished is set only inside this branch, so the round ends for good only when
        // BossWin has listeners.
        if (BossWin != null && !level_finished)
        {
            BossWin();

            UIManager.HideUIObjects();

            C_Game_Controller.Instance.boss_is_win = true;
            level_finished = true;
        }
    }

    private void HeroWinBlock()
    {
        if (level_finished) return;

        if (CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN)
        {
            CytarenSdk.PlayFullVideoTime();
        }
        else
        {
            CytarenSdk.Instance.ShowInterstitial();
        }

        StopCoroutine("CheckCriticalSituation");

        // Unlike the loss path, a win also hides the small banner.
        ManagerGoogle.HideSmallBanner(true);

        if (HeroWin != null && !level_finished)
        {
            HeroWin();

            UIManager.HideUIObjects();

            // countWin, hero_is_win and levelIsDone are stored on the game controller, so the
            // result stays available after this scene is gone.
            C_Game_Controller.Instance.countWin++;

            C_Game_Controller.Instance.hero_is_win = true;

            C_Game_Controller.Instance.levelIsDone = true;

            level_finished = true;
        }
    }

    private GameObject CheckPoint ()
    {
        Vector3 worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // The first overlapping 2D collider is returned, or null when the tap point hits nothing.
        Collider2D[] hits = Physics2D.OverlapPointAll(worldPos);

        GameObject curHit = null;

        if (hits.Length > 0)
        {
            curHit = hits[0].gameObject;
        }

        return curHit;
    }

    private void SetHero()
    {
        foreach (GameObject hero in Heroes)
        {
            // A hero is picked by comparing each hero object's name with the selected enum value's
            // name, so object names must match the enum exactly.
            if (hero.gameObject.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                Hero = hero;
                Hero.SetActive(true);

                foreach (Sprite sprite in HeroesImages)
                {
                    if (sprite.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
                    {
                        // The second super-attack button takes the sprite whose name matches the
                        // selected hero.
                        SuperAtackBtn2.GetComponent<Image>().sprite = sprite;
                    }
                }
            }
        }
    }

    private void SetBoss()
    {
        Boss.gameObject.SetActive(true);
    }

    private void DestroyAllHeroesInscene()
    {
        // The false argument means the delay does not ignore time scale, so the 3 s stretches or
        // shrinks with Time.timeScale.
        DOVirtual.DelayedCall(3.0f, () => { 
            Hero.gameObject.SetActive(false);

            Boss.gameObject.SetActive(false);
        }, false);
    }

    private void ShakeCameras ()
    {
        // A 5° punch around z for 0.7 s with vibrato 10 and elasticity 1; when it finishes the
        // rotation is set again.
        Camera1.transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 5.0f), 0.7f, 10, 1.0f).OnComplete(() =>
        {
            Camera1.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
        });

        // Camera2 is optional; Camera1 is used without a check.
        if (Camera2 != null)
        {
            Camera2.transform.DOPunchRotation(new Vector3(0.0f, 0.0f, 5.0f), 0.7f, 10, 1.0f).OnComplete(() =>
            {
                Camera2.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
            });
        }
    }

    private void PauseAllTweens (bool pause)
    {
        if (pause)
        {
            // Acts on every DOTween tween, including the health drain and delayed calls.
            DOTween.PauseAll();
        }
        else
        {
            DOTween.PlayAll();
        }
    }

    private void DelayedVictory ()
    {
        // The 1 s delay lets the boss finish speaking before the result shows; it follows the
        // DestroyAllHeroesInscene handler on the same event.
        DOVirtual.DelayedCall(1.0f, () => { WinLevel(); }, false);
    }

    private void DelayedFail()
    {
        DOVirtual.DelayedCall(1.0f, () => { FailLewel(); }, false);
    }

    void WinLevel()
    {
        HeroWin -= DelayedVictory;

        C_Game_Controller.Instance.isFightLevel = false;
        C_Game_Controller.Instance.isRoadLevel = false;

        print("Start win level");

        if (LevelWon != null) {
            LevelWon ();
        }

        // The int range 21–25 selects one of five victory sounds.
        string sound = "hp - " + Random.Range(21, 26).ToString();

        AudioController.PlaySound(sound, StreamGroup.FX, 1.0f, false);

        AudioController.GetGroup(StreamGroup.MUSIC).SetVolume(0.5f, false);

        UIManager.ShowFinalScore(3.0f);

        // Unsubscribing and resetting the static flags here means the next fight does not start
        // with a stream or aura state left over from this one.
        Unsubscribe();

        StopAllCoroutines();
        isStreamActive = false;
        isAuraActive = false;
    }

    void FailLewel ()
    {
        // The same cleanup as a win, but the final score is shown with 1.0 instead of 3.0.
        UIManager.ShowFinalScore(1.0f);

        Unsubscribe();

        StopAllCoroutines();
        isStreamActive = false;
        isAuraActive = false;
    }

    void DelayedLoadIntro (float delay)
    {
        // Switches to the DressOff scene after the delay; the false argument makes the delay
        // follow time scale.
        DOVirtual.DelayedCall(delay, () => { SceneLoader.SwitchToScene(Scenes.DressOff); }, false);
    }

    private void StopDotweenAction ()
    {
        // Clearing kills every tween, so a pending victory call, a drain or a camera shake cannot
        // fire after the player leaves for the intro.
        DOTween.Clear(false);
    }

    private void OnMinusHealthComplete() {
        // Has the same effect as the completion lambdas of the drain tweens.
        BossWinBlock();
    }

    private void OnMinusHealthSpiderComplete() {
        BossWinBlock();
    }

    private void ResetCamera1Rotation()
    {
        // Sets the same rotation the ShakeCameras completion callback sets for Camera1.
        Camera1.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
    }

    private void ResetCamera2Rotation()
    {
        Camera2.transform.rotation = new Quaternion(0f, 0f, 0f, 0f);
    }
}
