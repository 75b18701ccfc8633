/*
 * Drives a running hero that the player aims by tapping. Mouse clicks (Update) and EasyTouch
 * touches (OnFingerDown) are raycast onto obstacle layers, and the hero strikes the obstacle from
 * range (FarHit) or with a punch (CloseHitAct). After each strike, Check4ObjectsAhead uses
 * linecasts to decide whether the hero stands or runs. The fields State, isJump, isMoving,
 * isStanding and isWinner gate taps, jumps and that decision; Spine track 0 holds upper-body
 * animations and track 1 lower-body ones. ShowUp must finish before ranged hits work, because it
 * sets initialized and startPos.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
using OBTAVEL;

public class PersonageHero : MonoBehaviour
{
	/// <summary>
	/// Recorded when ShowUp's slide-in tween completes; collisions, Fall and FinishStand snap the
	/// hero back here, so before that it is still Vector3.zero.
	/// </summary>
	private Vector3 startPos;
	public SkeletonAnimation animatorSkeleton;
	public delegate void Callback();
	/// <summary>
	/// Raised by Fall, ShutLighting and WinAct when the hero stops moving.
	/// </summary>
	public static event Callback Stop;
	/// <summary>
	/// Raised only by WinAct, right after Stop.
	/// </summary>
	public static event Callback StopWinn;
	/// <summary>
	/// Raised by every path of Run, at the start of a jump and again when the jump lands.
	/// </summary>
	public static event Callback Go;
	/// <summary>
	/// Raised only when a jump starts, together with Go.
	/// </summary>
	public static event Callback GoFaster;
	/// <summary>
	/// Raised once, when ShowUp's slide-in tween completes.
	/// </summary>
	public static event Callback Initialized;
	/// <summary>
	/// FarHit calls Activate on it with the target transform, the hero type's flight time and 0.7.
	/// </summary>
	public ParticleWeapon	HeroParticleWeapons;
	/// <summary>
	/// Played on each close punch in CloseHitAct.
	/// </summary>
	public ParticleSystem CloseShotParticles;

	/// <summary>
	/// Selects the hit animation in HitAnimState, the sound name in PlayEffect and the flight time
	/// and force in FarHit.
	/// </summary>
	public enum HeroType
	{
		super, // 0
		spider,// 1
		bat,// 2
		hulk,// 3
		iron// 4
	}

	public HeroType Type;

	/// <summary>
	/// Component on the same object; FarHit passes the hero type's force to its Hit.
	/// </summary>
	private ShotInBossPlayground coll;

	/// <summary>
	/// Optional sprite Animator; Fall, ShutLighting and StopShut only touch it when it is present.
	/// </summary>
	private Animator HeroAnim;

	private Rigidbody2D rigidBody;

	private Transform newParent;
	private Transform oldParent;

	public enum state
	{
		Standing, // стоит
		Running,  // бежит
		CloseHit, // удар от Зрителя
		FarHit,   // дистанционный удар
		Falling,   // падает
		Jumping,  //прыгает
	}

	/// <summary>
	/// Falling blocks taps and jumps; FarHit acts only from Running, Standing or Jumping;
	/// Check4ObjectsAhead does nothing during CloseHit or Jumping.
	/// </summary>
	public state State;
	/// <summary>
	/// Set by FarHit just before State becomes FarHit and restored right after, so HitAnimState can
	/// tell whether the shot began mid-jump.
	/// </summary>
	private state previous; // предыдущее состояние

	/// <summary>
	/// Counts seconds inside the Timer coroutine until it reaches timeHit, then is reset to 0.
	/// </summary>
	private int timer; //таймер для скелетона
	/// <summary>
	/// Start replaces this default with a mask of layers 14 and 19, which every raycast and
	/// linecast in this class uses.
	/// </summary>
	public LayerMask LayerMask = -5; //конкретные слои
	/// <summary>
	/// True while Timer runs; Run then leaves the upper track alone so a looping hit animation is
	/// not replaced.
	/// </summary>
	private bool timerStarted;
	/// <summary>
	/// Written by IsObsticleAhead when it finds an obstacle; Check4ObjectsAhead raises the hands
	/// instead of idling when it is "Krater".
	/// </summary>
	private string tagObsticleBehind; // тег препятствия, за которым герой
	public float FarHitDuration = 0.5f; // анимпция атаки рассахивание длится 0,5 скелетона

	/// <summary>
	/// Result of the last Check4ObjectsAhead; lets Jump fire from a standstill as well as while
	/// moving.
	/// </summary>
	private bool isStanding; // стоит, потому что препядствие впереди // бежит, потому что нет препядствия
	/// <summary>
	/// FarHit does nothing until ShowUp's slide-in completes and sets this.
	/// </summary>
	private bool initialized = false;

	private bool canCollide = true;
	/// <summary>
	/// Set by Run; cleared by Fall, ShutLighting, FinishStand and WinAct.
	/// </summary>
	private bool isMoving; // герой двигается 
	/// <summary>
	/// True from jump start until Run on landing; blocks a second jump and makes DelayCheckObstacle
	/// skip its check.
	/// </summary>
	private bool isJump; // герой прыгает
	/// <summary>
	/// Guards HitAnimState so a tap during a hit does not restart it; cleared after the hit
	/// animation's duration.
	/// </summary>
	private bool hitInProcess = false; // скелетон проигрывет Дистанционный удар

	private float hitAnimDuration; // длительность анимации дал. удара на скелом

	/// <summary>
	/// Set by FinishStand and WinAct; it then blocks taps, collisions and Run, and
	/// Check4ObjectsAhead keeps the hero standing.
	/// </summary>
	private bool isWinner = false; // конец уровня

	/// <summary>
	/// The last "3DObject" the hero hit; Fall disables its collider once the fall animation ends,
	/// so the hero does not collide with it again.
	/// </summary>
	private GameObject collided3DObject;

	private bool prewMoving;

	/// <summary>
	/// Caches components and creates the Empty target object that each tap moves to the touch
	/// point.
	/// </summary>
	private void Awake()
	{
		Empty = new GameObject("Target Touch FarHit");
		coll = gameObject.GetComponent<ShotInBossPlayground>();
		// Получаем доступ к аниматору на спрайтах
		HeroAnim = GetComponent<Animator>();
		// Получаем доступ % коммпонентам Rigid2d
		rigidBody = GetComponent<Rigidbody2D>();
	}

	// Use this for initialization
	void Start()
	{
		// конкретные слои
		// разрешаем только взаимодейстовать с препятствиями 14 и 19
		LayerMask = (1 << 14) | (1 << 19);

		// Starts both tracks in the running loop at scene start, before ShowUp is called.
		RunAnimState();
	}

	/// <summary>
	/// Paired with Unsubscribe in OnDisable, so a hidden hero (WinAct deactivates it) no longer
	/// gets level, jump or touch events.
	/// </summary>
	protected virtual void OnEnable()
	{
		PlaygroundController.LevelWon += WinAct;
		PlaygroundController.BossTime += FinishStand;
		JumpButtonController.JumpPressed += Jump;
		EasyTouch.On_TouchStart += OnFingerDown;
	}

	protected virtual void OnDisable()
	{
		Unsubscribe();
	}

	void Unsubscribe()
	{
		PlaygroundController.LevelWon -= WinAct;
		PlaygroundController.BossTime -= FinishStand;
		JumpButtonController.JumpPressed -= Jump;
		EasyTouch.On_TouchStart -= OnFingerDown;
	}


	/// <summary>
	/// Target for ranged shots when a tap hits no obstacle; each tap moves it to the touch point
	/// with z set to -2.
	/// </summary>
	private GameObject Empty;
	/// <summary>
	/// Holds the pooled "BlackExplosion" object fetched when the hero hits a "3DObject".
	/// </summary>
	private GameObject explosion;


	// Update is called once per frame
	void Update() //    прицеливание
	{
		// Mouse path: taps are ignored after a win or while falling. A raycast with a zero
		// direction returns a collider on layer 14 or 19 that lies under the tapped point.
		if (Input.GetMouseButtonDown(0) && isWinner == false && (State != state.Falling))
		{
			// первый тап
			RaycastHit2D forFires = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 200f, LayerMask); // слоями 14 и 19 (препядствия)
			Vector3 touchWorldPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			touchWorldPoint.z = -2.0f;
			if (Empty != null)
			{
				Empty.transform.position = touchWorldPoint;
			}
			if (forFires.collider != null) // попал в препядствие
			{
				Obsticle Obst = forFires.collider.gameObject.GetComponent<Obsticle>();
				if (Obst != null)
				{
					// Far-hit obstacle: the shot is fired now, and after FarHitDuration the
					// obstacle plays its reaction and the hero re-checks the path.
					if (Obst.CloseHit == false)//если не ударом вплотную   
					{
						FarHit(Obst);
						Obst.FarHitActionPrepare();
						// после 0,5 сек. вызвать метод Obst.FarHitAction();
						DOVirtual.DelayedCall(FarHitDuration, () => {
							Obst.FarHitAction(); // анимтинг водолаза, мусорок и т.п. 

							Check4ObjectsAhead();
						});
					}// если не ударом вплотную 
					else //если ударом вплотную
					{
						// Close-hit obstacle: the hero punches only when the obstacle reports the
						// hero near (OnTriggerEnter2D calls SetNearMark); otherwise it fires a
						// ranged shot without the obstacle's far-hit reaction.
						if (Obst.IsHeroNear) //если близко
						{
							Obst.CloseHitAction();
							CloseHitAct();
						}
						else //если не близко CloseHit -> FarHit
						{
							FarHit(Obst);
							DOVirtual.DelayedCall(FarHitDuration, () =>
							{
								// после паузы анализировать, бежать ли дальше
								Check4ObjectsAhead();
							});
						}
					}
				}
			}
			else
			{
				// Tap on empty space: ranged shot at the tapped point, which FarHit(null) reads
				// from Input.mousePosition.
				if (Empty != null) FarHit(null);
			}
		}
	}

	/// <summary>
	/// Touch path, the same decision tree as Update but taking the point from the EasyTouch
	/// gesture.
	/// </summary>
	private void OnFingerDown(Gesture gesture)
	{
		if (isWinner == false && (State != state.Falling))
		{
			// первый тап
			RaycastHit2D forFires = Physics2D.Raycast(gesture.GetTouchToWorldPoint(0), Vector2.zero, 200f, LayerMask); // слоями 14 и 19 (препядствия)
			Vector3 touchWorldPoint = gesture.GetTouchToWorldPoint(0);
			touchWorldPoint.z = -2.0f;
			if (Empty != null)
			{
				Empty.transform.position = touchWorldPoint;
			}
			if (forFires.collider != null) // попал в препядствие
			{
				Obsticle Obst = forFires.collider.gameObject.GetComponent<Obsticle>();
				if (Obst != null)
				{
					if (Obst.CloseHit == false)//если не ударом вплотную   
					{
						FarHit(Obst);
						Obst.FarHitActionPrepare();
						// после 0,5 сек. вызвать метод Obst.FarHitAction();
						DOVirtual.DelayedCall(FarHitDuration, () => {
							Obst.FarHitAction(); // анимтинг водолаза, мусорок и т.п. 

							Check4ObjectsAhead();
						});
					}// если не ударом вплотную 
					else //если ударом вплотную
					{
						if (Obst.IsHeroNear) //если близко
						{
							Obst.CloseHitAction();
							CloseHitAct();
						}
						else //если не близко CloseHit -> FarHit
						{
							FarHit(Obst);
							DOVirtual.DelayedCall(FarHitDuration, () =>
							{
								// после паузы анализировать, бежать ли дальше
								Check4ObjectsAhead();
							});
						}
					}
				}
			}
			else
			{
				if (Empty != null) FarHit(null);
			}
		}
	}

	/// <summary>
	/// Slides the hero along local X to -10 or -12 over 2 seconds, depending on the screen aspect.
	/// Example: 4:3 gives (int)(1.333*100) = 133, which lies between 130 and 140, so -10; 16:9
	/// gives 177, so -12. It also creates a fresh Empty target and starts the run animation while
	/// sliding.
	/// </summary>
	public void ShowUp()
	{
		Empty = new GameObject("TouchTarget");
		int a_cameraAspect = (int)(Camera.main.aspect * 100);
		int endPosX;
		if (a_cameraAspect > 130 && a_cameraAspect < 140)
		{
			endPosX = -10;
		}
		else
		{
			endPosX = -12;
		}
		// On arrival the hero is marked initialized, listeners are told, and the world position
		// becomes the spot that later resets return to.
		transform.DOLocalMoveX(endPosX, 2).OnComplete(() =>
		{
			initialized = true;
			if (Initialized != null)
				Initialized();
			startPos = transform.position;
		});

		if (HeroAnim == null)
		{
			HeroAnim = GetComponent<Animator>();
		}

		Run();
	}

	/// <summary>
	/// Marks obstacles the hero's trigger touches, which is what lets a close-hit obstacle be
	/// punched; ignored after a win.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll)
	{
		if (!isWinner)
		{
			Obsticle obsticle = coll.gameObject.GetComponent<Obsticle>();
			if (obsticle != null)
			{
				obsticle.SetNearMark();
			}
		}
	}

	// срабатывает при столкновении с препятсвием (не триггером)
	void OnCollisionEnter2D(Collision2D coll)
	{
		// Any solid contact before a win stops the body, snaps the hero back to startPos and
		// vibrates, whatever the tag.
		if (!isWinner)
		{
			rigidBody.velocity = Vector2.zero;
			gameObject.transform.position = startPos;
			Vibration.Vibrate(30);
			bool isRightCollision = false;
			bool isTrifRight = false;
			bool isShutRight = false;
			// These tags, and "3DObject" below, knock the hero down through Fall.
			if ((coll.gameObject.tag.Equals("Luk")) ||
			 (coll.gameObject.tag.Equals("Kran")) ||
			 (coll.gameObject.tag.Equals("Krater")) ||
			 (coll.gameObject.tag.Equals("Meteor")) ||
			 (coll.gameObject.tag.Equals("Box")) ||
			 (coll.gameObject.tag.Equals("SlimeSmall")) ||
			 (coll.gameObject.tag.Equals("SlimeBig")) ||
			 (coll.gameObject.tag.Equals("SpikeBall")) ||
			 (coll.gameObject.tag.Equals("LittleOsa")))
			{
				isRightCollision = true;
			}
			// A "3DObject" is replaced by a pooled explosion, then moved under the "MainPool"
			// object and deactivated if that object exists.
			if (coll.gameObject.tag.Equals("3DObject"))
			{
				explosion = PoolManager.GetObject("BlackExplosion", coll.gameObject.transform.position);
				collided3DObject = coll.gameObject;
				GameObject a_pool = GameObject.FindGameObjectWithTag("MainPool");
				if (a_pool)
				{
					collided3DObject.transform.SetParent(a_pool.transform);
					collided3DObject.SetActive(false);
				}
				isRightCollision = true;
			}

			Debug.Log("coll.tag = " + coll.gameObject.tag + "\ntrig = " + isRightCollision);

			if ((isRightCollision) && (!isTrifRight) && (!isShutRight))
			{
				Fall();
			}
			else if ((!isRightCollision) && (isShutRight) && (!isTrifRight))
			{
				ShutLighting();
			}
		}
	}

	/// <summary>
	/// Changes only State; it does not touch any animation.
	/// </summary>
	public void SetIdleState()
	{
		State = state.Standing;
	}

	// есть ли препядствие впереди героя
	bool IsObsticleAhead()
	{
		int redLinesCount = 5;
		for (int i = 0; i < redLinesCount; i++)
		{
			Vector3 correction = Vector3.up * i;
			Vector3 start = transform.position + correction;
			Vector3 end = transform.position + Vector3.right * 4.5f + Vector3.up * i;

			Debug.DrawLine(start, end, Color.red, 2.0f);

			RaycastHit2D hit = Physics2D.Linecast(start, end, LayerMask);
			if (hit.collider != null)
			{
				if (((hit.collider.gameObject.GetComponent<Obsticle>() != null) && (hit.collider.isTrigger == false)) || (hit.collider.gameObject.tag.Equals("3DObject")) || (hit.collider.gameObject.tag.Equals("Luk")) || (hit.collider.gameObject.tag.Equals("Luk")))
				{
					tagObsticleBehind = hit.collider.gameObject.tag;
					return true;
				}
			}
		}
		return false;
	}


	// проверяем задачу впереди героя
	public void Check4ObjectsAhead()
	{
		if ((State != state.CloseHit) && (State != state.Jumping))
		{
			// если победа мы стоим всегда
			if (!(isWinner))
			{
				//проверяем когорого на пути
				if (IsObsticleAhead())
				{
					isStanding = true;
				}
				else
				{
					isStanding = false;
				}
			}
			else
			{
				isStanding = true;
			}
		// стоим или бежим решили
			if (isStanding)
			{
				State = state.Standing;
				isJump = false;
				// A "Krater" ahead makes the hero raise its hands instead of idling; idle is only
				// set when track 0 is not already looping "Idle_top", so it is not restarted.
				if (tagObsticleBehind.Equals("Krater") && !isWinner)
				{
					MoveHandsAnimState();
				}
				else
				{
					if (animatorSkeleton.state.GetCurrent(0).Animation.Name != "Idle_top")
					{
						IdleAnimState();
					}
				}
			}
			else
			{
				// Clear path: Run also ends a Falling state by setting Running.
				Run();

			}
		}
	}

	// нажата кнопка прыжка
	private void Jump()
	{
		if (
		((isJump == false) && (isMoving == true) && (State != state.Falling))
		||
		((isStanding == true) && (isJump == false) && (State != state.Falling))
		)
		{
			DOTween.Kill(7);
			DOTween.Kill(8);
			DOTween.Kill(12);
			CancelInvoke("DelayCheckObstacle");
			State = state.Jumping;
			animatorSkeleton.state.ClearTracks();

			JumpAnimState();
			//анимация Jump
			isJump = true;
			if (Go != null)
				Go();
			if (GoFaster != null)
				GoFaster();
			 // Jumps to a point 5 units above startPos with height 1, one bounce, in 1 second at a
			 // linear pace; id 8 lets Fall, FinishStand and a later Jump kill it. On landing, Run
			 // clears isJump.
			 transform.DOJump(new Vector3(startPos.x, startPos.y + 5.0f, startPos.z), 1f, 1, 1f).SetEase(Ease.Linear).OnComplete(() => {
					   Run();
					   if (Go != null)
						   Go();
				   }).id = 8;  
		}
	}

	/// <summary>
	/// Does nothing after a win. When Timer is not running, it switches both tracks to running,
	/// unless the legs already run; then only the upper track is set to "run_top". When Timer is
	/// running, a looping hit animation is on the upper track, so only the legs are made to run.
	/// Every path sets Running and raises Go.
	/// </summary>
	void Run()
	{

		if (isWinner == false)
		{
			if (!timerStarted)
			{ // если таймер не запущен и мы начинаем движение то запускаем анимацию изменения положения рук от стоячей к бегу
				if (animatorSkeleton.state.GetCurrent(1) != null)
				{//null когда запускалась сцена при рестарте уровня (первый кадр)?? (war)
					if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
					{ // если начало движения то мгновенно переходим к анимации бега
						RunAnimState();
						isJump = false;
						isMoving = true;
						State = state.Running;
						if (Go != null)
							Go();
					}
					else
					{
						//чтобы быстрее перешёл из состояния стоял в состояние бегал
						animatorSkeleton.state.SetAnimation(0, "run_top", true);
						isJump = false;
						isMoving = true;
						State = state.Running;
						if (Go != null)
							Go();
					}

				}
				else
				{
					RunAnimState();
					isJump = false;
					isMoving = true;
					State = state.Running;
					if (Go != null)
						Go();
				}
			}
			else
			{ // если таймер активирован то анимацию не меняем
				isJump = false;
				isMoving = true;
				State = state.Running;
				if (animatorSkeleton.state.GetCurrent(1) != null)
				{
					if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")                    // сначала запускаем анимацию ног т.к. руки изменяют состояние
					{
						animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
					}
				}
				else
				{//null когда запускалась сцена при рестарте уровня (первый кадр)?? (war)
					animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
				}

				if (Go != null)
					Go();
			}
		}
	}

	// анимация бега
	private void RunAnimState()
	{
		animatorSkeleton.state.SetAnimation(0, "run_top", true);
		animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
	}

	// анимация прыжка
	private void JumpAnimState()
	{
		animatorSkeleton.state.SetAnimation(0, "jamp_top", false);
		animatorSkeleton.state.SetAnimation(1, "jamp_bottom_2", false);
	}

	// анимация стояния
	private void IdleAnimState()
	{
		animatorSkeleton.state.SetAnimation(0, "Idle_top", true);
		animatorSkeleton.state.SetAnimation(1, "Idle_bottom", true);
	}

	// анимация поднятия рук для защиты
	private void MoveHandsAnimState()
	{
		animatorSkeleton.state.ClearTrack(0);
		animatorSkeleton.state.SetAnimation(0, "ProtectInAura", true);
	}

	//Таймер для скелетона
	IEnumerator Timer()
	{
		timerStarted = true;
		while (timer != timeHit)
		{
			timer = timer + 1;
			yield return new WaitForSeconds(1);
		}
		timer = 0;
		timerStarted = false;
		if (State == state.Standing)
		{
			if (animatorSkeleton.state.GetCurrent(0).Animation.Name != "Idle_top")
			{
				animatorSkeleton.state.SetAnimation(0, "Idle_top", true);
			}
			if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "Idle_bottom")
			{
				animatorSkeleton.state.SetAnimation(1, "Idle_bottom", true);
			}
		}

		if (State == state.Running)
		{
			if (animatorSkeleton.state.GetCurrent(0).Animation.Name != "run_top")
			{
				animatorSkeleton.state.SetAnimation(0, "run_top", true);
			}
			if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
			{
				animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
			}
		}
		if (State == state.Jumping)
		{
			if (animatorSkeleton.state.GetCurrent(0).Animation.Name != "jamp_top")
			{
				animatorSkeleton.state.SetAnimation(0, "jamp_top", false);
			}
			if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "jamp_bottom_2")
			{
				animatorSkeleton.state.SetAnimation(1, "jamp_bottom_2", false);
			}
		}
	}

	// анимация дистанционного удара
	void HitAnimState()
	{
		if (hitInProcess == false)
		{
			hitInProcess = true;

			switch (Type)
			{
				case HeroType.super:
					// Stopping Timer by name and zeroing the counter makes a repeat hit get a full
					// second again.
					StopCoroutine("Timer");
					timer = 0;
					timerStarted = false;
					animatorSkeleton.state.SetAnimation(0, "hit_superman_run", true);
					hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
					DOVirtual.DelayedCall(hitAnimDuration, () => { hitInProcess = false; });
					// previous comes from FarHit; when the shot began mid-jump, the jump leg
					// animation is kept.
					if (previous != state.Jumping)//проверка на то был ли прыжок 
					{
						if (animatorSkeleton.state.GetCurrent(1) != null)
						{
							if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
							{
								animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
							}
						}
						else
						{//null когда запускалась сцена при рестарте уровня (первый кадр)?? (war)
							animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
						}
					}
					// Started by name so the StopCoroutine("Timer") calls here and in Fall can
					// stop it.
					StartCoroutine("Timer");
					break;
				case HeroType.spider:
					animatorSkeleton.state.SetAnimation(0, "hit_spiderman_run", false);
					hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
					DOVirtual.DelayedCall(hitAnimDuration, () => { hitInProcess = false; });
					if (State == state.Standing)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "Idle_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "Idle_bottom", true);
						}
					}
					if (State == state.Running)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
						}
					}
					if (State == state.Jumping)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "jamp_bottom_2")
						{
							animatorSkeleton.state.SetAnimation(1, "jamp_bottom_2", true);
						}
					}
					break;
				case HeroType.bat:
					animatorSkeleton.state.SetAnimation(0, "hit_batman_run", false);
					hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
					DOVirtual.DelayedCall(hitAnimDuration, () => { hitInProcess = false; });
					if (State == state.Standing)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "Idle_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "Idle_bottom", true);
						}
					}
					if (State == state.Running)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
						}
					}
					if (State == state.Jumping)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "jamp_bottom_2")
						{
							animatorSkeleton.state.SetAnimation(1, "jamp_bottom_2", true);
						}
					}
					break;
				case HeroType.hulk:
					animatorSkeleton.state.SetAnimation(0, "hit_hulk_run", false);
					hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
					DOVirtual.DelayedCall(hitAnimDuration, () => { hitInProcess = false; });
					if (State == state.Standing)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "Idle_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "Idle_bottom", true);
						}
					}
					if (State == state.Running)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
						}
					}
					if (State == state.Jumping)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "jamp_bottom_2")
						{
							animatorSkeleton.state.SetAnimation(1, "jamp_bottom_2", true);
						}
					}
					break;
				case HeroType.iron:
					animatorSkeleton.state.SetAnimation(0, "hit_ironman_run", false);
					hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
					DOVirtual.DelayedCall(hitAnimDuration, () => { hitInProcess = false; });
					if (State == state.Standing)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "Idle_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "Idle_bottom", true);
						}
					}
					if (State == state.Running)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "run_bottom")
						{
							animatorSkeleton.state.SetAnimation(1, "run_bottom", true);
						}
					}
					if (State == state.Jumping)
					{
						if (animatorSkeleton.state.GetCurrent(1).Animation.Name != "jamp_bottom_2")
						{
							animatorSkeleton.state.SetAnimation(1, "jamp_bottom_2", true);
						}
					}
					break;
			}
		}
	}

	//конец уровня
	void FinishStand()
	{
		DOTween.Kill(7);
		DOTween.Kill(8);
		DOTween.Kill(12);
		CancelInvoke();
		StopAllCoroutines();
		State = state.Standing;
		isMoving = false;
		isWinner = true;

		EasyTouch.On_TouchDown -= OnFingerDown;

		gameObject.transform.position = startPos ;
		
		animatorSkeleton.state.ClearTracks() ;
		animatorSkeleton.state.SetAnimation(0, "heroic_idle", true) ;
	}

	/// <summary>
	/// State becomes Falling, which blocks taps and jumps until Check4ObjectsAhead or Run sets
	/// another state. Movement tweens, the re-check and Timer are cancelled, and Stop is raised.
	/// </summary>
	void Fall()
	{
		State = state.Falling;
		transform.DOKill();

		DOTween.Kill(7);
		DOTween.Kill(8);
		DOTween.Kill(12);

		CancelInvoke("DelayCheckObstacle");

		StopCoroutine("Timer");
		timer = 0;
		timerStarted = false;

		AudioController.PlaySound("padaet 1", StreamGroup.FX, 1f, false);

		if (Stop != null)
			Stop();

		isMoving = false;

		if (HeroAnim)
		{
			HeroAnim.SetTrigger("Fall");
			Check4ObjectsAhead();
			gameObject.transform.position = startPos;
		}

		if (animatorSkeleton)
		{
			gameObject.transform.position = startPos;
			animatorSkeleton.state.ClearTrack(1);
			// The legs track is cleared and the knock-down plays once; after its duration the hit
			// 3D object's collider is turned off and the path is re-checked. Id 7 lets Jump and
			// FinishStand cancel this.
			animatorSkeleton.state.SetAnimation(0, "weight_hit", false);
			float fallDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
			DOVirtual.DelayedCall(fallDuration, () => { if (collided3DObject != null) { collided3DObject.GetComponent<Collider2D>().enabled = false; } Check4ObjectsAhead(); }).id = 7;
		}
	}

	/// <summary>
	/// Like Fall, but loops "shut_lighting" and returns to Standing through StopShut after 2
	/// seconds, then re-checks the path.
	/// </summary>
	void ShutLighting()
	{
		transform.DOKill();
		AudioController.PlaySound("throu_electric-short", StreamGroup.FX, 1f, false);
		State = state.Falling;
		if (Stop != null)
		{
			Stop();
		}

		isMoving = false;

		if (HeroAnim)
		{
			HeroAnim.SetTrigger("Shut");
			Invoke("StopShut", 2);
		}

		if (animatorSkeleton)
		{
			animatorSkeleton.state.ClearTracks();
			animatorSkeleton.state.SetAnimation(0, "shut_lighting", true) ;
			DOVirtual.DelayedCall(2f, () => { StopShut(); Check4ObjectsAhead(); });
		}
	}

	/// <summary>
	/// Sets only State and the sprite Animator flags; the Spine tracks keep whatever animation they
	/// have until the next re-check.
	/// </summary>
	void StopShut()
	{
		State = state.Standing;
		if (HeroAnim)
		{
			HeroAnim.SetBool("StopShut", true);
			HeroAnim.SetBool("isStanding", false);
		}
		if (animatorSkeleton)
		{
			SetIdleState();
		}
	}

	/// <summary>
	/// Number of one-second steps Timer waits before restoring animations.
	/// </summary>
	private int timeHit = 1;

	/// <summary>
	/// Far hits use the "_2" sound of the hero type and close hits the "_1" one; the argument
	/// defaults to a far hit.
	/// </summary>
	private void PlayEffect(bool isFarhit = true)
	{
		string spName = string.Empty;
		switch (Type)
		{
			case HeroType.super:
				spName = "su_2";
				if (!isFarhit) spName = "su_1";
				break;
			case HeroType.spider:
				spName = "sp_2";
				if (!isFarhit) spName = "sp_1";
				break;
			case HeroType.bat:
				spName = "bt_2";
				if (!isFarhit) spName = "bt_1";
				break;
			case HeroType.hulk:
				spName = "hk_2";
				if (!isFarhit) spName = "hk_1";
				break;
			case HeroType.iron:
				spName = "im_2";
				if (!isFarhit) spName = "im_1";
				break;
		}
		AudioController.PlaySound(spName, StreamGroup.FX, 1f, false);
	}

	/// <summary>
	/// Ignored while falling. The punch plays once, and 0.4 s before it ends the hero stands and
	/// re-checks the path. Example: a 1.0 s punch calls back at 0.6 s. Id 12 lets Jump, Fall and
	/// FinishStand cancel that callback.
	/// </summary>
	private void CloseHitAct()
	{
		if (State != state.Falling)
		{
			State = state.CloseHit;
			animatorSkeleton.state.ClearTracks();
			animatorSkeleton.state.SetAnimation(0, "close_punch", false) ;
			float punchDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
			DOVirtual.DelayedCall(punchDuration - 0.4f, () =>
			{
				SetIdleState();
				State = state.Standing;
				Check4ObjectsAhead();
			}).id = 12;
			CloseShotParticles.Play();
			PlayEffect(false);
		}
	}

	//дистанционный удар
	private void FarHit(Obsticle obj)
	{
		float flightTime = 0f;
		float force = 0f;
		if(Empty == null) Empty = new GameObject("Target Touch FarHit");
		Transform targetForHit = Empty.transform;
		if (obj != null)
		{
			targetForHit = obj.GetPositionForAFarShot();
		}
		else
		{
			Vector3 pointTouch = Input.mousePosition;
			if (Type == HeroType.super)
			{
				targetForHit.position = Camera.main.ScreenToWorldPoint(new Vector3(pointTouch.x, pointTouch.y, 0));
			}
			else
			{
				targetForHit.position = Camera.main.ScreenToWorldPoint(new Vector3(pointTouch.x, pointTouch.y, 10));
			}
		}
		previous = State;
		if (State == state.Running || State == state.Standing || State == state.Jumping)
		{
			if (initialized)
			{
				if (targetForHit.transform.position.x > transform.position.x + 1)
				{
					State = state.FarHit;
					CancelInvoke("DelayCheckObstacle");
					HitAnimState();
					PlayEffect();

					// Flight time also sets when the path is re-checked. Example: spider 0.5 s
					// with force 1.2, so DelayCheckObstacle runs 0.5 s after the shot.
					switch (Type)
					{
						case HeroType.super:
							flightTime = 0.4f;
							force = 0.1f;
							break;
						case HeroType.spider:
							flightTime = 0.5f;
							force = 1.2f;
							break;
						case HeroType.bat:
							flightTime = 0.5f;
							force = 1.3f;
							break;
						case HeroType.hulk:
							flightTime = 0.50f;
							force = 0.50f;
							break;
						case HeroType.iron:
							flightTime = 0.2f;
							force = 0.5f;
							break;
					}
					HeroParticleWeapons.Activate(targetForHit, flightTime, 0.7f);
					coll.Hit(force);
					State = previous;
					Invoke("DelayCheckObstacle", flightTime);
				}
			}
		}
	}

	/// <summary>
	/// Skipped mid-jump because landing calls Run itself.
	/// </summary>
	private void DelayCheckObstacle()
	{
		if (!isJump)
		{
			Check4ObjectsAhead();
		}
	}

	/// <summary>
	/// Deactivating first triggers OnDisable, which unsubscribes every event handler. The rest of
	/// the method still runs and raises Stop, then StopWinn.
	/// </summary>
	private void WinAct()
	{
		gameObject.SetActive(false);
		isWinner = true;
		isMoving = false;
		State = state.Standing;
		if (Stop != null)
		{
			Stop();
		}
		if (StopWinn != null)
		{
			StopWinn();
		}
	}
}
