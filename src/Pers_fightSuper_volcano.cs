/*
 * Walks the character toward a target, pauses once at the screen bottom, then walks on and
 * destroys itself. OnEnable starts the first walk, Update watches the height, and the stopped flag
 * lets the pause happen only once.
 */
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;
using OBTAVEL;

public class Pers_fightSuper_volcano : MonoBehaviour
{
    [SerializeField]
    private Transform        destination;
    private SkeletonAnimation animator;
    private Transform        transf;
    private float            stopPos;
    private bool             stopped;
    private string[]         voices = {"aaaa1", "aaaa2"};
    // Use this for initialization
    void Awake()
    {
        animator = GetComponent<SkeletonAnimation>();
        transf   = GetComponent<Transform>();
        // One unit above the bottom edge of the screen.
        stopPos  = OBTAVEL.GetScreen.bottom + 1;
    }

    // Update is called once per frame
    void Update()
    {
        if(!stopped && transf.position.y <= stopPos)
        {
            transf.DOKill();
            stopped = true;
            animator.state.SetAnimation(0, "Idle", false);
            float durr = animator.state.GetCurrent(0).Animation.Duration;
            // durr - durr / 2 is half the Idle clip; for example, 1.2 s gives 0.6 s. The true
            // argument makes the delay ignore time scale.
            DOVirtual.DelayedCall(durr - durr / 2, () =>
            {
                animator.state.SetAnimation(0, "run_panic", false);
                MoveForTheScreen(2f);
            }, true);
        }
    }

    private void OnEnable()
    {
        MoveForTheScreen(4f);
    }

    public void MoveForTheScreen(float time)
    {
        PlayVoice();
        // Int Random.Range(-1, 1) gives -1 or 0, so a 4 s walk lasts 3 or 4 s and a 2 s walk lasts
        // 1 or 2 s.
        transf.DOLocalMove(destination.localPosition, time + Random.Range(-1, 1), false)
              .SetEase(Ease.Linear)
              .OnComplete(() =>
               {
                   Destroy(gameObject);
               });
    }

    public void PlayVoice()
    {
        int randomIndex = Random.Range(0, voices.Length);
        AudioController.Play(voices[randomIndex]).SetGroup(StreamGroup.FX).Start();
    }
}
