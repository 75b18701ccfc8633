/*
 * Lets the player tap a costume piece so it flies onto the character and then announces which
 * outfit was put on. OnPointerDown checks two flags on C_LevelController.Instance, blocks further
 * taps, stores the item in the static itemBeginTapable and, after a delay, calls Move. Move tweens
 * the item to the object tagged "Body" or "Head", hides both sprites, reopens input and calls
 * PostEvent, which raises the events that match the item's name. Items whose name starts with
 * "Mask" go to the head after 0.3 s; all others go to the body after 0.6 s, with shinyObj shown
 * first.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class TapablePers : MonoBehaviour, IPointerDownHandler
{
    public Vector3 startPosition { get; set; } // хранит исходную позицию объекта

    /// <summary>
    /// Static, so it is shared by every instance; it is set on tap and cleared only after PostEvent
    /// has read its name.
    /// </summary>
    public static GameObject itemBeginTapable;

    GameObject body;
    GameObject head;

    Transform startParent; // исходный родитель объекта
    SpriteRenderer sprite;
    [SerializeField]
    private float speed; // скорость перемещения объектов

    public delegate void Callback2(string item);
    public static event Callback2 RacconOneItemDressed;
    public delegate void Callback();
    /// <summary>
    /// Each event belongs to one exact object name, and PostEvent raises it only when that item
    /// lands on the object with the matching tag.
    /// </summary>
    public static event Callback ActivateSuper, ActivateSpider, ActivateIron, ActivateHulk, ActivateBat, ActivateIronMask, ActivateBatMask, ActivateSpiderMask, ActivateHulkMask, ActivateSuperMask;

    public static event Callback HideBody, HideHead;

    public void Awake()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
        // The scene needs objects tagged "Body" and "Head" when this awakes, or head is null and
        // the log line below throws.
        body = GameObject.FindGameObjectWithTag("Body");
        head = GameObject.FindGameObjectWithTag("Head");
        Debug.Log(head.gameObject.name);
    }


    void HideMaskCollider()
    {
        Debug.Log("HideMaskCollider");
        // Looks the Body up again by tag and draws it at sorting order 10, above renderers with a
        // lower order in the same layer.
        GameObject.FindGameObjectWithTag("Body").GetComponent<SpriteRenderer>().sortingOrder = 10;
    }

    private void OnEnable()
    {
        DragablePers.StopMove += On_StopMove;
    }
    void On_StopMove()
    {
        // KillAll stops every DOTween tween, not just this object's; a pending
        // DOVirtual.DelayedCall is a tween too, so a move not yet started is cancelled and its
        // OnComplete never resets canTap.
        DOTween.KillAll();
    }

    void OnDisable()
    {
        DragablePers.StopMove -= On_StopMove;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // canTap is cleared at once, so taps on any item are ignored until Move's OnComplete sets
        // it back.
        if ((C_LevelController.Instance.canTap == true) && (C_LevelController.Instance.canDress == true))
        {
            C_LevelController.Instance.canTap = false;
            itemBeginTapable = gameObject;

            startPosition = transform.localPosition; // запоминаем начальную позицию
            startParent = transform.parent; // запоминаем начального родителя

            // The prefix test is case-sensitive: "Maskbat" goes to the head, "bat" to the body.
            if (gameObject.name.StartsWith("Mask"))
            {
                DOVirtual.DelayedCall(.3f, () =>
                {
                    Move(head);
                });
            }
            else
            {
                HideMaskCollider();
                C_LevelController.Instance.shinyObj.SetActive(true);
                DOVirtual.DelayedCall(.6f, () =>
                {
                    Move(body);
                });
            }
        }
    }

    void Move(GameObject position)
    {
        C_LevelController.Instance.canDrug = false;
        // DOMove works in world space, reads the target position once when it starts and lasts 1
        // second.
        transform.DOMove(position.transform.position, 1).OnComplete(() =>
        {
            C_LevelController.Instance.canDrug = true;
            C_LevelController.Instance.canTap = true;
            // The target and the item both end up invisible; the look after dressing depends on
            // whoever handles the events raised next.
            position.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            sprite.enabled = false;
            // PostEvent reads itemBeginTapable.name, so it must run before the field is cleared on
            // the next line.
            PostEvent(position);
            itemBeginTapable = null;
        });


    }

    /// <summary>
    /// Compares exact names, so unknown names raise nothing. For example, "Maskbat" landing on Head
    /// raises ActivateBatMask and then RacconOneItemDressed("Maskbat").
    /// </summary>
    void PostEvent(GameObject destination)
    {

        // Body items raise, in this order, their Activate event, HideBody, then
        // RacconOneItemDressed with their name.
        if (itemBeginTapable.name.Equals("super") && destination.CompareTag("Body") == true)
        {
            if (ActivateSuper != null)
            {
                ActivateSuper();
            }
            if (HideBody != null)
            {
                HideBody();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("super");
            }
        }

        if (itemBeginTapable.name.Equals("spider") && destination.CompareTag("Body") == true)
        {
            if (ActivateSpider != null)
            {
                ActivateSpider();
            }
            if (HideBody != null)
            {
                HideBody();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("spider");
            }
        }

        if (itemBeginTapable.name.Equals("bat") && destination.CompareTag("Body") == true)
        {
            if (ActivateBat != null)
            {
                ActivateBat();
            }
            if (HideBody != null)
            {
                HideBody();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("bat");
            }
        }

        if (itemBeginTapable.name.Equals("hulk") && destination.CompareTag("Body") == true)
        {
            if (ActivateHulk != null)
            {
                ActivateHulk();
            }
            if (HideBody != null)
            {
                HideBody();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("hulk");
            }
        }

        if (itemBeginTapable.name.Equals("iron") && destination.CompareTag("Body") == true)
        {
            if (ActivateIron != null)
            {
                ActivateIron();
            }
            if (HideBody != null)
            {
                HideBody();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("iron");
            }
        }





        // Mask blocks raise only their mask event and RacconOneItemDressed, without HideBody or
        // HideHead.
        if (itemBeginTapable.name.Equals("Maskbat") && destination.CompareTag("Head") == true)
        {
            if (ActivateBatMask != null)
            {
                ActivateBatMask();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskbat");
            }
        }

        if (itemBeginTapable.name.Equals("Maskiron") && destination.CompareTag("Head") == true)
        {
            if (ActivateIronMask != null)
            {
                ActivateIronMask();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskiron");
            }
        }

        if (itemBeginTapable.name.Equals("Maskspider") && destination.CompareTag("Head") == true)
        {
            if (ActivateSpiderMask != null)
            {
                ActivateSpiderMask();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskspider");
            }
        }

        if (itemBeginTapable.name.Equals("Maskhulk") && destination.CompareTag("Head") == true)
        {
            if (ActivateHulkMask != null)
            {
                ActivateHulkMask();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Maskhulk");
            }
        }

        if (itemBeginTapable.name.Equals("Masksuper") && destination.CompareTag("Head") == true)
        {
            if (ActivateSuperMask != null)
            {
                ActivateSuperMask();
            }
            if (RacconOneItemDressed != null)
            {
                RacconOneItemDressed("Masksuper");
            }
        }
    }

}
