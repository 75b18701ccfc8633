/*
 * Clickable cloud: a pointer press raises the static ShotInCloud event, spawns a pooled
 * Hit_Electric effect, destroys the cloud, and two seconds later returns the effect to the pool.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class C_SmallCloud : MonoBehaviour, IPointerDownHandler
{
    GameObject splash;

    public delegate void Callback();

    public static event Callback ShotInCloud;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        DestroyStrike();
    }

    public void DestroyStrike()
    {
        if (ShotInCloud != null)
        {
            ShotInCloud();
        }
        splash = PoolManager.GetObject("Hit_Electric", gameObject.transform.position);
        Destroy(gameObject);
        // A DOVirtual call is used because a MonoBehaviour Invoke is dropped once its object is
        // destroyed, while this delayed call still runs.
        DOVirtual.DelayedCall(2f, () => { LateDestroySplash(); });
    }

    void LateDestroySplash()
    {
        GameObject pool = GameObject.FindGameObjectWithTag("MainPool");

        // The effect is reparented under the object tagged MainPool before going back, so a
        // MainPool-tagged object must exist.
        splash.transform.parent = pool.transform;
        splash.GetComponent<PoolObject>().ReturnToPool();
    }
}
