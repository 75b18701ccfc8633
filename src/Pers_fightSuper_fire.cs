/*
 * Drives a fleeing character in the fire scene with Spine animation clips and DOTween movement. A
 * path tween reports each waypoint it reaches to OnWaypointChange or OnWaypointChangeFinal, which
 * turn the character to face its next leg. At the second waypoint the character is also sorted
 * just behind the house that is not burning. When the one-shot "hous" clip completes, the
 * character switches to a looping panic idle, and MoveOutOffScreen runs it off the left edge and
 * then destroys it.
 */
using Spine;
using Spine.Unity;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using Event = Spine.Event;

public class Pers_fightSuper_fire : MonoBehaviour
{
    public Vector3           posOnNewHouse;
    public SkeletonAnimation animation;
    private Transform        transf;
    private MeshRenderer     renderer;
    /// <summary>
    /// PlayVoice picks one of these voice clip names at random on each call.
    /// </summary>
    private string[] voices = {"aaaa1", "aaaa2"};

    private void Awake()
    {
        transf   = GetComponent<Transform>();
        renderer = GetComponent<MeshRenderer>();
    }

    private void Start()
    {
        // The handler is attached in Start, once the animation field is in use, and removed again
        // in OnDisable.
        animation.state.Complete += State_End;
    }

    private void OnDisable()
    {
        animation.state.Complete -= State_End;
    }

    /// <summary>
    /// This is raised for every completed clip, and a looping clip completes once per loop. Only
    /// "hous" leads to an action; every other name, including the two listed, does nothing.
    /// </summary>
    private void State_End(TrackEntry trackEntry)
    {
        switch (trackEntry.Animation.Name)
        {
            case "hous":
                IdlePanic();
                break;
            case "RescueTowerSwimming":
                break;
            case "RescueTowerDrown":
                break;
        }
    }


    public void SetOnPosOnNewHouse()
    {
        transform.localPosition = posOnNewHouse;
    }

    public void ChangeOrderInLayer(int order)
    {
        renderer.sortingOrder = order;
    }

    public void OnWaypointChange(int indexPoint)
    {
        GameObject notFireHouse               = FightSuper_Fire_Controller.Instance.notFieryHouse;
        int        notFireHouseOrderInLayer   = notFireHouse.GetComponent<HouseController_Fire>().GetOrderInLayer();

        if (indexPoint == 0)
        {
            // Left of the origin the character stays unrotated; right of it, a 180 degree turn
            // about Y mirrors it. The return skips the index 1 block, which cannot match here
            // anyway.
            if (transform.position.x < 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                return;
            }

            transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        if (indexPoint == 1)
        {
            if (notFireHouse.transform.position.x > 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            // One below the house's order draws the character behind the house; for example, a
            // house order of 10 gives 9.
            ChangeOrderInLayer(notFireHouseOrderInLayer - 1);
        }
    }

    public void OnWaypointChangeFinal(int indexPoint)
    {
        if (indexPoint == 0)
        {
            if (transform.position.x < 0)
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
                return;
            }

            transform.rotation = Quaternion.Euler(0, 180, 0);
        }

        if (indexPoint == 1)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    public void MoveOutOffScreen()
    {
        Run();
        transf.DOKill();
        
        // One unit past the left screen edge, so the character is fully out of view before it is
        // destroyed.
        float posXOnScreen  = OBTAVEL.GetScreen.left - 1;
        float posYOnScreen  = -8;
        
        Vector3[] path = new Vector3[]
        {
            new Vector3(0, posYOnScreen),
            new Vector3(posXOnScreen, posYOnScreen)
        };

        transf.DOKill();
        // The path runs to (0, -8), then left along y = -8. The int overload of Random.Range makes
        // the duration 4, 5, 6 or 7 seconds.
        transf.DOPath(path, Random.Range(4, 8), PathType.Linear, PathMode.Full3D)
              .OnWaypointChange(OnWaypointChangeFinal)
              .OnComplete(() =>
               {
                   Destroy(gameObject);
               });
    }

    public void IdlePanic()
    {
        // Track 0 is restarted only when it is empty or playing another clip, so repeated calls
        // leave a running loop undisturbed. Run, Idle and Happy follow the same pattern.
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("idle_panic"))
            {
                animation.state.SetAnimation(0, "idle_panic", true);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "idle_panic", true);
        }
    }

    public void Run()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("run_panic"))
            {
                animation.state.SetAnimation(0, "run_panic", true);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "run_panic", true);
        }
    }

    public void Idle()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("Idle"))
            {
                animation.state.SetAnimation(0, "Idle", true);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "Idle", true);
        }
    }

    public void Happy()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("happy"))
            {
                animation.state.SetAnimation(0, "happy", true);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "happy", true);
        }
    }

    public void PlayVoice()
    {
        // The upper bound is exclusive, so with two names the index is 0 or 1.
        int randomIndex = Random.Range(0, voices.Length);
        AudioController.Play(voices[randomIndex]).SetGroup(StreamGroup.FX).Start();
    }
}
