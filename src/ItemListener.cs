using UnityEngine;

/// <summary>
/// Base for pickups that are hidden until an event turns their sprite on.
/// </summary>
public abstract class ItemListener : MonoBehaviour
{
    private SpriteRenderer sprite;
    // Use this for initialization
    void Start()
    {
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// The sprite is cached in Start, so the event must not fire before Start runs. It never hides
    /// the sprite again.
    /// </summary>
    protected void On_Activate()
    {
        sprite.enabled = true;
    }




}
