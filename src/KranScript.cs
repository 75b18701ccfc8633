/*
 * Drives a water valve: OpenDelay schedules Open two seconds later, which starts the water, turns
 * the valve open and begins a hint-hand countdown. Close, called directly or by the
 * PlaygroundController.BossTime event, undoes all of this. Hint state in
 * C_Game_Controller.Instance is shared with other objects, so a hand shown elsewhere pauses this
 * countdown. Past the left screen edge the object is parked under MainPool and deactivated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class KranScript : MonoBehaviour
{
    public GameObject handPrefab;
    public Collider2D Collider;
    public ParticleSystem Water;
    public ParticleSystem Water2;
    public Transform Kran;
    public Transform HitPosition;
    public AudioSource Source;
    private GameObject hand;
    private int timer;
    private WaitForSeconds waiter = new WaitForSeconds(1);

    void OnEnable()
    {
        // Resets the closed pose each time the object is enabled, including reuse after being
        // parked.
        Kran.transform.eulerAngles = new Vector3(0, -90, -90);
        Collider.enabled = true;
        PlaygroundController.BossTime += Close;
    }

    void OnDisable()
    {
        PlaygroundController.BossTime -= Close;
    }

    #region Hand

    void CreateHand()
    {
        // Incrementing the shared counter pauses every other StartHand countdown that waits for it
        // to be zero.
        if (C_Game_Controller.Instance.countHintHand == 0 && C_Game_Controller.Instance.handKranShowed == false)
        {
            hand = Instantiate(handPrefab);
            hand.transform.position = gameObject.transform.position;
            hand.transform.SetParent(gameObject.transform);
            hand.transform.localPosition = new Vector3(2.9f, 2.7f, -7);
            C_Game_Controller.Instance.countHintHand++;
        }
    }

    void DestroyHand()
    {
        // Set even when no hand was created, so after the first Close this valve never shows its
        // hint again.
        C_Game_Controller.Instance.handKranShowed = true;
        C_Game_Controller.Instance.countHintHand = 0;
        timer = 0;
        Destroy(hand);
    }

    IEnumerator StartHand()
    {
        while (true)
        {
            // Seconds count only while no hint is active: 4 idle seconds, a 3-second hint
            // elsewhere, then 6 idle seconds bring the hand at second 13.
            if (C_Game_Controller.Instance.countHintHand == 0)
            {
                yield return waiter;
                timer++;
                if (timer >= 10)
                    break;
            }
            else
                yield return waiter;
        }
        timer = 0;
        CreateHand();
    }

    #endregion
    public void OpenDelay()
    {
        Invoke("Open", 2);
    }

    void Open()
    {
        Water.Play();
        Water2.Play();
        StartCoroutine("RotateOpen");
        StartCoroutine("StartHand");

        OBTAVEL.AudioController.PlaySound("wt_valve", OBTAVEL.StreamGroup.FX, 1, false);
        OBTAVEL.Audio.AudioControllerBase.Play("wt_water_loop").SetGroup(OBTAVEL.StreamGroup.FX).Loop(true).Start();
    }

    public Transform GetFarShootPos()
    {
        return HitPosition;
    }

    public void Prepare()
    {
        Collider.enabled = false;
    }

    public void Close()
    {
        StopCoroutine("StartHand");
        timer = 0;
        DestroyHand();
        // A Close within two seconds of OpenDelay keeps the water from starting.
        CancelInvoke("Open");
        Collider.enabled = false;
        Water.Stop();
        Water2.Stop();
        StartCoroutine("RotateClose");
        OBTAVEL.AudioController.PlaySound("wt_valve", OBTAVEL.StreamGroup.FX, 1, false);
        OBTAVEL.Audio.AudioControllerBase.StopSound("wt_water_loop");
    }

    private IEnumerator RotateOpen()
    {
        // Adds 2 degrees per step until the reported x angle reaches 90, about 45 steps from the
        // enabled pose at 0.
        while (Kran.transform.eulerAngles.x < 90)
        {
            float angle = Kran.transform.eulerAngles.x + 2;
            Kran.transform.eulerAngles = new Vector3(angle, -90, -90);
            yield return new WaitForSeconds(0.01f);
        }
    }

    private IEnumerator RotateClose()
    {
        // Unity reports eulerAngles in 0 to 360, so stepping below 0 reads back near 358, which
        // ends the loop close to the closed pose.
        while (Kran.transform.eulerAngles.x < 260)
        {
            float angle = Kran.transform.eulerAngles.x - 2;
            Kran.transform.eulerAngles = new Vector3(angle, -90, -90);
            yield return new WaitForSeconds(0.01f);
        }
    }

    void FixedUpdate()
    {
        // The valve is parked 20 units past the left edge; without a MainPool object it stays
        // active.
        if (transform.position.x < OBTAVEL.GetScreen.left - 20)
        {
            GameObject pool = GameObject.FindGameObjectWithTag("MainPool");
            if (pool)
            {
                gameObject.transform.SetParent(pool.transform);
                gameObject.SetActive(false);
            }
        }
    }
}
