/*
 * Drop slot for DragablePersAllFight pieces in a row of positions, each with its own IDPos.
 * Dropping on an empty slot parents the piece here at the local origin, gives its ColourController
 * this slot's IDPos and raises TakePos and StandInPosition with the piece's tag. Dropping on an
 * occupied slot either swaps the two pieces or sends the occupant back through ReturnToUpPosition.
 * Which one happens depends on the first child collider of each piece and on their isFirstDrag
 * flags. The reparenting done here is what DragablePersAllFight.OnEndDrag inspects afterwards.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropPesonResiverAllFight : MonoBehaviour, IDropHandler
{
    public delegate void CallBack();

    public delegate void CallBack2(string name);

    public static event CallBack TakePos;
    public static event CallBack2 StandInPosition;

    private Transform positionDestination;

    private int childCounter;

    /// <summary>
    /// Copied into the ColourController.IDpos of a piece dropped onto this slot while it is empty.
    /// </summary>
    public int IDPos;

    /// <summary>
    /// Left at "empty", the boss check in OnDrop never sets trainFinished.
    /// </summary>
    public string bossAhead = "empty";

    public GameObject itemPosition
    {
        get
        {
            if (transform.childCount < 0)
            {
                return transform.GetChild(0).gameObject;
            }

            return null;
        }
    }

    private void Awake()
    {

    }

    private void Update()
    {


    }

    public void OnDrop(PointerEventData eventData)
    {
        bool isFirstDraged = false;
        bool isFirstDraged2 = false;
        Debug.Log("Stand");
        if (!itemPosition)
        {
            if (DragablePersAllFight.itemBeginDragged != null)
            {
                // Whether the slot is occupied is decided here by its child count.
                if (transform.childCount > 0)
                {
                    GameObject peppaOnpos = transform.GetChild(0).gameObject;
                    if (peppaOnpos.transform.childCount > 0)
                    {
                        GameObject collider = peppaOnpos.transform.GetChild(0).gameObject;
                        // True only when the occupant has a first child whose BoxCollider2D is
                        // active and enabled; false when it has no child.
                        isFirstDraged = collider.GetComponent<BoxCollider2D>().isActiveAndEnabled;
                    }

                    if (DragablePersAllFight.itemBeginDragged.gameObject.transform.childCount > 0)
                    {
                        GameObject peppaUp = DragablePersAllFight.itemBeginDragged.gameObject.transform.GetChild(0)
                            .gameObject;
                        isFirstDraged2 = peppaUp.GetComponent<BoxCollider2D>()
                            .isActiveAndEnabled;
                    }



                    // Both flags set and neither piece on its first drag: the pieces trade places.
                    // Other flag combinations, apart from the case below, leave both pieces where
                    // they are.
                    if (isFirstDraged && isFirstDraged2)
                    {
                        bool firstDrugPos1 = peppaOnpos.gameObject.GetComponent<ColourController>().isFirstDrag;
                        bool firstDrugPos2 =
                            DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>()
                                .isFirstDrag;

                        if (!firstDrugPos1 && !firstDrugPos2)
                        {
                            // Saved before the dragged piece is reparented, since afterwards its
                            // parent is this slot and the occupant must go to the slot the dragged
                            // piece came from.
                            Transform currentDroppedParent =
                                DragablePersAllFight.itemBeginDragged.transform.parent;
                            DragablePersAllFight.itemBeginDragged.transform.SetParent(transform);
                            DragablePersAllFight.itemBeginDragged.transform.localPosition = Vector2.zero;
                            DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>()
                                .isStandOnPos = true;
                            peppaOnpos.transform.SetParent(currentDroppedParent);
                            peppaOnpos.transform.localPosition = Vector2.zero;
                            peppaOnpos.gameObject.GetComponent<ColourController>().isStandOnPos = true;
                            // The IDpos values are swapped through temp so each piece keeps the ID
                            // of the slot it now stands in; for example 2 and 5 become 5 and 2.
                            int temp = DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>()
                                .IDpos;
                            DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().IDpos =
                                peppaOnpos.gameObject.GetComponent<ColourController>().IDpos;
                            peppaOnpos.gameObject.GetComponent<ColourController>().IDpos = temp;
                            if (TakePos != null)
                            {
                                TakePos();
                            }
                        }
                    }
                    else
                    {
                        if (isFirstDraged && !isFirstDraged2)
                        {
                            bool firstDrugPos1 =
                                peppaOnpos.gameObject.GetComponent<ColourController>().isFirstDrag;
                            bool firstDrugPos2 =
                                DragablePersAllFight.itemBeginDragged.gameObject
                                    .GetComponent<ColourController>()
                                    .isFirstDrag;

                            // A first-drag piece dropped on a placed one takes its IDpos and its
                            // place. The occupant is sent back to its starting place and made
                            // draggable again.
                            if (!firstDrugPos1 && firstDrugPos2)
                            {
                                DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>()
                                    .IDpos = peppaOnpos.gameObject.GetComponent<ColourController>().IDpos;
                                peppaOnpos.gameObject.GetComponent<ColourController>().ReturnToUpPosition();

                                peppaOnpos.gameObject.GetComponent<DragablePersAllFight>().candrug = true;
                                DragablePersAllFight.itemBeginDragged.transform.SetParent(transform);
                                print(DragablePersAllFight.itemBeginDragged.transform.parent.gameObject);
                                DragablePersAllFight.itemBeginDragged.transform.localPosition = Vector2.zero;
                                DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>()
                                    .isStandOnPos = true;
                                if (TakePos != null)
                                {
                                    TakePos();
                                }
                            }
                        }
                    }

                }
                else
                {
                    ColourController beginDragColour =
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>();

                    bool DragOffFirst =
                        DragablePersAllFight.itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag;
                    // Marks the train finished once, when a first-drag piece whose tag differs
                    // from bossAhead lands here. With bossAhead "A", a piece tagged "B" sets it
                    // and one tagged "A" does not.
                    if (DragablePersAllFight.itemBeginDragged.gameObject.tag != bossAhead && bossAhead!="empty" && DragOffFirst && !AllFightController.Instance.trainFinished)
                    {
                        AllFightController.Instance.trainFinished = true;
                    }
                    
                    // Unlike the occupied cases, this path also raises StandInPosition with the
                    // piece's tag.
                    beginDragColour.isStandOnPos = true;
                    beginDragColour.IDpos = IDPos;
                    DragablePersAllFight.itemBeginDragged.transform.SetParent(transform);
                    DragablePersAllFight.itemBeginDragged.transform.localPosition = Vector2.zero;
                    if (TakePos != null)
                    {
                        TakePos();
                    }

                    if (StandInPosition != null)
                    {
                        StandInPosition(DragablePersAllFight.itemBeginDragged.gameObject.tag);
                    }
                }

            }
        }
    }
}
