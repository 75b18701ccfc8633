using UnityEngine;
using DG.Tweening;

public class MenuMainCamera : MonoBehaviour
{
    // Use this for initialization
    void Start ()
    {
        MoveDoun();
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    /// <summary>
    /// Tweens the camera from its scene position down to world Y 0 over 3 seconds; the completion
    /// callback does nothing.
    /// </summary>
    void MoveDoun()
    {
        transform.DOMoveY(0, 3f).OnComplete(() =>
        {
           
        });
    }
}
