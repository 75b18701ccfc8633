/*
 * Base behaviour for pooled obstacles. On Start it attaches WhileBecameVisible to the root, or to
 * the first child when the root has no SpriteRenderer. It turns its collider back on whenever it
 * is re-enabled. Destroy moves it under "MainPool" and hands it back through its PoolObject.
 */
using UnityEngine;

public class AObsticle : MonoBehaviour {

	Collider2D collider;

	GameObject splashHit;

    private void Awake()
    {
        collider = GetComponent<Collider2D>();
    }
    public virtual void Start () 
	{
        if (gameObject.GetComponent<SpriteRenderer>())
            gameObject.AddComponent<WhileBecameVisible>();
        else
        {
            // Without a root SpriteRenderer, the first child is assumed to hold the visual.
            var child = gameObject.transform.GetChild(0).gameObject;
            child.AddComponent<WhileBecameVisible>();
        }
    }

    public virtual void Destroy()
    {
        GameObject mainPool = GameObject.FindGameObjectWithTag("MainPool");
        // With no "MainPool" object found, the parent is left unchanged and the object still
        // returns to the pool.
        if (mainPool != null) transform.parent = mainPool.transform;
        gameObject.GetComponent<PoolObject>().ReturnToPool();
	}

	public virtual void Move(){
		
	}

	public void ChangeOrder(int order)
	{
		GetComponent<SpriteRenderer> ().sortingOrder = order;
        // Only direct children are updated; grandchildren keep their own sorting order.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<SpriteRenderer>())
                transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = order;
        }
    }

	public virtual void OnEnable()
	{
		collider.enabled = true;
	}

	public virtual void OnDisable()
	{
		
	}
}
