using Spine.Unity;
using UnityEngine;

/// <summary>
/// The all-fight's main boss: it moves to one of its positions and plays an attack there; each
/// attack that plays to its end raises CreateM, for a small boss to be made in front of it.
/// </summary>
public class C_MainBoss : MonoBehaviour
{
    public delegate void Callback();

    public static event Callback CreateM;

    public SkeletonAnimation anim;
    public Transform[] positions;

    void Start()
    {
        anim.state.Complete += OnComplete;
    }

    void OnDestroy()
    {
        anim.state.Complete -= OnComplete;
    }

    public void MoveTo(int indexPos)
    {
        transform.position = positions[indexPos].position;
    }

    /// <summary>
    /// Plays the attack once and goes back to the idle loop.
    /// </summary>
    public void SetAnim(string name)
    {
        anim.state.SetAnimation(0, name, false);
        anim.state.AddAnimation(0, "Idle", true, 0);
    }

    void OnComplete(Spine.TrackEntry entry)
    {
        if (entry.Animation.Name != "Idle" && CreateM != null)
        {
            CreateM();
        }
    }
}
