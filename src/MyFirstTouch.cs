/*
 * Logs the position of each touch start while enabled, unsubscribing on disable or destroy.
 */
using UnityEngine;

public class MyFirstTouch : MonoBehaviour
{
	void Start ()
	{
		
	}
	

	void Update ()
	{
		
	}

    void OnEnable()
    {
        EasyTouch.On_TouchStart += new EasyTouch.TouchStartHandler(On_TouchStart);    }

    void OnDisable()
    {
        // A new delegate for the same method removes the earlier one, and a second removal does
        // nothing.
        EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchStart -= new EasyTouch.TouchStartHandler(On_TouchStart);
    }

    public void On_TouchStart(Gesture gesture)
    {
        Debug.Log("Touch in " + gesture.position);
    }
}
