/*
 * Holds per-touch state on top of BaseFinger: when the action started, the previous position, tap
 * count, touch phase, gesture type and last swipe direction.
 */
using UnityEngine;

public class Finger : BaseFinger
{
	#region Public fields

	public float startTimeAction = 0;
	public Vector2 oldPosition;
	public int tapCount = 0;
	public TouchPhase phase;
	public EasyTouch.GestureType gesture;
	public EasyTouch.SwipeDirection oldSwipeType;

	#endregion Public fields
}
