/*
 * Tutorial hand. Show places it and fades its sprite in. Move waits 2 s, fades in, moves to the
 * target over 1 s, fades out and jumps back to the start; this repeats 50 times, then the hand
 * hides. Every tween uses id 1, so StopMove kills all of them.
 */
using UnityEngine;
using DG.Tweening;

public class Hand : MonoBehaviour {
    SpriteRenderer sprite;

    // Use this for initialization
    void Start () {
       
    }
   
    void Update () {
	
	}

    public void Show(Vector2 position)
    {
        // sprite is only set here, so Move and OutAlfa need Show to have run first.
        sprite = GetComponentInChildren<SpriteRenderer>();
        OutAlfa();
        
        transform.gameObject.transform.position = position;

        transform.gameObject.SetActive( true);
    }

    public void Move(Vector3 moveToPosition, Vector3 moveFromposition)
    {
       
        DOVirtual.DelayedCall(2f, () =>
        {
            OutAlfa();

            transform.DOMove(moveToPosition, 1f).OnComplete(() =>
           {
               sprite.DOFade(0, 1f).OnComplete(() =>
               {
                   transform.position = moveFromposition;
               }).SetId(1); ;
           }).SetId(1);
        }, false).SetLoops(50).OnComplete(()=>Hide()).SetId(1);
    }

   

    void OutAlfa()
    {
        sprite.DOFade(1, 1f).SetId(1);
    }
    void InAlfa()
    {
    }

    public void StopMove()
    {
        // DOTween.Kill with an id stops every tween carrying id 1, including tweens on other
        // objects.
        DOTween.Kill(1);
    }

   public void Hide()
    {
            transform.gameObject.SetActive(false);
    }
}
