/*
 * Drives a Spine-animated boss in a fight. It reacts to collisions from hero attacks, plays hit,
 * talk, idle and walk animations, and raises static events that other fight code listens to.
 * OnEnable hooks it to win, loss and critical-situation events from Fight_Controller and to
 * AHeroFight bullet and super-attack events, and OnDisable removes the same handlers. A hit sets
 * hitInProcess and schedules BackInIdle after the hit clip's length; BackInIdle clears the flag
 * and restores canCreateBullet. Once either side wins, finishFight blocks further collisions, and
 * a delayed DOTween chain plays the end speech and then raises an end event.
 */
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using Spine.Unity;
using System;
using UnityEngine;

public class ABossFight : MonoBehaviour
{
    public delegate void Callback();

    /// <summary>
    /// Raised on each ordinary projectile hit. Its subscribers also gate the hit animation, because
    /// ShotIn does nothing when none are attached.
    /// </summary>
    public static event Callback ShotInBoss;

    public static event Callback ShotInBossSuper;

    public static event Callback ShotInBossSuper2;

    public static event Callback BossFailEndSpeak;

    public static event Callback BossWinEndSpeak;

    public static event Callback StreamGo;

    public static event Callback StreamStop;

    private GameObject SmallBoss;
    public GameObject PrefabBulletName1;
    public GameObject PrefabBulletName2;

    public SkeletonAnimation animator;
    public Transform start_pos;
    /// <summary>
    /// Lowered by 5 on each critical situation and never goes below 0.
    /// </summary>
    public int indexStream = 20;
    /// <summary>
    /// Lowered by 10 on each critical situation and never goes below 0.
    /// </summary>
    public int indexBullet = 80;
    /// <summary>
    /// Cleared by AHeroFight events, by the second super hit and by death. Set again by BackInIdle
    /// or by the matching hero event.
    /// </summary>
    public bool canCreateBullet = true;
    public bool canCreateCloudSmall = true;
    public int res;
    AnimatorClipInfo[] clInf;
    AnimationClip clip;
    protected Animator animatorUnity;
    Rigidbody2D rb;
    float speak_duration;
    bool finishFight;
    bool hitInProcess;
    /// <summary>
    /// Counts FireBall-tagged collisions toward the super hit on every fourth one.
    /// </summary>
    int shotIronCounter;

    /// <summary>
    /// The Unity Animator is optional. When it is absent, animatorUnity stays null and GoEnd skips
    /// its trigger.
    /// </summary>
    void Awake()
    {
        if (gameObject.GetComponent<Animator>())
        {
            animatorUnity = gameObject.GetComponent<Animator>();
        }
    }
    protected virtual void OnEnable()
    {
        Fight_Controller.HeroWin += StopAllInvoke;
        Fight_Controller.HeroWin += Death;
        Fight_Controller.BossWin += StopAllInvoke;
        Fight_Controller.BossWin += WinSpeak;
        Fight_Controller.CriticalSituation += On_CriticalSituation;
        AHeroFight.CanCreateBulletFalse += ChangeCreatePossibilityFalse;
        AHeroFight.CanCreateBulletTrue += ChangeCreatePossibilityTrue;
        AHeroFight.SuperAttack2Finish += ShotInMonsterByParticle;
    }
    /// <summary>
    /// Example: from the defaults 20 and 80, three calls give 5 and 50. A fifth call gives 0 and
    /// 30, because of the clamp.
    /// </summary>
    private void On_CriticalSituation()
    {
        indexStream -= 5;
        indexBullet -= 10;
        if (indexStream < 0) indexStream = 0;
        if (indexBullet < 0) indexBullet = 0;
    }
    /// <summary>
    /// Must remove exactly the handlers added in OnEnable. Otherwise the static events keep
    /// references to a disabled boss.
    /// </summary>
    protected virtual void OnDisable()
    {
        Fight_Controller.HeroWin -= StopAllInvoke;
        Fight_Controller.HeroWin -= Death;
        Fight_Controller.BossWin -= StopAllInvoke;
        Fight_Controller.BossWin -= WinSpeak;
        Fight_Controller.CriticalSituation -= On_CriticalSituation;
        AHeroFight.CanCreateBulletFalse -= ChangeCreatePossibilityFalse;
        AHeroFight.CanCreateBulletTrue -= ChangeCreatePossibilityTrue;
        AHeroFight.SuperAttack2Finish -= ShotInMonsterByParticle;
    }

    private void ChangeCreatePossibilityFalse() { 
        canCreateBullet = false;
    }
    private void ChangeCreatePossibilityTrue()
    {
        canCreateBullet = true;
    }
    /// <summary>
    /// Empty hook for subclasses that fire projectiles.
    /// </summary>
    public virtual void GoBullet()
    {

    }
    public void PostEventStreamGo()
    {
        if (StreamGo != null)
        {
            StreamGo();
        }
    }
    public void PostEventStreamStop()
    {
        if (StreamStop != null)
        {
            StreamStop();
        }
    }
    /// <summary>
    /// Collisions are ignored once WinSpeak or PlayDeath has set finishFight.
    /// </summary>
    public virtual void OnCollisionEnter2D(Collision2D collision)
    {
        if (!finishFight)
        {
            CheckCollision(collision.gameObject);
        }
    }

