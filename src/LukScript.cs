/*
 * Runs a hatch that opens after a delay to release water and closes on the BossTime event.
 * OpenDelay schedules Open in two seconds. Open slides the lid, starts the water and sounds, and
 * starts a coroutine that shows a hint hand after ten idle seconds, tracked through shared
 * counters on C_Game_Controller. Close reverses all of this. FixedUpdate parks the object in the
 * pool.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using OBTAVEL;

public class LukScript : MonoBehaviour
{
    public GameObject handPrefab;
    public Collider2D Collider;
    public Transform Krushka;
    public ParticleSystem Water;
    public AudioSource Source;

    private GameObject hand;
    /// <summary>
    /// Reused on every loop step, so each step waits one second.
    /// </summary>
    WaitForSeconds waiter = new WaitForSeconds(1);


    private void OnEnable()
    {
        Collider.enabled = true;
        // Subscribed only while enabled, so a parked, disabled hatch ignores BossTime.
        PlaygroundController.BossTime += Close;
    }

    private void OnDisable()
    {
        PlaygroundController.BossTime -= Close;
    }

    private void CreateHand()
    {
        // countHintHand counts the hands currently shown, and handLukShowed stays true after any
        // DestroyHand, so the hand appears at most once until it is reset elsewhere.
        if (C_Game_Controller.Instance.countHintHand == 0 && !C_Game_Controller.Instance.handLukShowed)
        {
            hand = Instantiate(handPrefab);
            hand.transform.position = gameObject.transform.position;
            hand.transform.SetParent(gameObject.transform);
            hand.transform.localPosition = new Vector3(0f, 1.08f, -7f);
            C_Game_Controller.Instance.countHintHand++;
        }
    }

    private void DestroyHand()
    {
        C_Game_Controller.Instance.handLukShowed = true;
        C_Game_Controller.Instance.countHintHand = 0;
        timer = 0;
        Destroy(hand);
    }

    int timer = 0;

    IEnumerator StartHand()
    {
        while (true)
        {
            // The timer advances only while no hand exists and pauses otherwise, so a hand needs
            // ten free seconds in total.
            if (C_Game_Controller.Instance.countHintHand == 0)
            {
                yield return waiter;
                timer++;
                if (timer >= 10) break;
            }
            else
            {
                yield return waiter;
            }
        }
        timer = 0;
        CreateHand();
    }

    public void OpenDelay()
    {
        Invoke("Open", 2f);
    }

    private void Open()
    {
        StartCoroutine("StartHand");

        Krushka.DOLocalMoveX(-2.5f, 0.5f).OnComplete(() =>
        {
            Water.Play();
        });

        AudioController.PlaySound("wt_hatch_open", StreamGroup.FX, 1, loop: false);
        OBTAVEL.Audio.AudioControllerBase.Play("wt_water_loop").SetGroup(StreamGroup.FX).Loop(true).Start();
    }

    public void Close()
    {
        // Stopping by name matches the string-based start in Open.
        StopCoroutine("StartHand");
        timer = 0;
        // Marks the hand as shown even when none appeared, so after any Close no hatch shows it
        // again.
        DestroyHand();
        CancelInvoke("Open");
        Collider.enabled = false;
        Water.Stop();
        Krushka.DOLocalMoveX(0f, 0.5f).OnComplete(() =>
        {
        });
        AudioController.PlaySound("wt_hatch_close", StreamGroup.FX, 1, loop: false);
        OBTAVEL.Audio.AudioControllerBase.StopSound("wt_water_loop");
    }


    private void FixedUpdate()
    {
        // Once 20 units past the left edge, the hatch is parked in the pool, closed if it is open;
        // with no pool, it stays active.
        if (transform.position.x < GetScreen.left - 20)
        {
            GameObject pool = GameObject.FindGameObjectWithTag("MainPool");

            if (pool)
            {
                // Closes only when the water is running, so an unopened hatch does not play the
                // close sound.
                if (Water.isPlaying) Close();
                gameObject.transform.SetParent(pool.transform);
                gameObject.SetActive(false);
            }
        }
    }

    void OnShowHand()
    {
        Water.Play();
    }
}
