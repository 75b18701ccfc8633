/*
 * A fire spot that OnFire lights and that water, through OnTriggerStay2D, shrinks until it goes
 * out. When it goes out it spawns pooled white smoke and raises Extinguished with this spot's
 * index. SuperFightController.BossTime stops the particles when time runs out.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;

public class Window_fire_fight_controller : MonoBehaviour {

    public delegate void Callback();
    public static event Callback Out;

    public delegate void CallbackGO(GameObject target);
    public static event CallbackGO In;

    public delegate void CallbackInt(int val);
    public static event CallbackInt Extinguished;

    public ParticleSystem fire;
    new Collider2D collider;
    GameObject smoke;

    public int index;

    public bool frozen;
    public bool inWindow;

    void Awake(){
        collider = GetComponent<Collider2D>();
    }
    public void OnEnable()
    {
        SuperFightController.BossTime += OnTimeFinished;
    }

    public void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Water"))
        {
            OnWater();
        }
    }

    public void OnFire(){
        if (!frozen){
            frozen = true;
            fire.startSize = 1.2f;
            fire.Play();
        }
    }

    public void OnWater(){
        
        if (frozen){
            // Inside physics callbacks deltaTime equals the fixed step. With a 0.02 s step, the
            // 1.2 start size lasts 60 steps, about 1.2 s of continuous water contact.
            fire.startSize -= Time.deltaTime;
            if (fire.startSize <= 0){
                smoke = PoolManager.GetObject("SmokeWhite", transform.position);
             
                if (Extinguished != null)
                    Extinguished(index);
                
                fire.Stop();
                frozen = false;
            }
        }
    }

    /// <summary>
    /// Toggles the collider cached in Awake.
    /// </summary>
    public void EnableCollider(bool enable){
        collider.enabled = enable;
    }

    void OnTimeFinished()
    {
        fire.Stop();
    }
}
