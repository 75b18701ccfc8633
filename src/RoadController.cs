/*
 * Runs a timed road level: after an optional swipe tutorial it spawns a random obstacle in one of
 * four lanes every second while a fuel gauge drains through staged DOTween fill tweens. Static
 * AHeroRoadController events drive play: hits cut fuel, pickups add it, and speed changes pause or
 * resume the timer and gauge and tint a full-screen panel. The two endings, TimeFinished and
 * FuelFinished, guard each other through the comeToDestination and fuelIsEmpty flags, so whichever
 * runs first disables the hero, stops spawning, kills the tweens and blocks the other. Each ending
 * sets a flag on C_Game_Controller, and Action reads it to play a boss scene before LoadNextLevel
 * shows the continue button. Until an ending, the boss also walks past every seven seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using StreamGroup = OBTAVEL.StreamGroup;

public partial class RoadController : MonoBehaviour
{
    /// <summary>
    /// Indexed by stage: 0 is the middle-fuel sprite (GoOrange, PlusFuel between 0.3 and 0.8), 1
    /// the low-fuel sprite (GoLighting, PlusFuel below 0.3) and 2 the high-fuel sprite, so the list
    /// needs at least three entries.
    /// </summary>
    public List<Sprite> fuelColours;
    
    public GameObject [] Bosses;
    public GameObject Trash;
    public GameObject Light;
    public SpriteRenderer[] lightSprites;
    
    public GameObject [] objectsToHide;
    
    public Image Timer;
    public Image Fuel;
    /// <summary>
    /// Lane spawn points indexed by Random.Range(0, 4), so at least four are required; the lane
    /// index also sets the spawned object's sort order.
    /// </summary>
    public Transform [] box_poses;
    public GameObject parent;
    public Image panelBurn;
    public GameObject [] Heroes;
    public GameObject bossStartParent;
    public GameObject bossParent;
    public Sprite[] heroesImage;
    public GameObject HeroImage;
    public GameObject BossImage;
    public Image fuelIndicator;
    /// <summary>
    /// Index 1 is used for HippaHulk and index 0 for HippaBetman.
    /// </summary>
    public List<Sprite> indicators;
    
    
    /// <summary>
    /// Receives the delayed call that LoadNextLevel starts.
    /// </summary>
    private List<Tween> tw = new List<Tween>();
    
    /// <summary>
    /// One cached seven-second wait, reused by every ShowInTimeBoss pass instead of allocating a
    /// new one each time.
    /// </summary>
    private WaitForSeconds waiter = new WaitForSeconds(7);
    
    private Vector3 startBossPos;
    /// <summary>
    /// PlusFuel treats a fill at or above this as already full and only resets the sprite.
    /// </summary>
    private float maxTimeFuel = 1;
    private float startFuel = 1f;
    
    private GameObject Hero;
    private GameObject Boss;
    
    /// <summary>
    /// Shared by GenerateObstacle and GenerateBattary so two spawns in a row never use the same
    /// lane; it starts at 0, so the first spawn never lands in lane 0.
    /// </summary>
    private int lastRandObstaclePos;
    private GameObject pointed;
    private GameObject currentObstacle;
    private GameObject savedBattary;
    
    /// <summary>
    /// Keys must run from 0 without gaps, because GenerateObstacle picks a key with Random.Range(0,
    /// Count).
    /// </summary>
    private Dictionary<int, string> obsticles;
    
    /// <summary>
    /// Never assigned here, so it stays 0; MinusFuel treats a fill at or below it as empty.
    /// </summary>
    private float minTimeFuel;
    private float currentFuel;
    private float durationFuel;
    /// <summary>
    /// Set in StartGame to the length of clip "hp - 48", which plays just before LoadNextLevel, so
    /// the continue button waits for that clip to end.
    /// </summary>
    private float delay;
    
    /// <summary>
    /// Set by TimeFinished and FinishRoadByTime; FuelFinished does nothing once it is true.
    /// </summary>
    private bool comeToDestination = false;
    /// <summary>
    /// Set by FuelFinished; TimeFinished, GoLighting, GoOrange and MinusFuel do nothing once it is
    /// true.
    /// </summary>
    private bool fuelIsEmpty = false;
    
    private Animator lightAnim;
    
    public GameObject continue_button;   
    public static event RoadController.CallBack TimeEnd;
    
    public static event RoadController.CallBack FuelEnd;
    
    public static event RoadController.CallBackMoveToroad MoveToRoad;

    private void Awake()
    {
        // The road flag is raised here and cleared by LoadNextLevel and TestTransition.
        C_Game_Controller.Instance.isRoadLevel = true;
        obsticles = new Dictionary<int, string>();
        // Filled in Awake because it depends on currentHero, and Start's spawning and
        // GenerateObstacle read it later.
        InitDictionary();
    }

    private void Start()
    {
        AnalyticsManager.LogEvent("Playground_Road", "Start");
        AudioController.Play("Mashina").SetGroup(StreamGroup.FX).Loop(true).Start();
        
        SpawnHeroImage();
        
        SpawnHero();
        SpawnBoss();
        
        SetFuelIndicator();
        StartCoroutine(ShowInTimeBoss());

        lightAnim = Light.GetComponent<Animator>();
        
        currentObstacle = new GameObject();
        
        // On the first run the level waits for a swipe (On_StartSwipe) before starting; after that
        // it starts at once.
        if (C_Game_Controller.Instance.trainRoadDone)
        {
            StartGame();
        }
        else
        {
            StartTrain();
        }
    }

    /// <summary>
    /// Runs one boss walk-by every seven seconds, then starts a fresh copy of itself rather than
    /// looping, so only one copy is ever pending; StopAllCoroutines in the end methods breaks the
    /// chain.
    /// </summary>
    IEnumerator ShowInTimeBoss()
    {
        
        yield return waiter;
        ShowBossInTime();
        StartCoroutine(ShowInTimeBoss());
        yield break;
    }
    
    private void OnEnable()
    {
        // SpeadNormalized gets three handlers (ResumeTime, BurnOff, ResumeFuel) and runs them in
        // the order added; SpeadFaster pauses only the fuel gauge, so a boost spends no fuel.
        AHeroRoadController.SpeadStop += PauseTime;
        AHeroRoadController.SpeadSlowly += BurnBlue;
        AHeroRoadController.StopSpeedBack += BurnRed;
        AHeroRoadController.GotInHole += BurnGray;
        AHeroRoadController.SpeadNormalized += ResumeTime;
        AHeroRoadController.SpeadNormalized += BurnOff;
        AHeroRoadController.EatBattary += PlusFuel;
        AHeroRoadController.EatBattary += BurnGreen;
        AHeroRoadController.SpeadFaster += PauseFuel;
        AHeroRoadController.SpeadFaster += BurnOrange;
        AHeroRoadController.SpeadNormalized += ResumeFuel;
        AHeroRoadController.GotInObsticle += MinusFuel;
        GoToSceneButtonExtended.GoToIntroPressed += StopDotweenAction;
    }
    
    private void OnDisable()
    {
        // These events are static and outlive this object, so every handler added in OnEnable must
        // be removed here, or a destroyed controller would still be called.
        AHeroRoadController.SpeadStop -= PauseTime;
        AHeroRoadController.SpeadSlowly -= BurnBlue;
        AHeroRoadController.StopSpeedBack -= BurnRed;
        AHeroRoadController.GotInHole -= BurnGray;
        AHeroRoadController.SpeadNormalized -= ResumeTime;
        AHeroRoadController.SpeadNormalized -= BurnOff;
        AHeroRoadController.EatBattary -= PlusFuel;
        AHeroRoadController.EatBattary -= BurnGreen;
        AHeroRoadController.SpeadFaster -= PauseFuel;
        AHeroRoadController.SpeadFaster -= BurnOrange;
        AHeroRoadController.SpeadNormalized -= ResumeFuel;
        AHeroRoadController.GotInObsticle -= MinusFuel;
        GoToSceneButtonExtended.GoToIntroPressed -= StopDotweenAction;
    }

    private void On_StartSwipe()
    {
        // Unsubscribes first so a later swipe cannot start a second game; the flag makes future
        // loads skip the tutorial.
        AHeroRoadController.StartSwipe -= On_StartSwipe;
        C_Game_Controller.Instance.trainRoadDone = true;
        StartGame();
    }

    /// <summary>
    /// Converts the mouse position to world space and returns the first 2D collider on layer mask 1
    /// at that point, or null when nothing is hit.
    /// </summary>
    private GameObject CheckPoint()
    {
        var mousePosition = Input.mousePosition;
        Vector2 rayPos = Camera.main.ScreenToWorldPoint(mousePosition);
        var targets = Physics2D.OverlapPointAll(rayPos,1);
        GameObject underPointer = null;
        if (targets.Length > 0)
        {
            underPointer = targets[0].gameObject;
        }
        return underPointer;
    }

    private void StartTrain()
    {
        AHeroRoadController.StartSwipe += On_StartSwipe;
        //Play tutorial sound
        AudioController.PlaySound("hp - 51", StreamGroup.FX, 1, false);
    }
    
    private void StartGame()
    {
        // Measured here so LoadNextLevel can wait exactly as long as the closing clip lasts.
        delay = LocalizationManager.GetSound("hp - 48").length;
        var phraseLength = LocalizationManager.GetSound("hp - 40").length;
        // After one second the intro phrase plays; spawning and both drains begin only once its
        // length has passed.
        DOVirtual.DelayedCall(1f, () =>
        {
            AudioController.PlaySound("hp - 40", StreamGroup.FX, 1, false);
            DOVirtual.DelayedCall(phraseLength, () =>
            {
                // Called by method name, so renaming GenerateObstacle would silently stop
                // spawning.
                InvokeRepeating("GenerateObstacle", 0, 1f);
                PlayMinusTime();
                PlayMinusFuel();
            });
        });
    }

    private void SpawnHero()
    {
        // Match by GameObject name against the hero enum's text; if several match the last one
        // wins, and if none match Hero stays null.
        foreach (GameObject h in Heroes)
        {
            if (h.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                Hero = h;
                Hero.SetActive(true);
            }
        }
    }
    
    /// <summary>
    /// Only picks the boss and records its start position; the boss stays inactive until a walk-by
    /// or ShowBoss shows it.
    /// </summary>
    private void SpawnBoss()
    {
        foreach (GameObject boss in Bosses)
        {
            if (boss.name.Equals(C_Game_Controller.Instance.currentBoss.ToString()))
            {
                Boss = boss;
                startBossPos = Boss.transform.position;
            }
        }
    }

    private void SpawnHeroImage()
    {
        foreach (Sprite image in heroesImage)
        {
            if (image.name.Equals(C_Game_Controller.Instance.currentHero.ToString()))
            {
                HeroImage.GetComponent<Image>().sprite = image;
            }
        }
    }

    private void SetFuelIndicator()
    {
        var heroName = C_Game_Controller.Instance.currentHero.ToString();
        // Heroes other than these two leave the indicator sprite unchanged.
        if (heroName == "HippaHulk")
        {
            fuelIndicator.sprite = indicators[1];
        }
        else if (heroName == "HippaBetman")
        {
            fuelIndicator.sprite = indicators[0];
        }
    }

    private void InitDictionary()
    {
        if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaHulk"))
        {
            obsticles.Add(0,"Arow");
            obsticles.Add(1,"Meat");
            obsticles.Add(2,"Hole");
            obsticles.Add(3,"Car");
            obsticles.Add(4,"Water");
            obsticles.Add(5,"Wheel");
            //New obstacles
            obsticles.Add(6,"Car1");
            obsticles.Add(7,"Car2");
            obsticles.Add(8,"Car3");
        }
        else if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaBetman"))
        {
            obsticles.Add(0,"Arow");
            obsticles.Add(1,"Fuel");
            obsticles.Add(2,"Hole");
            obsticles.Add(3,"Car");
            obsticles.Add(4,"Water");
            obsticles.Add(5,"Wheel");
            //New obstacles
            obsticles.Add(6,"Car1");
            obsticles.Add(7,"Car2");
            obsticles.Add(8,"Car3");
        }
    }
    
    private void GenerateObstacle()
    {
        // Rerolls until the lane differs from the previous spawn; for example, last lane 2 and
        // roll 2 rerolls, while a roll of 1 is kept and gets sort order -30.
        var randPos = Random.Range(0, 4);
        while (randPos == lastRandObstaclePos)
        {
            randPos = Random.Range(0, 4);
        }
        lastRandObstaclePos = randPos;
        // Fuel or Meat sits at key 1, so pickups also turn up as ordinary random spawns.
        var randObs = Random.Range(0, obsticles.Count);
        currentObstacle = PoolManager.GetObject(obsticles[randObs],box_poses[randPos].position);
        currentObstacle.transform.parent = parent.transform;
        // Lower lane indexes get lower sort orders (lane 0 is -40, lane 3 is -10), so objects in
        // higher lanes draw on top.
        switch (randPos)
        {
            case 0:
                currentObstacle.GetComponent<AObsticle>().ChangeOrder(-40);
                break;
            case 1:
                currentObstacle.GetComponent<AObsticle>().ChangeOrder(-30);
                break;
            case 2:
                currentObstacle.GetComponent<AObsticle>().ChangeOrder(-20);
                break;
            case 3:
                currentObstacle.GetComponent<AObsticle>().ChangeOrder(-10);
                break;
        }
    }
    
    /// <summary>
    /// Spawns one fuel pickup in a lane other than the last used one; only the latest pickup is
    /// kept in savedBattary so an ending can remove it.
    /// </summary>
    private void GenerateBattary()
    {
        var randPos = Random.Range(0, 4);
        
        while (randPos == lastRandObstaclePos)
        {
            randPos = Random.Range(0, 4);
        }
        
        lastRandObstaclePos = randPos;

        if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaBetman"))
        {
            savedBattary = PoolManager.GetObject("Fuel",box_poses[randPos].position);
        }
        else if (C_Game_Controller.Instance.currentHero.ToString().Equals("HippaHulk"))
        {
            savedBattary = PoolManager.GetObject("Meat",box_poses[randPos].position);
        }

        savedBattary.transform.parent = parent.transform;
    }
    
    private void BurnOff()
    {
        // With alpha 0 the panel is invisible, so the RGB values have no visible effect.
        panelBurn.color = new Color(0,170,255,0);
    }
    
    private void BurnBlue()
    {
        panelBurn.color = new Color(0,170/255f,255/255f,0.5f);
    }
    
    private void BurnGray()
    {
        panelBurn.color = new Color(56/255f,56/255f,56/255f,0.5f);
    }
    
    private void BurnRed()
    {
        panelBurn.color = new Color(255,0,0,0.5f);
    }
    
    private void BurnOrange()
    {
        panelBurn.color = new Color(255/255f,234/255f,0,0.5f);
    }
    
    private void BurnGreen()
    {
        panelBurn.color = new Color(0,1,0,0.5f);
    }

    /// <summary>
    /// Entering the low-fuel stage starts the alarm only if it is not already playing, so repeated
    /// calls do not stack loops, and spawns one pickup to refill from.
    /// </summary>
    private void GoLighting()
    {
        if (!fuelIsEmpty)
        {
            if (!AudioControllerBase.IsSoundPlaying("alarm"))
            {
                AudioController.Play("alarm").SetGroup(StreamGroup.FX).Loop(true).Start();
            }

            Fuel.sprite = fuelColours[1];
            lightAnim.enabled = true;
            GenerateBattary();
        }
    }
    
    private void GoOrange()
    {
        if (!fuelIsEmpty)
        {
            Fuel.sprite = fuelColours[0];
        }
    }

    /// <summary>
    /// Turning off the animator leaves the light on whatever frame it reached, so the scale is
    /// reset and every light sprite's alpha is set to 0 to hide it.
    /// </summary>
    private void StopLighting()
    {
        AudioControllerBase.StopSound("alarm");
        lightAnim.enabled = false;
        Light.transform.localScale = new Vector3(-1,3.5f,1);
        foreach (var spriteRenderer in lightSprites)
        {
            spriteRenderer.color =new Color(spriteRenderer.color.r,spriteRenderer.color.g,spriteRenderer.color.b,0);
        }
    }
    
    private void KillTimer()
    {
        // Kills every tween targeting the Timer image, including any pending OnComplete.
        Timer.DOKill();
    }
    
    private void KillFuelTimer()
    {
        Fuel.DOKill();
    }
    
    /// <summary>
    /// Drains in stages with fixed durations, whatever the distance: from 1.0 it takes 12 s to 0.6
    /// (orange), 6 s to 0.2 (alarm and pickup), then 6 s to 0 and FuelFinished, 24 s in all. From
    /// 0.45 it goes orange at once and takes 6 s to reach 0.2. At fill 0 nothing starts.
    /// </summary>
    private void PlayMinusFuel()
    {
        if (Fuel.fillAmount > 0)
        {
            if (Fuel.fillAmount >= 0.6f)
            {
                Fuel.DOFillAmount(0.6f, 12f).OnComplete(() =>
                {
                    GoOrange();
                    Fuel.DOFillAmount(0.2f, 6f).OnComplete(() =>
                    {
                        GoLighting();

                        Fuel.DOFillAmount(0f, 6f).OnComplete(FuelFinished);
                    });
                });
            }
            else if (Fuel.fillAmount >= 0.2f && Fuel.fillAmount < 0.6f)
            {
                GoOrange();
                Fuel.DOFillAmount(0.2f, 6f).OnComplete(() =>
                {
                    GoLighting();

                    Fuel.DOFillAmount(0f, 6f).OnComplete(FuelFinished);
                });
            }
            else
            {
                GoLighting();
                Fuel.DOFillAmount(0f, 12f).OnComplete(FuelFinished);
            }
        }

    }
    
    /// <summary>
    /// Only sets the end flags; it plays no ending and loads no scene.
    /// </summary>
    public void TestTransition()
    {
        C_Game_Controller.Instance.timelEnd = true;
        C_Game_Controller.Instance.isRoadLevel = false;
    }
    
    /// <summary>
    /// Reaching the destination: the hero's collider is turned off so no more hit or pickup events
    /// arrive, spawning stops, and the late speed handlers are removed so nothing can resume the
    /// timer or gauge. Killing the fuel tween stops its FuelFinished callback from firing.
    /// </summary>
    private void TimeFinished()
    {
        if (!fuelIsEmpty)
        {
            StopLighting();
            comeToDestination = true;
            if (savedBattary != null)
            {
                savedBattary.GetComponent<AObsticle>().Destroy();
            }

            Hero.GetComponent<Collider2D>().enabled = false;
            Hero.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            Hero.GetComponent<AHeroRoadController>().MoveOnFinishPos();
            CancelInvoke();
            AHeroRoadController.SpeadStop -= PauseTime;
            AHeroRoadController.SpeadNormalized -= ResumeFuel;
            KillFuelTimer();
            KillTimer();
            EndSceneWhenTimeEnd();
        }
    }
    
    /// <summary>
    /// Runs from the last drain tween or from MinusFuel, and does the same teardown as
    /// TimeFinished; it also stops the engine loop.
    /// </summary>
    private void FuelFinished()
    {
        if (!comeToDestination)
        {
            StopLighting();
            AudioControllerBase.StopSound("Mashina");
            fuelIsEmpty = true;

            if (savedBattary != null)
            {
                savedBattary.GetComponent<AObsticle>().Destroy();
            }

            Hero.GetComponent<Collider2D>().enabled = false;
            Hero.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            Hero.GetComponent<AHeroRoadController>().MoveOnFinishPos();
            CancelInvoke();
            AHeroRoadController.SpeadStop -= PauseTime;
            AHeroRoadController.SpeadNormalized -= ResumeFuel;
            KillFuelTimer();
            KillTimer();
            EndSceneWhenFuelEnd();
        }
    }
    
    /// <summary>
    /// Pauses the Timer tweens and the tweens on HeroImage's transform together so they stay in
    /// step.
    /// </summary>
    private void PauseTime()
    {
        Timer.DOPause();
        HeroImage.transform.DOPause();
    }
    
    private void ResumeTime()
    {
        Timer.DOPlay();
        HeroImage.transform.DOPlay();
    }
    
    private void PauseFuel()
    {
        Fuel.DOPause();
    }
    
    private void ResumeFuel()
    {
        Fuel.DOPlay();
    }

    /// <summary>
    /// Killing without completing drops the current drain stage's callback; 0.2 is then added and
    /// the drain restarts from the new level. For example, 0.15 becomes 0.35, takes sprite 0 and
    /// stops the alarm, and PlayMinusFuel then drains it from 0.35 to 0.2 over 6 s. Unity clamps
    /// the fill to 1.
    /// </summary>
    private void PlusFuel()
    {
        if (Fuel.fillAmount >= maxTimeFuel)
        {
            Fuel.fillAmount = 1;
            Fuel.sprite = fuelColours[2];
            StopLighting();
        }
        else
        {
            Fuel.DOKill(false);
            Fuel.fillAmount += 0.2f;
            // These sprite thresholds (0.8 and 0.3) differ from the drain stages (0.6 and 0.2);
            // below 0.3 the alarm is left running.
            if (Fuel.fillAmount >= 0.8f)
            {
                Fuel.sprite = fuelColours[2];
                StopLighting();
            }
            else if (Fuel.fillAmount >= 0.3f && Fuel.fillAmount < 0.8f)
            {
                Fuel.sprite = fuelColours[0];
                StopLighting();
            }
            else
            {
                Fuel.sprite = fuelColours[1];
            }
            PlayMinusFuel();
        }
    }

    /// <summary>
    /// An obstacle hit costs 0.1 of the gauge. At or below minTimeFuel the gauge is emptied and the
    /// ending comes 3 s later; otherwise the drain restarts from the lower value. For example, 0.65
    /// becomes 0.55 and turns orange, while 0.05 clamps to 0 and ends at once.
    /// </summary>
    private void MinusFuel()
    {
        if (!fuelIsEmpty)
        {
            if (Fuel.fillAmount <= minTimeFuel)
            {
                Fuel.fillAmount = 0;
                DOVirtual.DelayedCall(3f, () =>
                {
                    FuelFinished();
                });
            }
            else
            {
                Fuel.DOKill(false);
                Fuel.fillAmount -= 0.1f;
                if (Fuel.fillAmount <= 0)
                {
                    FuelFinished();
                }
                else
                {
                    PlayMinusFuel();
                }
            }
        }
    }

    private void EndSceneWhenTimeEnd()
    {
        // Stops the repeating boss walk-by and a walk under way (the boss goes back to its start,
        // as at the walk's end), so neither can move the boss after ShowBoss places it in the
        // final scene.
        StopAllCoroutines();
        Boss.transform.DOKill();
        HideBoss();
        // Action reads this flag to choose the arrival scene.
        C_Game_Controller.Instance.timelEnd = true;

        foreach (GameObject obj in objectsToHide)
        {
            obj.SetActive(false);
        }

        // Gives the hidden objects and the hero's move to the finish two seconds before the boss
        // scene plays.
        DOVirtual.DelayedCall(2f, () =>
        {
            Action();
        });
    }
    
    private void EndSceneWhenFuelEnd()
    {
        // Stops the walk-by chain but lets a walk under way finish: a walk lasts at most 4 s, and
        // ShowBoss runs 8 s after Action starts.
        StopAllCoroutines();
        AudioController.PlaySound("hp - 47", StreamGroup.FX, 1, false);

        // Action checks this flag before timelEnd, so the out-of-fuel scene takes priority.
        C_Game_Controller.Instance.fuelEnd = true;

        foreach (GameObject obj in objectsToHide)
        {
            obj.SetActive(false);
        }

        DOVirtual.DelayedCall(2f, () =>
        {
            Action();
        });
    }
    
    /// <summary>
    /// Walks the boss to 5 units inside the screen's right edge over 2 s, then 5 units beyond it
    /// over 2 s, and finally flips it, hides it and returns it to startBossPos.
    /// </summary>
    private void ShowBossInTime()
    {
        Boss.transform.rotation = Quaternion.Euler(0,0,0);
        Boss.SetActive(true);
        
        Boss.GetComponent<ABossRoadController>().SetWalkAnim();
        Boss.transform.DOMoveX(GetScreen.right-5, 2f).OnComplete(() =>
        {
            Boss.transform.DOMoveX(GetScreen.right+5, 2f).OnComplete(() =>
            {
                Boss.transform.rotation = Quaternion.Euler(0,180,0);
                Boss.SetActive(false);
                Boss.transform.position = startBossPos;
            });
        });
    }

    /// <summary>
    /// Reparents while keeping world positions, so the boss and Trash stay where they are but move
    /// with bossParent from then on.
    /// </summary>
    private void ShowBoss()
    {
        Boss.transform.rotation = Quaternion.Euler(0,180,0);
        Boss.SetActive(true);
        Boss.transform.SetParent(bossParent.transform,true);
        Boss.GetComponent<ABossRoadController>().SetIdleAnim();
        Trash.SetActive(true);
        Trash.transform.SetParent(bossParent.transform, true);
    }
    
    /// <summary>
    /// Out of fuel: after 1 s the hero jumps to bossParent, 5 s later the boss appears, and 3 s
    /// later the hero attacks and the level ends, 9 s after Action. Arrived in time: the boss
    /// appears at once and the attack follows 1.2 s later. Other heroes get no scene.
    /// </summary>
    private void Action()
    {
        if (C_Game_Controller.Instance.fuelEnd)
        {
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.HippaBetman:
                    DOVirtual.DelayedCall(1f, () =>
                    {
                        Hero.GetComponent<AHeroRoadController>().Jump(bossParent.transform);
                        DOVirtual.DelayedCall(5f, () =>
                        {
                            ShowBoss();
                            DOVirtual.DelayedCall(3f, () =>
                            {
                                Hero.GetComponent<AHeroRoadController>().AtackDubler();
                                AudioController.PlaySound("hp - 48", StreamGroup.FX, 1, false); 
                                LoadNextLevel();
                            });
                        });
                    });
                    break;
                case global::Heroes.HippaHulk:
                    DOVirtual.DelayedCall(1f, () =>
                    {
                        Hero.GetComponent<AHeroRoadController>().Jump(bossParent.transform);
                        DOVirtual.DelayedCall(5f, () =>
                        {
                            ShowBoss();
                            DOVirtual.DelayedCall(3f, () =>
                            {
                                Hero.GetComponent<AHeroRoadController>().AtackDubler();
                                AudioController.PlaySound("hp - 48", StreamGroup.FX, 1, false);
                                LoadNextLevel();
                            });
                        });
                    });
                    break;
            }   
        }
        else if (C_Game_Controller.Instance.timelEnd)
        {
            switch (C_Game_Controller.Instance.currentHero)
            {
                case global::Heroes.HippaBetman:
                    ShowBoss();
                    DOVirtual.DelayedCall(1.2f, () =>
                    {
                        Hero.GetComponent<AHeroRoadController>().Atack();
                        AudioController.PlaySound("hp - 48", StreamGroup.FX, 1, false); 
                        AudioControllerBase.StopSound("Mashina");
                        LoadNextLevel();
                    });
                    break;
                case global::Heroes.HippaHulk:
                    ShowBoss();
                    DOVirtual.DelayedCall(1.2f, () =>
                    {
                        Hero.GetComponent<AHeroRoadController>().Atack();
                        AudioController.PlaySound("hp - 48", StreamGroup.FX, 1, false); 
                        AudioControllerBase.StopSound("Mashina");
                        LoadNextLevel();
                    });
                    break;
            }   
        }
    }
    
    /// <summary>
    /// Maps the current boss to its scene; a boss with no case leaves Scenes.None and nothing
    /// loads.
    /// </summary>
    public void GoToBoss()
    {
        Scenes scene = Scenes.None;
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case global::Bosses.LavaMonster:
                scene = Scenes.PlayGround_Meteor;
                break;
            case global::Bosses.WaterMonster:
                scene = Scenes.PlayGround_Water;
                break;
            case global::Bosses.StoneMonster:
                scene = Scenes.PlayGround_Stone;
                break;
            case global::Bosses.FireMonster:
                scene = Scenes.PlayGround_Fire;
                break;
            case global::Bosses.IceMonster:
                scene = Scenes.PlayGround_Ice;
                break;
        }

        if (scene != Scenes.None)
        {
            SceneLoader.SwitchToScene(scene);
        }
    }
    
    /// <summary>
    /// Shows a full video or an interstitial depending on CytarenSdk's current type, then waits for
    /// delay before releasing the music and showing the continue button.
    /// </summary>
    private void LoadNextLevel()
    {
        Debug.Log("roadlevelovertobossScene");
        if(CytarenSdk.Instance.CurrentSdkType == AdSdkType.ERSANSAN)
        {
            CytarenSdk.PlayFullVideoTime();
        }
        else
        {
            CytarenSdk.Instance.ShowInterstitial();
        }
        AnalyticsManager.LogEvent("Playground_Road", "Finish");
        C_Game_Controller.Instance.isRoadLevel = false;

        tw.Add(DOVirtual.DelayedCall(delay, () =>
        {   
            AudioControllerBase.ReleaseLeaveMusic();
            continue_button.SetActive(true);
        }));
    }

    #region CallBacks

    /// <summary>
    /// Signature of the parameterless static events declared above.
    /// </summary>
    public delegate void CallBack();
    /// <summary>
    /// Signature of MoveToRoad, which passes a world position.
    /// </summary>
    public delegate void CallBackMoveToroad(Vector3 pos);
    
    #endregion
    
    #region DOTWEENFUNCTIONS

    /// <summary>
    /// Runs when the go-to-intro button is pressed; clearing DOTween globally also drops any
    /// pending DelayedCall, so no ending can fire after leaving the scene.
    /// </summary>
    void StopDotweenAction()
    {
        DOTween.Clear();
    }

    /// <summary>
    /// Acts on every DOTween tween, not just this level's.
    /// </summary>
    void PauseAllTweens(bool pause)
    {
        if (pause)
            DOTween.PauseAll();
        else
            DOTween.PlayAll();
    }
    
    

    /// <summary>
    /// TimeFinished sets comeToDestination only when fuel is not empty; setting it again here makes
    /// a later FuelFinished a no-op either way.
    /// </summary>
    void FinishRoadByTime()
    {
        TimeFinished();
        comeToDestination = true;
    }

    /// <summary>
    /// Same sequence as PlayMinusFuel's middle stage: orange, 6 s to 0.2, then the alarm and 6 s to
    /// empty.
    /// </summary>
    void PlayFuelFromOrange()
    {
        GoOrange();
        Fuel.DOFillAmount(0.2f, 6f).OnComplete(() =>
        {
            GoLighting();

            Fuel.DOFillAmount(0f, 6f).OnComplete(FuelFinished);
        });
    }

    /// <summary>
    /// Same as PlayMinusFuel's last stage, but it empties in 6 s rather than 12 s.
    /// </summary>
    void PlayFuelFromRed()
    {
        GoLighting();

        Fuel.DOFillAmount(0f, 6f).OnComplete(FuelFinished);
    }

    /// <summary>
    /// Forwards to FuelFinished, whose comeToDestination check still applies.
    /// </summary>
    void OnFuelDrained()
    {
        FuelFinished();
    }

    void OnFuelTweenComplete()
    {
        FuelFinished();
    }

    /// <summary>
    /// Second half of ShowBossInTime's walk, ending with the same hide and reset.
    /// </summary>
    void MoveBossAway()
    {
        Boss.transform.DOMoveX(GetScreen.right+5, 2f).OnComplete(() =>
        {
            Boss.transform.rotation = Quaternion.Euler(0,180,0);
            Boss.SetActive(false);
            Boss.transform.position = startBossPos;
        });
    }

    /// <summary>
    /// Same sequence as PlayFuelFromRed.
    /// </summary>
    void PlayFuelLastPart()
    {
        GoLighting();
        Fuel.DOFillAmount(0f, 6f).OnComplete(FuelFinished);
    }

    void OnFuelDelayComplete()
    {
        FuelFinished();
    }

    /// <summary>
    /// Same reset as the end of a walk-by: flipped, hidden and back at startBossPos.
    /// </summary>
    void HideBoss()
    {
        Boss.transform.rotation = Quaternion.Euler(0,180,0);
        Boss.SetActive(false);
        Boss.transform.position = startBossPos;
    }

    void OnFuelEnd()
    {
        FuelFinished();
    }

    #endregion
}
