/*
 * Undresses the character. Tapping a worn item raises a took-off event and flies the item to the
 * object tagged "Head" or "Body", making that object visible again. OnPointerDown looks up the
 * sprite and targets on each tap, checks and clears C_LevelControllerOff.Instance.canTap, and
 * stores itself in the static itemBeginTapable. After 0.3 s it shows its sprite, calls
 * PostEventTookOff, then Move. Move's completion reopens input, hides the item and raises
 * ItemInPos with the item's name. A StopMove event from DragablePersOff kills all tweens.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class TapablePersOff : MonoBehaviour, IPointerDownHandler
{
    public Vector3 startPosition { get; set; } // хранит исходную позицию объекта

    public static GameObject itemBeginTapable;

    GameObject body;
    GameObject head;

    Transform startParent; // исходный родитель объекта
    SpriteRenderer sprite;
    
    [SerializeField]
    private float speed; // скорость перемещения объектов





    public delegate void Callback();
    public static event Callback MaskTookOff, BodyTookOff;

    public delegate void Callback2(string name);
    public static event Callback2 ItemInPos;


    public void Awake()
    {
        
    }

    private void OnEnable()
    {
        DragablePersOff.StopMove += On_StopMove;
    }


    private void OnDisable()
    {
        DragablePersOff.StopMove -= On_StopMove;
    }

    void On_StopMove()
    {
        DOTween.KillAll();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();

        body = GameObject.FindGameObjectWithTag("Body");
        head = GameObject.FindGameObjectWithTag("Head");
        if (C_LevelControllerOff.Instance.canTap == true)
        {
            C_LevelControllerOff.Instance.canTap = false;
            itemBeginTapable = gameObject;

            startPosition = transform.localPosition; // запоминаем начальную позицию
            startParent = transform.parent; // запоминаем начального родителя

            // The lower-case "mask" prefix is case-sensitive; every other name goes to the body.
            if (itemBeginTapable.name.StartsWith("mask"))
            {
                DOVirtual.DelayedCall(.3f, () =>
                {
                    C_LevelControllerOff.Instance.canTap = false;
                    C_LevelControllerOff.Instance.canDrug = false;
                    sprite.enabled = true;
                    PostEventTookOff();
                    Move(head);
                });
            }
            else
            {
                DOVirtual.DelayedCall(.3f, () =>
                {
                    C_LevelControllerOff.Instance.canTap = false;
                    C_LevelControllerOff.Instance.canDrug = false;
                    sprite.enabled = true;
                    PostEventTookOff();
                    Move(body);
                });
            }
        }
    }

    void Move(GameObject position)
    {
        // Tweens the object stored in itemBeginTapable, which is this one because it was set in
        // the same tap.
        itemBeginTapable.transform.DOMove(position.transform.position, 1).OnComplete(() =>
        {
            C_LevelControllerOff.Instance.canDrug = true;
            C_LevelControllerOff.Instance.canTap = true;
            // Re-enables the target's renderer, undoing what dressing hid.
            position.gameObject.GetComponent<SpriteRenderer>().enabled = true;
            sprite.enabled = false;
            // The name is read here before itemBeginTapable is cleared on the next line.
            PostEvent(itemBeginTapable.name);
            itemBeginTapable = null;
        });


    }

    void PostEvent(string nameItem)
    {
        if (ItemInPos != null)
        {
            ItemInPos(nameItem);
        }
    }

    void PostEventTookOff()
    {
        // Only the exact names "body" and "mask" raise events; "maskbat" still flies to the head
        // but raises neither.
        if (itemBeginTapable.name.Equals("body"))
        {
            if (BodyTookOff != null)
            {
                BodyTookOff();
            }
        }

        if (itemBeginTapable.name.Equals("mask"))
        {
            if (MaskTookOff != null)
            {
                MaskTookOff();
            }
        }
    }
}
