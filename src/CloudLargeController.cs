/*
 * Drives a large rain cloud in the super water fight. Move slides it in and then starts rain.
 * Every two seconds after that it launches a pooled small cloud, keeping at most six of its own
 * alive. Its count drops whenever FightSuper_Water_Controller raises CloudCountDescreased. Tapping
 * the cloud cancels spawning, sends a star to the posMoveStars marker and deactivates the cloud.
 * The same deactivation happens without the star when SuperFightController signals BossTime.
 */
using UnityEngine;
using System.Timers;
using DG.Tweening;
using OBTAVEL;

public class CloudLargeController : MonoBehaviour {
	public delegate void Callback();
	public static event Callback RainStarted;
	public static event Callback TapOn;
	public static event Callback ShotIn;
	public ParticleSystem rain;
	public ParticleSystem cloud;
	private Transform posMoveStar;
	public int countSmallClouds;
	private Transform transf;
	private Collider2D collider;
	private GameObject smoke;
	private GameObject bullet;
	private GameObject star;
	private string[] cloudsSmall = {"CloudSmall", "CloudSmall2", "CloudSmall1"};
	private int lastCloudIndex;
	private int randCloudIndex;
	private bool canCreateBullet = true;

	void Awake()
	{
		countSmallClouds = 0;
		posMoveStar = GameObject.Find ("posMoveStars").transform;
		transf = GetComponent<Transform> ();
		collider = GetComponent<Collider2D> ();
	}
	
	void OnEnable()
	{
		// The collider is turned off on tap or timeout, so it is switched back on here when a
		// pooled cloud is reused.
		this.collider.enabled = true;
		SuperFightController.BossTime += OnTimeFinished;
		FightSuper_Water_Controller.CloudCountDescreased += DescreaseSmallClouds;
	}
	
	void OnDisable()
	{
		SuperFightController.BossTime -= OnTimeFinished;
		FightSuper_Water_Controller.CloudCountDescreased -= DescreaseSmallClouds;
	}
	
	void GoBullet()
	{
		if (canCreateBullet && countSmallClouds < 6) {
			// Both indexes start at zero, so the first call rerolls until it gets 1 or 2. After
			// that, each pick differs from the previous one; for example, a previous pick of 1
			// rerolls until it gets 0 or 2.
			while (lastCloudIndex == randCloudIndex) {
				randCloudIndex = Random.Range (0, cloudsSmall.Length);
			}
			lastCloudIndex = randCloudIndex;
			int rand = Random.Range(0, 3);
			AudioController.PlaySound("mt_fly", OBTAVEL.StreamGroup.FX, 1, false);
			bullet = PoolManager.GetObject (cloudsSmall [randCloudIndex], this.transform.position);
			bullet.GetComponent<CloudSmallController>().Move();
			// Bumps both the fight-wide count and this cloud's own count. The local count is what
			// caps spawning at six.
			FightSuper_Water_Controller.Instance.countSmallClouds++;
			countSmallClouds++;
		}
	}

	public void Move()
	{
		float maxX = OBTAVEL.GetScreen.left + 6;
		// Slides to six units right of the screen's left edge over three seconds, then StartRain
		// starts the rain and spawning.
		transf.DOMoveX (maxX, 3).OnComplete (StartRain);
	}
	
	void OnMouseDown()
	{
		if (ShotIn != null) {
			ShotIn();
		}
		// Stops the repeating GoBullet started by StartRain, so no new small clouds appear after
		// the tap.
		CancelInvoke();
		PlayStar();
		smoke = PoolManager.GetObject ("SmokeWhite", transf.position);
		collider.enabled = false;
		EnableRain (false);
		EnableCloud (false);
		if (TapOn != null) {
			TapOn();
		}
		Destroy();
	}

	private void DescreaseSmallClouds()
	{
		countSmallClouds--;
		// Clamps at zero, so extra decrement events cannot drive the count negative.
		if (countSmallClouds < 0) {
			countSmallClouds = 0;
		}
	}

	void EnableRain(bool enable)
	{
		// Rain starts only when the fight is not in its final state. A stop request is always
		// honoured.
		if (!FightSuper_Water_Controller.Instance.isFinal && enable) {
			rain.Play ();
		}
		if (!enable) {
			rain.Stop ();	
		}
	}
	
	void EnableCloud(bool enable)
	{
		if (enable) {
			cloud.Play ();	
		} else {
			cloud.Stop ();
		}
	}
	
	public void PlayStar()
	{
		AudioController.Play(new string[]{"Star"}).SetGroup(OBTAVEL.StreamGroup.FX).Start();
		Vector3 starPosition = this.transform.position;
		starPosition.y += 2;
		star = PoolManager.GetObject ("StarResult", starPosition);
		// If the pool returns null for the first star name, it falls back to the alternate star
		// prefab.
		star = star == null ? PoolManager.GetObject ("StarResult_d1", starPosition) : star;
		star.transform.DOMove (posMoveStar.position, 2);
	}

	void Destroy()
	{
		this.gameObject.SetActive (false);
	}
	
	void OnTimeFinished()
	{
		canCreateBullet = false;
		collider.enabled = false;
		CancelInvoke();
		StopAllCoroutines();
		EnableRain(false);
		Destroy();
	}

	void StartRain()
	{
		EnableRain (true);
		if (RainStarted != null) {
			RainStarted();
		}
		// The first spawn comes one second after the rain starts, then one every two seconds.
		InvokeRepeating ("GoBullet", 1, 2);
	}
}
