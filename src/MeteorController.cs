/*
 * Moves one meteor leftward and removes it. On start it gets a random size, speed, spin angle and
 * a 3-second scale tween. It deletes itself once it is at or left of pointTodestroy. Hitting an
 * object tagged Shuttle damages that shuttle, spawns the explosion prefab and destroys the meteor.
 * Explosion lets other code destroy it with a pooled fire burst instead.
 */
using UnityEngine;
using OBTAVEL;
using DG.Tweening;

public class MeteorController : MonoBehaviour, IIndex
{
    [SerializeField]
    private float meteorSpeed;

    [SerializeField]
    private Transform pointTodestroy;

    [SerializeField]
    private ParticleSystem explosion;

    [SerializeField]
    private Heal heal;

    float yPosVelocity;

    Rigidbody2D rb2d;

    Animator animator;

    public int Index
    {
        get;
        set;
    }

    ShuttleController shuttle;

    GameObject explosionObj;

    // Start is called before the first frame update
    void Start()
    {
        Index = 0;
        animator = gameObject.GetComponent<Animator>();
        float scale = GenerateRandomStuff(0.2f, 1.2f);
        // The bounds are given high to low, so this yields a leftward speed of 1 to 3 units per
        // second.
        float velocity = GenerateRandomStuff(-1f, -3f);
        // The start scale (0.2 to 1.2) and end scale (0.5 to 1.2) are drawn separately, so a
        // meteor may grow or shrink over the 3 s tween.
        float endScale = GenerateRandomStuff(0.5f, 1.2f);
        float rndRot = GenerateRandomStuff(0, 90);

        rb2d = GetComponent<Rigidbody2D>();
        rb2d.velocity = new Vector2(velocity, 0);

        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, rndRot);
        transform.localScale = new Vector3(scale, scale);
        transform.DOScale(endScale, 3);

        int rnd = Random.Range(0, 2);
    }

    // Update is called once per frame
    void Update()
    {
        // The meteor is destroyed as soon as its x reaches the marker, so pointTodestroy must sit
        // to the left of the spawn line.
        if(pointTodestroy.position.x >= this.transform.position.x)
        {
            Destroy(gameObject);
        }

    }

    float GenerateRandomStuff(float min, float max)
    {
        return Random.Range(min, max);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Shuttle"))
        {
            var shuttleController = collision.gameObject.GetComponent<ShuttleController>();
            shuttleController.Damage();
            Instantiate(explosion, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    public void Explosion()
    {
        explosionObj = PoolManager.GetObject("HitFireBallSmall", this.transform.position);

        Destroy(this.gameObject);
    }
}
