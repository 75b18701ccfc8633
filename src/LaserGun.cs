/*
 * Draws a laser line from this object toward a target, lengthening it each frame after Activate
 * and then hiding the object.
 */
using UnityEngine;

public class LaserGun : MonoBehaviour 
{
	LineRenderer lineRenDerer;
	
	float counter;
	float dist;

	Transform origin;
	Transform distanation;
	
	public bool Activated;
	public float drawspeed;

    public void Activate(Transform _distanation)
    {
        origin = transform;
		lineRenDerer = GetComponent<LineRenderer>();
		lineRenDerer.SetPosition(0, origin.position);
		lineRenDerer.SetWidth(0.2f, 0.35f);

        distanation = _distanation;
        if (distanation.position.x < this.transform.position.x)
        {
            // A target left of the gun becomes the gun itself, giving a zero direction; dist still
            // uses the real target.
            distanation = origin;
        }

        dist = Vector3.Distance(origin.position, _distanation.position);

		Activated = true;
		counter = 0;
        gameObject.SetActive(true);
    }
    
	void Update()
	{
	    if (Activated)
	    {
	        if (counter < dist)
	        {
                if(distanation != null)
                {
	                counter += .1f * drawspeed;
	                // Lerp clamps counter to 1, so the line is full length after 10/drawspeed
	                // frames, yet it stays visible until counter reaches dist; with dist 5 and
	                // drawspeed 1 that is 50 frames.
	                var x = Mathf.Lerp(0, dist, counter);

	                Vector3 origin1 = origin.position;
	                Vector3 distanation1 = distanation.position;
	                Vector3 pointA = (x * Vector3.Normalize(distanation1 - origin1)) + origin1;
	                lineRenDerer.SetPosition(1, pointA);
                }
	        }
	        else
	        {
	            Activated = false;
	            gameObject.SetActive(false);
	            lineRenDerer.SetPosition(1, origin.position);
	        }
	    }
    }
}
