/*
 * Handles one falling meteor. Init sets its scale and physics from a size, Fall releases it under
 * physics with spin, and touching Ground or a call to CrashMeteor ends it. A crash raises the
 * static Crash event with its transform, its scale and whether it leaves a crater, plays a sound
 * that depends on that, and destroys the object after a delay. Other collisions, except with Lava,
 * go to its Obsticle component.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using OBTAVEL;

public class Metor : MonoBehaviour {

	public Collider2D Coll;
    public SpriteRenderer MeteorSprite;	
	float Y1, Y2;//Y1, Y2-Границы кометы
	bool isCrashed = false;
	float MaxScale = 0.9f;		

    public delegate void Callback(Transform tr, float scale, bool crater);
    public static event Callback Crash;
	public delegate void Callback1(Metor Meteor);

    public void Init (float _Y1, float _Y2, float _MaxScale)
    {
        this.Y1 = _Y1;
        this.Y2 = _Y2;
        this.MaxScale = _MaxScale;
        // Meteors of scale 0.8 or less get a gravity scale of 1; larger ones keep the prefab's
        // value.
        if (MaxScale <= 0.8f)
        {
            this.gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
        }        
        // Mass scales with size: a prefab mass of 1 and a scale of 1.5 give 3. Each call to Init
        // multiplies it again.
        this.GetComponent<Rigidbody2D>().mass = this.GetComponent<Rigidbody2D>().mass * 2f * MaxScale;
        this.transform.localScale = Vector3.one * MaxScale;
    }

    public void Prepare ()
    {
        Coll.enabled = false;
    }

    public void Fall()
    {        
        this.gameObject.SetActive(true);
        this.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
        this.gameObject.GetComponent<Rigidbody2D>().AddTorque(Random.Range(30, 120));
        // Sets a clockwise spin of 300 to 800 degrees per second; integer Random.Range excludes
        // -300.
        this.gameObject.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(-800, -300);
    }

    public void CrashMeteor (bool grounded = false)
    {
        isCrashed = true;
        Coll.enabled = false;
        Vibration.Vibrate(30);
        if (grounded)
        {
            // Only meteors scaled above 1 leave a crater, and MetorController spawns its big ones
            // at 1.5.
            bool crater = MaxScale > 1;
            if (Crash != null)
            {
                Crash.Invoke(this.transform, MaxScale, crater);
            }                    
            if (crater)
                AudioController.PlaySound("mt_boom_big", StreamGroup.FX);
            else AudioController.PlaySound("mt_boom_small", StreamGroup.FX);
            // The sprite fades over 0.1 s before the delayed destroy, so the object is gone about
            // 0.4 s after landing.
            MeteorSprite.DOFade(0, 0.1f).OnComplete(() => {
                LateDestroy();
            });
        }
        else
        {
            if (Crash != null)
            {
                Crash.Invoke(this.transform, MaxScale, false);
            }
                
            AudioController.PlaySound("mt_fight", StreamGroup.FX);
            // A mid-air crash hides the meteor at once. The delayed destroy still fires because
            // the DOVirtual call is not tied to this object's active state.
            gameObject.SetActive(false);
            LateDestroy();
        }        
    }

    void LateDestroy ()
    {
        DOVirtual.DelayedCall(0.3f, () =>
        {
            Destroy(gameObject);
        });
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Ground"))
        {
            CrashMeteor(true);
        } else if (!collision.gameObject.tag.Equals("Lava"))
        {
            // Any other surface except Lava calls the Obsticle's preparation step and then its
            // action.
            Obsticle obst = this.gameObject.GetComponent<Obsticle>();
            obst.FarHitActionPrepare();
            obst.FarHitAction();
        }      
    }
}
