/*
 * Crater that a meteor leaves behind: Appear places it and starts a hint-hand countdown, and
 * Explode, called directly or by PlaygroundController.BossTime, removes it. Explode turns off the
 * collider, fades the sprite over 0.2 s, shows the krater_kick child and destroys the object after
 * 0.5 s. The countdown shares the counter in C_Game_Controller.Instance with other hint objects,
 * so a hand shown elsewhere pauses it.
 */
using System.Collections;
using UnityEngine;
using DG.Tweening;

public class Krater : MonoBehaviour
{
    public GameObject handPrefab;
    SpriteRenderer Sr;
    GameObject Crash;
    Collider2D Coll;

    GameObject hand;
    int timer;
    WaitForSeconds waiter = new WaitForSeconds(1);

    #region Hand

    void OnEnable()
    {
        PlaygroundController.BossTime += Explode;
    }

    void OnDisable()
    {
        PlaygroundController.BossTime -= Explode;
    }

    void CreateHand()
    {
        if (C_Game_Controller.Instance.countHintHand == 0 && C_Game_Controller.Instance.handMeteorShowed == false)
        {
            hand = Instantiate(handPrefab);
            hand.transform.position = gameObject.transform.position;
            hand.transform.SetParent(gameObject.transform);
            hand.transform.localPosition = new Vector3(0, 1.08f, -7);
            C_Game_Controller.Instance.countHintHand++;
        }
    }

    void DestroyHand()
    {
        // Set even when no hand was created, so after the first Explode no crater shows this hint
        // again.
        C_Game_Controller.Instance.handMeteorShowed = true;
        C_Game_Controller.Instance.countHintHand = 0;
        timer = 0;
        Destroy(hand);
    }

    IEnumerator StartHand()
    {
        while (true)
        {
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

    void Awake()
    {
        Sr = GetComponent<SpriteRenderer>();
        // Requires a child named krater_kick; Find returns null otherwise and reading gameObject
        // from it throws.
        Crash = transform.Find("krater_kick").gameObject;
        Coll = GetComponent<Collider2D>();
    }

    /// <summary>
    /// The crater that a meteor leaves: on the ground under it, among the meteor's objects; the
    /// hint hand comes when nothing is tapped for 10 seconds.
    /// </summary>
    public void Appear(Transform meteor, float groundY)
    {
        transform.SetParent(meteor.parent);
        // Keeps the meteor's x and z but takes y from groundY.
        transform.position = new Vector3(meteor.position.x, groundY, meteor.position.z);
        StartCoroutine("StartHand");
    }

    public void Explode()
    {
        float fadeTime = 0.2f;

        Coll.enabled = false;
        Sr.DOFade(0, fadeTime);
        Crash.SetActive(true);
        // The 0.5 s delay outlasts the 0.2 s fade, so the fade finishes before the object is
        // destroyed.
        DOVirtual.DelayedCall(0.5f, () => { Destroy(gameObject); }, false);

        OBTAVEL.AudioController.PlaySound("mt_kill", OBTAVEL.StreamGroup.FX, 1, false);

        StopCoroutine("StartHand");
        timer = 0;
        DestroyHand();
    }
    void DestroySelf()
    {
        Destroy(gameObject);
    }
}
