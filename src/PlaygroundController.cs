/*
 * Scene controller for playground levels, published through the static Instance. Start spawns the
 * hero only when no fight, road, sky or road-mylt flag is set, and starts a random looping song.
 * Update counts the level timer, shrinks the Timer image, and raises BossTime when time runs out;
 * on non-fight levels it then stops the parallax and shows the final score. Handlers subscribed in
 * OnEnable to PersonageHero and AHeroRoadController events set the parallax speed. A very-slow
 * request switches to a per-frame deceleration that first unsubscribes the road events.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using OBTAVEL;
using OBTAVEL.SceneManagement;
using OBTAVEL.Audio;

public class PlaygroundController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake; a later instance overwrites it.
	/// </summary>
	public static PlaygroundController Instance;

	/// <summary>
	/// Level length in seconds; the timer fill and the BossTime check both divide by or compare
	/// against it.
	/// </summary>
	public int timeforlevel = 45;

	public ParalaxBackground ParalaxBack;

	public UIController UIManager;

	bool isPopal = false;

	public delegate void CallBack();
	public static event CallBack LevelWon;
    /// <summary>
    /// Raised once when the timer runs out. Update invokes it only if it has subscribers; without
    /// any, the timer still stops but the final score is never shown.
    /// </summary>
    public static event CallBack BossTime;

    private bool isGamePaused = false;

    /// <summary>
    /// Speed used when the hero spawns and when it starts walking again.
    /// </summary>
    private float DefaultSpeed = 4.5f;

    private bool changeInProcess;

    /// <summary>
    /// Forward road speed that StopSpeedAndBack and SpeadNormal restore.
    /// </summary>
    private float normalSpeedForRoad = 10f;

    private int PopavPidryat = 0;

    private int PromazavPidryat = 0;

    private float timercurrent = 0.0f;

    public GameObject CurrentHero;

    public Image Timer;

    /// <summary>
    /// Set in Start; KeepGoing changes the speed only after this.
    /// </summary>
    private bool initialized;

    private bool winned;

    private bool hero_idle = false;

    /// <summary>
    /// Set once time expires; it halts the counter so BossTime fires only once.
    /// </summary>
    private bool stop_timer;

    /// <summary>
    /// While true, Update lowers the parallax speed every frame until it reaches 0.
    /// </summary>
    private bool change_speed;

    /// <summary>
    /// Ensures the road events are removed only on the first slow-down frame.
    /// </summary>
    private bool unsubscribed;

    private void Awake()
    {
        AudioControllerBase.ReleaseLeaveMusic();

        Instance = this;
    }

    void Start()
	{ 
        initialized = true;

		// When any of the four flags is set, no hero is spawned and the parallax speed is left as
		// configured.
		if(C_Game_Controller.Instance.isFightLevel == false && C_Game_Controller.Instance.isRoadLevel == false 
			&& C_Game_Controller.Instance.isSkyLevel == false && C_Game_Controller.Instance.isRoadMylt == false)
		{
			SpawnHero();

            ParalaxBack.Movespeed = DefaultSpeed;
		}

		// Random.Range with ints excludes the maximum, so the track is "Loop 1 song", "Loop 2
		// song" or "Loop 3 song".
		string currentSong = "Loop " + UnityEngine.Random.Range (1, 4).ToString() + " song";
		AudioControllerBase.PlayMusic(currentSong, 1f, true);
		AudioControllerBase.SetMusicVolume (0.5f, false);
    }

	void Update()
	{
		if (change_speed)
		{
			if (!unsubscribed)
			{
				unsubscribed = true;
				// Removing the road handlers stops their speed events from overriding the
				// deceleration.
				Unsubscribe();
			}

            MoveSpeedSlowlyChange();

            // The exact comparison with 0 works because MoveSpeedSlowlyChange clamps to 0.
            if (ParalaxBack.Movespeed == 0)
			{
				change_speed = false;
			}
        }

		if(!stop_timer && !winned)
		{
			timercurrent += Time.deltaTime;

			if(Timer != null)
			{
				// With timeforlevel 45 and timercurrent 9, the fill is 36 / 45 = 0.8.
				Timer.fillAmount = (timeforlevel - timercurrent) / timeforlevel;
			}

			// Strictly greater, so time is up only after the full length has passed.
			if(timercurrent > timeforlevel && !winned)
			{
				stop_timer = true;
                if (BossTime != null)
                {
                    BossTime();
                    if (!C_Game_Controller.Instance.isFightLevel)
                    {
                        DelayedLoadAfterTimeEnd();
                    }

                }
			}
		}
	}

    protected virtual void OnEnable()
    {
        PersonageHero.Stop += StopBack;
        PersonageHero.Go += KeepGoing;
        PersonageHero.GoFaster += SpeedFastSity;
        PersonageHero.Initialized += PersonageHero_Initialized;

        AHeroRoadController.SpeadFaster += SpeedFast;
        AHeroRoadController.SpeadNormalized += SpeadNormal;
        AHeroRoadController.SpeadStop += StopBack;
        AHeroRoadController.SpeadWerySlow += SpeadWerySlowly;
        AHeroRoadController.StopSpeedBack += StopSpeedAndBack;
        AHeroRoadController.SpeadSlowly += SpeadSlowForPlaygroundRoad;

        GoToSceneButtonExtended.GoToIntroPressed += StopDotweenAction;
    }

	/// <summary>
	/// Removes only the road handlers; the hero and intro-button subscriptions stay until
	/// OnDisable. Removing a handler that is already gone is a no-op for C# events, so OnDisable
	/// may repeat these lines.
	/// </summary>
	private void Unsubscribe()
	{
        AHeroRoadController.SpeadFaster -= SpeedFast;
        AHeroRoadController.SpeadNormalized -= SpeadNormal;
        AHeroRoadController.SpeadStop -= StopBack;
        AHeroRoadController.SpeadWerySlow -= SpeadWerySlowly;
        AHeroRoadController.StopSpeedBack -= StopSpeedAndBack;
        AHeroRoadController.SpeadSlowly -= SpeadSlowForPlaygroundRoad;
    }

    /// <summary>
    /// Called directly rather than through an event, so Unsubscribe does not affect it.
    /// </summary>
    public void SpeadSlowForRoadMylt()
    {
        ParalaxBack.Movespeed = 4.5f;
    }

    public void StopForRoadMylt()
    {
        ParalaxBack.Movespeed = 0f;
    }

    protected virtual void OnDisable()
    {
        PersonageHero.Stop -= StopBack;
        PersonageHero.Go -= KeepGoing;
        PersonageHero.GoFaster -= SpeedFastSity;
        PersonageHero.Initialized -= PersonageHero_Initialized;

        AHeroRoadController.SpeadFaster -= SpeedFast;
        AHeroRoadController.SpeadNormalized -= SpeadNormal;
        AHeroRoadController.SpeadStop -= StopBack;
        AHeroRoadController.SpeadWerySlow -= SpeadWerySlowly;
        AHeroRoadController.StopSpeedBack -= StopSpeedAndBack;
        AHeroRoadController.SpeadSlowly -= SpeadSlowForPlaygroundRoad;

        GoToSceneButtonExtended.GoToIntroPressed -= StopDotweenAction;
    }

    /// <summary>
    /// Also cancels a running slow-down and marks the hero as idle.
    /// </summary>
    private void StopBack()
    {
        ParalaxBack.Movespeed = 0f;
        change_speed = false;
        hero_idle = true;
    }

    /// <summary>
    /// Scrolls backward at speed 20 for 0.2 s, then resumes forward at normalSpeedForRoad.
    /// </summary>
    private void StopSpeedAndBack()
    {
        ParalaxBack.Movespeed = 20f;
        ParalaxBack.goBack = true;
        DOVirtual.DelayedCall(0.2f, delegate
        {
            ParalaxBack.Movespeed = normalSpeedForRoad;
            ParalaxBack.goBack = false;
        });
    }

    private void SpeedFast()
    {
        ParalaxBack.Movespeed = 21f;
    }

    private void SpeedFastSity()
    {
        ParalaxBack.Movespeed = 11f;
    }

    private void SpeadNormal()
    {
        ParalaxBack.Movespeed = normalSpeedForRoad;
    }

    private void SpeadSlowForPlaygroundRoad()
    {
        ParalaxBack.Movespeed = 11f;
    }

    private void SpeadWerySlowly()
    {
        // Only raises the flag; Update performs the gradual slow-down.
        change_speed = true;
    }

    /// <summary>
    /// Steps are 0.2 per frame and do not depend on the frame time. From 4.5, about 22 steps leave
    /// roughly 0.1, the next step goes below 0, and the clamp snaps it to exactly 0.
    /// </summary>
    private void MoveSpeedSlowlyChange()
    {
        ParalaxBack.Movespeed -= 0.2f;
        if (ParalaxBack.Movespeed <= 0f)
        {
            ParalaxBack.Movespeed = 0f;
        }
    }

    private void KeepGoing()
    {
        hero_idle = false;
        if (initialized == true)
        {
            ParalaxBack.Movespeed = DefaultSpeed;
        }
    }

    private void PersonageHero_Initialized()
    {
        UIManager.ShowBtnAttack();
    }

    private void SpawnHero()
	{
		// Falls back to iron when no hero is stored. The choice is written back as Heroes through
		// an int cast, so the two enums must share numeric values.
		GD.Powers power = C_Game_Controller.Instance.currentHero != null ? (GD.Powers)C_Game_Controller.Instance.currentHero : GD.Powers.iron;
		
		CurrentHero = GD.Instance.GetHero(power);

		C_Game_Controller.Instance.currentHero = (Heroes)(int)power;

		// Places the hero 3.5 units left of the screen edge, scaled to 0.4, before ShowUp runs.
		CurrentHero.transform.position = new Vector3(GetScreen.left-3.5f, -5f, -2f);
		CurrentHero.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
		CurrentHero.SetActive(true);
        CurrentHero.GetComponent<PersonageHero>().ShowUp();
	}

	/// <summary>
	/// Ends a timed level: clears the fight and road flags, counts the finished playground scene,
	/// stops the parallax if one is assigned, and shows the final score.
	/// </summary>
	private void TimeEndSity()
	{
		C_Game_Controller.Instance.isFightLevel = false;
		C_Game_Controller.Instance.isRoadLevel = false;
		C_Game_Controller.Instance.CountPlaygroundScenes++;
        if (this.ParalaxBack != null)
		{
			this.ParalaxBack.Stop ();
		}
		UIManager.ShowFinalScore (3f);
    }

    private void DelayedLoadIntro(float delay)
    {
        DOVirtual.DelayedCall(delay, delegate
        {
            // Switches to DressOff with no transition once the delay passes.
            SceneLoader.SwitchToScene(Scenes.DressOff, OBTAVEL.SceneManagement.TransitionMethod.Instant);
        });
    }

    private void DelayedLoadAfterTimeEnd()
	{
		TimeEndSity ();
    }

    private void StopDotweenAction()
    {
        // Kills every DOTween tween and delayed call, including those scheduled in this class.
        DOTween.Clear();
    }
}
