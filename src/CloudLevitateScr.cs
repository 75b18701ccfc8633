/*
 * Makes an object bob gently by adding small sine and cosine offsets to its local position each
 * unpaused frame. Random factors and a random divisor give each instance its own motion.
 */
using UnityEngine;
using System.Timers;

public class CloudLevitateScr : MonoBehaviour {

	public float time;
	public Vector2 factor1;
	public Vector2 factor2;
	public int divForse;
	public bool Plane;
	// Use this for initialization
	void Start () {
		
		factor1 = new Vector2 (Random.Range(0f, 2f), Random.Range(0.1f, 0.8f));
		factor2 = new Vector2 (Random.Range (0.1f, 2f), Random.Range(0f, 2f));
		if (Plane)
		{
			// Planes get a divisor ten times smaller than other objects, so they sway about ten
			// times more.
			divForse = Random.Range (400, 500);
		} else {
			divForse = Random.Range (4000, 5000);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// Time does not advance while the game is paused, so the motion freezes.
		if (Time.timeScale>0)
		{
			time += Time.deltaTime;
			float p1 = Mathf.Sin (time) * factor1.x + Mathf.Sin (time) * factor1.y;
			float p2 = Mathf.Cos (time) * factor2.x + Mathf.Cos (time) * factor2.y;
			// For example, with factor1 at (1, 0.5), time at about 1.57 and a divisor of 450, x
			// moves by about 1.5 / 450, roughly 0.0033 units in that frame.
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x + p1 / divForse, gameObject.transform.localPosition.y + p2 / divForse, gameObject.transform.localPosition.z);
			
		}
	}

}
