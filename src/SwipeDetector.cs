/*
 * Turns finished EasyTouch swipes into two static events, Up and Down, that other classes
 * subscribe to without using EasyTouch themselves. OnEnable and OnDisable add and remove the
 * handlers, and On_SwipeEnd folds the six vertical and diagonal directions into those two events;
 * any other direction raises nothing.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{

    public delegate void CallBack();
    public static event CallBack Up;
    public static event CallBack Down;

    void Start()
    {
        EasyTouch.instance.doubleTapDetection = EasyTouch.DoubleTapDetection.ByTime;
		EasyTouch.instance.doubleTapTime = 0.3f;
		// These values go on the shared EasyTouch instance, so they apply to every gesture
		// listener, not only this one.
		EasyTouch.instance.swipeTolerance = 0.85f;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        EasyTouch.On_SwipeStart += On_SwipeStart;
        EasyTouch.On_SwipeEnd += On_SwipeEnd;
    }

    void OnDisable()
    {
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    void OnDestroy()
    {
        // Removing a delegate that is no longer subscribed does nothing in C#, so repeating this
        // after OnDisable is harmless.
        EasyTouch.On_SwipeStart -= On_SwipeStart;
        EasyTouch.On_SwipeEnd -= On_SwipeEnd;
    }

    public void On_SwipeStart(Gesture gesture){
       
	}
	
	public void On_SwipeEnd(Gesture gesture){
		Debug.Log("Swipe in  "+ gesture.swipe);	
		// Diagonals count by their vertical part, for example UpLeft raises Up and DownRight
		// raises Down.
		switch(gesture.swipe){			
			case EasyTouch.SwipeDirection.Up:
                // Invoking an event with no subscribers would throw a NullReferenceException,
                // hence each check.
                if (Up != null)
                {
                    Up();
                }
				break;
			case EasyTouch.SwipeDirection.Down:
                if (Down != null)
                {
                    Down();
                }
				break;	
			case EasyTouch.SwipeDirection.UpLeft:
                if (Up != null)
                {
                    Up();
                }
				break;
			case EasyTouch.SwipeDirection.UpRight:
                if (Up != null)
                {
                    Up();
                }
				break;	
            case EasyTouch.SwipeDirection.DownLeft:
                if (Down != null)
                {
                    Down();
                }
				break;
			case EasyTouch.SwipeDirection.DownRight:
                if (Down != null)
                {
                    Down();
                }
				break;									
		}			
	}


}