    public virtual void CheckCollision(GameObject obj)
    {
        // Vibrates on every checked collision, whatever the tag.
        Vibration.Vibrate(30);
        // Ordinary attacks: the shot sound is not restarted while it is still playing, sparks
        // appear at the projectile's position, and ShotIn handles the hit.
        if (obj.tag.Equals("Mouses") || obj.tag.Equals("Scream") || obj.tag.Equals("Fire") || obj.tag.Equals("Web") || obj.tag.Equals("Liser"))
        {
            if (!AudioController.IsSoundPlaying("shot"))
            {
                AudioController.Play("shot").SetGroup(StreamGroup.FX).SetVolume(0.2f).Start();
            }
            PoolManager.GetObject("SparksExplosionBigger", obj.gameObject.transform.position);
            ShotIn();
        }
        // A hit by the hero's body counts as a super hit and pushes the hero back.
        if (obj.tag.Equals("Personage") && obj.GetComponent<AHeroFight>())
        {
            AudioController.PlaySound("mt_boom_big", StreamGroup.FX, 1);
            PoolManager.GetObject("HitFireBallBig", new Vector3(transform.position.x, transform.position.y + 5));
            ShotInSuper();
            obj.GetComponent<AHeroFight>().StandBack(true);
        }
        // The BlueCore is destroyed, and the boss takes the second kind of super hit.
        if (obj.tag.Equals("BlueCore") && obj.GetComponent<C_BlueCore_fight>())
        {
            AudioController.PlaySound("explosion", StreamGroup.FX, 1);
            PoolManager.GetObject("BlueExplosion", new Vector3(transform.position.x, transform.position.y + 5));
            obj.GetComponent<C_BlueCore_fight>().Destroy();
            ShotInSuper2();
        }
        // Every FireBall-tagged object increments the counter. The super hit fires only when a
        // fireball with C_Fireball_fight brings the count to exactly 4, after which it resets, so
        // hits 4, 8 and 12 each trigger it.
        if (obj.tag.Equals("FireBall"))
        {
            shotIronCounter++;
            if (obj.GetComponent<C_Fireball_fight>())
            {
                obj.GetComponent<C_Fireball_fight>().Destroy();
                if (shotIronCounter == 4)
                {
                    AudioController.PlaySound("explosion", StreamGroup.FX, 1);
                    PoolManager.GetObject("HitFireBallSmall", new Vector3(transform.position.x, transform.position.y + 5));
                    ShotInSuper2();
                    shotIronCounter = 0;
                }

            }
        }
    }
    /// <summary>
    /// Handler for AHeroFight.SuperAttack2Finish. It goes straight to the second super hit without
    /// any collision.
    /// </summary>
    private void ShotInMonsterByParticle()
    {
        AudioController.PlaySound("explosion", StreamGroup.FX, 1);
        ShotInSuper2();
    }
    /// <summary>
    /// The hit animation starts only when no hit is already playing. Its length, read from track 0
    /// after HitAnim sets it, schedules BackInIdle. The event is raised either way.
    /// </summary>
    private void ShotIn()
    {
        if (ShotInBoss != null)
        {
            if (animator && !hitInProcess)
            {
                hitInProcess = true;
                HitAnim();
                float t = animator.state.GetCurrent(0).Animation.Duration;
                Invoke(nameof(BackInIdle), t);
            }
            ShotInBoss();
        }
    }
    /// <summary>
    /// Like ShotIn, but it uses HitSuperAnim and stops bullet creation until BackInIdle runs.
    /// </summary>
    private void ShotInSuper2()
    {
        if (ShotInBossSuper2 != null)
        {
            if (animator && !hitInProcess)
            {
                hitInProcess = true;
                canCreateBullet = false;
                HitSuperAnim();
                float t = animator.state.GetCurrent(0).Animation.Duration;
                Invoke(nameof(BackInIdle), t);
            }
            ShotInBossSuper2();
        }
    }
    /// <summary>
    /// Same pattern as ShotIn, used for hits by the hero's body.
    /// </summary>
    private void ShotInSuper()
    {
        if (ShotInBossSuper != null)
        {
            if (animator && !hitInProcess)
            {
                hitInProcess = true;
                HitAnim();
                float t = animator.state.GetCurrent(0).Animation.Duration;
                Invoke(nameof(BackInIdle), t);
            }
            ShotInBossSuper();
        }
    }
    public virtual void HitAnim()
    {
        if (animator)
        {
            animator.state.SetAnimation(0, "hit", false);
        }
    }
    /// <summary>
    /// Plays the same clip as HitAnim here. Subclasses can override it to show a distinct super
    /// hit.
    /// </summary>
    public virtual void HitSuperAnim()
    {
        if (animator)
        {
            animator.state.SetAnimation(0, "hit", false);
        }
    }
    public virtual void TalkAnim()
    {
        if (animator)
        {
            animator.state.SetAnimation(0, "talk", true);
        }
    }
    public virtual void IdleAnim()
    {
        if (animator)
        {
            animator.state.SetAnimation(0, "idel", true);
        }
    }
    public virtual void WalkAnim()
    {
        if (animator)
        {
            animator.state.SetAnimation(0, "walk", true);
        }
    }
    /// <summary>
    /// Ends a hit: clears hitInProcess so the next hit can animate, and allows bullets again.
    /// </summary>
    public void BackInIdle()
    {
        hitInProcess = false;
        canCreateBullet = true;
        IdleAnim();
    }
    public virtual void Death()
    {
        PlayDeath();
    }
    /// <summary>
    /// Boss victory: blocks collisions and mutes music while the "b-4" clip plays. It then restores
    /// music to 0.5 and raises BossWinEndSpeak. With no clip, the delay is 0.
    /// </summary>
    public virtual void WinSpeak()
    {
        finishFight = true;
        StopAllInvoke();
        gameObject.GetComponent<Collider2D>().enabled = false;
        TalkAnim();
        AudioClip speak_1 = LocalizationManager.GetSound("b-4");
        if (speak_1 != null)
        {
            AudioController.PlaySound("b-4", StreamGroup.FX);
            AudioControllerBase.SetMusicVolume(0);
        }
        DOVirtual.DelayedCall(speak_1 != null ? speak_1.length : 0f, () =>
        {
            IdleAnim();
            AudioControllerBase.SetMusicVolume(0.5f);
            if (BossWinEndSpeak != null)
            {
                BossWinEndSpeak();
            }
        });
    }
    /// <summary>
    /// Boss defeat sequence: after the super-hit clip length t, it plays "b-1", waits 0.7 s and
    /// plays "b-3". It then idles and restores music, and 2 s later raises BossFailEndSpeak and
    /// calls GoEnd.
    /// </summary>
    void PlayDeath()
    {
        finishFight = true;
        StopAllInvoke();
        gameObject.GetComponent<Collider2D>().enabled = false;
        canCreateBullet = false;
        AudioClip speak_1 = LocalizationManager.GetSound("b-1");
        AudioClip speak_2 = LocalizationManager.GetSound("b-3");

        HitSuperAnim();
        float t = 0;
        if (animator != null)
        {
            t = animator.state.GetCurrent(0).Animation.Duration;
        }

        // The final true makes the delay ignore Time.timeScale.
        DOVirtual.DelayedCall(t, () =>
        {
            if (speak_1 != null && speak_2 != null)
            {
                TalkAnim();
                // Example: clips of 2 s and 3 s give 5.7 s, so "b-3" starts 2.7 s in and idling
                // starts at 5.7 s. If either clip is missing, speak_duration keeps its current
                // value, which is 0 unless it was set before.
                speak_duration = speak_1.length + speak_2.length + 0.7f;
                AudioController.PlaySound("b-1", StreamGroup.FX);
                AudioControllerBase.SetMusicVolume(0);
                DOVirtual.DelayedCall(speak_1.length + 0.7f, () =>
                {
                    AudioController.PlaySound("b-3", StreamGroup.FX);
                });
            }

            DOVirtual.DelayedCall(speak_duration, () =>
            {
                IdleAnim();
                AudioControllerBase.SetMusicVolume(0.5f);
                DOVirtual.DelayedCall(2, () =>
                {
                    if (BossFailEndSpeak != null)
                    {
                        BossFailEndSpeak();
                    }
                    GoEnd();
                });
            });
        }, true);

    }
    /// <summary>
    /// Walks the Spine boss 15 units right over 2.5 s at default rotation. A Unity Animator gets
    /// the GoEnd trigger, as well or instead.
    /// </summary>
    public virtual void GoEnd()
    {
        if (animator)
        {
            WalkAnim();
            var _transform = GetComponent<Transform>();
            _transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            _transform.DOMoveX(_transform.position.x + 15, 2.5f);
        }
        if (animatorUnity)
        {
            animatorUnity.SetTrigger("GoEnd");

        }

    }
    /// <summary>
    /// Cancels a pending return to idle and frees hitInProcess, but leaves canCreateBullet as it
    /// is.
    /// </summary>
    public void StopBackInIdle()
    {
        CancelInvoke(nameof(BackInIdle));
        hitInProcess = false;
    }
    /// <summary>
    /// Cancels every pending Invoke on this component, BackInIdle included.
    /// </summary>
    public virtual void StopAllInvoke()
    {
        CancelInvoke();
    }
}
