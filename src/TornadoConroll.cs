/*
 * Scores hits on this boss while the fight is not finished. When an attack object tagged Mouses,
 * Scream, Fire, Web or Liser collides with it, the phone vibrates and the code looks at what lies
 * under the pointer, not at the contact point. If the first collider found there belongs to one of
 * four named monster objects, it plays the shot sound, calls Hit and spawns a sparks effect at the
 * pointer. The remaining overrides pick looping or one-shot animations on track 0.
 */
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine.EventSystems;

public class TornadoConroll : ABoss_playground_city_controller
{
    Transform startPos;

    GameObject splashHit;

    float offset = 3f;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // finish is inherited; once it is true, collisions do nothing at all, not even vibration.
        if (finish != true)
        {
            // Every collision vibrates, even one whose tag fails the check below.
            Vibration.Vibrate(30);

            if (collision.gameObject.tag.Equals("Mouses")|| collision.gameObject.tag.Equals("Scream") ||
                collision.gameObject.tag.Equals("Fire") || collision.gameObject.tag.Equals("Web") || collision.gameObject.tag.Equals("Liser"))
            {
                // The hit is decided by the pointer position, so a tagged collision only counts
                // when the pointer is over an accepted monster.
                var go = CheckPoint();
                if (go != null)
                    if (go.gameObject.name.Equals("flower_monster_sity") || go.gameObject.name.Equals("slime_monster") ||
                        go.gameObject.name.Equals("tornado_monster")||go.gameObject.name.Equals("WaterMonster"))
                    {
                        // Skipping the sound while it is still playing keeps rapid hits from
                        // stacking copies of it.
                        if(!AudioController.IsSoundPlaying("shot"))
                            AudioController.PlaySound("shot", StreamGroup.FX, 1,false);

                        Hit();

                        var v = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition);
                        splashHit = PoolManager.GetObject("SparksExplosionBigger",v);
                        splashHit = null;
                    }
            }
        }
        
    }
    
    private GameObject CheckPoint()
    {
        Vector3 pointerPos = Input.mousePosition;
        var pointerWorldPos = (Vector2)Camera.main.ScreenToWorldPoint(pointerPos);
        // Layer mask 1 covers only the Default layer, and only the first collider returned is
        // used.
        var colliders = Physics2D.OverlapPointAll(pointerWorldPos,1);
        GameObject go = null;
        if (colliders.Length > 0)
            go = colliders[0].gameObject;
        return go;
    }

    public override void IdleRandAnim()
    {
        // Random.Range with int arguments excludes the upper bound, so this returns 0 or 1 with
        // equal odds.
        if (Random.Range(0, 2) == 0)
        {
            animator.state.SetAnimation(0, "idel", true);
        }
        else
        {
            animator.state.SetAnimation(0, "talk", true);
        }
    }

    public override void HitAnim()
    {
        animator.state.SetAnimation(0, "hit_back", false);
    }

    public override void IdleAnim()
    {
        animator.state.SetAnimation(0, "idel2", true);
    }

    public override void RunAnim()
    {
        // Setting walk only when it is not already current keeps repeated calls from restarting
        // the loop every frame.
        if (animator.state.GetCurrent(0).Animation.Name.Equals("walk") != true)
        {
            animator.state.SetAnimation(0, "walk", true);
        }
    }

}
