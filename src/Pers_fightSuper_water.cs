/*
 * Moves a character in the water scene between houses and off screen with Spine clips and DOTween.
 * A path tween calls OnWaypointChange at each point to set the character's facing and its sorting
 * against the new house. GetOutOnHouse plays the one-shot "hous" clip, and when it completes a
 * voice plays and the character switches to a panic loop. MoveOutOffScreen swims the character
 * left and destroys it, and it sets a flag that makes later Happy calls do nothing.
 */
using Spine.Unity;
using Spine;
using DG.Tweening;
using OBTAVEL;
using UnityEngine;
using Event = Spine.Event;

public class Pers_fightSuper_water : MonoBehaviour
{
    public Vector3           posOnNewHouse;
    public SkeletonAnimation animation;
    private Transform        transf;
    private MeshRenderer     renderer;
    /// <summary>
    /// Set only in MoveOutOffScreen and never cleared.
    /// </summary>
    private bool             isMovedOutTheScreen;
    private string[] voices = {"aaaa1", "aaaa2"};

    private void Awake()
    {
        transf   = GetComponent<Transform>();
        renderer = GetComponent<MeshRenderer>();
    }

    private void Start()
    {
        // This is paired with the removal in OnDestroy, so the handler stays attached while the
        // object is disabled.
        animation.state.Complete += State_End;
    }

    private void OnDestroy()
    {
        animation.state.Complete -= State_End;
    }

    /// <summary>
    /// Called for every completed clip, and once per loop for looping clips. Only "hous" triggers
    /// work; the swimming and drowning names do nothing.
    /// </summary>
    private void State_End(TrackEntry trackEntry)
    {
        switch (trackEntry.Animation.Name)
        {
            case "hous":
                PlayVoice();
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
        GameObject newHouse               = FightSuper_Water_Controller.Instance.newHouse;
        int        newHouseOrderInLayer   = newHouse.GetComponent<HouseController_Water>().GetOrderInLayer();

        if (indexPoint == 0)
        {
            // Order 50 at the first point. At the second point the order is one below the new
            // house; for example, a house order of 20 gives 19, which draws the character behind
            // the house.
            ChangeOrderInLayer(50);
        }

        if (indexPoint == 1)
        {
            // At the second point the character is unrotated; at the third, 180 degrees about Y
            // mirrors it.
            transform.rotation = Quaternion.Euler(0, 0, 0);
            ChangeOrderInLayer(newHouseOrderInLayer - 1);
        }

        if (indexPoint == 2)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    public void MoveOutOffScreen()
    {
        isMovedOutTheScreen = true;
        // Stops any running path or move tween first, so two tweens do not drive the position at
        // once.
        transf.DOKill();
        
        float posXOnScreen  = OBTAVEL.GetScreen.left - 1;
        
        Swim();
        // The target is one unit past the left edge. Int Random.Range gives a vertical drift of -1
        // or 0 units and a duration of 4 to 7 seconds.
        transf.DOMove(new Vector3(posXOnScreen, transf.position.y + Random.Range(-1,1)),
                       Random.Range(4, 8))
              .SetEase(Ease.Linear)
              .OnComplete(() =>
               {
                   Destroy(gameObject);
               });
    }

    public void GetOutOnHouse()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("hous"))
            {
                // Non-looping, so its single Complete reaches State_End; a looping clip would
                // complete again every cycle.
                animation.state.SetAnimation(0, "hous", false);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "hous", false);
        }
    }

    public void GetOffFromHouse()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("house_out"))
            {
                // Also non-looping, but State_End takes no action when it completes.
                animation.state.SetAnimation(0, "house_out", false);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "house_out", false);
        }
    }

    public void IdlePanic()
    {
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

    public void Swim()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("RescueTowerSwimming"))
            {
                animation.state.SetAnimation(0, "RescueTowerSwimming", true);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "RescueTowerSwimming", true);
        }
    }

    public void OnWater()
    {
        if (animation.state.GetCurrent(0) != null)
        {
            if (!animation.state.GetCurrent(0).Animation.Name.Equals("RescueTowerDrown"))
            {
                animation.state.SetAnimation(0, "RescueTowerDrown", true);
            }
        }
        else
        {
            animation.state.SetAnimation(0, "RescueTowerDrown", true);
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
        // Once the character is moving off screen, this does nothing and the swim clip keeps
        // playing.
        if (!isMovedOutTheScreen)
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
    }

    public void PlayVoice()
    {
        int randomIndex = Random.Range(0, voices.Length);
        AudioController.Play(voices[randomIndex]).SetGroup(StreamGroup.FX).Start();
    }
}
