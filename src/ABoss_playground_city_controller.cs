using Spine.Unity;
using UnityEngine;

public abstract class ABoss_playground_city_controller : MonoBehaviour
{
    private bool subscribed;
    public SkeletonAnimation animator; //аниматор
    private bool isRunning;
    private Transform transf;
    [HideInInspector]
    public bool finish;

    private void Awake()
    {
        isRunning = true;
        transf = GetComponent<Transform>();
    }

    public virtual void OnEnable()
    {
        // Go is not subscribed here. Stop adds it the first time the hero stops after an enable.
        PersonageHero.Stop += Stop;
        PlaygroundController.BossTime += StopIdle;
    }

    public virtual void OnDisable()
    {
        PersonageHero.Stop -= Stop;
        PersonageHero.Go -= Go;
        subscribed = false;
        PlaygroundController.BossTime -= StopIdle;
    }

    //анимка на идле рандом
    public virtual void IdleRandAnim()
    {
    }

    //анимка на идле 
    public virtual void IdleAnim()
    {
    }

    //анимка на бег
    public virtual void RunAnim()
    {
    }

    //анимка на удар
    public virtual void HitAnim()
    {
    }

    public void Hit()
    {
        if (!finish)
        {
            // Cancelling first makes repeated hits restart the timer instead of queueing several
            // Idle calls.
            CancelInvoke("Idle");
            HitAnim();
            // This needs HitAnim to have set an entry on track 0. Idle runs 0.3 s before the hit
            // clip ends, so the next loop starts without a pause.
            var time = animator.state.GetCurrent(0).Animation.Duration;
            Invoke("Idle", time - 0.3f);
        }
    }

    //если герой стоит, то начинается идле анимация
    public void Idle()
    {
        // After a hit, Idle goes back to the loop that matches whether the hero is moving.
        if (isRunning)
        {
            RunAnim();
        }
        else
        {
            IdleRandAnim();
        }
    }
    
    //если уровень пройден, то анимка на грусть босса, после того как герой выходит из перехода
    public void StopIdle()
    {
        // From here on, finish blocks Hit, Stop and Go.
        finish = true;
        PersonageHero.Go -= Go;
        CancelInvoke("Idle");
        // Negative x scale turns the boss around. Flipping only when positive keeps repeated calls
        // from turning it back.
        if (transf.localScale.x > 0f)
        {
            transf.localScale = new Vector3(transf.localScale.x * -1f, transf.localScale.y, transf.localScale.z);
            print(transf.localScale);
        }

        IdleAnim();
    }

    //действия, происходяшие при остановке героя
    public void Stop()
    {
        if (!finish)
        {
            CancelInvoke("Idle");
            if (!subscribed)
            {
                subscribed = true;
                PersonageHero.Go += Go;
            }

            if (transf.localScale.x > 0f)
            {
                transf.localScale = new Vector3(transf.localScale.x * -1f, transf.localScale.y, transf.localScale.z);
                print(transf.localScale);
            }

            IdleRandAnim();
            isRunning = false;
        }
    }

    public void Go()
    {
        if (!finish)
        {
            CancelInvoke("Idle");
            // Go restores positive x scale, the facing Stop and StopIdle undo.
            if (transf.localScale.x < 0f)
            {
                transf.localScale = new Vector3(transf.localScale.x * -1f, transf.localScale.y, transf.localScale.z);
                print(transf.localScale);
            }

            RunAnim();
            isRunning = true;
        }
    }
}
