/*
 * Drag handling for a piece that the drop slots in DropPesonResiverAllFight read through the
 * static itemBeginDragged. A drag start records the local position and current parent in the
 * piece's ColourController, as startParentUp on a first drag and as startParentRoad afterwards.
 * While dragging, the piece follows the pointer. When the drag ends, its parent shows whether a
 * slot took it: it is either snapped back or, on its first placement, has CreatePeppa run.
 */
using System.Collections;
using System.Collections.Generic;
using OBTAVEL.Audio;
using UnityEngine;
using UnityEngine.EventSystems;

public class DragablePersAllFight : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public static GameObject itemBeginDragged;
    private ColourController colourController;
    public bool candrug = true;

    public void Awake()
    {
        colourController = gameObject.GetComponent<ColourController>();
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (candrug)
        {
            colourController.isStandOnPos = false;
            itemBeginDragged = gameObject;
            // Turning the collider off lets the pointer raycast reach the drop slot under the
            // piece; OnEndDrag turns it back on.
            itemBeginDragged.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            colourController.startPosition = transform.localPosition;
            if (colourController.isFirstDrag)
            {
                colourController.startParentUp = transform.parent;
                colourController.StopScale();
                colourController.ResetScale();
            }
            else
                colourController.startParentRoad = transform.parent;
        }


    }

    public void OnDrag(PointerEventData eventData)
    {
        if (candrug && itemBeginDragged != null)
        {
            colourController.StopScale();


            var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            pos.z = 0;
            // The piece only follows the pointer while world x is strictly between -20 and -7;
            // outside that band it stays where it last was rather than clamping to the edge.
            if (pos.x < -7
                && pos.x > -20)
            {
                transform.position = pos;
            }
        }

    }

    public void OnEndDrag(PointerEventData eventData)
    {

        print("EndDrug");
        if (candrug && itemBeginDragged != null)
        {

            itemBeginDragged.gameObject.GetComponent<BoxCollider2D>().enabled = true;
            // The EventSystem calls OnDrop on the target before OnEndDrag here, so an unchanged
            // parent means no slot accepted the piece.
            if (transform.parent == colourController.startParentUp)
            {
                colourController.DestroyPeppa();
                colourController.ResetScale();
                transform.localPosition = colourController.startPosition;
            }
            else if (transform.parent == colourController.startParentRoad)
            {
                transform.localPosition = colourController.startPosition;
            }
            else if (transform.parent != colourController.startParentRoad && transform.parent != colourController.startParentUp)
            {
                print(colourController.Peppa);
                print(itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag);
                // Clearing isFirstDrag makes CreatePeppa run only on the first accepted placement.
                if (colourController.Peppa && itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag)
                {
                    colourController.CreatePeppa();
                    itemBeginDragged.gameObject.GetComponent<ColourController>().isFirstDrag = false;
                }
            }

        }

        // Cleared in every case, so slots see no dragged piece after this drag.
        itemBeginDragged = null;
    }
    public void MoveBack()
    {
        StartCoroutine(BackItem());
    }
    IEnumerator BackItem()
    {

        while (Vector3.Distance(transform.localPosition, colourController.startPosition) > 0.05f)
        {
            // Each frame closes Time.deltaTime*10 of the gap, about a sixth at 60 fps; once within
            // 0.05 the loop ends and the position is set exactly.
            transform.localPosition = Vector3.Lerp(transform.localPosition, colourController.startPosition, Time.deltaTime * 10f);
            yield return null;
        }
        transform.localPosition = colourController.startPosition;
    }

}
