/*
 * Base behaviour for an obstacle that can carry an ice layer. Awake looks up the objects tagged
 * "MainPool" and "GroundParent", and Start looks up "posMoveStars"; the effect methods depend on
 * these lookups. Once the obstacle is more than 10 units past the screen's left edge, it moves
 * under the main pool and deactivates itself. Re-enabling clears frozen and turns the collider
 * back on. The effect methods spawn pooled snow-splash, broken-ice or star objects two units above
 * the obstacle, and the trigger handlers and MeltingIce are empty virtual hooks for subclasses.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;

public class AObstacleControllerIce : MonoBehaviour {

	public GameObject particleStars;
	public GameObject ice;
	/// <summary>
	/// Reset to false on every OnEnable, so a pooled obstacle never comes back already frozen.
	/// </summary>
	public bool frozen=false;
	[HideInInspector]
	public GameObject mainPool;
	[HideInInspector]
	public Color m_CachedColor = Color.white;
    GameObject ground;
	Transform posMoveStar;
	GameObject star;
	Collider2D collider;
	public delegate void Callback ();
	/// <summary>
	/// Static, so subscribers hear an ice break from any instance, with no way to tell which one.
	/// </summary>
	public static event Callback ShotIn;

	public virtual void Awake(){
		mainPool=GameObject.FindGameObjectWithTag("MainPool");
        ground = GameObject.FindGameObjectWithTag("GroundParent");
		if (GetComponent<Collider2D>())
		{
			collider	= GetComponent<Collider2D>();
		}
	}

	void Start(){
		posMoveStar = GameObject.Find ("posMoveStars").transform;
	}

	public virtual void Update () {
		// The mainPool check keeps the object active when no "MainPool" object was found at Awake.
		if(this.transform.position.x<OBTAVEL.GetScreen.left-10 && mainPool){
			this.transform.SetParent(mainPool.transform);
			this.gameObject.SetActive(false);
		}
	}

	public virtual void OnEnable(){
        EnableCollider();
		frozen=false;
	}


	public virtual void OnTriggerEnter2D(Collider2D coll){

	}

	public virtual void OnTriggerStay2D(Collider2D collision){

	}

	public virtual void ActivateSnow(bool activate){
		ice.SetActive (activate);
	}

	public virtual void MeltingIce(){

	}

	public void PostEventIceBroken(){
		if(ShotIn != null)
			ShotIn.Invoke (); 
	}

	public void PlaySnowSplash(){
		GameObject snowSplash = PoolManager.GetObject("SnowSplash", new Vector3( this.transform.position.x , this.transform.position.y+2) );
		// Parenting under the ground object keeps the splash with the rest of the ground objects
		// rather than leaving it at the scene root.
		snowSplash.transform.SetParent(ground.transform);
		// The spawn point was built from x and y only, giving z = 0, so the position is set again
		// here with this obstacle's own z.
		snowSplash.transform.position = new Vector3( this.transform.position.x , this.transform.position.y+2 ,this.transform.position.z);
	}

	public virtual void PlayStar(){
		AudioController.Play ("Star").SetGroup (StreamGroup.FX).Start ();
		Vector3 pos = this.transform.position;
		pos.y +=2;

		star = PoolManager	.GetObject ("StarResult", pos);
		// Falls back to the "StarResult_d1" pool key when GetObject returns null for "StarResult".
		star = (star == null) ? PoolManager.GetObject ("StarResult_d1", pos) : star;
		// Flies the star to the "posMoveStars" marker found in Start over 2 seconds.
		star.transform.DOMove (posMoveStar.position, 2.0f);
	}

	public void BrakeIce(){
		// Subscribers are notified before the broken-ice effect is spawned.
		PostEventIceBroken ();
		GameObject brake = PoolManager.GetObject("BrakeIce", new Vector3( this.transform.position.x , this.transform.position.y+2) );
        brake.transform.SetParent(ground.transform);
        brake.transform.position = new Vector3(this.transform.position.x, this.transform.position.y+2, this.transform.position.z);
        
	}

	public void ActivateStars(){
		particleStars.SetActive (true);
	}

	public void DeactivateStars(){
		particleStars.SetActive (false);
	}

	public void DisableCollider(){
		collider.enabled = false;
	}

	public void EnableCollider(){
        // Stays null when the object had no Collider2D at Awake.
        if(collider!=null)
        collider.enabled = true;
	}
}
