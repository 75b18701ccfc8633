/*
 * Runs a house's fire sequence. OnHouseFiery shows a fire icon above the house, lights each window
 * and roof controller in turn, and starts moving the house's characters away. The characters run
 * to the house that the fire controller reports as not burning, or leave the screen when there is
 * none. A burning-window counter is lowered by the static Extinguished event, but only for windows
 * whose index matches this house. When it runs out, the icon is removed, AllHouseExtinguished is
 * raised and a star is spawned. Event subscriptions exist only between OnEnable and OnDisable.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.Audio;

public class HouseController_Fire : MonoBehaviour
{
    public delegate void Callback();
    /// <summary>
    /// Raised at the start of PersUnhook, and only while the fire controller has not yet flagged
    /// that all characters have gone.
    /// </summary>
    public static event Callback AllarmHouseFiery;
    public static event Callback AllHouseExtinguished;

    public GameObject fireIconPrefab;
    public List<GameObject> pers;
    /// <summary>
    /// Set on fire in array order, one every 0.1 s.
    /// </summary>
    public Window_fire_fight_controller[] allWindowsAndRoof;
    /// <summary>
    /// Every window of every house raises the same static Extinguished event, so this value filters
    /// out windows that belong to other houses.
    /// </summary>
    public int index;
    public bool houseFiery;

    GameObject star;
    GameObject fireIcon;
    GameObject newHouse;
    SpriteRenderer spriteRender;
    HouseController_Fire houseTarget;
    /// <summary>
    /// Both arrays have six slots, so pers must hold at most six characters when PersUnhook runs.
    /// </summary>
    Pers_fightSuper_fire[] target;
    Vector3[][] paths;
    Collider2D collider;
    /// <summary>
    /// Set to 3 in OnHouseFiery, so the house counts as extinguished after three matching
    /// Extinguished events.
    /// </summary>
    int fieryWindowsCounter;
    /// <summary>
    /// The loop index is a field so that OnWaypointChangeTarget can read the character currently
    /// being moved.
    /// </summary>
    int i;

    WaitForSeconds waiter = new WaitForSeconds(.1f);
    WaitForSeconds waiter2 = new WaitForSeconds(.3f);

    void Awake()
    {
        target = new Pers_fightSuper_fire[6];
        paths = new Vector3[6][];
        spriteRender = GetComponent<SpriteRenderer>();
        collider = GetComponent<Collider2D>();
    }

    void OnEnable()
    {
        Window_fire_fight_controller.Extinguished += OnExtinguishedWindow;
        SuperFightController.BossTime += OnTimeFinished;
    }

    void OnDisable()
    {
        Window_fire_fight_controller.Extinguished -= OnExtinguishedWindow;
        SuperFightController.BossTime -= OnTimeFinished;
    }

    IEnumerator PersUnhook()
    {
        if (!FightSuper_Fire_Controller.Instance.allPersGoAway)
        {
            if (AllarmHouseFiery != null)
            {
                AllarmHouseFiery();
            }

            // Waits 0.1 s after the alarm before reading notFieryHouse.
            yield return waiter;

            float translationX = 0;
            newHouse = FightSuper_Fire_Controller.Instance.notFieryHouse;
            if (newHouse != null)
            {
                // Characters stop 2 units on the inner side of the target house. For example, a
                // target house at (5, 1) gives an end point of (3, 0).
                if (newHouse.transform.position.x > 0)
                {
                    translationX = -2f;
                }
                else
                {
                    translationX = 2;
                }

                houseTarget = newHouse.GetComponent<HouseController_Fire>();

                for (i = 0; i < pers.Count; i++)
                {
                    // The character is detached and then reparented with worldPositionStays true,
                    // so it changes owner without jumping on screen.
                    pers[i].transform.SetParent(null);
                    target[i] = pers[i].GetComponent<Pers_fightSuper_fire>();
                    pers[i].transform.SetParent(newHouse.transform, true);
                    target[i].Run();
                    // The path runs through (0, -3) and then to the spot beside the target house.
                    paths[i] = new Vector3[] { new Vector3(0, -3f), new Vector3(newHouse.transform.position.x + translationX, newHouse.transform.position.y - 1f) };
                    target[i].PlayVoice();
                    // The integer overload of Random.Range excludes its maximum, so the tween
                    // always lasts 4 s. When it completes, the character moves into the target
                    // house's list.
                    pers[i].transform.DOPath(paths[i], Random.Range(4, 5), PathType.Linear, PathMode.Full3D).OnWaypointChange(target[i].OnWaypointChange).OnComplete(() =>
                    {
                        houseTarget.AddPers(pers[i]);
                        RemovePers(pers[i]);
                    });
                    // Departures are staggered by 0.1 s.
                    yield return waiter;
                }

                i = 0;
            }
            else
            {
                // When no house is free of fire, this flag makes later fires skip the whole unhook
                // step. The current characters leave the screen 0.3 s apart.
                FightSuper_Fire_Controller.Instance.allPersGoAway = true;

                i = 0;

                for (; i < pers.Count; i++)
                {
                    pers[i].GetComponent<Pers_fightSuper_fire>().MoveOutOffScreen();
                    pers[i].GetComponent<Pers_fightSuper_fire>().PlayVoice();
                    yield return waiter2;
                }


            }
        }
    }

    #region Windows

    IEnumerator FieryAllWindowsAndRoof()
    {
        foreach (Window_fire_fight_controller item in allWindowsAndRoof)
        {
            item.OnFire();

            yield return waiter;
        }
    }

    void OnExtinguishedWindow(int indexWindow)
    {
        if (indexWindow == index)
        {
            fieryWindowsCounter--;

            // Using <= and then resetting to 0 keeps extra Extinguished events from pushing the
            // count negative.
            if (fieryWindowsCounter <= 0)
            {
                DestroyFireIcon();
                fieryWindowsCounter = 0;
                houseFiery = false;
                if (AllHouseExtinguished != null)
                {
                    AllHouseExtinguished();
                }

                PlayStar();
            }
        }
    }    

    #endregion

    #region Fire_House

    public void OnHouseFiery()
    {
        CreateFireIcon();
        fieryWindowsCounter = 3;
        houseFiery = true;
        // Both coroutines run at the same time: windows catch fire while the characters leave.
        StartCoroutine("FieryAllWindowsAndRoof");
        StartCoroutine("PersUnhook");
    }

    public void PlayStar()
    {
        AudioController.Play("Star").SetGroup(StreamGroup.FX).Start();
        star = PoolManager.GetObject("StarResult", Vector3.zero);
        string starD1 = "StarResult_d1";
        // If the pool returns no "StarResult" object, a "StarResult_d1" object is used instead.
        star = star == null ? PoolManager.GetObject(starD1, Vector3.zero) : star;
        star.transform.position = transform.position;

    }

    #endregion

    #region PersManagement

    /// <summary>
    /// Duplicates are ignored, so a character that arrives twice is listed only once.
    /// </summary>
    public void AddPers(GameObject newPers)
    {
        if (!pers.Contains(newPers))
        {
            pers.Add(newPers);
        }
    }

    public void RemovePers(GameObject newPers)
    {
        if (pers.Contains(newPers))
        {
            pers.Remove(newPers);
        }
    }

    #endregion

    void OnWaypointChangeTarget(int point)
    {
        if (point == 0)
        {
        }

        // At waypoint 1 the character turns toward the target house's side of the screen. It is
        // also sorted one order behind the house, so it appears to go in.
        if (point == 1)
        {
            int indexHouse = houseTarget.GetOrderInLayer();

            if (houseTarget.transform.position.x > 0)
            {
                target[i].transform.rotation = Quaternion.Euler(0, 0, 0);
            }
            else
            {
                target[i].transform.rotation = Quaternion.Euler(0, 180, 0);
            }

            target[i].ChangeOrderInLayer(indexHouse - 1);
        }

        if (point == 2)
        {
        }
    }

    public void EnableCollider(bool enable)
    {
        collider.enabled = enable;
    }

    /// <summary>
    /// Characters use this sorting order to draw themselves just behind the house.
    /// </summary>
    public int GetOrderInLayer()
    {
        return spriteRender.sortingOrder;
    }

    #region FireIcon

    void CreateFireIcon()
    {
        fireIcon = Instantiate(fireIconPrefab);

        // The icon sits 2 units toward the screen centre and 5 units up. At exactly x = 0 neither
        // branch runs, and the icon keeps the prefab's position.
        if (gameObject.transform.position.x < 0)
        {
            fireIcon.transform.position = new Vector3(gameObject.transform.position.x + 2, gameObject.transform.position.y + 5, 0);
        }

        if (gameObject.transform.position.x > 0)
        {
            fireIcon.transform.position = new Vector3(gameObject.transform.position.x - 2, gameObject.transform.position.y + 5, 0);
        }
    }

    void DestroyFireIcon()
    {
        Destroy(fireIcon);
    }

    /// <summary>
    /// When BossTime fires, the icon is removed even if windows are still burning.
    /// </summary>
    void OnTimeFinished()
    {
        DestroyFireIcon();
    }

    #endregion
}
