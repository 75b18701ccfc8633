/*
 * Moves this object toward the finger while EasyTouch reports a drag that picked it; the
 * drag-start and drag-end handlers do nothing. Handlers are attached in OnEnable and detached in
 * both OnDisable and OnDestroy, so a disabled object gets no drag events.
 */
using UnityEngine;
using DG.Tweening;

public class DragDetector : MonoBehaviour
{
    private Transform startParent;
    
    public Vector3 startPosition { get; set; }

    public bool isInSlot { get; set; }

    public bool isCanDrag { get; set; }

    public bool isCanTapBack { get; set; }

    private Vector3 positionDestination { get; set; }


    void Start()
    {

    }

    void Update()
    {
    }



    private void OnEnable()
    {
        EasyTouch.On_DragStart += On_DragStart;
        EasyTouch.On_Drag += On_Drag;
        EasyTouch.On_DragEnd += On_DragEnd;
    }

    private void OnDisable()
    {
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    private void OnDestroy()
    {
        EasyTouch.On_DragStart -= On_DragStart;
        EasyTouch.On_Drag -= On_Drag;
        EasyTouch.On_DragEnd -= On_DragEnd;
    }

    public void On_DragStart(Gesture gesture)
    {
    }

    public void On_Drag(Gesture gesture)
    {
        print("Drag");
        // EasyTouch raises the event for every subscriber, so only the object under the gesture
        // moves.
        if (gesture.pickedObject != gameObject) return;

        var pos = Camera.main.ScreenToWorldPoint(gesture.position);
        // Moves a fifth of the remaining gap per drag event, with z pinned to 0: from x 0 toward a
        // finger at x 10 gives 2, then 3.6.
        transform.position = Vector3.Lerp(transform.position, new Vector3(pos.x, pos.y, 0), 0.2f);
    }

    public void On_DragEnd(Gesture gesture)
    {
    }
}
