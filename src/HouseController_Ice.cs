/*
 * Freezes a house when an object tagged "Sosulka" enters its trigger: the icicle is hidden, snow
 * is shown and the layer changes to 14. While the house is frozen, staying in contact with "Fire"
 * fades the ice sprites. Once the ice has faded, the house is unfrozen and the base class's star,
 * breaking and collider steps run. OnEnable resets the house to unfrozen with fully opaque ice.
 */
using UnityEngine;

public class HouseController_Ice : AObstacleControllerIce
{
    public GameObject snow;
    public SpriteRenderer[] iceSprites;
    public override void OnEnable()
    {
        base.OnEnable();
        ActivateSnow(false);
        ColoredIce();
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("Sosulka") && !frozen)
        {
            PlaySnowSplash();

            frozen = true;
            coll.gameObject.SetActive(false);
            ActivateSnow(true);
            this.gameObject.layer = 14;
        }
    }

    public override void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Fire") && frozen)
        {
            MeltingIce();
        }
    }

    public override void ActivateSnow(bool activate)
    {
        base.ActivateSnow(activate);
        snow.SetActive(activate);
    }

    public override void MeltingIce()
    {
        foreach (var item in iceSprites)
        {
            // Sprites that are already fully transparent are skipped.
            if (item.color.a > 0)
            {
                Color colorT = item.color;
                // Alpha drops by 0.5 per second. An opaque sprite reaches 0.1 after about 1.8 s of
                // contact.
                colorT.a -= 1 * Time.deltaTime * 0.5f;
                item.color = colorT;

                if (item.color.a <= 0.1f)
                {
                    UnColoredIce();
                    frozen = false;

                    PlayStar();
                    BrakeIce();
                    DisableCollider();
                    ActivateSnow(false);

                    // UnColoredIce has already cleared every sprite, so the loop stops here.
                    break;
                }
            }
        }
    }

    private void ColoredIce()
    {
        foreach (var item in iceSprites)
        {
            item.color = Color.white;
        }
    }

    private void UnColoredIce()
    {
        foreach (var item in iceSprites)
        {
            item.color = new Color(1, 1, 1, 0);
        }
    }

}
