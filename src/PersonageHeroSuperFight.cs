/*
 * Drives a hero in the boss fight. Each touch, or each left click when running in the Windows
 * editor, turns the hero toward the point and launches a ranged hit there. A hit plays a Spine
 * attack animation and a sound chosen by hero type, moves Target to the point, and asks the
 * particle weapon to fire at it after a delay that also depends on the type. hitInProcess blocks
 * new hits until an Invoke, timed to the animation length, returns the hero to the looping idle.
 * When SuperFightController raises BossTime, any pending idle call is cancelled, a heroic idle
 * loops and all later input is ignored.
 */
using UnityEngine;
using DG.Tweening;
using Spine.Unity;
using OBTAVEL;
using OBTAVEL.Audio;

public class PersonageHeroSuperFight : MonoBehaviour
{
    public enum HeroType
    {
        super,
        spider,
        bat,
        hulk,
        iron
    }
    /// <summary>
    /// Selects the attack animation, the sound clip and the weapon delay.
    /// </summary>
    public HeroType Type;

    public SkeletonAnimation animatorSkeleton;

    public ParticleWeapon HeroParticleWeapons;

    /// <summary>
    /// Moved to every hit point and handed to the weapon, so consecutive hits reuse the same
    /// Transform.
    /// </summary>
    public Transform Target;

    /// <summary>
    /// Length of the last attack in real seconds; for hulk it is already divided by the 1.5 time
    /// scale.
    /// </summary>
    float hitAnimDuration;

    /// <summary>
    /// Set once by OnTimeFinished; nothing here clears it, so input stays off for the rest of the
    /// fight.
    /// </summary>
    private bool isFinish = false;

    /// <summary>
    /// True from the start of FarHit until IdleAnimState runs.
    /// </summary>
    private bool hitInProcess;

    private void OnEnable()
    {
        EasyTouch.On_TouchStart += OnFingerDown;
        SuperFightController.BossTime += OnTimeFinished;
    }

    private void OnDisable()
    {
        EasyTouch.On_TouchStart -= OnFingerDown;
        SuperFightController.BossTime -= OnTimeFinished;
    }

    /// <summary>
    /// A touch within one unit of the hero horizontally leaves the facing unchanged. For a hero at
    /// x=2, a touch at 2.5 keeps the rotation, a touch at 3.5 faces right (0°) and a touch at 0.5
    /// faces left (180° about y).
    /// </summary>
    void OnFingerDown(Gesture gesture)
    {
        if (!isFinish)
        {
            Vector3 touchPoint = gesture.GetTouchToWorldPoint(0);
            if (touchPoint.x > transform.position.x + 1)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (touchPoint.x < transform.position.x - 1)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // A picked object triggers a hit only if it is tagged BlueCore or FireBall, aimed at
            // the object's position. Picking any other object fires nothing, while touching empty
            // space fires at the touch point.
            if (gesture.pickedObject != null)
            {
                if (gesture.pickedObject.tag.Equals("BlueCore"))
                {
                    FarHit(gesture.pickedObject.transform.position);
                }
                if (gesture.pickedObject.tag.Equals("FireBall"))
                {
                    FarHit(gesture.pickedObject.transform.position);
                }
            }
            else
            {
                FarHit(touchPoint);
            }
        }
    }

