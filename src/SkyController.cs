/*
 * Runs the sky level: it loads the current hero's sprite, object and obstacle table, waits for a
 * first swipe if training is not done, and then spawns obstacles into four lanes every second
 * while a DOTween-driven fuel gauge drains in three stages. AHeroRoadController events for
 * collisions and speed changes tint a panel, pause or resume the timer, and add or remove fuel.
 * Adding or removing fuel kills the drain tween and restarts it from the new level. The level ends
 * when fuel runs out or when TimeFinished runs; the flags fuelIsEmpty and comeToDestination let
 * only the first ending proceed, and the continue button appears after it.
 */
using System.Collections.Generic;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class SkyController : MonoBehaviour
{
    public delegate void CallBack();

    /// <summary>
    /// Gauge sprites by index: 0 for the middle stage (GoOrange), 1 for the low stage (GoLighting),
    /// 2 when PlusFuel leaves the gauge at 0.8 or above.
    /// </summary>
    public List<Sprite> fuelColours;
    public AudioSource helpSource;
    public GameObject Light;
    public SpriteRenderer[] lightSprites;
    public GameObject[] objectsToHide;
    public Image Timer;
    public Image Fuel;
    public delegate void CallBackMoveToroad(int index);
    public static event CallBackMoveToroad MoveToRoad;

    public static event CallBack TimeEnd;

    public static event CallBack FuelEnd;

    /// <summary>
    /// Holds the delayed call that shows the continue button at the end of the level.
    /// </summary>
    private readonly List<Tween> tw = new List<Tween>();
    /// <summary>
    /// Spawn points, one per lane; both generators index it with Random.Range(0, 4), so it needs at
    /// least four entries.
    /// </summary>
    public Transform[] box_poses;
    public GameObject parent;
    public Image panelBurn;
    public GameObject[] Heroes;
    public Sprite[] heroesImage;
    public GameObject HeroImage;
    public GameObject BossImage;
    public Image fuelIndicator;
    public List<Sprite> indicators;
    private GameObject Hero;
    /// <summary>
    /// Shared by GenerateObstacle and GenerateBattary, so two spawns in a row never use the same
    /// lane; its initial 0 means the first spawn is never in lane 0.
    /// </summary>
    private int lastRandObstaclePos;
    private GameObject pointed;
    private GameObject currentObstacle;
    /// <summary>
    /// Kept so the ending methods can remove the last spawned fuel pickup.
    /// </summary>
    private GameObject savedBattary;
    private Dictionary<int, string> obsticles;
    /// <summary>
    /// Never assigned here, so it stays 0, and MinusFuel's first branch only runs on an empty
    /// gauge.
    /// </summary>
    private float minTimeFuel;
    private float currentFuel;
    private float durationFuel;
    private float maxTimeFuel = 1f;
    private float startFuel = 1f;
    private float delay;
    /// <summary>
    /// comeToDestination and fuelIsEmpty make the two endings mutually exclusive: each ending
    /// method sets its own flag and checks the other's.
    /// </summary>
    private bool comeToDestination;
    private bool fuelIsEmpty;

    private Animator lightAnim;

    private Heroes currentHero;
    private int lastPos;
    public GameObject continue_button;

    private void Awake()
    {
    }

    // Use this for initialization
    private void Start()
    {
        C_Game_Controller.Instance.isSkyLevel = true;
        currentHero = C_Game_Controller.Instance.currentHero;
        obsticles = new Dictionary<int, string>();
        // Needs currentHero, which is read on the line above.
        InitDictionary();
        AnalyticsManager.LogEvent("Playground_Sky", "Start level");
        //----Star sound
        if (currentHero != global::Heroes.SuperHippa)
        {
            // Engine sound loops for every hero except SuperHippa and is stopped by name when
            // either ending is reached.
            AudioController.Play("samolet").SetGroup(StreamGroup.FX).Loop().Start();
        }

        SpawnHeroImage();
        SpawnHero();
        SetFuelIndicator();

        lightAnim = Light.GetComponent<Animator>();
        currentObstacle = new GameObject();

        //-----Start train
        if (C_Game_Controller.Instance.trainSkyDone)
            StartGame();
        else
            StartTrain();
    }

    private void LateUpdate()
    {
    }

    private void OnEnable()
    {
        // These subscriptions drive gameplay: obstacle hits call MinusFuel, battery pickups call
        // PlusFuel, and both add a tint.
        AHeroRoadController.SpeadStop += PauseTime;
        AHeroRoadController.GotInHole += BurnGray;
        AHeroRoadController.SpeadNormalized += ResumeTime;
        AHeroRoadController.SpeadNormalized += BurnOff;
        AHeroRoadController.EatBattary += PlusFuel;
        AHeroRoadController.EatBattary += BurnGreen;
        AHeroRoadController.SpeadNormalized += ResumeFuel;
        AHeroRoadController.GotInObsticle += MinusFuel;

        AHeroRoadController.GotInBalloon += BurnBlue;
        AHeroRoadController.GotInPlane += BurnViolet;
        AHeroRoadController.SpeadFaster += BurnOrange;
    }

    private void OnDisable()
    {
        // Removing a handler that TimeFinished already removed is a no-op for C# events.
        AHeroRoadController.SpeadStop -= PauseTime;
        AHeroRoadController.GotInHole -= BurnGray;
        AHeroRoadController.SpeadNormalized -= ResumeTime;
        AHeroRoadController.SpeadNormalized -= BurnOff;
        AHeroRoadController.EatBattary -= PlusFuel;
        AHeroRoadController.EatBattary -= BurnGreen;
        AHeroRoadController.SpeadNormalized -= ResumeFuel;
        AHeroRoadController.GotInObsticle -= MinusFuel;

        AHeroRoadController.GotInBalloon -= BurnBlue;
        AHeroRoadController.GotInPlane -= BurnViolet;
        AHeroRoadController.SpeadFaster -= BurnOrange;
    }

    //----------Train
    private void On_StartSwipe()
    {
        // Unsubscribes first, so later swipes cannot start the game a second time.
        AHeroRoadController.StartSwipe -= On_StartSwipe;
        C_Game_Controller.Instance.trainSkyDone = true;
        StartGame();
    }

    private GameObject CheckPoint()
    {
        var cursorPos = Input.mousePosition;
        Vector2 touchPos = Camera.main.ScreenToWorldPoint(cursorPos);
        // A layer mask of 1 limits the test to layer 0 ("Default"); the first overlapping collider
        // is returned, or null when none is found.
        var colliders = Physics2D.OverlapPointAll(touchPos, 1);
        GameObject underPointer = null;

        if (colliders.Length > 0) underPointer = colliders[0].gameObject;

        return underPointer;
    }

    private void StartTrain()
    {
        // The game does not start until the hero controller raises StartSwipe, which leads to
        // On_StartSwipe.
        AHeroRoadController.StartSwipe += On_StartSwipe;
        AudioController.PlaySound("hp - 51", StreamGroup.FX, 1f, false);
    }

    private void StartGame()
    {
        string phrase = "";
        float delay = 0.0f;

        if (currentHero == global::Heroes.SuperHippa)
        {
            delay = OBTAVEL.LocalizationManager.GetSound("hp - 52").length;
            phrase = "hp - 52";
        }
        else
        {
            delay = OBTAVEL.LocalizationManager.GetSound("hp - 39").length;
            phrase = "hp - 39";
        }

        // Waits 1 s, plays the hero's phrase, then waits the clip's length so obstacles, the timer
        // and fuel drain start only after the phrase ends.
        DOVirtual.DelayedCall(1f, () =>
        {
            AudioController.PlaySound(phrase, StreamGroup.FX, 1f, false);

            DOVirtual.DelayedCall(delay, () =>
            {
                //----Start generating obsticles
                InvokeRepeating("GenerateObstacle", 0f, 1f);
                PlayMinusTime();
                PlayMinusFuel();
            }, false);
        }, false);
    }

    private void SpawnHero()
    {
        // Activates the hero whose object name matches the enum name; Hero stays null if no name
        // matches.
        foreach (var item in Heroes)
            if (item.name.Equals(currentHero.ToString()))
            {
                Hero = item;
                Hero.SetActive(true);
            }
    }

    private void SpawnHeroImage()
    {
        foreach (var item in heroesImage)
            if (item.name.Equals(currentHero.ToString()))
                HeroImage.GetComponent<Image>().sprite = item;
    }

    private void SetFuelIndicator()
    {
        var hero = currentHero.ToString();
        if (hero == "SuperHippa")
            fuelIndicator.sprite = indicators[0];
        else if (hero == "SpiderHippa" || hero == "IronHippa")
            fuelIndicator.sprite = indicators[1];
    }

    private void InitDictionary()
    {
        // Only these two hero groups fill the table. For SuperHippa, three of the eight keys map
        // to "Crystal"; for the others, three map to "Battary". That gives each spawn a 3/8 chance
        // of being a pickup.
        if (currentHero.ToString().Equals("SuperHippa"))
        {
            obsticles.Add(0, "Fluffy");
            obsticles.Add(1, "Crow");
            obsticles.Add(2, "Eagle");
            obsticles.Add(3, "Plane");
            obsticles.Add(4, "Crystal");
            obsticles.Add(5, "Arow");
            obsticles.Add(6, "Crystal");
            obsticles.Add(7, "Crystal");
        }
        else if (currentHero.ToString().Equals("SpiderHippa") || currentHero.ToString().Equals("IronHippa"))
        {
            obsticles.Add(0, "Fluffy");
            obsticles.Add(1, "Crow");
            obsticles.Add(2, "Eagle");
            obsticles.Add(3, "Plane");
            obsticles.Add(4, "Battary");
            obsticles.Add(5, "Arow");
            obsticles.Add(6, "Battary");
            obsticles.Add(7, "Battary");
        }
    }

    private void GenerateObstacle()
    {
        // Redraws until the lane differs from the previous one; Random.Range with ints excludes
        // the upper bound, giving lanes 0 to 3.
        var randomPos = Random.Range(0, 4);
        while (randomPos == lastRandObstaclePos) randomPos = Random.Range(0, 4);
        lastRandObstaclePos = randomPos;
        var inx = Random.Range(0, 8);

        // Keys 0 to 7 all exist for the two supported hero groups, so the lookup matches the
        // Random.Range(0, 8) draw.
        currentObstacle = PoolManager.GetObject(obsticles[inx], box_poses[randomPos].position);
        currentObstacle.transform.parent = parent.transform;
    }

    private void GenerateBattary()
    {
        var randomPos = Random.Range(0, 4);
        while (randomPos == lastRandObstaclePos) randomPos = Random.Range(0, 4);
        lastRandObstaclePos = randomPos;

        // Spawns only the hero's pickup type, in a lane different from the last spawn; called each
        // time the gauge enters its low stage.
        if (currentHero.ToString().Equals("SuperHippa"))
            savedBattary = PoolManager.GetObject("Crystal", box_poses[randomPos].position);
        else
            savedBattary = PoolManager.GetObject("Battary", box_poses[randomPos].position);
        savedBattary.transform.parent = parent.transform;
    }

    /// <summary>
    /// The Burn methods set the colour of the overlay panel; this one is bound to SpeadNormalized
    /// and uses alpha 0 to hide the tint.
    /// </summary>
    private void BurnOff()
    {
        panelBurn.color = new Color(0, 170, 255, 0);
    }

    private void BurnViolet()
    {
        panelBurn.color = new Color(80 / 255f, 0, 150 / 255f, 0.5f);
    }
    
    private void BurnBlue()
    {
        panelBurn.color = new Color(0, 170 / 255f, 255 / 255f, 0.5f);
    }
    
    private void BurnGray()
    {
        panelBurn.color = new Color(56 / 255f, 56 / 255f, 56 / 255f, 0.5f);
    }

    private void BurnRed()
    {
        panelBurn.color = new Color(255, 0, 0, 0.5f);
    }

    private void BurnOrange()
    {
        panelBurn.color = new Color(255 / 255f, 234 / 255f, 0, 0.5f);
    }

    private void BurnGreen()
    {
        panelBurn.color = new Color(0, 1, 0, 0.5f);
    }

    private void GoLighting()
    {
        // Does nothing once fuel has run out, so no alarm or pickup appears after that ending.
        if (!fuelIsEmpty)
        {
            // Prevents a second looping alarm when the low stage is entered again after a refill.
            if (!AudioController.IsSoundPlaying("alarm"))
            {
                AudioController.Play("alarm").SetGroup(StreamGroup.FX).Loop().Start();
            }

            Fuel.sprite = fuelColours[1];
            lightAnim.enabled = true;
            GenerateBattary();
        }
    }

    private void GoOrange()
    {
        if (!fuelIsEmpty) Fuel.sprite = fuelColours[0];
    }

    /// <summary>
    /// Disabling the Animator leaves its last animated values in place, so scale and sprite alpha
    /// are reset by hand.
    /// </summary>
    private void StopLighting()
    {
        AudioController.StopSound("alarm");
        lightAnim.enabled = false;
        Light.transform.localScale = new Vector3(1f, 2f, 1f);
        foreach (var spr in lightSprites) spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, 0);
    }

    /// <summary>
    /// Each stage lasts a fixed time whatever the starting level. For example, from 1.0 the gauge
    /// reaches 0.6 in 12 s, then 0.2 in 6 s, then 0 in 6 s. From 0.35 it switches to the middle
    /// sprite and reaches 0.2 in 6 s. Below 0.2 it takes 12 s to empty. FuelFinished runs when the
    /// gauge reaches 0.
    /// </summary>
    private void PlayMinusFuel()
    {
        if (Fuel.fillAmount > 0)
        {
            if (Fuel.fillAmount >= 0.6f)
                Fuel.DOFillAmount(0.6f, 12f).OnComplete(() =>
                {
                    GoOrange();
                    Fuel.DOFillAmount(0.2f, 6f).OnComplete(() =>
                    {
                        GoLighting();
                        Fuel.DOFillAmount(0f, 6f).OnComplete(() => { FuelFinished(); });
                    });
                });
            else if (Fuel.fillAmount >= 0.2f && Fuel.fillAmount < 0.6f)
            {
                GoOrange();
                Fuel.DOFillAmount(0.2f, 6f).OnComplete(() =>
                {
                    GoLighting();
                    Fuel.DOFillAmount(0f, 6f).OnComplete(() => { FuelFinished(); });
                });
            }
            else
            {
                GoLighting();
                Fuel.DOFillAmount(0f, 12f).OnComplete(() => { FuelFinished(); });
            }
        }
    }

    private void KillTimer()
    {
        Timer.DOKill();
    }

    private void KillFuelTimer()
    {
        Fuel.DOKill();
    }

    //Final operations

    private void TimeFinished()
    {
        // Ignored if fuel already ran out. Otherwise it stops spawning (CancelInvoke), hero
        // movement and collisions, and both tweens, then ends the level as a success.
        if (!fuelIsEmpty)
        {
            StopLighting();
            AudioController.StopSound("samolet");
            comeToDestination = true;
            if (savedBattary != null) savedBattary.GetComponent<AObsticle>().Destroy();
            Hero.GetComponent<Collider2D>().enabled = false;
            Hero.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            CancelInvoke();
            // Detached before the tweens are killed, so later speed events no longer pause or
            // resume them.
            AHeroRoadController.SpeadStop -= PauseTime;
            AHeroRoadController.SpeadNormalized -= ResumeFuel;

            KillFuelTimer();
            KillTimer();
            EndSceneWhenTimeEnd();
        }
    }

    private void FuelFinished()
    {
        // Mirrors TimeFinished, but sets fuelIsEmpty and ends through the fuel-out path.
        if (!comeToDestination)
        {
            StopLighting();
            AudioController.StopSound("samolet");
            fuelIsEmpty = true;
            if (savedBattary != null) savedBattary.GetComponent<AObsticle>().Destroy();
            Hero.GetComponent<Collider2D>().enabled = false;
            Hero.GetComponent<AHeroRoadController>().StopMoveOnRoad();
            CancelInvoke();

            KillFuelTimer();
            KillTimer();
            EndSceneWhenFuelEnd();
        }
    }

    //Pause/resume
    private void PauseTime()
    {
        // The hero image's tween is paused together with the timer, so the two stay in step.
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

    //PlusMinus
    private void PlusFuel()
    {
        // At full, it only clamps and resets the alarm, and the running drain carries on.
        // Otherwise it kills the drain without firing its completion, adds 0.2 and restarts the
        // drain. For example, 0.15 becomes 0.35, which picks sprite 0, stops the alarm and drains
        // to 0.2 in 6 s.
        if (Fuel.fillAmount >= maxTimeFuel)
        {
            Fuel.fillAmount = 1f;
            Fuel.sprite = fuelColours[2];
            StopLighting();
        }
        else
        {
            // DOKill(false) skips OnComplete, so chained stages or FuelFinished do not run.
            Fuel.DOKill(false);
            Fuel.fillAmount += 0.2f;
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

    private void MinusFuel()
    {
        if (!fuelIsEmpty)
        {
            // At or below the threshold, the gauge is zeroed and the ending is delayed 3 s.
            // Otherwise 0.1 is removed, for example 0.65 becomes 0.55, and the drain restarts in
            // the middle stage.
            if (Fuel.fillAmount <= minTimeFuel)
            {
                Fuel.fillAmount = 0f;
                DOVirtual.DelayedCall(3f, FuelFinished, false);
            }
            else
            {
                Fuel.DOKill(false);
                Fuel.fillAmount -= 0.1f;
                if (Fuel.fillAmount <= 0f) FuelFinished();
                else PlayMinusFuel();
            }
        }
    }

    private void EndSceneWhenTimeEnd()
    {
        // Sets the global flag and raises TimeEnd before the continue button is scheduled 2 s
        // later.
        C_Game_Controller.Instance.timelEnd = true;
        foreach (var item in objectsToHide) item.SetActive(false);
        if (TimeEnd != null)
            TimeEnd();

        LoadNextLevel(2);
    }

    private void EndSceneWhenFuelEnd()
    {
        // The button waits for the fuel-out phrase to finish, using the clip's length as the
        // delay.
        var delay = OBTAVEL.LocalizationManager.GetSound("hp - 47").length;
        AudioController.PlaySound("hp - 47", StreamGroup.FX, 1f, false);
        C_Game_Controller.Instance.fuelEnd = true;
        foreach (var item in objectsToHide) item.SetActive(false);
        if (FuelEnd != null)
            FuelEnd();

        LoadNextLevel(delay);
    }

    private void LoadNextLevel(float delay)
    {
        AnalyticsManager.LogEvent("Playground_Sky", "Finish level");
        // Clears the flag set in Start so the shared controller no longer treats the game as in
        // the sky level.
        C_Game_Controller.Instance.isSkyLevel = false;
        tw.Add(DOVirtual.DelayedCall(delay, () =>
        {
            AudioController.ReleaseLeaveMusic();
            continue_button.SetActive(true);
        }, false));
    }

    public void GoToBoss()
    {
        // Switches scenes directly; nothing in this class calls it, so it is public for outside
        // callers.
        SceneLoader.SwitchToScene(Scenes.RoadMylt);
    }

    private void PauseAllTweens(bool pause)
    {
        // Acts on every DOTween tween in the game, not only this level's.
        if (pause)
            DOTween.PauseAll();
        else
            DOTween.PlayAll();
    }
}
