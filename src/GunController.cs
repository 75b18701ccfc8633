/*
 * Aims and fires the gun from mouse input. A left click to the right of the parent hero, while the
 * game has not ended, moves the pointer there, turns the gun's local x axis toward it and calls
 * Attack. isAbleToShoot allows one shot per press; releasing the button re-arms it, parks the
 * pointer, and tweens the gun back to its starting rotation. Each shot raises GoShoot and spawns a
 * projectile sent to the stored target.
 */
using DG.Tweening;
using System;
using System.Collections;
using UnityEngine;


public class GunController : MonoBehaviour
{
    public delegate void CallBack();
    /// <summary>
    /// Static, so listeners subscribe without a gun reference. It is raised just before each
    /// projectile spawns.
    /// </summary>
    public static event CallBack GoShoot;


	[SerializeField] private GameObject pointer;
	[SerializeField] private Projectile projectile;

	private bool isAbleToShoot;
	private Vector3 basePosition;
	private Vector3 baseRotation;
	private Vector3 shootPos;

	private GameObject hero;
	private Animator animator;



	private Tween rotate;

	private void Awake()
	{
		// This needs a parent object. basePosition is the world position at Awake and is where the
		// pointer is parked on release.
		hero = transform.parent.gameObject;
		basePosition = transform.position;
		baseRotation = transform.eulerAngles;
		isAbleToShoot = true;

	}

	private void Start () {
		animator = GetComponent<Animator>();
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	private void Update()
	{
		if (Input.GetMouseButtonDown(0))
		{

			ClapTap(Camera.main.ScreenToWorldPoint(Input.mousePosition));

		}
		if (Input.GetMouseButtonUp(0))
			TochUp();
	}


    private void ClapTap(Vector3 _worldPos)
    {
        // The pointer snaps to the gun first, so a click that is rejected below still leaves it
        // there.
        pointer.transform.position = gameObject.transform.position;

	    if (!ShuttleGameManager.Instance.IsGameEnded)
        {
            if (_worldPos.x > hero.transform.position.x)
            {
                Vector3 tapPos = _worldPos;
                tapPos.z = 0f;
                pointer.transform.position = tapPos;
                Vector3 pos = transform.position;
                Vector3 dir = pos - pointer.transform.position;
                // dir runs from the gun to the tap, flattened to the XY plane. Example: gun at
                // (0,0), tap at (3,4) gives dir (3,4).
                dir = new Vector3(-dir.x, -dir.y, 0);

                // Assigning transform.right rotates the gun so its local x axis points along dir.
                transform.right = dir;
                Attack(pointer.transform.position);
            }
        }
    }

    [Obsolete]
    private void ClapTap(Gesture gesture)
    {
        if (!ShuttleGameManager.Instance.IsGameEnded)
        {
            Vector3 pos = gesture.GetTouchToWorldPoint(0);
            pointer.transform.position = pos;
            Vector3 gunPos = transform.position;
            Vector3 dir = gunPos - pointer.transform.position;
            dir = new Vector3(-dir.x, -dir.y, 0);

            transform.right = dir;
            Attack(pointer.transform.position);
        }
	}


	public void Attack(Vector3 pos)
	{
		// The target is stored even when shooting is blocked; Shoot reads it when it runs.
		shootPos = new Vector3(pos.x, pos.y, pos.z);
		if (isAbleToShoot)
		{
			isAbleToShoot = false;
			Shoot();
		}
	}
	private IEnumerator AttackCo()
	{
		Shoot();
		yield return new WaitForSeconds(0.3f);
		StartCoroutine("AttackCo");


	}

   

    private void Shoot()
    {
        if (GoShoot != null)
            GoShoot();
        GameObject projectileGo = Instantiate(projectile.gameObject, transform.position, transform.rotation);
        Projectile proj = projectileGo.GetComponent<Projectile>();

        proj.MoveToPoint(shootPos);
    }

    private void TochUp(Gesture gesture = null)
	{
		if (rotate != null) rotate.Kill();
		// The previous tween is killed so repeated releases don't stack. The gun waits 0.3 s, then
		// rotates back over 0.1 s.
		rotate = transform.DORotate(baseRotation, .1f).SetDelay(.3f);
		pointer.transform.position = basePosition;
		isAbleToShoot = true;
		StopCoroutine("AttackCo");
	}

}
