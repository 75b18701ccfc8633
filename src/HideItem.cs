using UnityEngine;

/// <summary>
/// Base for parts that turn off their own sprite; the sprite is found in Start, so an earlier event
/// finds no sprite.
/// </summary>
public class HideItem : MonoBehaviour {

    SpriteRenderer sprite;
    // Use this for initialization
    void Start () {
   
            sprite = gameObject.GetComponent<SpriteRenderer>();
  

      
    }
	
	// Update is called once per frame
	void Update () {
	
	}
	

    protected void On_Deactivate()
    {
        sprite.enabled = false;

    }
}
