/*
 * Raises a house while it collides with "Water". On contact, the Up animation plays, running
 * tweens are killed, a once-per-second Timer starts and the characters climb onto the house.
 * Losing contact resets the timer, sinks the house back to startPos over 6 s and brings the
 * characters down. When the timer reaches timeToDown, the house sinks, turns off its collider and
 * calls the controller's FinalCheck. Two seconds later the characters either swim to newHouse
 * (indexLevel below 2) or leave the screen. When BossTime fires instead, the house sinks and the
 * characters stay on it and cheer.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using OBTAVEL;

public class HouseController_Water : MonoBehaviour
{
    public int indexLevel;
    public SpriteRenderer spriteRender;
    public Animator animator;
    public List<GameObject> pers;
    public GameObject newHouse;
    public int timeToDown = 60;

    HouseController_Water houseTarget;
    Pers_fightSuper_water[] target;
    Vector3[][] paths;
    Collider2D collider;

    Vector3 startPos;
    Transform transf;
    float endPosX;
    /// <summary>
    /// Read by other houses through IsInDownProcess, so arriving swimmers climb onto the roof only
    /// if this house is not sinking.
    /// </summary>
    bool inDownProcess;
    /// <summary>
    /// This guard makes repeated enter and exit contacts act only once per change.
    /// </summary>
    bool liffed;
    int timer;
    int indexMemory;

    WaitForSeconds waiter = new WaitForSeconds(0.1f);
    WaitForSeconds waiter3 = new WaitForSeconds(1f);
    int swimTime = 3;

    void Awake()
    {
        target = new Pers_fightSuper_water[6];
        paths = new Vector3[6][];
        collider = GetComponent<Collider2D>();
        transf = GetComponent<Transform>();
        endPosX = GetScreen.left - 2f;
        startPos = transf.position;
    }

    IEnumerator Timer()
    {
        while (true)
        {
            yield return waiter3;
            timer++;
            // With the default timeToDown of 60 and 1-second waits, this runs about 60 s after the
            // house first rises.
            if (timer >= timeToDown)
            {
                transf.DOKill();
                collider.enabled = false;
                animator.ResetTrigger("Up");
                animator.SetTrigger("Down");
                transf.DOMove(startPos, 6f).OnComplete(() => FightSuper_Water_Controller.Instance.FinalCheck());
                DOVirtual.DelayedCall(2f, () =>
                {
                    if (indexLevel < 2)
                    {
                        StartCoroutine(PersUnhook(newHouse));
                    }
                    else
                    {
                        UnhookPersFinal();
                    }
                });
                

                // The coroutine was started by name, so it can be stopped by name here.
                StopCoroutine("Timer");
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Water") && !liffed)
        {
            inDownProcess = false;
            liffed = true;
            animator.ResetTrigger("Down");
            animator.SetTrigger("Up");
            transf.DOKill();
            StartCoroutine("Timer");
            PersGetOutOnHouse();
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {

        if (collision.gameObject.tag.Equals("Water") && liffed)
        {
            inDownProcess = true;
            liffed = false;
            timer = 0;
            animator.ResetTrigger("Up");
            animator.SetTrigger("Down");
            transf.DOMove(startPos, 6f);
            StopCoroutine("Timer");
            PersGetOffFromHouse();
        }
    }

    void OnEnable()
    {
        SuperFightController.BossTime += OnTimeFinished;
    }

    void OnDisable()
    {
        SuperFightController.BossTime -= OnTimeFinished;
    }

    IEnumerator PersUnhook(GameObject newHouse)
    {
        FightSuper_Water_Controller.Instance.newHouse = newHouse;
        houseTarget = newHouse.GetComponent<HouseController_Water>();

        for (int i = 0; i < pers.Count; i++)
        {
            Debug.Log("PersCount - " + pers.Count);
            pers[i].transform.SetParent(null);
            target[i] = pers[i].GetComponent<Pers_fightSuper_water>();
            // Characters are parented under the new house's first child and keep their world
            // position.
            pers[i].transform.SetParent(newHouse.transform.GetChild(0), true);
            target[i].Swim();
            // Each swim goes first to a point left of the new house and 1 unit above it, then to
            // 1.5 units below its centre, taking swimTime seconds.
            paths[i] = new Vector3[] { new Vector3(newHouse.transform.position.x + Random.Range(-4, -5), newHouse.transform.position.y + 1), new Vector3(newHouse.transform.position.x, newHouse.transform.position.y - 1.5f) };
            // indexMemory counts finished swims. Every swim has the same length, so swims finish
            // in the order they started, and the counter matches the loop index.
            pers[i].transform.DOPath(paths[i], swimTime, PathType.Linear, PathMode.Full3D).OnWaypointChange(target[i].OnWaypointChange).OnComplete(() =>
            {
                Debug.Log("I - " + indexMemory);
                houseTarget.AddPers(pers[indexMemory]);
                target[indexMemory].SetOnPosOnNewHouse();
                if (!houseTarget.IsInDownProcess())
                {

                    target[indexMemory].GetOutOnHouse();
                }
                indexMemory++;
            });
            yield return waiter;
        }   
        // Waits swimTime × count seconds before clearing the list. For example, 3 characters give
        // 9 s, well after the last swim ends at about 3.2 s.
        yield return new WaitForSeconds(swimTime * pers.Count);
        RemovePers();

    }

    public void AddPers(GameObject newPers)
    {
        pers.Add(newPers);
    }

    public void RemovePers()
    {
        pers.Clear();
    }

    public int GetOrderInLayer()
    {
        return spriteRender.sortingOrder;
    }

    public bool IsInDownProcess()
    {
        return inDownProcess;
    }

    /// <summary>
    /// Same sinking as the timeout, except the characters stay put and switch to their happy state.
    /// </summary>
    void FinalDown()
    {
        transf.DOKill();
        collider.enabled = false;
        animator.ResetTrigger("Up");
        animator.SetTrigger("Down");
        transf.DOMove(startPos, 6f).OnComplete(() => FightSuper_Water_Controller.Instance.FinalCheck());
        StopCoroutine("Timer");
        PersHappy();
    }

    public void UnhookPersFinal()
    {
        foreach (GameObject item in pers)
        {
            item.GetComponent<Pers_fightSuper_water>().MoveOutOffScreen();
        }
    }

    void PersGetOutOnHouse()
    {
        foreach (GameObject item in pers)
        {
            item.GetComponent<Pers_fightSuper_water>().GetOutOnHouse();
        }
        
    }

    void PersGetOffFromHouse()
    {
        foreach (GameObject item in pers)
        {
            item.GetComponent<Pers_fightSuper_water>().GetOffFromHouse();
        }
    }

    void PersHappy()
    {
        foreach (GameObject item in pers)
        {
            item.GetComponent<Pers_fightSuper_water>().SetOnPosOnNewHouse();
            item.GetComponent<Pers_fightSuper_water>().Happy();
        }
    }

    #region Events

    void OnTimeFinished()
    {
        FinalDown();
    }

    #endregion
}