    void Update()
    {
        // Editor-only mouse path that mirrors OnFingerDown, using a physics raycast in place of
        // EasyTouch's picked object.
        if (Application.platform == RuntimePlatform.WindowsEditor && Input.GetMouseButtonDown(0) && !isFinish)
        {
            Vector3 touchPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (touchPoint.x > transform.position.x + 1)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else if (touchPoint.x < transform.position.x - 1)
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            RaycastHit hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                GameObject target = hit.collider.gameObject;
                if (target.tag.Equals("BlueCore"))
                {
                    FarHit(target.transform.position);
                }
                if (target.tag.Equals("FireBall"))
                {
                    FarHit(target.transform.position);
                }
            }
            else
            {
                FarHit(touchPoint);
            }
        }
    }

    private void OnTimeFinished()
    {
        // Drops a pending IdleAnimState, so the heroic idle set next is not replaced by Idle.
        CancelInvoke();
        animatorSkeleton.state.SetAnimation(0, "heroic_idle", true);
        isFinish = true;
    }

    private void FarHit(Vector3 point)
    {
        if (!hitInProcess)
        {
            hitInProcess = true;
            float delay = 0f;
            // Z is forced to 0 whatever the depth of the world point.
            Target.position = new Vector3(point.x, point.y, 0f);
            HitAnimState();
            PlayEffect(true);

            // For example, super waits 0.4 s and iron 0.2 s before the weapon fires.
            switch (Type)
            {
                case HeroType.super:
                    delay = 0.4f;
                    break;
                case HeroType.spider:
                    delay = 0.5f;
                    break;
                case HeroType.bat:
                    delay = 0.5f;
                    break;
                case HeroType.hulk:
                    delay = 0.5f;
                    break;
                case HeroType.iron:
                    delay = 0.2f;
                    break;
            }

            HeroParticleWeapons.ActivateSuperFight(Target, delay, 1f);
        }
    }

    /// <summary>
    /// A far hit picks the "_2" clip and any other hit the "_1" clip; FarHit is the only caller
    /// here and passes true.
    /// </summary>
    private void PlayEffect(bool isFarhit = true)
    {
        string clipName = string.Empty;
        switch (Type)
        {
            case HeroType.super:
                clipName = "su_2";
                if (!isFarhit)
                    clipName = "su_1";
                break;
            case HeroType.spider:
                clipName = "sp_2";
                if (!isFarhit)
                    clipName = "sp_1";
                break;
            case HeroType.bat:
                clipName = "bt_2";
                if (!isFarhit)
                    clipName = "bt_1";
                break;
            case HeroType.hulk:
                clipName = "hk_2";
                if (!isFarhit)
                    clipName = "hk_1";
                break;
            case HeroType.iron:
                clipName = "im_2";
                if (!isFarhit)
                    clipName = "im_1";
                break;
        }
        AudioControllerBase.Play(new[] { clipName }).SetGroup(StreamGroup.FX).Start();
    }

    private void HitAnimState()
    {
        switch (Type)
        {
            case HeroType.super:
                animatorSkeleton.state.SetAnimation(0, "hit_superman", false);
                // Reads the duration of the entry just set on track 0, so idle is scheduled for
                // the moment the clip ends.
                hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
                ResetHitState(hitAnimDuration);
                break;
            case HeroType.spider:
                animatorSkeleton.state.SetAnimation(0, "hit_spiderman", false);
                hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
                ResetHitState(hitAnimDuration);
                break;
            case HeroType.bat:
                animatorSkeleton.state.SetAnimation(0, "hit_batman", false);
                hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
                ResetHitState(hitAnimDuration);
                break;
            case HeroType.hulk:
                // At 1.5x, a 1.5 s clip finishes in 1 s, and idle is scheduled then.
                animatorSkeleton.state.SetAnimation(0, "hit_hulk", false).TimeScale = 1.5f;
                hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration / 1.5f;
                ResetHitState(hitAnimDuration);
                break;
            case HeroType.iron:
                animatorSkeleton.state.SetAnimation(0, "hit_ironman", false);
                hitAnimDuration = animatorSkeleton.state.GetCurrent(0).Animation.Duration;
                ResetHitState(hitAnimDuration);
                break;
            // A value outside the five members starts no animation and schedules no return to
            // idle.
            default:
                break;
        }
    }

    public void ResetHitState(float delay)
    {
        // Invoke finds the method by its name string, so IdleAnimState must keep that exact name.
        Invoke("IdleAnimState", delay);
    }

    public void IdleAnimState()
    {
        // Clearing hitInProcess here is what lets FarHit accept the next hit.
        animatorSkeleton.state.SetAnimation(0, "Idle", true);
        hitInProcess = false;
    }
}
