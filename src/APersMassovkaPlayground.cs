/*
 * Background crowd character driven by a Spine skeleton. While it is enabled, it listens to
 * PlaygroundController.BossTime and answers it by playing a panic run and tweening off past the
 * left edge. A "Sosulka" trigger freezes it, plays the ice animation and then loops the frozen
 * idle. Like the ice obstacle, it parks itself under "MainPool" once it is 5 units past the
 * screen's left edge. SetInBack and SetInFront switch its scale and sorting layer between
 * background and foreground depths.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;

public class APersMassovkaPlayground : MonoBehaviour {

	public delegate void Callback ();
	/// <summary>
	/// Static and shared by every instance; PostEventShotIn raises it without saying which
	/// character was hit.
	/// </summary>
	public static event Callback ShotIn;

	public Spine.Unity.SkeletonAnimation animation;

	public bool frozen=false;

	[HideInInspector]
	public GameObject mainPool;
    [HideInInspector]
    public GameObject ground;
    [HideInInspector]
	public Collider2D collider;
	[HideInInspector]
	public Transform transf;
	[HideInInspector]
	public MeshRenderer renderer;

	public SpriteRenderer starSprite;
	Transform posMoveStar;

	GameObject star;

	void Awake(){
        mainPool = GameObject.FindGameObjectWithTag("MainPool");
        ground = GameObject.FindGameObjectWithTag("GroundParent");
        if (GetComponent<Collider2D> ()) {
			collider = GetComponent<Collider2D> ();
		}
		transf = GetComponent<Transform> ();
		renderer = GetComponent<MeshRenderer> ();
		// Unlike the ice obstacle, it finds the star target in Awake, so PlayStar works even
		// before Start.
		posMoveStar = GameObject.Find ("posMoveStars").transform;

	}

	public virtual void Update () {
		if (this.transform.position.x < OBTAVEL.GetScreen.left-5f && mainPool ) {
			this.gameObject.transform.SetParent(mainPool.transform);
			this.gameObject.SetActive(false);
		}
	}

	public virtual void  OnEnable () {
		// Subscribing here and unsubscribing in OnDisable keeps pooled, inactive copies off the
		// event and stops a re-enable from adding a second handler.
		PlaygroundController.BossTime += OnTimeFinished;
		if (collider != null) {
			collider.enabled = true;
		}
		frozen = false;
		if (starSprite != null) {
			starSprite.enabled = true;
		}

		if(animation){
			IdleAnim ();
		}
			
	}

	public virtual void OnDisable()
	{
		PlaygroundController.BossTime -= OnTimeFinished;
	}

	public virtual void OnTimeFinished()
	{
		if(animation){
			// Stops any running tween on the transform without completing it, so the escape move
			// does not compete with an earlier one.
			transf.DOKill (false);
			RunAnim ();
			// The target is 20 units left of the screen edge, beyond the 5-unit cull line, so
			// Update deactivates the character partway through this 3-second tween.
			MoveForTheScreen(3.0f);
		}
	}

	public virtual void  OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag.Equals ("Sosulka")) {
			frozen = true;
			InBulletAnim ();
			// The icicle that hit is switched off rather than destroyed.
			coll.gameObject.SetActive (false);
		}
	}

	public void PostEventShotIn(){
		if(ShotIn != null)
			ShotIn.Invoke (); 
	}

	public virtual void InBulletAnim(){
		animation.state.SetAnimation (0, "ice", false);
		// The delay equals the length of the "ice" clip, e.g. a 0.8 s clip starts "ice_idel" 0.8 s
		// later. Invoke finds the method by its name string.
		float time = animation.state.GetCurrent (0).Animation.Duration;
		Invoke ("InBulletLoopAnim", time);
	}

	public virtual void InBulletLoopAnim(){
		animation.state.SetAnimation (0, "ice_idel", true);
	}

	public void IdleAnim(){
		animation.state.SetAnimation (0, "Idle", true);
	}

	public void RunAnim(){
		animation.state.SetAnimation (0, "run_panic", true);
	}

	public void MoveForTheScreen(float time){
		float targetX = OBTAVEL.GetScreen.left - 20;

		transf.DOMoveX (targetX, time).SetEase (Ease.Linear);
	}

	public virtual void BrakeIce(){
        AudioController.Play("Led 5").SetGroup(StreamGroup.FX).Start();

        GameObject brake = PoolManager.GetObject("BrakeIce", new Vector3( transf.position.x , transf.position.y+2) );
        brake.transform.SetParent(ground.transform);
        brake.transform.position = new Vector3(transf.position.x, transf.position.y+2, transf.position.z);
	}

	public void PlayStar(){
		if (starSprite != null) {
			// Hides the attached star sprite so the spawned star appears to replace it.
			starSprite.enabled = false;
		}
		AudioController.Play ("Star").SetGroup (StreamGroup.FX).Start ();
		Vector3 pos = this.gameObject.transform.position;
		pos.y +=2;
	
		star = PoolManager	.GetObject ("StarResult", pos);
		// Falls back to the "StarResult_d1" pool key when GetObject returns null for "StarResult".
		star = (star == null) ? PoolManager.GetObject ("StarResult_d1", pos) : star;
		star.transform.DOMove (posMoveStar.position, 2.0f);
	}

	public virtual void SetInBack(){
		// Back depth: 0.45 scale with order -100 on "Default"; SetInFront uses 0.7 and order 200
		// on "Personage".
		this.transf.localScale = new Vector3 (0.45f, 0.45f, transf.localScale.z);
		renderer.sortingLayerName = "Default";
		renderer.sortingOrder = -100;
		if (starSprite != null) {
			starSprite.sortingLayerName = "Default";
			starSprite.sortingOrder = -100;
		}
	}

	public virtual void SetInFront(){
		this.transf.localScale = new Vector3 (0.7f, 0.7f, transf.localScale.z);
		renderer.sortingLayerName = "Personage";
		renderer.sortingOrder = 200;
		if (starSprite != null) {
			starSprite.sortingLayerName = "Personage";
			starSprite.sortingOrder = 200;
		}
	}
}
