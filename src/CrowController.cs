using DG.Tweening;
using UnityEngine;

/// <summary>
/// A crow on the sky trip: bumped by the hero, it tumbles up and away and goes back to its pool;
/// missed, it goes back to its pool once past the left edge of the screen.
/// </summary>
public class CrowController : AObsticle
{
    public void Bump()
    {
        Collider2D body = GetComponent<Collider2D>();
        body.enabled = false;
        transform.DOMove(transform.position + new Vector3(3, 6, 0), 1f).OnComplete(() =>
        {
            body.enabled = true;
            gameObject.SetActive(false);
        });
    }
}
