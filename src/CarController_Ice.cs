using DG.Tweening;
using OBTAVEL;
using UnityEngine;

/// <summary>
/// A pooled car of the ice super fight. It drives off past the left edge; an icicle freezes it
/// where it is, and the hero's fire thaws it (a star and broken ice), after which it drives on.
/// </summary>
public class CarController_Ice : AObstacleControllerIce
{
    SpriteRenderer spriteRenderer;

    public override void Awake()
    {
        base.Awake();
        spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public override void OnEnable()
    {
        base.OnEnable();
        ActivateSnow(false);
    }

    /// <summary>
    /// The first lane (inFront) drives at full size among the obstacles; the others smaller,
    /// behind them.
    /// </summary>
    public void Initialization(bool inFront)
    {
        transform.localScale = inFront ? Vector3.one : new Vector3(0.8f, 0.8f, 1);
        spriteRenderer.sortingLayerName = inFront ? "Obsticle" : "Default";
        Drive();
    }

    public override void OnTriggerEnter2D(Collider2D coll)
    {
        // A second icicle does not freeze a frozen car again.
        if (coll.gameObject.tag.Equals("Sosulka") && !frozen)
        {
            PlaySnowSplash();
            transform.DOKill();
            frozen = true;
            coll.gameObject.SetActive(false);
            ActivateSnow(true);
        }
    }

    public override void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Fire") && frozen)
        {
            frozen = false;
            PlayStar();
            BrakeIce();
            ActivateSnow(false);
            DisableCollider();
            Drive();
        }
    }

    /// <summary>
    /// Twenty units past the left edge in 3 seconds; AObstacleControllerIce parks it there.
    /// </summary>
    void Drive()
    {
        transform.DOMoveX(GetScreen.left - 20, 3f).SetEase(Ease.Linear);
    }
}
