/*
 * Draws a line from the object's start point to the current touch and slides the object after it.
 * EasyTouch swipe and touch-down events set the line's second point to the touch's world position
 * and tween the object there over 0.2 seconds. Touch-up sends that point to the world origin but
 * still tweens toward the release point. Handlers are attached only while enabled.
 */
using UnityEngine;
using DG.Tweening;

[RequireComponent(typeof(LineRenderer))]
[RequireComponent(typeof(TrailRenderer))]
public class SampleScript : MonoBehaviour
{
    private LineRenderer linerenderer;
    private TrailRenderer trailrenderer;
	
	// Use this for initialization
	void Start ()
    {
        linerenderer = GetComponent<LineRenderer>();
        // The first line point is set once here and is not changed by any handler.
        linerenderer.SetPosition(0, transform.position);
        trailrenderer = GetComponent<TrailRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    void OnEnable()
    {
        EasyTouch.On_Swipe += MoveTouch;
        EasyTouch.On_TouchDown += MoveSwipe;
        EasyTouch.On_TouchUp += TouchUp;
    }

    void OnDisable()
    {
        EasyTouch.On_Swipe -= MoveTouch;
        EasyTouch.On_TouchDown -= MoveSwipe;
        EasyTouch.On_TouchUp -= TouchUp;
    }

    void MoveTouch(Gesture gesture)
    {
        linerenderer.SetPosition(1, gesture.GetTouchToWorldPoint(gesture.position));
        // The trail renderer sits on this same GameObject, so moving its transform moves the whole
        // object, and the trail draws the path.
        trailrenderer.transform.DOMove(gesture.GetTouchToWorldPoint(gesture.position), 0.2f).OnComplete(() => { });
    }

    void MoveSwipe(Gesture gesture)
    {
        linerenderer.SetPosition(1, gesture.GetTouchToWorldPoint(gesture.position));
        trailrenderer.transform.DOMove(gesture.GetTouchToWorldPoint(gesture.position), 0.2f).OnComplete(() => { });
    }

    void TouchUp(Gesture gesture)
    {
        linerenderer.SetPosition(1, Vector3.zero);
        trailrenderer.transform.DOMove(gesture.GetTouchToWorldPoint(gesture.position), 0.2f).OnComplete(() => { });
    }
}
